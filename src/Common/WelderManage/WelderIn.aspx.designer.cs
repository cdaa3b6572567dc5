namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnAudit;

        protected global::FineUIPro.Button btnImport;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnDownLoad;

        protected global::FineUIPro.FileUpload fuAttachUrl;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label lblUnitName;

        protected global::FineUIPro.HiddenField hdFileName;

        protected global::FineUIPro.Label lblBottom;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
