namespace FineUIPro.Web.common.ProjectSet
{
    public partial class SelectUser
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList drpRole;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
