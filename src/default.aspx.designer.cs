namespace FineUIPro.Web
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::System.Web.UI.WebControls.Label lbUserName;

        protected global::System.Web.UI.WebControls.Literal litModules;

        protected global::System.Web.UI.WebControls.Literal litMenu;

        protected global::System.Web.UI.WebControls.LinkButton btnLogOff;
    }
}
