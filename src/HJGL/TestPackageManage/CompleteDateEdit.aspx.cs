/*
 * Lets a user view and set the requested completion date of one batch, whose ID arrives in the
 * batchId request parameter and is held in view state across postbacks. On first load the batch's
 * stored date, if it has one, fills the date picker. On save, after a button-permission check, the
 * picked date and today's date are written to the batch, the change is logged, and the dialog
 * window is hidden with a postback to its parent.
 */
using BLL;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.TestPackageManage
{
    public partial class CompleteDateEdit : PageBase
    {
        #region  变量
        /// <summary>
        /// 批次ID
        /// </summary>
        private string BatchId
        {
            // Null until Page_Load stores the request value; view state keeps it so the save
            // postback still knows which batch to edit.
            get
            {
                return (string)ViewState["BatchId"];
            }
            set
            {
                ViewState["BatchId"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request matters: a postback must keep the date the user
            // picked instead of reloading the stored one.
            if (!IsPostBack)
            {
                //获取传过来的批次ID
                this.BatchId = Request.Params["batchId"];
                if (!string.IsNullOrEmpty(BatchId))
                {
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);
                    if (batch != null)
                    {
                        if (batch.AskCompleteDate.HasValue)
                        {
                            this.txtAskCompleteDate.Text = batch.AskCompleteDate.Value.ToString();
                        }
                    }
                }


            }

        }

        #region 保存数据
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save goes ahead only if the current user holds this named button right in the
            // logged-in project; otherwise only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1C6F9CA9-FDAC-4CE5-6666-5536538851E1", "编辑要求完成日期"))
            {
                if (!string.IsNullOrEmpty(BatchId))
                {
                    Model.HJGL_BO_Batch batch = BLL.HJGL_BO_BatchService.GetBatchById(BatchId);
                    if (batch!=null)
                    {
                        batch.AskCompleteDate = Convert.ToDateTime(this.txtAskCompleteDate.Text);
                        // The submission day is stored with the time part dropped by .Date.
                        batch.SubmitAskDate = DateTime.Now.Date;
                        BLL.HJGL_BO_BatchService.UpdateBatch(batch);
                        ShowNotify("提交成功！", MessageBoxIcon.Success);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "录入要求完成日期");
                        // Hides the dialog and posts back the page that opened it.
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
