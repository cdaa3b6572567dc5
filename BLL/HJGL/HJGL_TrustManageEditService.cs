/*
 * Handles testing requests in HJGL_CH_Trust and their joints in HJGL_CH_TrustItem. Requests and
 * joints are inserted separately with generated ids when none are given, and the joint view
 * HJGL_View_CH_TrustItem is read per project or per joint. A request is saved whole through
 * HJGL_EntityCopy.CopyColumns or only in its print fields. Deleting is split: joints go through
 * DeleteCH_TrustItemByCH_TrustID and the request through DeleteCH_TrustByCH_TrustID, each with its
 * own submit.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Testing requests (trusts, HJGL_CH_Trust) and their joints (HJGL_CH_TrustItem).
    /// </summary>
    public static class HJGL_TrustManageEditService
    {
        public static Model.HJGL_CH_Trust GetCH_TrustByID(string trustId)
        {
            return Funs.DB.HJGL_CH_Trust.FirstOrDefault(x => x.CH_TrustID == trustId);
        }

        /// <summary>
        /// The request made from a batch (the first one when there are several).
        /// </summary>
        public static Model.HJGL_CH_Trust GetTrustByBatchId(string batchId)
        {
            return Funs.DB.HJGL_CH_Trust.FirstOrDefault(x => x.BatchId == batchId);
        }

        public static void AddCH_Trust(Model.HJGL_CH_Trust trust)
        {
            Model.SGGLDB db = Funs.DB;
            // The request id comes from SQLHelper.GetNewID only when CH_TrustID is null or empty;
            // callers that then add joints read the id back from this object.
            if (string.IsNullOrEmpty(trust.CH_TrustID))
            {
                trust.CH_TrustID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_Trust));
            }
            db.HJGL_CH_Trust.InsertOnSubmit(trust);
            db.SubmitChanges();
        }

        public static void AddCH_TrustItem(Model.HJGL_CH_TrustItem item)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(item.CH_TrustItemID))
            {
                // Each joint is inserted and submitted on its own, so adding many joints makes one
                // database round trip per joint.
                item.CH_TrustItemID = SQLHelper.GetNewID(typeof(Model.HJGL_CH_TrustItem));
            }
            db.HJGL_CH_TrustItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Acceptance grades of a request, value and text alike.
        /// </summary>
        public static FineUIPro.ListItem[] GetAcceptGradeList()
        {
            string[] grades = { "Ⅰ", "Ⅱ", "Ⅲ", "Ⅳ" };
            // Four items in fixed order, Ⅰ to Ⅳ, each using the numeral as both value and text.
            return grades.Select(g => new FineUIPro.ListItem(g, g)).ToArray();
        }

        public static List<Model.HJGL_View_CH_TrustItem> GetView_CH_TrustItemByProjectId(string projectId)
        {
            return Funs.DB.HJGL_View_CH_TrustItem.Where(x => x.ProjectId == projectId).ToList();
        }

        public static Model.HJGL_View_CH_TrustItem GetView_CH_TrustItemByJotID(string jotId, string projectId)
        {
            // The first view row of the joint within that project is returned, or null when the
            // joint has no request there.
            return Funs.DB.HJGL_View_CH_TrustItem.FirstOrDefault(x => x.JOT_ID == jotId && x.ProjectId == projectId);
        }

        public static Model.HJGL_CH_TrustItem GetCH_TrustItemById(string trustItemId)
        {
            return Funs.DB.HJGL_CH_TrustItem.FirstOrDefault(x => x.CH_TrustItemID == trustItemId);
        }

        /// <summary>
        /// Saves a request (the fields its edit window and the re-check print change).
        /// </summary>
        public static void UpdateCH_Trust(Model.HJGL_CH_Trust trust)
        {
            Model.SGGLDB db = Funs.DB;
            var t = db.HJGL_CH_Trust.FirstOrDefault(x => x.CH_TrustID == trust.CH_TrustID);
            // Copying is skipped when no row has the id or when the argument is the tracked row
            // itself; SubmitChanges still runs and saves edits already made on a tracked argument.
            if (t != null && !ReferenceEquals(t, trust))
            {
                HJGL_EntityCopy.CopyColumns(trust, t);
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Keeps who printed the request and when (both empty when the print is taken back).
        /// </summary>
        public static void PrintCH_Trust(Model.HJGL_CH_Trust trust)
        {
            Model.SGGLDB db = Funs.DB;
            var t = db.HJGL_CH_Trust.FirstOrDefault(x => x.CH_TrustID == trust.CH_TrustID);
            if (t != null)
            {
                // Only these two fields change, so clearing both on the argument clears them in
                // the row without touching other columns.
                t.CH_PrintDate = trust.CH_PrintDate;
                t.CH_Printer = trust.CH_Printer;
                db.SubmitChanges();
            }
        }

        public static void DeleteCH_TrustItemByCH_TrustID(string trustId)
        {
            Model.SGGLDB db = Funs.DB;
            // All joints with this CH_TrustID are removed in one submit; the request row itself
            // stays.
            db.HJGL_CH_TrustItem.DeleteAllOnSubmit(db.HJGL_CH_TrustItem.Where(x => x.CH_TrustID == trustId));
            db.SubmitChanges();
        }

        public static void DeleteCH_TrustByCH_TrustID(string trustId)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the request row is removed; its joints are left to
            // DeleteCH_TrustItemByCH_TrustID.
            var t = db.HJGL_CH_Trust.FirstOrDefault(x => x.CH_TrustID == trustId);
            if (t != null)
            {
                db.HJGL_CH_Trust.DeleteOnSubmit(t);
                db.SubmitChanges();
            }
        }
    }
}
