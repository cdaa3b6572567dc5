namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class RTReportEdit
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
        protected global::FineUIPro.TextBox txtRTReportCode;
        protected global::FineUIPro.TextBox txtWeldingCode;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.TextBox txtContractUnit;
        protected global::FineUIPro.TextBox txtIso_No;
        protected global::FineUIPro.TextBox txtSpecifications;
        protected global::FineUIPro.TextBox txtSteelCode;
        protected global::FineUIPro.TextBox txtCH_NDTCriteria;
        protected global::FineUIPro.TextBox txtTechnicalGrade;
        protected global::FineUIPro.TextBox txtNDTR_Name;
        protected global::FineUIPro.TextBox txtCH_AcceptGrade;
        protected global::FineUIPro.DropDownList drpTestingTime;
        protected global::FineUIPro.TextBox txtWME_Name;
        protected global::FineUIPro.DropDownList drpHotProessState;
        protected global::FineUIPro.DropDownList drpTransilluminationMode;
        protected global::FineUIPro.DropDownList drpEquipmentCode;
        protected global::FineUIPro.TextBox txtFocalSize;
        protected global::FineUIPro.TextBox txtFilmModel;
        protected global::FineUIPro.TextBox txtIntensifyingWay;
        protected global::FineUIPro.TextBox txtTubeVoltage;
        protected global::FineUIPro.DropDownList drpTubeCurrent;
        protected global::FineUIPro.DropDownList drpSourceType;
        protected global::FineUIPro.TextBox txtSourceActivity;
        protected global::FineUIPro.DropDownList drpImageQualityModel;
        protected global::FineUIPro.TextBox txtWireDiameterCode;
        protected global::FineUIPro.TextBox txtFocalLength;
        protected global::FineUIPro.TextBox txtExposureTime;
        protected global::FineUIPro.DropDownList drpFilmDensity;
        protected global::FineUIPro.TextBox txtEffectiveLength;
        protected global::FineUIPro.TextBox txtDeveloperTemperature;
        protected global::FineUIPro.TextBox txtDeveloperTime;
        protected global::FineUIPro.TextBox txtLineEnergy;
        protected global::FineUIPro.CheckBox cbIsPrint;
        protected global::FineUIPro.TextBox txtPrinter;
        protected global::FineUIPro.DatePicker txtPrintTime;
        protected global::FineUIPro.Label lb1;
        protected global::FineUIPro.HiddenField hdReportCode;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
