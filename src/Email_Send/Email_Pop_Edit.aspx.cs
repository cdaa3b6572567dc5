/*
 * Loads and saves a single mail settings record identified by a fixed EmailID. That record holds
 * five text values (EmailFwq, EmailDk, EmailYx, EmailUsername, EmailPass) that the page reads and
 * writes one-to-one. Page_Load fills the text boxes from the record. btnSubmit_Click builds a
 * whole new object from the trimmed box contents and passes it to UpdateEmail_Pop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Email_Send
{
    public partial class Email_Pop_Edit : PageBase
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
                this.GetButtonPower();
                Model.Email_Pop email_Pop = new Model.Email_Pop();
                // The same fixed id is used here and in btnSubmit_Click, so the page always reads
                // and writes one record.
                email_Pop = BLL.Email_Send.Email_PopService.GetEmail_Pop("7EC5E991-B7A0-495A-90ED-2BE15370C959");
                // If no record exists for that id, the boxes stay empty.
                if (email_Pop != null)
                {
                    this.EmailFwq.Text = email_Pop.EmailFwq;
                    this.EmailDk.Text = email_Pop.EmailDk;
                    this.EmailYx.Text = email_Pop.EmailYx;
                    this.EmailUsername.Text = email_Pop.EmailUsername;
                    this.EmailPass.Text = email_Pop.EmailPass;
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
                // Every field is rebuilt from the form. CreateTime and CreateName are set to now
                // and the current user on every save, and times are stored as
                // DateTime.Now.ToString() text.
                Model.Email_Pop newEmail_Pop = new Model.Email_Pop
                {
                    EmailID = "7EC5E991-B7A0-495A-90ED-2BE15370C959",
                    EmailFwq = this.EmailFwq.Text.Trim(),
                    EmailDk = this.EmailDk.Text.Trim(),
                    EmailYx = this.EmailYx.Text.Trim(),
                    EmailUsername = this.EmailUsername.Text.Trim(),
                    EmailPass = this.EmailPass.Text.Trim(),
                    CreateTime = DateTime.Now.ToString(),
                    CreateName = this.CurrUser.UserName,
                    UpdateTime = DateTime.Now.ToString(),
                    UpdateName = this.CurrUser.UserName
                };
                // This always calls the update path, whether or not the record already exists. The
                // page has no insert branch.
                BLL.Email_Send.Email_PopService.UpdateEmail_Pop(newEmail_Pop);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Update Email information");

                // The dialog stays open after saving, unlike Email_Params_Edit, which hides its
                // window.
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Rights are looked up under this page's own fixed menu id. Without "Save", btnSubmit
            // keeps its markup state.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "D2C1FC96-CF5C-4D12-9DF2-101F9478EBCE");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    this.btnSubmit.Hidden = false;
                }
            }
        }
        #endregion
    }
}
