/*
 * Maps a steel and welding method pair to the consumables fields WMT_ID1 and WMT_ID2. Rows are
 * maintained by id, IsExistMaterialCompare keeps the pair unique, and a row can also be found by
 * its pair. The two count methods tell how many rows use a given steel or welding method.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Steel and welding method to consumables mapping (HJGL_BS_MaterialCompare).
    /// </summary>
    public static class HJGL_MaterialCompareService
    {
        public static Model.HJGL_BS_MaterialCompare getMaterialCompare(string id)
        {
            return Funs.DB.HJGL_BS_MaterialCompare.FirstOrDefault(e => e.MaterialCompareId == id);
        }

        public static void AddMaterialCompare(Model.HJGL_BS_MaterialCompare item)
        {
            if (string.IsNullOrEmpty(item.MaterialCompareId))
            {
                // Only a null or empty key gets a new id from SQLHelper.GetNewID; a key set by the
                // caller is kept.
                item.MaterialCompareId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_MaterialCompare));
            }
            var db = Funs.DB;
            db.HJGL_BS_MaterialCompare.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void updateMaterialCompare(Model.HJGL_BS_MaterialCompare item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_MaterialCompare.FirstOrDefault(e => e.MaterialCompareId == item.MaterialCompareId);
            if (old != null)
            {
                // The pair is rewritten as well, so an update can change which steel and method
                // the row maps; uniqueness is not checked here.
                old.STE_ID = item.STE_ID;
                old.WME_ID = item.WME_ID;
                old.WMT_ID1 = item.WMT_ID1;
                old.WMT_ID2 = item.WMT_ID2;
                old.Remark = item.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteMaterialCompare(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_MaterialCompare.FirstOrDefault(e => e.MaterialCompareId == id);
            if (old != null)
            {
                db.HJGL_BS_MaterialCompare.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already maps this steel and welding method.
        /// </summary>
        public static bool IsExistMaterialCompare(string steId, string wmeId, string id)
        {
            // Example: a row maps steel S with method M. Checking S and M with that row's id gives
            // false; with a null, empty or any other id it gives true.
            return Funs.DB.HJGL_BS_MaterialCompare.Any(e => e.STE_ID == steId && e.WME_ID == wmeId && (string.IsNullOrEmpty(id) || e.MaterialCompareId != id));
        }

        public static Model.HJGL_BS_MaterialCompare GetMaterialCompare(string steId, string wmeId)
        {
            // Returns the first row for the pair, or null when none is mapped.
            return Funs.DB.HJGL_BS_MaterialCompare.FirstOrDefault(e => e.STE_ID == steId && e.WME_ID == wmeId);
        }

        public static int GetMaterialCompareCountByste(string steId)
        {
            // Counts rows that use this steel; gives 0 when none does.
            return Funs.DB.HJGL_BS_MaterialCompare.Count(e => e.STE_ID == steId);
        }

        public static int GetMaterialCompareCountByWME(string wmeId)
        {
            return Funs.DB.HJGL_BS_MaterialCompare.Count(e => e.WME_ID == wmeId);
        }

    }
}
