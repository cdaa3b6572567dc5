namespace FineUIPro.Web.common.ProjectSet
{
    public partial class Installation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree trProjects;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
