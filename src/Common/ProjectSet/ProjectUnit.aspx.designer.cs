namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectUnit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvProject;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Button btnSelectUnit;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
