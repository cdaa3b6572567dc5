namespace FineUIPro.Web.RLSB
{
    public partial class WelderTrain
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputText xunlianlabel;
    }
}
