/*
 * Welder page that derives straight from System.Web.UI.Page, not PageBase, with a load handler
 * that runs no code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace FineUIPro.Web.common
{
    public partial class MainWelder : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
