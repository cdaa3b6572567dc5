/*
 * On the first request, the identityCard request parameter is copied into the xunlianlabel input
 * so the rendered page carries it. Postbacks leave the input unchanged.
 */
using BLL;
using FineUIPro;
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.RLSB
{
    public partial class WelderTrain : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.xunlianlabel.Value = Request.Params["identityCard"];
            }
        }
    }
}
