namespace FineUIPro.Web.CPT
{
    public partial class CPTReportList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Panel panelTopRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtSES_No;

        protected global::FineUIPro.TextBox txtContract_No;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.Button btnNoCpt;

        protected global::FineUIPro.Button btnDelete;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Window Window1;
    }
}
