namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldReportEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList ddlProjectId;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.TextBox txtWeldDailyReportNo;

        protected global::FineUIPro.DropDownList ddlTabler;

        protected global::FineUIPro.DatePicker txtTableDate;

        protected global::FineUIPro.DatePicker txtReportDate;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button ckSelect;

        protected global::FineUIPro.DropDownList ddlBackingWelder;

        protected global::FineUIPro.DropDownList ddlCoverWelder;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
