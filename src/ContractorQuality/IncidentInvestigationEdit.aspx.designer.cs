namespace FineUIPro.Web.ContractorQuality
{
    public partial class IncidentInvestigationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DatePicker txtPunishDate;
        protected global::FineUIPro.TextBox txtLocation;
        protected global::FineUIPro.TextArea txtDescription;
        protected global::FineUIPro.DropDownList drpViolationInspector;
        protected global::FineUIPro.TextBox txtFO_No;
        protected global::FineUIPro.RadioButtonList rblSeType;
        protected global::FineUIPro.RadioButtonList rbIsFrame;
        protected global::FineUIPro.DropDownList drpContractRequester;
        protected global::FineUIPro.DropDownList drpPVTRequester;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnSubmit;
        protected global::FineUIPro.Button btnNoPass;
        protected global::FineUIPro.Button btnReturn;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.Window Window1;
    }
}
