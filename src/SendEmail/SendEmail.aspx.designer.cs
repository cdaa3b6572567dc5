namespace FineUIPro.Web.SendEmail
{
    public partial class SendEmail
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm SimpleForm1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Tree tvMenu;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label lbUserNum;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label lbUser;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;
    }
}
