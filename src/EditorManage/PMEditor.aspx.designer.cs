namespace FineUIPro.Web.EditorManage
{
    public partial class PMEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.DropDownList drpJobType;
        protected global::FineUIPro.DropDownList drpJobStatus;
        protected global::FineUIPro.TextBox txtJobNO;
        protected global::FineUIPro.Button btnSearch;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.FileUpload fuAttachUrl;
        protected global::FineUIPro.HiddenField hdFileName;
        protected global::FineUIPro.Button btnImport;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::FineUIPro.DropDownList DropDowsnList1;
        protected global::FineUIPro.DropDownList DropDownList1;
        protected global::FineUIPro.DropDownList DropDownList2;
        protected global::FineUIPro.DropDownList DropDownList3;
        protected global::FineUIPro.DropDownList DropDownList4;
        protected global::FineUIPro.DropDownList DropDownList5;
        protected global::FineUIPro.DropDownList DropDownList6;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuView;
    }
}
