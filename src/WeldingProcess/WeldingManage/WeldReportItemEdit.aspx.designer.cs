namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class WeldReportItemEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtPipelineCode;

        protected global::FineUIPro.Button btnQuery;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpWeldType;

        protected global::FineUIPro.DropDownList drpCoverWelderId;

        protected global::FineUIPro.DropDownList drpBackingWelderId;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnAccept;
    }
}
