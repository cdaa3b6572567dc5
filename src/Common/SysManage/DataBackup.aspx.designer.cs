namespace FineUIPro.Web.common.SysManage
{
    public partial class DataBackup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.LinkButton LbtnDownLoad;
    }
}
