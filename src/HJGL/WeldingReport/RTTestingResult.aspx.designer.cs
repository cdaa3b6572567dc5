namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class RTTestingResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar4;
        protected global::FineUIPro.DropDownList drpProjectId;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.Label lblTrustUnit;
        protected global::FineUIPro.Label lblCH_NDTCriteria;
        protected global::FineUIPro.Label lblConstructionUnit;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.DatePicker txtReportDate;
        protected global::FineUIPro.Button btnPrint;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.Label lblOneRepairWeldCount;
        protected global::FineUIPro.Label lblTwoRepairWeldCount;
        protected global::FineUIPro.Label lblThreeRepairWeldCount;
        protected global::FineUIPro.Label lblOneRepairSliceCount;
        protected global::FineUIPro.Label lblTwoRepairSliceCount;
        protected global::FineUIPro.Label lblThreeRepairSliceCount;
        protected global::FineUIPro.Window Window1;
    }
}
