namespace FineUIPro.Web.CCP
{
    public partial class CcpEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpContract;

        protected global::FineUIPro.NumberBox txtCCP_No;

        protected global::FineUIPro.TextBox txtContractor_CN;

        protected global::FineUIPro.TextBox txtContractor_Eng;

        protected global::FineUIPro.TextBox txtContract_Title;

        protected global::FineUIPro.TextBox txtContract_Type;

        protected global::FineUIPro.TextBox txtPricing_Method;

        protected global::FineUIPro.NumberBox txtContract_Budget;

        protected global::FineUIPro.TextBox txtBuyer;

        protected global::FineUIPro.TextBox txtVendor_Code;

        protected global::FineUIPro.DropDownList drpPayment_Term;

        protected global::FineUIPro.Label lblBlank;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
