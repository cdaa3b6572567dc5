namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class PTReportEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtCH_TrustUnit;

        protected global::FineUIPro.TextBox txtPTReportCode;

        protected global::FineUIPro.TextBox txtWeldingCode;

        protected global::FineUIPro.TextBox txtContractUnit;

        protected global::FineUIPro.TextBox txtIso_No;

        protected global::FineUIPro.TextBox txtSpecifications;

        protected global::FineUIPro.TextBox txtSteelCode;

        protected global::FineUIPro.TextBox txtCH_NDTCriteria;

        protected global::FineUIPro.TextBox txtNDTR_Name;

        protected global::FineUIPro.TextBox txtCH_AcceptGrade;

        protected global::FineUIPro.DropDownList drpTestingTime;

        protected global::FineUIPro.TextBox txtWME_Name;

        protected global::FineUIPro.DropDownList drpHotProessState;

        protected global::FineUIPro.TextBox txtSurfaceState;

        protected global::FineUIPro.TextBox txtTestMethod;

        protected global::FineUIPro.TextBox txtPenetrantGrade;

        protected global::FineUIPro.TextBox txtCleaningGrade;

        protected global::FineUIPro.TextBox txtImagingGrade;

        protected global::FineUIPro.TextBox txtOsmoticTemperature;

        protected global::FineUIPro.TextBox txtImposingMethod;

        protected global::FineUIPro.TextBox txtObservationMethod;

        protected global::FineUIPro.TextBox txtSensitivityTestBlock;

        protected global::FineUIPro.TextBox txtTestBlock;

        protected global::FineUIPro.TextBox txtPermeationTime;

        protected global::FineUIPro.TextBox txtImagingTime;

        protected global::FineUIPro.CheckBox cbIsPrint;

        protected global::FineUIPro.TextBox txtPrinter;

        protected global::FineUIPro.HiddenField hdReportCode;

        protected global::FineUIPro.DatePicker txtPrintTime;

        protected global::FineUIPro.Label lb11;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
