/*
 * Empty code-behind: loading the page runs no logic beyond its base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.config
{
    public partial class enable_gzip_iis6 : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
