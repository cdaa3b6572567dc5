/*
 * Keeps welding methods in HJGL_BS_WeldMethod: lookup by WME_ID, insert with an ID generated when
 * none is set, update of code, name and remark, delete, a duplicate-code check and the full list
 * sorted by WME_Code.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding methods (HJGL_BS_WeldMethod).
    /// </summary>
    public static class HJGL_WeldingMethodService
    {
        public static Model.HJGL_BS_WeldMethod GetWeldMethodByWMEID(string id)
        {
            return Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(e => e.WME_ID == id);
        }

        public static void AddWeldMethod(Model.HJGL_BS_WeldMethod item)
        {
            // Only a null or empty WME_ID is replaced through SQLHelper.GetNewID.
            if (string.IsNullOrEmpty(item.WME_ID))
            {
                item.WME_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WeldMethod));
            }
            var db = Funs.DB;
            db.HJGL_BS_WeldMethod.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateWeldMethod(Model.HJGL_BS_WeldMethod item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_WeldMethod.FirstOrDefault(e => e.WME_ID == item.WME_ID);
            if (old != null)
            {
                old.WME_Code = item.WME_Code;
                old.WME_Name = item.WME_Name;
                old.WME_Remark = item.WME_Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldMethod(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_WeldMethod.FirstOrDefault(e => e.WME_ID == id);
            if (old != null)
            {
                db.HJGL_BS_WeldMethod.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitWMECode(string code, string id)
        {
            // Codes are checked across the whole table, not per system as joint types are.
            // Example: code "M1", id "5": row 5 is skipped, so only another row with M1 gives
            // true; with an empty id any row with M1 does.
            return Funs.DB.HJGL_BS_WeldMethod.Any(e => e.WME_Code == code && (string.IsNullOrEmpty(id) || e.WME_ID != id));
        }

        public static List<Model.HJGL_BS_WeldMethod> GetWeldMethodNameList()
        {
            // Returns every method, sorted by code, with no filter.
            return (from x in Funs.DB.HJGL_BS_WeldMethod orderby x.WME_Code select x).ToList();
        }

    }
}
