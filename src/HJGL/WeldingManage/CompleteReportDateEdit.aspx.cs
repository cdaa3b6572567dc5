/*
 * Lets a user view and set the completion report feedback date of one weld batch. The batch id
 * arrives in the query string and is kept in view state across postbacks. The first load fills the
 * date picker from the stored batch. Saving checks the edit permission, writes the picked date
 * back, logs the action and closes the dialog with a postback to its parent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class CompleteReportDateEdit : PageBase
    {
        /// <summary>
        /// 批次ID
        /// </summary>
        private string BatchId
        {
            get
            {
                // Returns null when the key was never set, such as when the page opens without a
                // batchId parameter; load and save then both do nothing.
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }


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
                this.BatchId = Request.Params["batchId"];
                if (!string.IsNullOrEmpty(this.BatchId))
                {
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    // A batch with no feedback date leaves the picker empty.
                    if (batch != null && batch.ReportFeedback.HasValue)
                    {
                        this.txtReportFeedback.Text = batch.ReportFeedback.Value.ToString();
                    }
                }
            }
        }
        #endregion

        #region 提交
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Permission is checked for the current project and user against a fixed menu id and
            // button name; without it nothing is written and only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6FC1CFE0-6BF4-4E92-998E-D15408D8E1F2", "编辑完成报告反馈"))
            {
                if (!string.IsNullOrEmpty(this.BatchId))
                {
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(this.BatchId);
                    if (batch != null)
                    {
                        // The picker text must convert to a DateTime under the server culture. The
                        // whole loaded batch object is then handed to the update call.
                        batch.ReportFeedback = Convert.ToDateTime(this.txtReportFeedback.Text);
                        BLL.HJGL_BO_BatchService.UpdateBatchReportFeedback(batch);
                        ShowNotify("提交成功！", MessageBoxIcon.Success);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "录入完成报告反馈时间");
                        // Hides the dialog window and posts back the parent page so it can react
                        // to the change.
                        PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
