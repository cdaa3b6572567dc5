/*
 * Handles the Chinese export button by loading eight report datasets from the database on the
 * request thread, then passing them to ExportCN on a background thread while the client shows a
 * progress bar. percent and url are reset first so the progress display starts from zero with no
 * earlier result link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

using System.Threading;
using Model;
namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExportCN_Click(object sender, EventArgs e)
        {
            percent = 0;
            url = "";
            // Only punishments whose Flag is "1" are exported.
            List<Model.View_EMC_Punishment> punishList = (from x in BLL.Funs.DB.View_EMC_Punishment
                          where x.Flag == "1"

                          select x).ToList();
            // Restricted to three file types and ordered by FO_NO, then type.
            List<Model.View_FC_ContractManagement> cmList = (from x in BLL.Funs.DB.View_FC_ContractManagement
                      where x.FileType == "NCR" || x.FileType == "合同约谈" || x.FileType == "停工整改报告"                      
                      orderby x.FO_NO, x.FileType
                      select x).ToList();
            List<Model.View_FC_Contractor> conList = (from x in BLL.Funs.DB.View_FC_Contractor orderby x.Contractor, x.Expire_Date select x).ToList();
            List<Model.FC_OverviewReport> overviewReport = (from x in Funs.DB.FC_OverviewReport
                              where x.IsSafe == false
                              orderby x.ReportMonth, x.FO_NO
                              select x).ToList();
            List<Model.FC_OverviewReport> safeOverviewReport = (from x in Funs.DB.FC_OverviewReport
                                  where x.IsSafe == true
                                  orderby x.ReportMonth, x.FO_NO
                                  select x).ToList();
            List<Model.FC_NoEvaluatedUser> noEvaluatedUser = (from x in Funs.DB.FC_NoEvaluatedUser orderby x.ReportMonth, x.IsSafe select x).ToList();

            List<Model.FC_BigDepartEvaRate> participationRateReport = (from x in Funs.DB.FC_BigDepartEvaRate orderby x.ReportMonth, x.Team select x).ToList();

            // Both empty and null Accepted values are excluded.
            List<Model.FC_SESReport> sesReportList = (from x in Funs.DB.FC_SESReport where x.Accepted != "" && x.Accepted != null select x).ToList();

            // Each query above is run with ToList before this point, so the thread works on
            // in-memory lists.
            Thread back = new Thread(() =>
            {
                ExportCN(punishList, cmList, conList, overviewReport, safeOverviewReport, noEvaluatedUser, participationRateReport, sesReportList);
            });
            back.Start();
            // The postback returns without waiting for the thread, so the progress bar is shown
            // while the export may still be running.
            PageContext.RegisterStartupScript("showProcessBar()");
        }

    }
}
