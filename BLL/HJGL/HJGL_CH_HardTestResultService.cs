/*
 * Looks up, adds and bulk-deletes hardness test results, each tied to a report by HardTestReportId
 * and to a joint by JOT_ID.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Hardness test results of a report's joints (HJGL_CH_HardTestResult).
    /// </summary>
    public static class HJGL_CH_HardTestResultService
    {
        public static Model.HJGL_CH_HardTestResult GetHardTestResultByHardTestReportIdAndJotID(string hardTestReportId, string jotId)
        {
            // Null when the report has no result for this joint; if several match, only the first
            // one returned is seen.
            return Funs.DB.HJGL_CH_HardTestResult.FirstOrDefault(x => x.HardTestReportId == hardTestReportId && x.JOT_ID == jotId);
        }

        public static void AddHardTestResult(Model.HJGL_CH_HardTestResult result)
        {
            Model.SGGLDB db = Funs.DB;
            // An empty id is filled from SQLHelper.GetNewID; a set id is kept.
            if (string.IsNullOrEmpty(result.HardTestResultId))
            {
                result.HardTestResultId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HardTestResult));
            }
            db.HJGL_CH_HardTestResult.InsertOnSubmit(result);
            db.SubmitChanges();
        }

        public static void DeleteHardTestResultsyHardTestReportId(string hardTestReportId)
        {
            Model.SGGLDB db = Funs.DB;
            // All results of the report are removed in one SubmitChanges call.
            db.HJGL_CH_HardTestResult.DeleteAllOnSubmit(db.HJGL_CH_HardTestResult.Where(x => x.HardTestReportId == hardTestReportId));
            db.SubmitChanges();
        }
    }
}
