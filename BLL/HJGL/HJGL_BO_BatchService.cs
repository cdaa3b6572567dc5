/*
 * Maintains the batch header rows of HJGL_BO_Batch: lookup by id, insert with a generated id, a
 * full update, and narrow updates that touch only the close state or the report feedback. Each
 * writer loads the current row through Funs.DB, copies values onto it and submits. Updates and the
 * delete do nothing when the row is missing. DeleteBatch removes only the header row.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Test batches of weld joints (HJGL_BO_Batch): joints of like kind welded are grouped for point selection.
    /// </summary>
    public static class HJGL_BO_BatchService
    {
        public static Model.HJGL_BO_Batch GetBatchById(string batchId)
        {
            return Funs.DB.HJGL_BO_Batch.FirstOrDefault(x => x.BatchId == batchId);
        }

        public static void AddBatch(Model.HJGL_BO_Batch batch)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(batch.BatchId))
            {
                // An empty BatchId is generated by SQLHelper.GetNewID before the insert; an id set
                // by the caller is kept.
                batch.BatchId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_Batch));
            }
            db.HJGL_BO_Batch.InsertOnSubmit(batch);
            db.SubmitChanges();
        }

        public static void UpdateBatch(Model.HJGL_BO_Batch batch)
        {
            Model.SGGLDB db = Funs.DB;
            // Every listed column is overwritten, so the caller must pass a fully filled batch. A
            // field left null, such as BatchCloseDate, clears the stored value.
            var b = db.HJGL_BO_Batch.FirstOrDefault(x => x.BatchId == batch.BatchId);
            if (b != null)
            {
                b.BatchCode = batch.BatchCode;
                b.ProjectId = batch.ProjectId;
                b.InstallationId = batch.InstallationId;
                b.ISO_ID = batch.ISO_ID;
                b.WED_ID = batch.WED_ID;
                b.ISC_ID = batch.ISC_ID;
                b.STE_ID = batch.STE_ID;
                b.SER_ID = batch.SER_ID;
                b.JOTY_ID = batch.JOTY_ID;
                b.NDTR_ID = batch.NDTR_ID;
                b.ExecStandardId = batch.ExecStandardId;
                b.IsSpecial = batch.IsSpecial;
                b.TestPackage = batch.TestPackage;
                b.BatchCondition = batch.BatchCondition;
                b.BatchStartDate = batch.BatchStartDate;
                b.BatchCloseDate = batch.BatchCloseDate;
                b.BatchIsClosed = batch.BatchIsClosed;
                b.ReportFeedback = batch.ReportFeedback;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Opens or closes the batch (closed batches take no more joints).
        /// </summary>
        public static void UpdateBatchIsClosed(Model.HJGL_BO_Batch batch)
        {
            Model.SGGLDB db = Funs.DB;
            var b = db.HJGL_BO_Batch.FirstOrDefault(x => x.BatchId == batch.BatchId);
            if (b != null)
            {
                // Only the closed flag and the close date change, so the caller can pass a batch
                // holding just BatchId and these two values without clearing other columns.
                b.BatchIsClosed = batch.BatchIsClosed;
                b.BatchCloseDate = batch.BatchCloseDate;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The date the test report came back.
        /// </summary>
        public static void UpdateBatchReportFeedback(Model.HJGL_BO_Batch batch)
        {
            Model.SGGLDB db = Funs.DB;
            var b = db.HJGL_BO_Batch.FirstOrDefault(x => x.BatchId == batch.BatchId);
            if (b != null)
            {
                // Only ReportFeedback is written; all other columns of the stored batch stay as
                // they are.
                b.ReportFeedback = batch.ReportFeedback;
                db.SubmitChanges();
            }
        }

        public static void DeleteBatch(string batchId)
        {
            Model.SGGLDB db = Funs.DB;
            var b = db.HJGL_BO_Batch.FirstOrDefault(x => x.BatchId == batchId);
            if (b != null)
            {
                db.HJGL_BO_Batch.DeleteOnSubmit(b);
                db.SubmitChanges();
            }
        }
    }
}
