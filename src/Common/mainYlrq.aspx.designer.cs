namespace FineUIPro.Web.common
{
    public partial class mainYlrq
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel Panel2;
        protected global::FineUIPro.Panel Panel3;
        protected global::FineUIPro.Panel Panel4;
        protected global::FineUIPro.Panel Panel5;
        protected global::FineUIPro.Panel Panel6;
        protected global::FineUIPro.Panel Panel7;
    }
}
