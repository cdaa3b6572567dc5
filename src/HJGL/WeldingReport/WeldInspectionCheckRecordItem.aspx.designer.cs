namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class WeldInspectionCheckRecordItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.RegionPanel RegionPanel1;

        protected global::FineUIPro.Region Region2;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpIsoId;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Button btnPrintNew;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label labNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
