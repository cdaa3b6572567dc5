namespace FineUIPro.Web.common.ProjectSet
{
    public partial class WorkAreaEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.TextBox txtWorkAreaCode;

        protected global::FineUIPro.TextBox txtWorkAreaName;

        protected global::FineUIPro.DropDownList drpInstallation;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.DropDownList drpSupervisorUnit;

        protected global::FineUIPro.TextArea txtDef;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
