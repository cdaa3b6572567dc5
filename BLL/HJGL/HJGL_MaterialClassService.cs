/*
 * Maintains welding-procedure material classes: lookup by id, insert, update of code, name and
 * remark, delete, a code uniqueness check and a code-sorted list. Writes submit at once on the
 * context held in a local, and update and delete skip silently when the id is not found.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding-procedure material classes (HJGL_BS_MaterialClass).
    /// </summary>
    public static class HJGL_MaterialClassService
    {
        public static Model.HJGL_BS_MaterialClass GetMaterialClassById(string id)
        {
            return Funs.DB.HJGL_BS_MaterialClass.FirstOrDefault(e => e.MaterialClassId == id);
        }

        public static void AddMaterialClass(Model.HJGL_BS_MaterialClass item)
        {
            var db = Funs.DB;
            // No key is generated here; MaterialClassId is stored as the caller set it.
            db.HJGL_BS_MaterialClass.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateMaterialClass(Model.HJGL_BS_MaterialClass item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_MaterialClass.FirstOrDefault(e => e.MaterialClassId == item.MaterialClassId);
            if (old != null)
            {
                old.MaterialClassCode = item.MaterialClassCode;
                old.MaterialClass = item.MaterialClass;
                old.Remark = item.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteMaterialClassById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_MaterialClass.FirstOrDefault(e => e.MaterialClassId == id);
            if (old != null)
            {
                db.HJGL_BS_MaterialClass.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitMaterialClassCode(string code, string id)
        {
            // A null or empty id counts every row, as for a new class; otherwise the edited row is
            // excluded, so keeping its own code gives false.
            return Funs.DB.HJGL_BS_MaterialClass.Any(e => e.MaterialClassCode == code && (string.IsNullOrEmpty(id) || e.MaterialClassId != id));
        }

        public static List<Model.HJGL_BS_MaterialClass> GetMaterialClassList()
        {
            return (from x in Funs.DB.HJGL_BS_MaterialClass orderby x.MaterialClassCode select x).ToList();
        }

    }
}
