namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectYlrqSave
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtProjectCode;
        protected global::FineUIPro.TextBox txtProjectName;
        protected global::FineUIPro.DatePicker txtStartDate;
        protected global::FineUIPro.DatePicker txtEndDate;
        protected global::FineUIPro.TextBox txtEquipmentName;
        protected global::FineUIPro.TextBox txtTagNum;
        protected global::FineUIPro.DropDownList drpCreateMan;
        protected global::FineUIPro.DropDownList ddlProjectPrincipal;
        protected global::FineUIPro.TextBox txtProductNum;
        protected global::FineUIPro.TextBox txtBodyMaterial;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
