namespace FineUIPro.Web.BaseInfo
{
    public partial class DisciplinesWBS
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.DropDownList drpTypeS;
        protected global::FineUIPro.TextBox txtDisciplinesWBSNameS;
        protected global::FineUIPro.DropDownList drpDepartmentIdS;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.HiddenField hfFormID;
        protected global::FineUIPro.TextBox txtDisciplinesWBSCode;
        protected global::FineUIPro.TextBox txtDisciplinesWBSName;
        protected global::FineUIPro.TextBox txtWBS;
        protected global::FineUIPro.DropDownList drpDepartId;
        protected global::FineUIPro.DropDownList drpType;
        protected global::FineUIPro.TextBox txtNetworkOper;
        protected global::FineUIPro.TextBox txtNetworkOper1;
        protected global::FineUIPro.TextBox txtWorkorderOper;
        protected global::FineUIPro.TextBox txtDesigner;
        protected global::FineUIPro.TextBox txtChecker;
        protected global::FineUIPro.TextBox txtApprover;
        protected global::FineUIPro.TextBox txtLeader;
        protected global::FineUIPro.TextBox txtRoles;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnAdd;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
