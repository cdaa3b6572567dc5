namespace FineUIPro.Web.EditorManage
{
    public partial class PunchEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtTagNo;

        protected global::FineUIPro.TextBox txtArea;

        protected global::FineUIPro.DropDownList drpDiscipline;

        protected global::FineUIPro.TextBox txtDescription;

        protected global::FineUIPro.TextBox txtActionType;

        protected global::FineUIPro.DropDownList drpClass;

        protected global::FineUIPro.GroupPanel GroupPanel3;

        protected global::FineUIPro.TextBox txtRespUnitPerson;

        protected global::FineUIPro.TextBox txtBYCPerson;

        protected global::FineUIPro.GroupPanel GroupPanel4;

        protected global::FineUIPro.TextBox txtInitiatedBy;

        protected global::FineUIPro.DatePicker txtInitiatedByDate;

        protected global::FineUIPro.DatePicker txtPlanedFinishDate;

        protected global::FineUIPro.GroupPanel GroupPanel1;

        protected global::FineUIPro.DropDownList drpCTEChecker;

        protected global::FineUIPro.DatePicker txtCTECheckDate;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnCTEChecked;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
