namespace FineUIPro.Web
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.Panel Panel70;

        protected global::FineUIPro.TextBox tbxUserName;

        protected global::FineUIPro.TextBox tbxPassword;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.CheckBox savemessgae;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Button btnLogin;

        protected global::FineUIPro.Button btnReset;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Image Image1;

        protected global::FineUIPro.Panel Panel6;

        protected global::FineUIPro.HyperLink HyperLink1;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Label lbIE;

        protected global::FineUIPro.HyperLink HyperLink3;

        protected global::FineUIPro.Window Window2;
    }
}
