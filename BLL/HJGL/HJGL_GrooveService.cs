/*
 * Maintains groove type rows: lookup by id, insert, field update, delete, a code uniqueness check
 * and a code-sorted list. Each write uses the context held in a local for both the lookup and
 * SubmitChanges, and submits at once. Update and delete do nothing when the id is not found.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Groove (slope) types (HJGL_BS_SlopeType).
    /// </summary>
    public static class HJGL_GrooveService
    {
        public static Model.HJGL_BS_SlopeType GetSlopeTypeByJSTID(string id)
        {
            return Funs.DB.HJGL_BS_SlopeType.FirstOrDefault(e => e.JST_ID == id);
        }

        public static void AddSlopeType(Model.HJGL_BS_SlopeType item)
        {
            // Only a null or empty key gets a generated id from SQLHelper.GetNewID; a JST_ID set
            // by the caller is kept as it is.
            if (string.IsNullOrEmpty(item.JST_ID))
            {
                item.JST_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_SlopeType));
            }
            var db = Funs.DB;
            db.HJGL_BS_SlopeType.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateSlopeType(Model.HJGL_BS_SlopeType item)
        {
            var db = Funs.DB;
            // Only code, name and remark are overwritten; the key and any other column keep their
            // stored values.
            var old = db.HJGL_BS_SlopeType.FirstOrDefault(e => e.JST_ID == item.JST_ID);
            if (old != null)
            {
                old.JST_Code = item.JST_Code;
                old.JST_Name = item.JST_Name;
                old.JST_Remark = item.JST_Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteSlopeType(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_SlopeType.FirstOrDefault(e => e.JST_ID == id);
            if (old != null)
            {
                db.HJGL_BS_SlopeType.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitJSTCode(string code, string id)
        {
            // With a null or empty id every row counts, as for a new record. Otherwise the row
            // being edited is skipped, so saving it under its own code gives false.
            return Funs.DB.HJGL_BS_SlopeType.Any(e => e.JST_Code == code && (string.IsNullOrEmpty(id) || e.JST_ID != id));
        }

        public static List<Model.HJGL_BS_SlopeType> GetSlopeTypeNameList()
        {
            return (from x in Funs.DB.HJGL_BS_SlopeType orderby x.JST_Code select x).ToList();
        }

    }
}
