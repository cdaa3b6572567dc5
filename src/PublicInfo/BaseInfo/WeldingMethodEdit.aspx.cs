/*
 * Edits a welding method record in a pop-up window. On first load, the form is filled from the
 * record named by the WeldingMethodId request value, and saving writes the form back. That same
 * value decides add versus edit in both handlers: it picks the permission action, is passed to the
 * uniqueness check, and chooses between updating the record and creating one with a new id.
 * Consumable types are kept as one comma-joined string, split into the checkbox list on load and
 * rebuilt from the ticked values on save.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class WeldingMethodEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled only on the first request, so a postback keeps what the user
            // typed.
            if (!IsPostBack)
            {
                this.txtWeldingMethodCode.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string weldingMethodId = Request.Params["WeldingMethodId"];
                // Without an id, or with an id that matches no record, the form stays blank for a
                // new entry.
                if (!string.IsNullOrEmpty(weldingMethodId))
                {
                    Model.Base_WeldingMethod weldingMethod = BLL.Base_WeldingMethodService.GetWeldingMethodByWeldingMethodId(weldingMethodId);
                    if (weldingMethod != null)
                    {
                        this.txtWeldingMethodCode.Text = weldingMethod.WeldingMethodCode;
                        this.txtWeldingMethodName.Text = weldingMethod.WeldingMethodName;
                        if (!string.IsNullOrEmpty(weldingMethod.ConsumablesType))
                        {
                            // Example: "1,2" ticks the items whose values are 1 and 2.
                            this.cblConsumablesType.SelectedValueArray = weldingMethod.ConsumablesType.Split(',');
                        }
                        this.txtRemark.Text = weldingMethod.Remark;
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
            string weldingMethodId = Request.Params["WeldingMethodId"];
            // The action checked is 增加 when no id was passed and 修改 otherwise; without that right,
            // nothing is saved.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", string.IsNullOrEmpty(weldingMethodId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // The trimmed code is checked together with the current id, which is empty on add.
            if (BLL.Base_WeldingMethodService.IsExistWeldingMethodCode(this.txtWeldingMethodCode.Text.Trim(), weldingMethodId))
            {
                Alert.ShowInTop("焊接方法代号已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_WeldingMethod newWeldingMethod = new Model.Base_WeldingMethod
            {
                WeldingMethodCode = this.txtWeldingMethodCode.Text.Trim(),
                WeldingMethodName = this.txtWeldingMethodName.Text.Trim(),
                Remark = this.txtRemark.Text.Trim(),
            };
            // 焊材类型：勾选的值以逗号连接（1 焊丝，2 焊条）
            string consumablesType = string.Empty;
            foreach (var item in this.cblConsumablesType.SelectedValueArray)
            {
                consumablesType += item + ",";
            }
            if (!string.IsNullOrEmpty(consumablesType))
            {
                // Drops the trailing comma, so ticking 1 and 2 builds "1,2," and stores "1,2".
                // With nothing ticked, ConsumablesType is never assigned.
                newWeldingMethod.ConsumablesType = consumablesType.Substring(0, consumablesType.LastIndexOf(','));
            }
            if (!string.IsNullOrEmpty(weldingMethodId))
            {
                newWeldingMethod.WeldingMethodId = weldingMethodId;
                BLL.Base_WeldingMethodService.UpdateWeldingMethod(newWeldingMethod);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "修改", weldingMethodId);
            }
            else
            {
                // A new record gets its id from GetNewID before the insert, and the log entry uses
                // that same id.
                newWeldingMethod.WeldingMethodId = BLL.SQLHelper.GetNewID(typeof(Model.Base_WeldingMethod));
                BLL.Base_WeldingMethodService.AddWeldingMethod(newWeldingMethod);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "增加", newWeldingMethod.WeldingMethodId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hides the pop-up with a postback reference so the page that opened it can reload.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
