namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class StatisticsSampleTable
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.RegionPanel RegionPanel1;
        protected global::FineUIPro.Region Region1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.DropDownList drpProject;
        protected global::FineUIPro.TextBox txtIsoNo;
        protected global::FineUIPro.DropDownList drpWelded;
        protected global::FineUIPro.DropDownList drpNdtType;
        protected global::FineUIPro.DropDownList drpState;
        protected global::FineUIPro.CheckBox ckbHotPress;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.Button BtnAnalyse;
        protected global::FineUIPro.Button btnOut;
        protected global::FineUIPro.Region Region2;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
