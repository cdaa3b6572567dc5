/*
 * Reads, inserts, updates and deletes HJGL_BO_BatchDetail rows through Funs.DB, the context of the
 * current request or thread. Each write submits at once. Lookups return null or an empty list when
 * nothing matches, and updates or deletes that find no row do nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The joints of a test batch (HJGL_BO_BatchDetail); PointType "1" marks a joint chosen (pointed) for testing.
    /// </summary>
    public static class HJGL_BO_BatchDetailService
    {
        public static Model.HJGL_BO_BatchDetail GetBatchDetailById(string batchDetailId)
        {
            return Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == batchDetailId);
        }

        public static Model.HJGL_BO_BatchDetail GetBatchDetailByJotId(string jotId)
        {
            // The query has no ordering, so when a joint has several detail rows, which one comes
            // back is not fixed.
            return Funs.DB.HJGL_BO_BatchDetail.FirstOrDefault(x => x.JOT_ID == jotId);
        }

        public static List<Model.HJGL_BO_BatchDetail> GetBatchDetailByBatchId(string batchId)
        {
            return Funs.DB.HJGL_BO_BatchDetail.Where(x => x.BatchId == batchId).ToList();
        }

        public static void AddBatchDetail(Model.HJGL_BO_BatchDetail detail)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(detail.BatchDetailId))
            {
                // An empty id is filled from SQLHelper.GetNewID for this entity type before the
                // insert; an id set by the caller is kept.
                detail.BatchDetailId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_BatchDetail));
            }
            db.HJGL_BO_BatchDetail.InsertOnSubmit(detail);
            db.SubmitChanges();
        }

        public static void UpdateBatchDetail(Model.HJGL_BO_BatchDetail detail)
        {
            Model.SGGLDB db = Funs.DB;
            // The row is read again by id and the values are copied onto it, so an object built on
            // a page can be passed in. Every listed column is overwritten, and a null in detail
            // clears the stored value.
            var d = db.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == detail.BatchDetailId);
            if (d != null)
            {
                d.BatchId = detail.BatchId;
                d.ISO_ID = detail.ISO_ID;
                d.JOT_ID = detail.JOT_ID;
                d.NDT = detail.NDT;
                d.PointType = detail.PointType;
                d.PointDate = detail.PointDate;
                d.ToRepairId = detail.ToRepairId;
                d.ReportFeedback = detail.ReportFeedback;
                d.IsVI = detail.IsVI;
                d.VICheckDate = detail.VICheckDate;
                d.CheckAddress = detail.CheckAddress;
                d.Checker = detail.Checker;
                d.ConfirmDate = detail.ConfirmDate;
                d.Remark = detail.Remark;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Takes the joint out of its batch.
        /// </summary>
        public static void DeleteBatchDetail(string jotId)
        {
            Model.SGGLDB db = Funs.DB;
            // Every detail row of the joint is removed, not only the first, so a joint listed in
            // several batches leaves all of them.
            var ds = db.HJGL_BO_BatchDetail.Where(x => x.JOT_ID == jotId).ToList();
            if (ds.Count > 0)
            {
                db.HJGL_BO_BatchDetail.DeleteAllOnSubmit(ds);
                db.SubmitChanges();
            }
        }

        public static void DeleteBatchDetailById(string batchDetailId)
        {
            Model.SGGLDB db = Funs.DB;
            var d = db.HJGL_BO_BatchDetail.FirstOrDefault(x => x.BatchDetailId == batchDetailId);
            if (d != null)
            {
                db.HJGL_BO_BatchDetail.DeleteOnSubmit(d);
                db.SubmitChanges();
            }
        }
    }
}
