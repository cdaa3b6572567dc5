namespace FineUIPro.Web.common
{
    public partial class Main
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
