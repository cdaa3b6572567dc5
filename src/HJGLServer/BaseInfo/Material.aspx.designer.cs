namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class Material
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtCode;
        protected global::FineUIPro.TextBox txtName;
        protected global::FineUIPro.DropDownList drpSteType;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.HiddenField hfFormID;
        protected global::FineUIPro.TextBox txtSte_Code;
        protected global::FineUIPro.TextBox txtSte_Name;
        protected global::FineUIPro.DropDownList drpMaterialClass;
        protected global::FineUIPro.DropDownList drpMaterialGroup;
        protected global::FineUIPro.DropDownList ddlSteType;
        protected global::FineUIPro.TextBox txtHardQuaStandard;
        protected global::FineUIPro.CheckBox cbIsUse;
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
