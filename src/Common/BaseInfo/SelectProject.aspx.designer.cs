namespace FineUIPro.Web.common.BaseInfo
{
    public partial class SelectProject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtProjectCode;
        protected global::FineUIPro.TextBox txtProjectName;
        protected global::FineUIPro.Button btnQuery;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
