/*
 * A dialog page that marks a single batch trust item as cancelled, with a cancel reason and a
 * remark. On first load it reads the item id from the request, fills the controls from the stored
 * item, and locks the cancel controls once an NDE item exists for that trust item. Saving reads
 * the same request id again, writes the flag, reason and remark through the service, adds a log
 * entry, and hides the dialog with a postback to the parent page.
 */
using System;
using Model;

namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class CancelTrust : PageBase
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
                this.LoadData();
                string trustBatchItemId = Request.Params["trustBatchItemId"];
                if (!string.IsNullOrEmpty(trustBatchItemId))
                {
                    Batch_BatchTrustItem batchTrustItem = BLL.Batch_BatchTrustItemService.GetBatchTrustItemById(trustBatchItemId);
                    if (batchTrustItem != null)
                    {
                        // IsCancelTrust is nullable, so comparing to true leaves the box unchecked
                        // for both null and false.
                        if (batchTrustItem.IsCancelTrust == true) // 是否取消委托
                        {
                            this.ckbCancelTrust.Checked = true;
                          
                        }
                        this.txtRemark.Text = batchTrustItem.Remark;
                        this.txtCancelReason.Text = batchTrustItem.CancelReason; //取消原因
                    }
                    Batch_NDEItem ndeItem = BLL.Batch_NDEItemService.GetNDEItemByTrustItemId(trustBatchItemId);
                    // The cancel checkbox and reason can be edited only while no NDE item exists
                    // for this trust item; the remark box stays editable either way.
                    if (ndeItem == null)
                    {
                        this.ckbCancelTrust.Enabled = true;
                        this.txtCancelReason.Enabled = true;
                    }
                    else
                    {
                        this.ckbCancelTrust.Enabled = false;
                        this.txtCancelReason.Enabled = false;
                    }
                }
            }
        }
        #endregion

        #region 保存按钮事件
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string trustBatchItemId = Request.Params["trustBatchItemId"];

            var trustBatchItem = BLL.Batch_BatchTrustItemService.GetBatchTrustItemById(trustBatchItemId);
            if (trustBatchItem != null)
            {
                // An unchecked box is stored as null, not false.
                bool? isCancelTrust = null; //是否取消委托

                if (this.ckbCancelTrust.Checked)
                {
                    isCancelTrust = true;
                }

                BLL.Batch_BatchTrustItemService.UpdateIsCancelTrust(trustBatchItemId, isCancelTrust, this.txtCancelReason.Text.Trim(), this.txtRemark.Text.Trim());
                BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0CA58EC2-7934-49B3-A2C3-327FAD27C541", "取消委托", trustBatchItemId);
                // This hides the dialog and makes the parent page post back, so it can refresh its
                // own data.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // The close button only hides the window on the client, with no postback, so unsaved
            // edits are dropped.
            this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
        }
        #endregion
    }
}
