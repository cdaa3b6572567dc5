namespace FineUIPro.Web.common
{
    public partial class MainSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtKeyword;

        protected global::FineUIPro.TextBox txtContractNo;

        protected global::FineUIPro.DropDownList drpContractAdmin;

        protected global::FineUIPro.DropDownList drpPricingScheme;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnReset;

        protected global::FineUIPro.Button btnSure;
    }
}
