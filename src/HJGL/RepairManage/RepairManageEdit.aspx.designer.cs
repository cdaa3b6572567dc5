namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairManageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpIsProjectClosed;
        protected global::FineUIPro.DropDownBox DropDownBox1;
        protected global::FineUIPro.SimpleForm SimpleForm2;
        protected global::FineUIPro.Label Label2;
        protected global::FineUIPro.CheckBoxList RadioButtonList1;
        protected global::FineUIPro.DropDownList drpNdtType;
        protected global::FineUIPro.DropDownList drpIsPrint;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel panel2;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnPrint;
        protected global::FineUIPro.Button btnPrint2;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.HiddenField hdCH_RepairID;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Label txtCH_RepairNo;
        protected global::FineUIPro.Label drpCH_TrustUnit;
        protected global::FineUIPro.Label drpInstallationId;
        protected global::FineUIPro.Label txtRepairTrustDate;
        protected global::FineUIPro.Label txtCH_TrustType;
        protected global::FineUIPro.Label drpCH_Tabler;
        protected global::FineUIPro.Label drpCH_NDTMethod;
        protected global::FineUIPro.Label drpCH_CheckUnit;
        protected global::FineUIPro.Label drpCH_NDTRate;
        protected global::FineUIPro.Label drpCH_AcceptGrade;
        protected global::FineUIPro.Label txtCH_NDTCriteria;
        protected global::FineUIPro.Label txtCH_ItemName;
        protected global::FineUIPro.Label drpCH_SlopeType;
        protected global::FineUIPro.Label drpCH_WeldMethod;
        protected global::FineUIPro.Label txtCH_Remark;
        protected global::FineUIPro.CheckBox ckbIsPrint;
        protected global::FineUIPro.Label lbPrinter;
        protected global::FineUIPro.Label lbPrintDate;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
    }
}
