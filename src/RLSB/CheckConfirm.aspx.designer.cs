namespace FineUIPro.Web.RLSB
{
    public partial class CheckConfirm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
