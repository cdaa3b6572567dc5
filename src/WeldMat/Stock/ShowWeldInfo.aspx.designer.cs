namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class ShowWeldInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtName;
        protected global::FineUIPro.DropDownList drpWeldType;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
