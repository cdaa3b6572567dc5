/*
 * Log-off page code: on first load only, it points the page's single hyperlink at Login.aspx, and
 * postbacks leave it unchanged.
 */
using System;

namespace FineUIPro.Web
{
    public partial class LogOff : System.Web.UI.Page
    {
        #region 加载页面
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.HyperLink1.NavigateUrl = "Login.aspx";
            }
        }
        #endregion
    }
}
