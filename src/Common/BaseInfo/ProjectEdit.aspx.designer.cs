namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtProjectCode;
        protected global::FineUIPro.TextBox txtProjectName;
        protected global::FineUIPro.DropDownList drpProjectType;
        protected global::FineUIPro.TextBox txtShortName;
        protected global::FineUIPro.DatePicker txtStartDate;
        protected global::FineUIPro.DatePicker txtEndDate;
        protected global::FineUIPro.TextBox txtProjectPrincipal;
        protected global::FineUIPro.TextBox txtConstructionPrincipal;
        protected global::FineUIPro.TextBox txtProjectAddress;
        protected global::FineUIPro.TextBox txtRemark;
        protected global::FineUIPro.CheckBox ckbIsClosed;
        protected global::FineUIPro.Label lb1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
