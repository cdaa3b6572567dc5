namespace FineUIPro.Web.common.FileManage
{
    public partial class FileManageList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList DrpTemplateType;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Button btnDelete;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.DropDownList DropDownList2;

        protected global::FineUIPro.DropDownList DropDowsnList1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
