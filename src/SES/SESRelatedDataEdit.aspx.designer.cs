namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtCopy;

        protected global::FineUIPro.Button btnCopy;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.DropDownList drpDiscispline;

        protected global::FineUIPro.DropDownList drpContractor;

        protected global::FineUIPro.TextBox txtFO_NO;

        protected global::FineUIPro.DropDownList drpFOTypeId;

        protected global::FineUIPro.DropDownList drpPricing_Scheme;

        protected global::FineUIPro.TextBox txtVendor_NO;

        protected global::FineUIPro.DropDownList drpConstRecords;

        protected global::FineUIPro.DropDownList drpItem;

        protected global::FineUIPro.DropDownList drpOriginal_WC;

        protected global::FineUIPro.DropDownList drpCurrency;

        protected global::FineUIPro.TextBox txtMaterial_Group;

        protected global::FineUIPro.TextBox txtPurchase_Group;

        protected global::FineUIPro.TextBox txtCost_Element;

        protected global::FineUIPro.DropDownList drpType;

        protected global::FineUIPro.DropDownList drpContract_Admin;

        protected global::FineUIPro.DropDownList drpCost_Checker;

        protected global::FineUIPro.DropDownList drpBuyer;

        protected global::FineUIPro.DropDownList drpMain_Coordinator;

        protected global::FineUIPro.TextBox txtApplicant;

        protected global::FineUIPro.DropDownList drpUser_Representative;

        protected global::FineUIPro.DatePicker txtValidate_Date;

        protected global::FineUIPro.DatePicker txtExpire_Date;

        protected global::FineUIPro.DropDownList drpFCStatus;

        protected global::FineUIPro.TextBox txtContactPerson;

        protected global::FineUIPro.TextBox txtContract_Tel;

        protected global::FineUIPro.DropDownList drpAllocation;

        protected global::FineUIPro.NumberBox numProportion_of_FC_Definition;

        protected global::FineUIPro.NumberBox txtInitial_Budget;

        protected global::FineUIPro.NumberBox txtActual_Budget;

        protected global::FineUIPro.DropDownList drpConnectedTransaction;

        protected global::FineUIPro.NumberBox txtNumExceedLimit;

        protected global::FineUIPro.NumberBox txtRemainingDurationRate;

        protected global::FineUIPro.DropDownList drpIfExtend;

        protected global::FineUIPro.TextBox txtPreviousFO;

        protected global::FineUIPro.NumberBox txtInitialAllocation;

        protected global::FineUIPro.TextBox txtEMial;

        protected global::FineUIPro.TextBox txtMainHead;

        protected global::FineUIPro.TextBox txtMainHeadContact;

        protected global::FineUIPro.TextBox txtSafetyOfficer;

        protected global::FineUIPro.TextBox txtSafetyOfficerContact;

        protected global::FineUIPro.TextBox txtProjectManager;

        protected global::FineUIPro.TextBox txtProjectManagerContact;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
