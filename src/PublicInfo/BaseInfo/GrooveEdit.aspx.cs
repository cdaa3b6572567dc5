/*
 * Backs a pop-up form that adds or edits one groove-type record, chosen by whether GrooveTypeId is
 * in the request. On first load the code, name and remark of an existing record are copied into
 * the form. The save handler checks the button permission and the uniqueness of the code, then
 * writes the trimmed values through Base_GrooveTypeService and logs the action against the
 * record's id.
 */
using System;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class GrooveEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request so that a postback does not overwrite
            // what the user typed.
            if (!IsPostBack)
            {
                this.txtGrooveTypeCode.Focus();
                // Close hides the window on the client with no postback, so it never saves.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string grooveTypeId = Request.Params["GrooveTypeId"];
                if (!string.IsNullOrEmpty(grooveTypeId))
                {
                    Model.Base_GrooveType grooveType = BLL.Base_GrooveTypeService.GetGrooveTypeByGrooveTypeId(grooveTypeId);
                    if (grooveType != null)
                    {
                        this.txtGrooveTypeCode.Text = grooveType.GrooveTypeCode;
                        this.txtGrooveTypeName.Text = grooveType.GrooveTypeName;
                        this.txtRemark.Text = grooveType.Remark;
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
            // The id is taken from the request again on every save; empty selects the add path.
            string grooveTypeId = Request.Params["GrooveTypeId"];
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", string.IsNullOrEmpty(grooveTypeId) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // The code is trimmed before both the check and the save, so the stored code never
            // carries surrounding spaces.
            if (BLL.Base_GrooveTypeService.IsExistGrooveTypeCode(this.txtGrooveTypeCode.Text.Trim(), grooveTypeId))
            {
                Alert.ShowInTop("坡口代号已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.Base_GrooveType newGrooveType = new Model.Base_GrooveType
            {
                GrooveTypeCode = this.txtGrooveTypeCode.Text.Trim(),
                GrooveTypeName = this.txtGrooveTypeName.Text.Trim(),
                Remark = this.txtRemark.Text.Trim(),
            };
            // An edit passes the existing id to UpdateGrooveType; an add first gets a fresh id
            // from SQLHelper.GetNewID, and each path then logs that id.
            if (!string.IsNullOrEmpty(grooveTypeId))
            {
                newGrooveType.GrooveTypeId = grooveTypeId;
                BLL.Base_GrooveTypeService.UpdateGrooveType(newGrooveType);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", "修改", grooveTypeId);
            }
            else
            {
                newGrooveType.GrooveTypeId = BLL.SQLHelper.GetNewID(typeof(Model.Base_GrooveType));
                BLL.Base_GrooveTypeService.AddGrooveType(newGrooveType);
                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0012", "增加", newGrooveType.GrooveTypeId);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hiding with a postback tells the opening page the save finished.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
