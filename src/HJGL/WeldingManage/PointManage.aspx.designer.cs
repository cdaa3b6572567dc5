namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PointManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.DropDownList drpIsProjectClosed;
        protected global::FineUIPro.DropDownList drpProjectId;
        protected global::FineUIPro.DropDownList drpInstallation;
        protected global::FineUIPro.DropDownList drpIsClosed;
        protected global::FineUIPro.DropDownList drpIsQue;
        protected global::FineUIPro.DropDownList drpNDTRate;
        protected global::FineUIPro.DropDownList drpIsDJ;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnOpen;
        protected global::FineUIPro.Button btnSystemClose;
        protected global::FineUIPro.Button btnNDTPoint;
        protected global::FineUIPro.Button btnGeneratingOrder;
        protected global::FineUIPro.Button btnAgainGenerating;
        protected global::FineUIPro.Button btnOut;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Label lblBatchCode;
        protected global::FineUIPro.Label lblInstallName;
        protected global::FineUIPro.Label lblISC_Name;
        protected global::FineUIPro.Label lblSTE_Name;
        protected global::FineUIPro.Label lblExecStandardName;
        protected global::FineUIPro.Label lblJOTY_Name;
        protected global::FineUIPro.Label lblNDTR_Name;
        protected global::FineUIPro.CheckBox cbIsSpecial;
        protected global::FineUIPro.DatePicker txtBatchStartDate;
        protected global::FineUIPro.CheckBox cbBatchIsClosed;
        protected global::FineUIPro.Label lblBatchCloseDate;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpIsoNo;
        protected global::FineUIPro.DropDownList drpISO_Code;
        protected global::FineUIPro.DropDownList drpWelder;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.Button btnSelectColumn;
        protected global::FineUIPro.Button btnCancel;
        protected global::System.Web.UI.WebControls.CheckBoxList cblNDT;
        protected global::System.Web.UI.WebControls.HiddenField hdBatchDetailId;
        protected global::FineUIPro.DatePicker txtConfirmDate;
        protected global::System.Web.UI.WebControls.Label lblTrustDate;
        protected global::FineUIPro.DatePicker txtVICheckDate;
        protected global::System.Web.UI.WebControls.TextBox txtCheckAddress;
        protected global::System.Web.UI.WebControls.Label lbProessTypes;
        protected global::System.Web.UI.WebControls.CheckBox cbHotPass;
        protected global::System.Web.UI.WebControls.CheckBox cbHardPass;
        protected global::System.Web.UI.WebControls.CheckBox cbHotTrust;
        protected global::System.Web.UI.WebControls.CheckBox cbHotHard;
        protected global::FineUIPro.TextBox txtChecker;
        protected global::System.Web.UI.WebControls.TextBox txtRemark;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window4;
    }
}
