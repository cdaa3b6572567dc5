namespace FineUIPro.Web.common.SysManage
{
    public partial class ActiveXDown
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.LinkButton LbtnDownLoad;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.LinkButton btnFaceScanDownLoad;
        protected global::FineUIPro.Form FormBottom;
        protected global::FineUIPro.Label Label2;
    }
}
