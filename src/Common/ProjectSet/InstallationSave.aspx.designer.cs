namespace FineUIPro.Web.common.ProjectSet
{
    public partial class InstallationSave
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.TextBox txtInstallationCode;

        protected global::FineUIPro.TextBox txtInstallationName;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Window Window1;
    }
}
