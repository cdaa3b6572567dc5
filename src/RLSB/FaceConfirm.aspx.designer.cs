namespace FineUIPro.Web.RLSB
{
    public partial class FaceConfirm
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl idet;
    }
}
