/*
 * Maintains the welding-procedure qualification standards in HJGL_BS_Standard: look-up by id,
 * insert with a generated id, update of code and remark, delete, a duplicate-code check and a list
 * sorted by code. The duplicate check is separate from Add and Update, so callers run it first to
 * keep StandardCode unique.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding-procedure qualification standards (HJGL_BS_Standard).
    /// </summary>
    public static class HJGL_StandardService
    {
        public static Model.HJGL_BS_Standard GetStandardById(string id)
        {
            return Funs.DB.HJGL_BS_Standard.FirstOrDefault(e => e.StandardId == id);
        }

        public static void AddStandard(Model.HJGL_BS_Standard item)
        {
            // The id is generated only when StandardId is null or empty, before the context is
            // fetched.
            if (string.IsNullOrEmpty(item.StandardId))
            {
                item.StandardId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_Standard));
            }
            var db = Funs.DB;
            db.HJGL_BS_Standard.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateStandard(Model.HJGL_BS_Standard item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_Standard.FirstOrDefault(e => e.StandardId == item.StandardId);
            if (old != null)
            {
                // Just StandardCode and Remark change; an unknown StandardId leaves the table as
                // it was.
                old.StandardCode = item.StandardCode;
                old.Remark = item.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteStandardById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_Standard.FirstOrDefault(e => e.StandardId == id);
            if (old != null)
            {
                db.HJGL_BS_Standard.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitStandardCode(string code, string id)
        {
            // With an empty or null id any row with the code counts, which suits a new record;
            // with an id, that row itself is ignored, so saving a standard under its own unchanged
            // code gives false, while another row holding the code gives true.
            return Funs.DB.HJGL_BS_Standard.Any(e => e.StandardCode == code && (string.IsNullOrEmpty(id) || e.StandardId != id));
        }

        public static List<Model.HJGL_BS_Standard> GetStandardList()
        {
            // Ordered by StandardCode for display in lists.
            return (from x in Funs.DB.HJGL_BS_Standard orderby x.StandardCode select x).ToList();
        }

    }
}
