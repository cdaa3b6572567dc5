/*
 * Edits one record of mail parameters in a dialog opened from Email_Params_List, with only two
 * user fields, MailClassName and MailClassID. Page_Load fills the form from the record named by
 * the "id" request parameter. btnSubmit_Click looks that record up again and either inserts a new
 * one or updates the existing one. After saving it closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Email_Send
{
    public partial class Email_Params_Edit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form is filled only on the first request, so on a postback the values the user
            // typed are read as they stand and are not reset.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                Model.Email_Params email_Params = new Model.Email_Params();
                // Request.Params searches the query string, form, cookies and server variables for
                // "id". The list page passes it in the query string only when editing.
                email_Params = BLL.Email_Send.Email_ParamsService.GetEmail_ParamsPop(Request.Params["id"]);
                // If the lookup returns null, the text boxes stay empty and the form opens blank.
                if (email_Params != null)
                {
                    this.txtMailClassName.Text = email_Params.MailClassName;
                    this.txtMailClassID.Text = email_Params.MailClassID;
                }
            }
        }
        #endregion

        #region 保存记录
        /// <summary>
        /// 保存记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            {
                Model.Email_Params email_Params = new Model.Email_Params();
                email_Params = BLL.Email_Send.Email_ParamsService.GetEmail_ParamsPop(Request.Params["id"]);
                // The record is read again at save time rather than kept from Page_Load. Whether
                // it exists decides between insert and update.
                if (email_Params == null)
                {
                    // On insert, both the creator and the last updater are the current user, and
                    // both times are taken from DateTime.Now.
                    Model.Email_Params newEmail_Params = new Model.Email_Params
                    {
                        MailClassName = this.txtMailClassName.Text,
                        MailClassID = this.txtMailClassID.Text,
                        CreateName = this.CurrUser.UserName,
                        CreateTime = DateTime.Now,
                        UpdateName = this.CurrUser.UserName,
                        UpdateTime = DateTime.Now
                    };
                    BLL.Email_Send.Email_ParamsService.AddEmail_Params(newEmail_Params);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add Parameter information");

                    ShowNotify("Send Successfully!", MessageBoxIcon.Success);                // 关闭本窗体
                    // This hides the dialog and posts back the page that opened it. On the list
                    // page that runs Window1_Close, which rebinds the grid so the saved row
                    // appears.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    email_Params.MailClassName = this.txtMailClassName.Text;
                    email_Params.MailClassID = this.txtMailClassID.Text;
                    // CreateName is kept as stored and filled with the current user only when it
                    // is null. CreateTime is not touched on update.
                    email_Params.CreateName = email_Params.CreateName ?? this.CurrUser.UserName;
                    email_Params.UpdateName = this.CurrUser.UserName;
                    email_Params.UpdateTime = DateTime.Now;
                    BLL.Email_Send.Email_ParamsService.UpdateEmail_Params(email_Params);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Update Parameter information");

                    ShowNotify("Send Successfully!", MessageBoxIcon.Success);                // 关闭本窗体
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
            }
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Button rights for this page are looked up under a fixed menu id.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "C189A0D1-8676-449E-9F60-94993ACE403A");
            if (buttonList.Count() > 0)
            {
                // This only ever sets Hidden to false. Without the "Save" right, btnSubmit keeps
                // the state it has from the markup.
                if (buttonList.Contains("Save"))
                {
                    this.btnSubmit.Hidden = false;
                }
            }
        }
        #endregion
    }
}
