namespace FineUIPro.Web.FingerMark
{
    public partial class UsingCheck
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText welderCode;
    }
}
