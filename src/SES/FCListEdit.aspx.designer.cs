namespace FineUIPro.Web.SES
{
    public partial class FCListEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtNo;

        protected global::FineUIPro.TextBox txtContract_Title;

        protected global::FineUIPro.TextBox txtFO_NO;

        protected global::FineUIPro.TextBox txtContractor;

        protected global::FineUIPro.TextBox txtContract_Admin;

        protected global::FineUIPro.TextBox txtCost_Checker;

        protected global::FineUIPro.TextBox txtBuyer;

        protected global::FineUIPro.TextBox txtMain_Coordinator;

        protected global::FineUIPro.TextBox txtPricing_Scheme;

        protected global::FineUIPro.TextBox txtItem;

        protected global::FineUIPro.TextBox txtMaterial_Group;

        protected global::FineUIPro.TextBox txtPurchase_Group;

        protected global::FineUIPro.TextBox txtCost_Element;

        protected global::FineUIPro.TextBox txtVendor_NO;

        protected global::FineUIPro.TextBox txtCurrency;

        protected global::FineUIPro.TextBox txtOriginal_WC;

        protected global::FineUIPro.TextBox txtType;

        protected global::FineUIPro.TextBox txtUser_Representative;

        protected global::FineUIPro.TextBox txtApplicant;

        protected global::FineUIPro.DatePicker txtValidate_Date;

        protected global::FineUIPro.DatePicker txtExpire_Date;

        protected global::FineUIPro.TextBox txtFC_Status;

        protected global::FineUIPro.TextBox txtContract_Person;

        protected global::FineUIPro.TextBox txtContract_Tel;

        protected global::FineUIPro.NumberBox txtTotal_Budget;

        protected global::FineUIPro.TextBox txtProportion_of_FC_Definition;

        protected global::FineUIPro.NumberBox txtActual_Budget;

        protected global::FineUIPro.TextBox txtKey_Contractor;

        protected global::FineUIPro.DatePicker txtFirst_Meeting;

        protected global::FineUIPro.DatePicker txtSecond_Meeting;

        protected global::FineUIPro.DatePicker txtThird_Meeting;

        protected global::FineUIPro.DatePicker txtFourth_Meeting;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Label Label2;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
