namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class WeldControl
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtExecStandardNameS;
        protected global::FineUIPro.TextBox txtISC_IsoNameS;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.HiddenField hfFormID;
        protected global::FineUIPro.DropDownList drpExecStandardId;
        protected global::FineUIPro.DropDownList drpISC_ID;
        protected global::FineUIPro.GroupPanel GroupPanel1;
        protected global::FineUIPro.SimpleForm SimpleForm2;
        protected global::FineUIPro.DropDownList drpJoty_Rate;
        protected global::FineUIPro.DropDownList drpJoty_Level;
        protected global::FineUIPro.GroupPanel GroupPanel2;
        protected global::FineUIPro.SimpleForm SimpleForm3;
        protected global::FineUIPro.DropDownList drpJoty_C_Rate;
        protected global::FineUIPro.DropDownList drpJoty_C_Level;
        protected global::FineUIPro.GroupPanel GroupPanel3;
        protected global::FineUIPro.SimpleForm SimpleForm4;
        protected global::FineUIPro.DropDownList drpJoty_D_Rate;
        protected global::FineUIPro.DropDownList drpJoty_D_Level;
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
