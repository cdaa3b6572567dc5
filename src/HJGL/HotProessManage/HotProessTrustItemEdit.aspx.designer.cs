//------------------------------------------------------------------------------
// Designer file of the written joint window: the controls its code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessTrustItemEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.TextBox txtIsoNo;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnAccept;
        protected global::FineUIPro.Grid Grid1;
    }
}
