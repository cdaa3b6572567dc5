namespace FineUIPro.Web.common.ProjectSet
{
    public partial class WorkArea
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Tree tvProject;

        protected global::FineUIPro.TextBox txtWorkAreaCode;

        protected global::FineUIPro.TextBox txtWorkAreaName;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
