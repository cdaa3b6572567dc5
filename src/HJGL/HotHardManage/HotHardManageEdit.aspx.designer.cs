namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HotHardManageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.TextBox txtSearchNo;
        protected global::FineUIPro.Toolbar Toolbar6;
        protected global::FineUIPro.DropDownList drpProjectId;
        protected global::FineUIPro.Toolbar Toolbar5;
        protected global::FineUIPro.DatePicker txtDate;
        protected global::FineUIPro.Toolbar Toolbar4;
        protected global::FineUIPro.RadioButtonList rblPrint;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.HiddenField hdHardTestReportId;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.Button btnPrint;
        protected global::FineUIPro.Button btnPrint2;
        protected global::FineUIPro.CheckBox cbIsPrint;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Label txtHotHardCode;
        protected global::FineUIPro.Label txtCH_TrustUnit;
        protected global::FineUIPro.TextBox txtTestMethod;
        protected global::FineUIPro.Label txtTestDate;
        protected global::FineUIPro.Label txtInstrumentType;
        protected global::FineUIPro.Label txtEquipmentName;
        protected global::FineUIPro.Label txtTestStandard;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.TextBox txtIsoNo;
        protected global::FineUIPro.TextBox txtJointNo;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
    }
}
