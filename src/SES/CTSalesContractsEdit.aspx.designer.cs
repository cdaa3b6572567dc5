namespace FineUIPro.Web.SES
{
    public partial class CTSalesContractsEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtContractNumber;

        protected global::FineUIPro.TextBox txtContractTitle;

        protected global::FineUIPro.TextBox txtCustomer;

        protected global::FineUIPro.TextBox txtCustomerNum;

        protected global::FineUIPro.TextBox txtPriceType;

        protected global::FineUIPro.TextBox txtServiceType;

        protected global::FineUIPro.NumberBox txtContractPrice;

        protected global::FineUIPro.TextBox txtVAT;

        protected global::FineUIPro.DatePicker txtContracrTermStart;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.DatePicker txtContracrTermEnd;

        protected global::FineUIPro.TextBox txtStatus;

        protected global::FineUIPro.DropDownList drpDeptOfRevenue;

        protected global::FineUIPro.DropDownList drpConfirmedBy;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
