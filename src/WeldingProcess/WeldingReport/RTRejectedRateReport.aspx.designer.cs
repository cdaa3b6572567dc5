namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class RTRejectedRateReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel Panel5;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpUnitId;
        protected global::FineUIPro.DatePicker txtStarTime;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.DatePicker txtEndTime;
        protected global::FineUIPro.DropDownList drpChartType;
        protected global::FineUIPro.CheckBox ckb;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.Button btnSure;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table8;
        protected global::System.Web.UI.WebControls.GridView gvRtRepairRate;
        protected global::FineUIPro.Panel Panel2;
        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;
    }
}
