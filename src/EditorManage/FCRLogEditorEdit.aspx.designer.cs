namespace FineUIPro.Web.EditorManage
{
    public partial class FCRLogEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtFCRNo;
        protected global::FineUIPro.DropDownList drpDiscipline;
        protected global::FineUIPro.DropDownList drpCategory;
        protected global::FineUIPro.DropDownList drpInitiator;
        protected global::FineUIPro.DropDownList drpDesignReason;
        protected global::FineUIPro.DropDownList drpCDI;
        protected global::FineUIPro.DatePicker txtTDCRecDate;
        protected global::FineUIPro.DatePicker txtFCRIssueDate;
        protected global::FineUIPro.DatePicker txtConReturnDate;
        protected global::FineUIPro.DropDownList drpCostYorN;
        protected global::FineUIPro.NumberBox txtCost;
        protected global::FineUIPro.DropDownList drpSchYorN;
        protected global::FineUIPro.NumberBox txtSchDay;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
