/*
 * Demo layout page whose only logic is a button that steps its icon through a fixed cycle on each
 * click.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FineUIPro;


namespace FineUIPro.Web.common
{
    public partial class main_bootstrap_pure : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btnCustomIcon_Click(object sender, EventArgs e)
        {
            // The cycle is ZhupingLight, then SearchAddLight, then SearchLight, then back; any
            // other starting icon goes to ZhupingLight.
            if (btnCustomIcon.IconFont == IconFont.ZhupingLight)
            {
                btnCustomIcon.IconFont = IconFont.SearchAddLight;
            }
            else if (btnCustomIcon.IconFont == IconFont.SearchAddLight)
            {
                btnCustomIcon.IconFont = IconFont.SearchLight;
            }
            else
            {
                btnCustomIcon.IconFont = IconFont.ZhupingLight;
            }
        }
    }
}
