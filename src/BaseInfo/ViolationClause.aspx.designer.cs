namespace FineUIPro.Web.BaseInfo
{
    public partial class ViolationClause
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Tree tvViolationClause;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
