namespace FineUIPro.Web.common.ReportPrint
{
    public partial class PrintDesigner
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DropDownList drpPrintReport;
        protected global::FineUIPro.Button btnReportDesigner;
    }
}
