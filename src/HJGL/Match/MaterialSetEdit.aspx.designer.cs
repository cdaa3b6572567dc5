namespace FineUIPro.Web.HJGL.Match
{
    public partial class MaterialSetEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtCode;

        protected global::FineUIPro.TextBox txtName;

        protected global::FineUIPro.TextBox txtStandard;

        protected global::FineUIPro.TextBox txtUNIT;

        protected global::FineUIPro.TextBox txtSteelName;

        protected global::FineUIPro.Label tempLable;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
