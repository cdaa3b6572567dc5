/*
 * Maintains Weld_WeldType rows: lookup by id, the full list sorted by WeldTypeName, a
 * duplicate-name check, and add, edit and delete. Writers load the row by WeldTypeId and submit on
 * that same context, and do nothing when the row is absent.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material types (Weld_WeldType).
    /// </summary>
    public static class WeldTypeService
    {
        public static Model.Weld_WeldType GetWeldTypeById(string weldTypeId)
        {
            return Funs.DB.Weld_WeldType.FirstOrDefault(x => x.WeldTypeId == weldTypeId);
        }

        public static List<Model.Weld_WeldType> GetWeldTypeList()
        {
            return (from x in Funs.DB.Weld_WeldType orderby x.WeldTypeName select x).ToList();
        }

        /// <summary>
        /// Whether another type (not the one with the id) has the name.
        /// </summary>
        public static bool IsExitWeldTypeName(string weldTypeName, string weldTypeId)
        {
            // The row with weldTypeId is excluded, so saving a type under its own name does not
            // count as a duplicate.
            return Funs.DB.Weld_WeldType.Any(x => x.WeldTypeName == weldTypeName && x.WeldTypeId != weldTypeId);
        }

        public static void AddWeldType(Model.Weld_WeldType weldType)
        {
            Model.SGGLDB db = Funs.DB;
            db.Weld_WeldType.InsertOnSubmit(weldType);
            db.SubmitChanges();
        }

        public static void UpdateWeldType(Model.Weld_WeldType weldType)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_WeldType old = db.Weld_WeldType.FirstOrDefault(x => x.WeldTypeId == weldType.WeldTypeId);
            if (old != null)
            {
                // Only the name, unit and remark are written; the id used to find the row is never
                // changed.
                old.WeldTypeName = weldType.WeldTypeName;
                old.WeldUnit = weldType.WeldUnit;
                old.Remark = weldType.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldTypeById(string weldTypeId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_WeldType old = db.Weld_WeldType.FirstOrDefault(x => x.WeldTypeId == weldTypeId);
            if (old != null)
            {
                // A missing id is ignored.
                db.Weld_WeldType.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
