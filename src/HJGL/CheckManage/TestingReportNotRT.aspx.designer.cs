namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class TestingReportNotRT
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label lblTrustUnit;

        protected global::FineUIPro.Label lblConstructionUnit;

        protected global::FineUIPro.Label lblProjectCode;

        protected global::FineUIPro.Label lblProjectName;

        protected global::FineUIPro.Label lblProjectCodes;

        protected global::FineUIPro.Label lblCH_NDTCriteria;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label labNumber;

        protected global::FineUIPro.Window Window1;
    }
}
