namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class MaterialClass
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtMaterialClassCodeS;

        protected global::FineUIPro.TextBox txtMaterialClassS;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.SimpleForm SimpleForm1;

        protected global::FineUIPro.HiddenField hfFormID;

        protected global::FineUIPro.TextBox txtMaterialClassCode;

        protected global::FineUIPro.TextBox txtMaterialClass;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
