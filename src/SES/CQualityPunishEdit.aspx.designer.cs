namespace FineUIPro.Web.SES
{
    public partial class CQualityPunishEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DatePicker txtPunishDate;
        protected global::FineUIPro.DatePicker txtPunishTime;
        protected global::FineUIPro.TextBox txtFO_No;
        protected global::FineUIPro.TextBox txtItemNo;
        protected global::FineUIPro.RadioButtonList rbIsFrame;
        protected global::FineUIPro.TextBox txtContractor;
        protected global::FineUIPro.TextBox txtDiscispline;
        protected global::FineUIPro.TextBox txtLocation;
        protected global::FineUIPro.TextBox txtViolationPerson;
        protected global::FineUIPro.TextBox txtDescription;
        protected global::FineUIPro.DropDownList drpViolationClause;
        protected global::FineUIPro.DropDownList drpViolationDegree;
        protected global::FineUIPro.NumberBox txtCompany;
        protected global::FineUIPro.NumberBox txtIndividual;
        protected global::FineUIPro.NumberBox txtBackcharge;
        protected global::FineUIPro.TextBox txtContractAdmin;
        protected global::FineUIPro.TextBox txtMainCoordinator;
        protected global::FineUIPro.TextBox txtMCDept;
        protected global::FineUIPro.TextBox txtUserRepresentative;
        protected global::FineUIPro.DropDownList drpViolationInspector;
        protected global::FineUIPro.TextBox txtInspectionDep;
        protected global::FineUIPro.DropDownList drpBYC_RU;
        protected global::FineUIPro.TextBox txtViolationRelatedSes;
        protected global::FineUIPro.DropDownList drpRequisitioner;
        protected global::FineUIPro.Panel Panel3;
        protected global::FineUIPro.Label lblAttach;
        protected global::FineUIPro.Button btnAttach;
        protected global::FineUIPro.GroupPanel GPRole;
        protected global::FineUIPro.TextBox txtSESNo;
        protected global::FineUIPro.DatePicker txtCompletionDate;
        protected global::FineUIPro.GroupPanel GPDep;
        protected global::FineUIPro.TextBox txtViolationRelatedSes1;
        protected global::FineUIPro.GroupPanel GPAudit;
        protected global::FineUIPro.RadioButtonList rbIsPass;
        protected global::FineUIPro.TextBox txtAuditResult;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.HiddenField hdId;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.Window WindowAtt;
    }
}
