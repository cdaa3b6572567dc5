namespace FineUIPro.Web.FingerMark
{
    public partial class CheckConfirm
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
