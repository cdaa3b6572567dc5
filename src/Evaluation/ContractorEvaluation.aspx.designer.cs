namespace FineUIPro.Web.Evaluation
{
    public partial class ContractorEvaluation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdID;

        protected global::FineUIPro.TextBox txtFO_NO;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Button btnAddSafeS;

        protected global::FineUIPro.Button btnSendEmail;

        protected global::FineUIPro.Button btnExport;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
