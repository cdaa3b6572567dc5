/*
 * Page made only of layout panels; its load handler checks for the first request, but runs no code
 * on first load or on postback.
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
    public partial class mainYlrq : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {                
            }
        }
        #endregion
    }
}
