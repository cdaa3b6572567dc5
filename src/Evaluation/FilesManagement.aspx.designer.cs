namespace FineUIPro.Web.Evaluation
{
    public partial class FilesManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtFO;

        protected global::FineUIPro.Tree tvFileManagement;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
