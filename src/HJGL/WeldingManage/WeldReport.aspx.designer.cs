namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpProject;
        protected global::FineUIPro.DatePicker txtReportDate;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.HiddenField hdDReportID;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Label txtDReportID;
        protected global::FineUIPro.Label drpUnit;
        protected global::FineUIPro.Label drpInstall;
        protected global::FineUIPro.Label drpCHT_Tabler;
        protected global::FineUIPro.Label txtCHT_TableDate;
        protected global::FineUIPro.Label txtJOT_WeldDate;
        protected global::FineUIPro.Label txtJOT_Remark;
        protected global::FineUIPro.Label lbAmountInfo;
        protected global::FineUIPro.Grid Grid1;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
    }
}
