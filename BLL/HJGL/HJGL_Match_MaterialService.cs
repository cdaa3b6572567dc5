/*
 * Maintains pipe component rows and checks that codes and names stay unique. Lookups go by id or
 * by code, and the list is filtered by project. Update and delete skip silently when the id is
 * unknown.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipe components (HJGL_Match_Material).
    /// </summary>
    public static class HJGL_Match_MaterialService
    {
        public static Model.HJGL_Match_Material GetMaterialByMaterialId(string id)
        {
            return Funs.DB.HJGL_Match_Material.FirstOrDefault(x => x.MaterialId == id);
        }

        public static void AddMaterial(Model.HJGL_Match_Material x)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_Match_Material.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateMaterial(Model.HJGL_Match_Material x)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_Material.FirstOrDefault(y => y.MaterialId == x.MaterialId);
            if (old != null)
            {
                // ProjectId is copied too, so an update can move a component to another project.
                old.ProjectId = x.ProjectId;
                old.Code = x.Code;
                old.Name = x.Name;
                old.Standard = x.Standard;
                old.SteelName = x.SteelName;
                old.UNIT = x.UNIT;
                db.SubmitChanges();
            }
        }

        public static void DeleteMaterial(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_Material.FirstOrDefault(x => x.MaterialId == id);
            if (old != null)
            {
                db.HJGL_Match_Material.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.HJGL_Match_Material GetMaterialByMaterialCode(string code)
        {
            // Looks up by code across every project; if several rows share the code, the first
            // match is returned.
            return Funs.DB.HJGL_Match_Material.FirstOrDefault(x => x.Code == code);
        }

        /// <summary>
        /// Whether another component has this code.
        /// </summary>
        public static bool IsExistMaterialByMaterialIdCode(string materialId, string code)
        {
            // The check spans all projects. A null materialId counts every row, as for a new
            // component; any other value excludes that row, so saving a component with its own
            // code gives false. Unlike IsExitJSTCode, only null, not an empty string, takes the
            // new-record branch.
            return Funs.DB.HJGL_Match_Material.Any(x => x.Code == code && (materialId == null || x.MaterialId != materialId));
        }

        /// <summary>
        /// Whether another component has this name.
        /// </summary>
        public static bool IsExistMaterialByMaterialIdName(string materialId, string name)
        {
            // Same rule as the code check, applied to Name.
            return Funs.DB.HJGL_Match_Material.Any(x => x.Name == name && (materialId == null || x.MaterialId != materialId));
        }

        /// <summary>
        /// The components of a project, by code.
        /// </summary>
        public static List<Model.HJGL_Match_Material> GetMaterialNameList(string projectId)
        {
            return (from x in Funs.DB.HJGL_Match_Material where x.ProjectId == projectId orderby x.Code select x).ToList();
        }
    }
}
