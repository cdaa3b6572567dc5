/*
 * Keeps the specs of each welding material type. IsExitSpecifications reports whether another row
 * already has the same type and text, and GetSpecificationsByWeldTypeIdSpec finds a row by that
 * pair.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Specs of the welding material types (Weld_Specifications).
    /// </summary>
    public static class SpecificationsService
    {
        public static Model.Weld_Specifications GetSpecificationsById(string specificationsId)
        {
            return Funs.DB.Weld_Specifications.FirstOrDefault(x => x.SpecificationsId == specificationsId);
        }

        public static List<Model.Weld_Specifications> GetSpecificationsByWeldTypeId(string weldTypeId)
        {
            // Ordered by the spec text as a string, so for example "10" sorts before "9".
            return (from x in Funs.DB.Weld_Specifications where x.WeldTypeId == weldTypeId orderby x.Specifications select x).ToList();
        }

        public static Model.Weld_Specifications GetSpecificationsByWeldTypeIdSpec(string weldTypeId, string specifications)
        {
            // Null when the type has no such spec; the first match if several exist.
            return Funs.DB.Weld_Specifications.FirstOrDefault(x => x.WeldTypeId == weldTypeId && x.Specifications == specifications);
        }

        /// <summary>
        /// Whether the type has the spec under another id.
        /// </summary>
        public static bool IsExitSpecifications(string weldTypeId, string specifications, string specificationsId)
        {
            // Pass the record's own id when editing so that it does not count against itself. The
            // check covers only the given type, so the same text may exist under other types.
            return Funs.DB.Weld_Specifications.Any(x => x.WeldTypeId == weldTypeId && x.Specifications == specifications && x.SpecificationsId != specificationsId);
        }

        public static void AddSpecifications(Model.Weld_Specifications specifications)
        {
            Model.SGGLDB db = Funs.DB;
            // Inserted as given; the caller supplies the id.
            db.Weld_Specifications.InsertOnSubmit(specifications);
            db.SubmitChanges();
        }

        public static void UpdateSpecifications(Model.Weld_Specifications specifications)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_Specifications old = db.Weld_Specifications.FirstOrDefault(x => x.SpecificationsId == specifications.SpecificationsId);
            if (old != null)
            {
                // The type itself can change, so an edit can move a spec to another type; any
                // uniqueness check must be done with IsExitSpecifications beforehand.
                old.WeldTypeId = specifications.WeldTypeId;
                old.Specifications = specifications.Specifications;
                old.MaxUsingNum = specifications.MaxUsingNum;
                old.Remark = specifications.Remark;
                old.ModifyMan = specifications.ModifyMan;
                db.SubmitChanges();
            }
        }

        public static void DeleteSpecificationsById(string specificationsId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_Specifications old = db.Weld_Specifications.FirstOrDefault(x => x.SpecificationsId == specificationsId);
            // An unknown id saves nothing.
            if (old != null)
            {
                db.Weld_Specifications.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
