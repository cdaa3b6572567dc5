/*
 * Code-behind with no logic of its own; its Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.common
{
    public partial class themes : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
