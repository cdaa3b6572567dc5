namespace FineUIPro.Web.config
{
    public partial class enable_gzip_iis6
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
