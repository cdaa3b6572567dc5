namespace FineUIPro.Web.Report
{
    public partial class FTEReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.TabStrip TabStrip1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Grid Grid3;

        protected global::FineUIPro.Grid Grid4;

        protected global::FineUIPro.Grid Grid5;

        protected global::FineUIPro.Grid Grid6;

        protected global::FineUIPro.Grid Grid7;

        protected global::FineUIPro.Grid Grid8;

        protected global::FineUIPro.Grid Grid9;

        protected global::FineUIPro.Grid Grid10;

        protected global::FineUIPro.Grid Grid11;

        protected global::FineUIPro.Grid Grid12;

        protected global::FineUIPro.Grid Grid13;

        protected global::FineUIPro.Grid Grid14;

        protected global::FineUIPro.Grid Grid15;
    }
}
