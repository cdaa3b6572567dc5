namespace FineUIPro.Web.Report
{
    public partial class ProjectManhourReport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpJobStatus;

        protected global::FineUIPro.TextBox txtJobNo;

        protected global::FineUIPro.TextBox txtAccount;

        protected global::FineUIPro.DropDownList drpName;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnExport;

        protected global::FineUIPro.DropDownList DropDowsnList1;

        protected global::FineUIPro.DropDownList DropDownList1;

        protected global::FineUIPro.DropDownList DropDownList2;

        protected global::FineUIPro.DropDownList DropDownList3;

        protected global::FineUIPro.DropDownList DropDownList4;

        protected global::FineUIPro.DropDownList DropDownList5;

        protected global::FineUIPro.DropDownList DropDownList6;

        protected global::FineUIPro.DropDownList DropDownList7;

        protected global::FineUIPro.DropDownList DropDownList8;

        protected global::FineUIPro.DropDownList DropDownList9;

        protected global::FineUIPro.DropDownList DropDownList10;

        protected global::FineUIPro.DropDownList DropDownList11;

        protected global::FineUIPro.DropDownList DropDownList12;

        protected global::FineUIPro.DropDownList DropDownList13;

        protected global::FineUIPro.DropDownList DropDownList14;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
