namespace FineUIPro.Web.Evaluation
{
    public partial class ExportDetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtFo;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.DatePicker StartTime;

        protected global::FineUIPro.Label lblto;

        protected global::FineUIPro.DatePicker EndTime;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window2;
    }
}
