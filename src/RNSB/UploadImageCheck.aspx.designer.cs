namespace FineUIPro.Web.RNSB
{
    public partial class UploadImageCheck
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
