/*
 * Page_Load copies the keyId, flag and grid request parameters into protected fields the page
 * markup can read; a missing parameter leaves the field null.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace FineUIPro.Web.RLSB
{
    public partial class FaceConfirm : System.Web.UI.Page
    {
        protected string flag = "";
        protected string keyId = "";
        protected string grid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            keyId = Request.Params["keyId"];
            flag = Request.Params["flag"];
            grid = Request.Params["grid"];
        }
    }
}
