namespace FineUIPro.Web.EditorManage
{
    public partial class ProjectControlEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpJobType;
        protected global::FineUIPro.DropDownList drpJobStatus;
        protected global::FineUIPro.TextBox txtJobNO;
        protected global::FineUIPro.Button btnSearch;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.Button btnSync;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.FileUpload fuAttachUrl;
        protected global::FineUIPro.Button btnImport;
        protected global::FineUIPro.Button btnDownLoad;
        protected global::FineUIPro.TextBox hdFileName;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
        protected global::FineUIPro.MenuButton btnMenuView;
    }
}
