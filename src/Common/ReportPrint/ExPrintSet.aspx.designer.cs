namespace FineUIPro.Web.Common.ReportPrint
{
    public partial class ExPrintSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
