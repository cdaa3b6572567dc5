namespace FineUIPro.Web.common.BaseInfo
{
    public partial class UnitView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtUnitCode;
        protected global::FineUIPro.TextBox txtUnitName;
        protected global::FineUIPro.TextBox txtUnitType;
        protected global::FineUIPro.TextBox txtCorporate;
        protected global::FineUIPro.TextBox txtTelephone;
        protected global::FineUIPro.TextBox txtFax;
        protected global::FineUIPro.TextBox txtAddress;
        protected global::FineUIPro.TextArea txtProjectRange;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnClose;
    }
}
