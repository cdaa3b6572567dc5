namespace FineUIPro.Web.CCP
{
    public partial class CcpViewList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtCCP_No;

        protected global::FineUIPro.TextBox txtContract_No;

        protected global::FineUIPro.TextBox txtSES_No;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnExportCcp;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
