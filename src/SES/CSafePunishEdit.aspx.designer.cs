namespace FineUIPro.Web.SES
{
    public partial class CSafePunishEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DatePicker txtPunishDate;
        protected global::FineUIPro.DatePicker txtPunishTime;
        protected global::FineUIPro.DropDownList drpContractor;
        protected global::FineUIPro.DropDownList drpFO_No;
        protected global::FineUIPro.TextBox txtDiscispline;
        protected global::FineUIPro.TextBox txtLocation;
        protected global::FineUIPro.TextBox txtDescription;
        protected global::FineUIPro.NumberBox txtCompany;
        protected global::FineUIPro.NumberBox txtIndividual;
        protected global::FineUIPro.NumberBox txtBackcharge;
        protected global::FineUIPro.DropDownList drpViolationDegree;
        protected global::FineUIPro.TextBox txtContractAdmin;
        protected global::FineUIPro.TextBox txtMainCoordinator;
        protected global::FineUIPro.TextBox txtMCDept;
        protected global::FineUIPro.TextBox txtUserRepresentative;
        protected global::FineUIPro.DropDownList drpBYC_RU;
        protected global::FineUIPro.DropDownList drpViolationInspector;
        protected global::FineUIPro.TextBox txtInspectionDep;
        protected global::FineUIPro.GroupPanel GPRole;
        protected global::FineUIPro.TextBox txtSESNo;
        protected global::FineUIPro.DatePicker txtCompletionDate;
        protected global::FineUIPro.GroupPanel GPDep;
        protected global::FineUIPro.DropDownList drpSelectYesNo;
        protected global::FineUIPro.TextBox txtViolationRelatedSes;
        protected global::FineUIPro.TextBox txtDef;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
