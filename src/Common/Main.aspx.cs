/*
 * A page class derived from PageBase whose Page_Load handler does no work of its own.
 */
namespace FineUIPro.Web.common
{
    using System;

    /// <summary>
    /// Main 的摘要说明。
    /// </summary>
    public partial class Main : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
