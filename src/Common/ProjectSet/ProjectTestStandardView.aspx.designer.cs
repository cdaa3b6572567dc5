namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectTestStandardView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtProject;
        protected global::FineUIPro.TextBox txtDetectionType;
        protected global::FineUIPro.TextBox txtTestStandardNames;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnClose;
    }
}
