namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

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

        protected global::FineUIPro.Label lblWeldDailyReportNo;

        protected global::FineUIPro.Label lblUnit;

        protected global::FineUIPro.Label lblTabler;

        protected global::FineUIPro.Label lblTableDate;

        protected global::FineUIPro.Label lblbReportDate;

        protected global::FineUIPro.Label lblRemark;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
