namespace FineUIPro.Web.RLSB
{
    public partial class WelderRead
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl idet;
    }
}
