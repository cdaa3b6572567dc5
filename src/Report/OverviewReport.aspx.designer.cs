namespace FineUIPro.Web.Report
{
    public partial class OverviewReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.TabStrip TabStrip1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtJobNo;

        protected global::FineUIPro.TextBox txtProjectManger;

        protected global::FineUIPro.TextBox txtEngineeringManager;

        protected global::FineUIPro.TextBox txtEngineer;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnGaExport;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Grid Grid3;

        protected global::FineUIPro.Grid Grid4;

        protected global::FineUIPro.Window WindowExport;

        protected global::FineUIPro.ContentPanel ContentPanel3;

        protected global::System.Web.UI.ScriptManager ScriptManager2;
    }
}
