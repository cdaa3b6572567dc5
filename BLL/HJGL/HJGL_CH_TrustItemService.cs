/*
 * Reads, updates and deletes single joints of a testing request, each found by CH_TrustItemID in
 * the Funs.DB context.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The joints of a testing request (HJGL_CH_TrustItem).
    /// </summary>
    public static class HJGL_CH_TrustItemService
    {
        public static Model.HJGL_CH_TrustItem GetTrustItemByID(string id)
        {
            return Funs.DB.HJGL_CH_TrustItem.FirstOrDefault(x => x.CH_TrustItemID == id);
        }

        public static void UpdateTrustItem(Model.HJGL_CH_TrustItem item)
        {
            Model.SGGLDB db = Funs.DB;
            // Only request, joint, batch detail, state and remark are written onto the stored row;
            // an unknown id changes nothing.
            var t = db.HJGL_CH_TrustItem.FirstOrDefault(x => x.CH_TrustItemID == item.CH_TrustItemID);
            if (t != null)
            {
                t.CH_TrustID = item.CH_TrustID;
                t.JOT_ID = item.JOT_ID;
                t.BatchDetailId = item.BatchDetailId;
                t.States = item.States;
                t.CH_Remark = item.CH_Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteTrustItemById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id deletes nothing and submits nothing.
            var t = db.HJGL_CH_TrustItem.FirstOrDefault(x => x.CH_TrustItemID == id);
            if (t != null)
            {
                db.HJGL_CH_TrustItem.DeleteOnSubmit(t);
                db.SubmitChanges();
            }
        }
    }
}
