namespace FineUIPro.Web.FingerMark
{
    public partial class CheckFinger
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
