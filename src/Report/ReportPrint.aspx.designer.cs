namespace FineUIPro.Web.Report
{
    public partial class ReportPrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::FineUIPro.ContentPanel ContentPanel1;

        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;

        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
