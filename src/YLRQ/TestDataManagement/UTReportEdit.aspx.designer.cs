namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class UTReportEdit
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
        protected global::FineUIPro.TextBox txtUTReportCode;
        protected global::FineUIPro.TextBox txtWeldingCode;
        protected global::FineUIPro.TextBox txtContractUnit;
        protected global::FineUIPro.TextBox txtIso_No;
        protected global::FineUIPro.TextBox txtSpecifications;
        protected global::FineUIPro.TextBox txtSteelCode;
        protected global::FineUIPro.TextBox txtCH_NDTCriteria;
        protected global::FineUIPro.DropDownList drpTechnicalGrade;
        protected global::FineUIPro.TextBox txtNDTR_Name;
        protected global::FineUIPro.TextBox txtCH_AcceptGrade;
        protected global::FineUIPro.DropDownList drpTestingTime;
        protected global::FineUIPro.TextBox txtWME_Name;
        protected global::FineUIPro.TextBox txtSlopeType;
        protected global::FineUIPro.DropDownList drpHotProessState;
        protected global::FineUIPro.DropDownList drpDetectionSurface;
        protected global::FineUIPro.TextBox txtSurfaceState;
        protected global::FineUIPro.DropDownList drpEquipmentCode;
        protected global::FineUIPro.DropDownList drpStandardTestBlock;
        protected global::FineUIPro.DropDownList drpStandardTestBlock2;
        protected global::FineUIPro.TextBox txtProbeType;
        protected global::FineUIPro.TextBox txtSurfaceCompensation;
        protected global::FineUIPro.TextBox txtScanningRate;
        protected global::FineUIPro.DropDownList drpDetectionSensitivity;
        protected global::FineUIPro.DropDownList drpCouplingAgent;
        protected global::FineUIPro.TextBox txtPrinter;
        protected global::FineUIPro.DatePicker txtPrintTime;
        protected global::FineUIPro.CheckBox cbIsPrint;
        protected global::FineUIPro.HiddenField hdReportCode;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
