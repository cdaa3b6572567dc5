/*
 * Runs an export in the background: the click handler reads eight data sets from Funs.DB, hands
 * them to ExportEN on a new thread, and returns at once so the page can show a progress bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;

namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        #region 导出表格
        protected void btnExportEN_Click(object sender, EventArgs e)
        {
            // percent and url are kept in the user's session; a second export of the same user
            // resets them.
            percent = 0;
            url = "";
            // Only punishments flagged "1" are exported.
            List<Model.View_EMC_Punishment> punishList = Funs.DB.View_EMC_Punishment.Where(x => x.Flag == "1").ToList();
            // Keeps three contract-management file types, ordered by FO_NO then file type.
            List<Model.View_FC_ContractManagement> cmList = (from x in Funs.DB.View_FC_ContractManagement where x.FileType == "NCR" || x.FileType == "合同约谈" || x.FileType == "停工整改报告" orderby x.FO_NO, x.FileType select x).ToList();
            List<Model.View_FC_Contractor> conList = (from x in Funs.DB.View_FC_Contractor orderby x.Contractor, x.Expire_Date select x).ToList();
            // Overview rows are split by IsSafe, with false rows here and true rows in the next
            // list, both ordered by month then FO_NO.
            List<Model.FC_OverviewReport> overviewReport = (from x in Funs.DB.FC_OverviewReport where x.IsSafe == false orderby x.ReportMonth, x.FO_NO select x).ToList();
            List<Model.FC_OverviewReport> safeOverviewReport = (from x in Funs.DB.FC_OverviewReport where x.IsSafe == true orderby x.ReportMonth, x.FO_NO select x).ToList();
            List<Model.FC_NoEvaluatedUser> noEvaluatedUser = (from x in Funs.DB.FC_NoEvaluatedUser orderby x.ReportMonth, x.IsSafe select x).ToList();
            List<Model.FC_BigDepartEvaRate> participationRateReport = (from x in Funs.DB.FC_BigDepartEvaRate orderby x.ReportMonth, x.Team select x).ToList();
            // SES rows whose Accepted value is null or empty are skipped.
            List<Model.FC_SESReport> sesReportList = Funs.DB.FC_SESReport.Where(x => x.Accepted != "" && x.Accepted != null).ToList();

            // Every query above ends in ToList, so the thread gets in-memory lists rather than
            // deferred queries.
            Thread t = new Thread(delegate ()
            {
                this.ExportEN(punishList, cmList, conList, overviewReport, safeOverviewReport, noEvaluatedUser, participationRateReport, sesReportList);
            });
            t.Start();
            // Runs as soon as Start returns, without waiting for ExportEN to finish.
            PageContext.RegisterStartupScript("showProcessBar()");
        }
        #endregion
    }
}
