namespace FineUIPro.Web.common.BaseInfo
{
    public partial class OrganizationParticular
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
    }
}
