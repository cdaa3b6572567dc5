namespace FineUIPro.Web.BaseInfo
{
    public partial class Depart
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
    }
}
