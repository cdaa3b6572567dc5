namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class TestingReportPrompt
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpNDT;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.DropDownList drpCompleteReport;
        protected global::FineUIPro.Button btnOut;
        protected global::FineUIPro.Grid Grid1;
        protected global::System.Web.UI.WebControls.Label labNumber;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
    }
}
