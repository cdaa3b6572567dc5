namespace FineUIPro.Web.Welder
{
    public partial class PerformanceInquiry
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpProjectIdS;

        protected global::FineUIPro.DropDownList drpInstallation;

        protected global::FineUIPro.DropDownList drpUnitS;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpWED_IDS;

        protected global::FineUIPro.DatePicker txtStartDate;

        protected global::FineUIPro.DatePicker txtEndDate;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
