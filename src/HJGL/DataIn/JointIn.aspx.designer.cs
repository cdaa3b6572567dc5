namespace FineUIPro.Web.HJGL.DataIn
{
    public partial class JointIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.FileUpload FileExcel;

        protected global::FineUIPro.Button imgbtnImport;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button imgbtnUpload;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
