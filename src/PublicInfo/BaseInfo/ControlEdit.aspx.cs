/*
 * Edits one DNCompare record, made up of a pipe size, an outside diameter and a remark, in a
 * FineUI dialog. On first load it reads DNCompareId from the request and, if a matching record
 * exists, fills the form. On save it checks the add or modify permission, rejects a pipe size that
 * is already in use, then updates the record or inserts one under a new id. It logs the action
 * with the same identifier string used in the permission check, then closes the dialog.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class ControlEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the form only on the first request keeps a postback from overwriting what
            // the user has entered.
            if (!IsPostBack)
            {
                this.txtPipeSize.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string dNCompareId = Request.Params["DNCompareId"];
                // An empty or missing id means add mode, so the form stays blank.
                if (!string.IsNullOrEmpty(dNCompareId))
                {
                    Model.Base_DNCompare dnCompare = BLL.Base_DNCompareService.GetDNCompareByDNCompareId(dNCompareId);
                    if (dnCompare != null)
                    {
                        this.txtPipeSize.Text = dnCompare.PipeSize;
                        // A stored diameter is written into the number box; if it is null, the box
                        // keeps its default.
                        if (dnCompare.OutSizeDia != null)
                        {
                            this.txtOutSizeDia.Text = dnCompare.OutSizeDia.ToString();
                        }
                        this.txtRemark.Text = dnCompare.Remark;
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The same request parameter decides on every postback whether the permission check
            // asks for the add action or the modify action, and which branch below runs.
            string dNCompareId = Request.Params["DNCompareId"];
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0011", string.IsNullOrEmpty(dNCompareId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // Only the trimmed pipe size is checked for duplicates, together with the current id;
            // the diameter is not checked.
            if (BLL.Base_DNCompareService.IsExistPipeSize(this.txtPipeSize.Text.Trim(), dNCompareId))
            {
                Alert.ShowInTop("公称直径已存在！", MessageBoxIcon.Warning);
                return;
            }
            // The diameter text goes through BLL.Funs.GetNewDecimal, so this form does not parse
            // it directly.
            Model.Base_DNCompare newDNCompare = new Model.Base_DNCompare
            {
                PipeSize = this.txtPipeSize.Text.Trim(),
                OutSizeDia = BLL.Funs.GetNewDecimal(this.txtOutSizeDia.Text.Trim()),
                Remark = this.txtRemark.Text.Trim(),
            };
            if (!string.IsNullOrEmpty(dNCompareId))
            {
                newDNCompare.DNCompareId = dNCompareId;
                BLL.Base_DNCompareService.UpdateDNCompare(newDNCompare);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0011", "修改", dNCompareId);
            }
            else
            {
                // The new id is set before the insert so that the log entry can refer to it.
                newDNCompare.DNCompareId = BLL.SQLHelper.GetNewID(typeof(Model.Base_DNCompare));
                BLL.Base_DNCompareService.AddDNCompare(newDNCompare);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0011", "增加", newDNCompare.DNCompareId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // This closes the dialog and posts back the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
