/*
 * Edit form for one welder violation type record. First load takes the id and a flag from the
 * query string, hides saving when the flag is "0", and fills the fields from the stored record.
 * Saving checks the user's add or edit permission, rejects a name already used under the same
 * selected flag, then updates or inserts, writes a log entry and closes the dialog with a postback
 * to the parent page. The id kept in ViewState links load and save across postbacks.
 */
using BLL;
using System;
using System.Linq;
using FineUIPro;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class WelderViolationTypeEdit : PageBase
    {
        /// <summary>
        /// 内部使用的主键
        /// </summary>
        public string WelderViolationTypeId
        {
            get
            {
                // Null or empty means the form is creating a new record rather than editing one.
                return (string)ViewState["WelderViolationTypeId"];
            }
            set
            {
                ViewState["WelderViolationTypeId"] = value;
            }
        }

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.txtWelderViolationType.Focus();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                string flag = Request.Params["flag"];
                // Flag "0" opens the form for viewing only, so the Save button is hidden.
                if (flag == "0")
                {
                    this.btnSave.Hidden = true;
                }

                WelderViolationTypeId = Request.Params["WelderViolationTypeId"];
                if (!string.IsNullOrEmpty(WelderViolationTypeId))
                {
                    var item = BLL.WelderViolationTypeService.GetWelderViolationType(WelderViolationTypeId);
                    if (item != null)
                    {
                        this.txtWelderViolationType.Text = item.WelderViolationType;
                        this.txtRemark.Text = item.Remark;
                        // The drop-down is set only when the stored flag is non-empty, so records
                        // without one keep the default selection.
                        if (!string.IsNullOrEmpty(item.Flag))
                        {
                            this.drpFlag.SelectedValue = item.Flag;
                        }
                    }
                }
            }
        }
        #endregion

        #region 数据保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The permission action depends on the id: none means add ("增加"), otherwise edit
            // ("修改").
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "680BBC56-1A10-4BCB-A861-4D71A45BABF9", string.IsNullOrEmpty(WelderViolationTypeId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // A match on trimmed name plus flag counts as a duplicate; when editing, the record's
            // own id is excluded so saving it unchanged succeeds.
            var getModel = Funs.DB.Base_WelderViolationType.FirstOrDefault(x => x.WelderViolationType == this.txtWelderViolationType.Text.Trim() && x.Flag == this.drpFlag.SelectedValue && (this.WelderViolationTypeId == null || x.WelderViolationTypeId != this.WelderViolationTypeId));
            if (getModel != null)
            {
                Alert.ShowInTop("违章类型已存在", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_WelderViolationType newItem = new Model.Base_WelderViolationType
            {
                WelderViolationType = this.txtWelderViolationType.Text.Trim(),
                Flag = this.drpFlag.SelectedValue,
                Remark = this.txtRemark.Text.Trim(),
            };

            if (!string.IsNullOrEmpty(WelderViolationTypeId))
            {
                newItem.WelderViolationTypeId = WelderViolationTypeId;
                BLL.WelderViolationTypeService.UpdateWelderViolationType(newItem);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "680BBC56-1A10-4BCB-A861-4D71A45BABF9", "修改", newItem.WelderViolationTypeId);
            }
            else
            {
                newItem.WelderViolationTypeId = SQLHelper.GetNewID(typeof(Model.Base_WelderViolationType));
                // Keeping the new id means a later save on this same page updates this record
                // instead of inserting another.
                WelderViolationTypeId = newItem.WelderViolationTypeId;
                BLL.WelderViolationTypeService.AddWelderViolationType(newItem);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "680BBC56-1A10-4BCB-A861-4D71A45BABF9", "增加", newItem.WelderViolationTypeId);
            }

            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hides the dialog and triggers a postback in the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
