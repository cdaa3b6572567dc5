namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectSave
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtProjectCode;
        protected global::FineUIPro.TextBox txtProjectName;
        protected global::FineUIPro.TextBox txtShortName;
        protected global::FineUIPro.TextBox txtProjectPrincipal;
        protected global::FineUIPro.DatePicker txtStartDate;
        protected global::FineUIPro.DatePicker txtEndDate;
        protected global::FineUIPro.TextBox txtProjectManager;
        protected global::FineUIPro.TextBox txtTechnicalPrincipal;
        protected global::FineUIPro.TextBox txtSecurePrincipal;
        protected global::FineUIPro.CheckBox ckbIsClosed;
        protected global::FineUIPro.DropDownList drpCreateMan;
        protected global::FineUIPro.DropDownList drpTestStandardId;
        protected global::FineUIPro.DropDownList drpCheckUnit;
        protected global::FineUIPro.TextBox txtWatchUnit;
        protected global::FineUIPro.TextBox txtRemark;
        protected global::FineUIPro.LinkButton UploadAttach;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.HiddenField hdCompileMan;
        protected global::FineUIPro.Window Window1;
    }
}
