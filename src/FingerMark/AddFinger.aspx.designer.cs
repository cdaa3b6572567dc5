namespace FineUIPro.Web.FingerMark
{
    public partial class AddFinger
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    }
}
