namespace FineUIPro.Web.Common.ProjectSet
{
    public partial class WorkAreaView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtProject;
        protected global::FineUIPro.TextBox txtWorkAreaCode;
        protected global::FineUIPro.TextBox txtInstallationName;
        protected global::FineUIPro.TextBox txtUnitName;
        protected global::FineUIPro.TextBox txtSupervisorUnitName;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnClose;
    }
}
