namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedEditorIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnImport;
        protected global::FineUIPro.Button btnDownLoad;
        protected global::FineUIPro.FileUpload fuAttachUrl;
        protected global::FineUIPro.HiddenField hdFileName;
    }
}
