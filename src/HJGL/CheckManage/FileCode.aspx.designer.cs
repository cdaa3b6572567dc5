namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class FileCode
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtCode;
    }
}
