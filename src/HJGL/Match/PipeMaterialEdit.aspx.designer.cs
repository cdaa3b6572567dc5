namespace FineUIPro.Web.HJGL.Match
{
    public partial class PipeMaterialEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpMaterial;

        protected global::FineUIPro.TextBox lbName;

        protected global::FineUIPro.TextBox lbStandard;

        protected global::FineUIPro.TextBox lbUNIT;

        protected global::FineUIPro.NumberBox txtNeedCount;

        protected global::FineUIPro.Label tempLable;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
