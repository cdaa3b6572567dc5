namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockSelectDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.DropDownList drpUnitStore;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.CheckBox cbShowAll;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
