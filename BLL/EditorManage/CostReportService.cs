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
            return Funs.DB.Editor_CostReport.FirstOrDefault(x => x.EProjectId == eProjectId && x.Monthly == month);
        }
    }
}
