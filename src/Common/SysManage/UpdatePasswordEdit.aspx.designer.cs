namespace FineUIPro.Web.common.SysManage
{
    public partial class UpdatePasswordEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtUserName;

        protected global::FineUIPro.Label txtAccount;

        protected global::FineUIPro.TextBox txtOldPassword;

        protected global::FineUIPro.TextBox txtNewPassword;

        protected global::FineUIPro.TextBox txtConfirmPassword;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
