/*
 * Keeps field change request rows through Funs.DB: lookup by key, insert, update and delete, and
 * each write is submitted at once. Update and delete reload the stored row by key first and do
 * nothing when it is missing.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Field change requests of engineering projects (Editor_FCRLog).
    /// </summary>
    public static class FCRLogService
    {
        public static Model.Editor_FCRLog GetFCRLogById(string fcrLogId)
        {
            // Returns null when no row has this key.
            return Funs.DB.Editor_FCRLog.FirstOrDefault(e => e.FCRLogId == fcrLogId);
        }

        public static void AddFCRLog(Model.Editor_FCRLog fcrLog)
        {
            Funs.DB.Editor_FCRLog.InsertOnSubmit(fcrLog);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes the edited fields (the project stays).
        /// </summary>
        public static void UpdateFCRLog(Model.Editor_FCRLog fcrLog)
        {
            // Changes the tracked row returned by the lookup rather than the given object, so the
            // given object need not be attached to the context.
            var old = GetFCRLogById(fcrLog.FCRLogId);
            if (old != null)
            {
                old.FCRNo = fcrLog.FCRNo;
                old.DisciplineId = fcrLog.DisciplineId;
                old.DisciplineName = fcrLog.DisciplineName;
                old.CategoryId = fcrLog.CategoryId;
                old.CategoryName = fcrLog.CategoryName;
                old.Initiator = fcrLog.Initiator;
                old.InitiatorName = fcrLog.InitiatorName;
                old.DesignReason = fcrLog.DesignReason;
                old.CDIId = fcrLog.CDIId;
                old.CDIName = fcrLog.CDIName;
                old.TDCRecDate = fcrLog.TDCRecDate;
                old.FCRIssueDate = fcrLog.FCRIssueDate;
                old.ConReturnDate = fcrLog.ConReturnDate;
                // Each yes-or-no flag is copied together with its amount, so a cleared flag with a
                // leftover amount is written as it stands.
                old.CostYorN = fcrLog.CostYorN;
                old.CostCNY = fcrLog.CostCNY;
                old.SchYorN = fcrLog.SchYorN;
                old.SchDays = fcrLog.SchDays;
                old.Remark = fcrLog.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteFCRLogById(string fcrLogId)
        {
            var old = GetFCRLogById(fcrLogId);
            if (old != null)
            {
                Funs.DB.Editor_FCRLog.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
