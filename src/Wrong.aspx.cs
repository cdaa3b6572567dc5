using System;
using System.Web;

namespace FineUIPro.Web
{
    /// <summary>
    /// The message of Global.asax's error path: Message=0 a request refused by request validation,
    /// MessageText the message of a FriendlyException.
    /// </summary>
    public partial class Wrong : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Params["Message"] == "0")
            {
                this.lblMessage.Text = "提交的内容中含有不允许的字符，请求已被拒绝。";
            }
            else
            {
                this.lblMessage.Text = HttpUtility.HtmlEncode(Request.Params["MessageText"]);
            }
        }
    }
}
