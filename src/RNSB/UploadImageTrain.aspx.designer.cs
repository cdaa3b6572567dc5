namespace FineUIPro.Web.RNSB
{
    public partial class UploadImageTrain
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
