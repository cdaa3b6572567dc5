namespace FineUIPro.Web.SES
{
    public partial class SSREdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtSES_No;
        protected global::FineUIPro.TextBox txtWorkOrder;
        protected global::FineUIPro.TextBox txtOp;
        protected global::FineUIPro.DropDownList drpRequisitionerId;
        protected global::FineUIPro.TextBox txtNetwork;
        protected global::FineUIPro.TextBox txtnop;
        protected global::FineUIPro.DropDownList drpDepartmentId;
        protected global::FineUIPro.TextBox txtContractNo;
        protected global::FineUIPro.DatePicker txtSubmmisionDate;
        protected global::FineUIPro.DatePicker txtCompletionDate;
        protected global::FineUIPro.TextBox txtAddress;
        protected global::FineUIPro.NumberBox txtNotReturnDay;
        protected global::FineUIPro.DatePicker txtEntryDate;
        protected global::FineUIPro.DatePicker txtReturnDate;
        protected global::FineUIPro.DropDownList drpContractAdmin;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
