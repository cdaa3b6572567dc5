using System.Collections.Generic;
using System.Data;

namespace BLL
{
    /// <summary>
    /// The print reports (Common_ReportServer; the rows of ProjectId '0' are the templates each new project copies).
    /// </summary>
    public static class Common_ReportPrintService
    {
        /// <summary>
        /// The print reports: report name (Key) and report id (Value).
        /// </summary>
        public static List<KeyValuePair<string, string>> PrintReport()
        {
            var reports = new List<KeyValuePair<string, string>>();
            DataTable tb = SQLHelper.GetDataTableRunText("SELECT ReportId, ReportName FROM dbo.Common_ReportServer WHERE ProjectId = @ProjectId ORDER BY ReportId",
                new[] { new System.Data.SqlClient.SqlParameter("@ProjectId", "0") });
            foreach (DataRow row in tb.Rows)
            {
                reports.Add(new KeyValuePair<string, string>(row["ReportName"].ToString(), row["ReportId"].ToString()));
            }
            return reports;
        }

        /// <summary>
        /// One print report of a project (ReportId, ReportName, TabContent, InitTabContent), or null.
        /// </summary>
        public static DataRow GetReport(string reportId, string projectId)
        {
            DataTable tb = SQLHelper.GetDataTableRunText("SELECT ReportId, ReportName, TabContent, InitTabContent FROM dbo.Common_ReportServer WHERE ReportId = @ReportId AND ProjectId = @ProjectId",
                new[] { new System.Data.SqlClient.SqlParameter("@ReportId", reportId ?? ""), new System.Data.SqlClient.SqlParameter("@ProjectId", projectId ?? "") });
            return tb.Rows.Count > 0 ? tb.Rows[0] : null;
        }
    }
}
