namespace FineUIPro.Web.common.SysManage
{
    public partial class RoleListEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtRoleName;
        protected global::FineUIPro.CheckBox chkIsAuditFlow;
        protected global::FineUIPro.CheckBox chkIsAPPLeaderRole;
        protected global::FineUIPro.TextArea txtDef;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
