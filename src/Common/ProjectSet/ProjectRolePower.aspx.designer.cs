namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectRolePower
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.RegionPanel RegionPanel1;

        protected global::FineUIPro.Region Region3;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label lbSystemName;

        protected global::FineUIPro.Label lbRoleName;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnCancel;

        protected global::FineUIPro.Region Region1;

        protected global::FineUIPro.Tree tvProjectSystem;

        protected global::FineUIPro.Region Region4;

        protected global::FineUIPro.Tree tvRole;

        protected global::FineUIPro.Region Region2;

        protected global::FineUIPro.Tree tvMenu;
    }
}
