namespace FineUIPro.Web.ManHours
{
    public partial class AccountDisabled
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtJobNo;
        protected global::FineUIPro.TextBox txtJobTitle;
        protected global::FineUIPro.TextBox txtEngineer;
        protected global::FineUIPro.TextBox txtAccount;
        protected global::FineUIPro.RadioButtonList rblAccountDisabled;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
