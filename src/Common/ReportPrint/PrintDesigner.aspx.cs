/*
 * Lets a user pick a print report from the list returned by Common_ReportPrintService.PrintReport
 * and open its designer. After the button-permission check, the design button logs the chosen
 * report's text and redirects to ExPrintSet.aspx. The redirect passes the report's value as
 * reportId, its text as reportName, and projectId fixed at 0.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using FineUIPro;
using BLL;
using Newtonsoft.Json.Linq;
using Model;

namespace FineUIPro.Web.common.ReportPrint
{
    public partial class PrintDesigner : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {

                this.drpPrintReport.DataTextField = "Key";
                this.drpPrintReport.DataValueField = "Value";
                this.drpPrintReport.DataSource = Common_ReportPrintService.PrintReport();
                this.drpPrintReport.DataBind();
                // The please-select entry is added after the report list is bound.
                BLL.Funs.FineUIPleaseSelect(this.drpPrintReport);
                
            }
        }
        #endregion
     
        protected void tvProject_NodeCommand(object sender, TreeCommandEventArgs e)
        {

        }

        /// <summary>
        ///  检查报表设计按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnReportDesigner_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8FA7237E-DB0C-436C-6666-8C3A560EE688", "提交"))
            {
                // The log entry records the selected report's display text under the login
                // project.
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, this.drpPrintReport.SelectedItem.Text);
                Response.Redirect("ExPrintSet.aspx?reportId=" + this.drpPrintReport.SelectedValue + "&reportName=" + this.drpPrintReport.SelectedItem.Text + "&projectId=" + 0);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
    }
}
