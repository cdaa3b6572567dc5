namespace FineUIPro.Web.AttachFile
{
    public partial class webuploader
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar toolBar1;

        protected global::FineUIPro.Button btnSelectFiles;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button Button1;
    }
}
