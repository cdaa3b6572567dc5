namespace FineUIPro.Web
{
    public partial class LogOff
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
    }
}
