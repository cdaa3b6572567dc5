namespace FineUIPro.Web.CPT
{
    public partial class SESReportToCPT
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelTopRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.DropDownList ddlCtDirector;

        protected global::FineUIPro.DropDownList ddlLastPayment;

        protected global::FineUIPro.TextBox txtCPTNO;

        protected global::FineUIPro.Button btnCancel;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.FileUpload cptAttachUrl;

        protected global::FineUIPro.Button btnAudit;

        protected global::FineUIPro.Button btnDownLoad;

        protected global::FineUIPro.Button btnExport;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator2;

        protected global::FineUIPro.ToolbarText ToolbarText2;

        protected global::FineUIPro.DropDownList DropDownList1;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid2;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label lblContract_Title;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.HiddenField hidFileName;

        protected global::FineUIPro.HiddenField hidCTGM;

        protected global::FineUIPro.Window Window1;
    }
}
