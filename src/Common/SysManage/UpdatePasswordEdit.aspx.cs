/*
 * Changes one user's password in a popup window, taking the user id from the "userId" request
 * parameter. Accounts other than sysglyAccount must enter the current password, and its encrypted
 * form must equal the stored one. For sysglyAccount the old-password box is hidden and the check
 * is skipped. The new and confirmation values must match before the encrypted new password is
 * stored. The window then closes with a postback so the parent can refresh.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.common.SysManage
{
    public partial class UpdatePasswordEdit : PageBase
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
                // Close only hides the window on the client, with no postback and no save.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string userId = Request.Params["userId"];
                if (CurrUser.Account == Const.sysglyAccount)
                {
                    this.txtOldPassword.Hidden = true;
                    this.txtNewPassword.Focus();
                }
                if (!string.IsNullOrEmpty(userId))
                {
                    Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(userId);
                    if (user != null)
                    {
                        this.txtUserName.Text = user.UserName;
                        this.txtAccount.Text = user.Account;
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The id is read again on postback because the request still carries the page's
            // "userId" parameter. If no user is found, nothing happens.
            string userId = Request.Params["userId"];
            Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(userId);
            if (user != null)
            {
                if (CurrUser.Account != Const.sysglyAccount)
                {
                    if (string.IsNullOrEmpty(this.txtOldPassword.Text))
                    {
                        Alert.ShowInParent("请输入原密码！");
                        return;
                    }

                    // Passwords are compared in encrypted form: the typed old password is
                    // encrypted and checked against the stored value.
                    if (user.Password != BLL.Sys_UserService.EncryptionPassword(this.txtOldPassword.Text))
                    {
                        Alert.ShowInParent("原密码输入不正确！");
                        return;
                    }
                }
                if (this.txtNewPassword.Text != this.txtConfirmPassword.Text)
                {
                    Alert.ShowInParent("密码与确认密码输入不一致！");
                    return;
                }

                BLL.Sys_UserService.UpdatePassword(user.UserId, BLL.Sys_UserService.EncryptionPassword(this.txtNewPassword.Text));
                BLL.Sys_LogService.AddLog(Const.System_1, CurrUser.LoginProjectId, this.CurrUser.UserId, "修改密码");
                // Closing with a postback raises the parent's window close handler, which rebinds
                // its grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());               
            }
            
        }
        #endregion

        #region 确认密码
        /// <summary>
        /// 确认密码离开密码框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtConfirmPassword_Blur(object sender, EventArgs e)
        {
            // This only warns the user. btnSave_Click repeats the same check before saving.
            if (this.txtNewPassword.Text != this.txtConfirmPassword.Text)
            {
                Alert.ShowInParent("密码与确认密码输入不一致！");
            }
        }
        #endregion
    }
}
