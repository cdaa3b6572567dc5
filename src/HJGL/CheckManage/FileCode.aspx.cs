/*
 * Fills the text box with the URL-decoded request parameter "code" when the page first loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class FileCode : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on postback, so the request value does not overwrite the box.
            if (!IsPostBack)
            {
                txtCode.Text = System.Web.HttpUtility.UrlDecode(Request.Params["code"]);
            }
        }
    }
}
