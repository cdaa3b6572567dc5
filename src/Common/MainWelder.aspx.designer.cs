namespace FineUIPro.Web.common
{
    public partial class MainWelder
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
