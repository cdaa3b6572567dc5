namespace FineUIPro.Web.YLRQ.EntrustedManagement
{
    public partial class ReworkCommissionPrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.TextBox txtEntrustCode;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label lblEntrustCode;

        protected global::System.Web.UI.WebControls.HiddenField hidEntrustCode;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid2;

        protected global::System.Web.UI.WebControls.Label lblProessTypes;
    }
}
