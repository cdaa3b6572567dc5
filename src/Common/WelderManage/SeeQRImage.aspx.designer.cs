namespace FineUIPro.Web.common.WelderManage
{
    public partial class SeeQRImage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Image Image1;
    }
}
