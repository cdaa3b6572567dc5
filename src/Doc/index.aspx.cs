/*
 * A page class for the Doc folder, derived directly from Page, whose load handler does nothing.
 */
namespace FineUIPro.Web.Doc
{
    using System;

    /// <summary>
    /// index 的摘要说明。
    /// </summary>
    public partial class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
