namespace FineUIPro.Web.SupportDocument
{
    public partial class GuideManual
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnBatchDownload;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.LinkButton lbtnUrl1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window WindowAtt;
    }
}
