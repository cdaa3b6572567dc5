/*
 * Looks up, adds, changes and deletes monthly cost reports through Funs.DB, and each write is
 * submitted at once. A report is found either by its own key or by project plus month text.
 * Updates reload the stored row by key and copy the figures onto it, and do nothing when the key
 * matches no row.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Monthly cost reports of engineering projects (Editor_CostReport).
    /// </summary>
    public static class CostReportService
    {
        /// <summary>
        /// The project's report of the month ("yyyy-MM").
        /// </summary>
        public static Model.Editor_CostReport GetCostReportByEProjectIdAndMonth(string eProjectId, string month)
        {
            // The month is matched as exact text, so it must be in the same form the rows were
            // saved with; if several reports share project and month, the first one found is
            // returned.
            return Funs.DB.Editor_CostReport.FirstOrDefault(x => x.EProjectId == eProjectId && x.Monthly == month);
        }

        public static Model.Editor_CostReport GetCostReportById(string costReportId)
        {
            return Funs.DB.Editor_CostReport.FirstOrDefault(x => x.CostReportId == costReportId);
        }

        public static void AddCostReport(Model.Editor_CostReport costReport)
        {
            Funs.DB.Editor_CostReport.InsertOnSubmit(costReport);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateCostReport(Model.Editor_CostReport costReport)
        {
            var old = GetCostReportById(costReport.CostReportId);
            if (old != null)
            {
                // Project and month are copied too, so an update can move a report to another
                // project or month.
                old.EProjectId = costReport.EProjectId;
                old.Monthly = costReport.Monthly;
                old.OrginalBudget = costReport.OrginalBudget;
                old.ChangedBudget = costReport.ChangedBudget;
                old.ActualCost = costReport.ActualCost;
                old.CommittedPRPO = costReport.CommittedPRPO;
                old.CommittedSSRs = costReport.CommittedSSRs;
                old.CostToComplete = costReport.CostToComplete;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteCostReportById(string costReportId)
        {
            var old = GetCostReportById(costReportId);
            if (old != null)
            {
                Funs.DB.Editor_CostReport.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
