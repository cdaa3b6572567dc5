/*
 * Serves the login page: the first load focuses the user name box, sets the app download image and
 * link, and prefills the name from a "UserInfo" cookie. The login button passes the typed name,
 * password and remember flag to Sys_UserService.UserLogOn, then logs and redirects on success or
 * shows an error. A third handler opens an app download window.
 */
using System;
using FineUIPro;
using BLL;

namespace FineUIPro.Web
{
    public partial class Login : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so postbacks keep what the user typed.
            if (!IsPostBack)
            {
                this.tbxUserName.Focus();
                this.Image1.ImageUrl = "~/File\\Image\\APP下载地址.jpg";
                this.HyperLink3.NavigateUrl = BLL.Funs.APPUrl;
                if (Request.Cookies["UserInfo"] != null)
                {
                    if (Request.Cookies["UserInfo"]["username"] != null)
                    {
                        this.tbxUserName.Text = Request.Cookies["UserInfo"]["username"].ToString();
                    }
                    // Any UserInfo cookie ticks the remember box, even one without a username
                    // value.
                    this.savemessgae.Checked = true;
                }
            }
        }
        #endregion

        #region 登录按钮
        /// <summary>
        /// 登录按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string username = this.tbxUserName.Text;
            string password = this.tbxPassword.Text;
            bool savemessgae = this.savemessgae.Checked;
            bool ret = false;
            if (BLL.Sys_UserService.UserLogOn(username, password, savemessgae, this.Page))
            {
                ret = true;
            }
            if (ret)
            {
                // CurrUser is read only on the success branch, after UserLogOn has received this
                // page.
                BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "登陆成功！");
                Response.Redirect("~/default.aspx");
            }
            else
            {
                Alert.Show("账户与密码不匹配", MessageBoxIcon.Error);
            }
        }
        #endregion

        protected void blAPP_Click(object sender, EventArgs e)
        {
            // After the postback, a registered client script opens APPDownload.aspx in Window2 at
            // 300 by 300 pixels.
            PageContext.RegisterStartupScript(Window2.GetShowReference("APPDownload.aspx", "APP", System.Web.UI.WebControls.Unit.Pixel(300), System.Web.UI.WebControls.Unit.Pixel(300)));
        }
    }
}
