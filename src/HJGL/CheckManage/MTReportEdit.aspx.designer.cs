namespace FineUIPro.Web.HJGL.CheckManage {
    
    
    public partial class MTReportEdit {
        
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// PageManager1 control.
        /// </summary>
        protected global::FineUIPro.PageManager PageManager1;
        
        /// <summary>
        /// Panel1 control.
        /// </summary>
        protected global::FineUIPro.Panel Panel1;
        
        /// <summary>
        /// panelCenterRegion control.
        /// </summary>
        protected global::FineUIPro.Panel panelCenterRegion;
        
        /// <summary>
        /// Toolbar2 control.
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar2;
        
        /// <summary>
        /// ToolbarFill1 control.
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        
        /// <summary>
        /// btnSave control.
        /// </summary>
        protected global::FineUIPro.Button btnSave;
        
        /// <summary>
        /// SimpleForm1 control.
        /// </summary>
        protected global::FineUIPro.Form SimpleForm1;
        
        /// <summary>
        /// txtCH_TrustUnit control.
        /// </summary>
        protected global::FineUIPro.TextBox txtCH_TrustUnit;
        
        /// <summary>
        /// txtMTReportCode control.
        /// </summary>
        protected global::FineUIPro.TextBox txtMTReportCode;
        
        /// <summary>
        /// txtIsoNo control.
        /// </summary>
        protected global::FineUIPro.TextBox txtIsoNo;
        
        /// <summary>
        /// txtContractUnit control.
        /// </summary>
        protected global::FineUIPro.TextBox txtContractUnit;
        
        /// <summary>
        /// txtIso_No control.
        /// </summary>
        protected global::FineUIPro.TextBox txtIso_No;
        
        /// <summary>
        /// txtSpecifications control.
        /// </summary>
        protected global::FineUIPro.TextBox txtSpecifications;
        
        /// <summary>
        /// txtSteelCode control.
        /// </summary>
        protected global::FineUIPro.TextBox txtSteelCode;
        
        /// <summary>
        /// txtCH_NDTCriteria control.
        /// </summary>
        protected global::FineUIPro.TextBox txtCH_NDTCriteria;
        
        /// <summary>
        /// txtNDTR_Name control.
        /// </summary>
        protected global::FineUIPro.TextBox txtNDTR_Name;
        
        /// <summary>
        /// txtCH_AcceptGrade control.
        /// </summary>
        protected global::FineUIPro.TextBox txtCH_AcceptGrade;
        
        /// <summary>
        /// drpTestingTime control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpTestingTime;
        
        /// <summary>
        /// txtWME_Name control.
        /// </summary>
        protected global::FineUIPro.TextBox txtWME_Name;
        
        /// <summary>
        /// drpHotProessState control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpHotProessState;
        
        /// <summary>
        /// txtSurfaceState control.
        /// </summary>
        protected global::FineUIPro.TextBox txtSurfaceState;
        
        /// <summary>
        /// drpTestMethod control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpTestMethod;
        
        /// <summary>
        /// drpEquipmentName control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpEquipmentName;
        
        /// <summary>
        /// drpEquipmentModel control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpEquipmentModel;
        
        /// <summary>
        /// drpSensitivityTestBlock control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpSensitivityTestBlock;
        
        /// <summary>
        /// txtCurrentType control.
        /// </summary>
        protected global::FineUIPro.TextBox txtCurrentType;
        
        /// <summary>
        /// txtLiftingPower control.
        /// </summary>
        protected global::FineUIPro.TextBox txtLiftingPower;
        
        /// <summary>
        /// txtMagnetizationTime control.
        /// </summary>
        protected global::FineUIPro.TextBox txtMagnetizationTime;
        
        /// <summary>
        /// drpMagneticPowderType control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpMagneticPowderType;
        
        /// <summary>
        /// drpConcentration control.
        /// </summary>
        protected global::FineUIPro.DropDownList drpConcentration;
        
        /// <summary>
        /// txtImposingMethod control.
        /// </summary>
        protected global::FineUIPro.TextBox txtImposingMethod;
        
        /// <summary>
        /// txtPoleSpacing control.
        /// </summary>
        protected global::FineUIPro.TextBox txtPoleSpacing;
        
        /// <summary>
        /// txtPrinter control.
        /// </summary>
        protected global::FineUIPro.TextBox txtPrinter;
        
        /// <summary>
        /// txtPrintTime control.
        /// </summary>
        protected global::FineUIPro.DatePicker txtPrintTime;
        
        /// <summary>
        /// cbIsPrint control.
        /// </summary>
        protected global::FineUIPro.CheckBox cbIsPrint;
        
        /// <summary>
        /// hdReportCode control.
        /// </summary>
        protected global::FineUIPro.HiddenField hdReportCode;
        
        /// <summary>
        /// Grid1 control.
        /// </summary>
        protected global::FineUIPro.Grid Grid1;
        
        /// <summary>
        /// ToolbarSeparator1 control.
        /// </summary>
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        
        /// <summary>
        /// ToolbarText1 control.
        /// </summary>
        protected global::FineUIPro.ToolbarText ToolbarText1;
        
        /// <summary>
        /// ddlPageSize control.
        /// </summary>
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
