namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderViolationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtWelderCode;
        protected global::FineUIPro.TextBox txtWelderName;
        protected global::FineUIPro.DropDownList drpUnit;
        protected global::FineUIPro.DatePicker txtViolationDate;
        protected global::FineUIPro.DropDownList drpViolationFlag;
        protected global::FineUIPro.DropDownList drpViolationType;
        protected global::FineUIPro.DropDownList drpResults;
        protected global::FineUIPro.TextBox txtSpecialNote;
        protected global::FineUIPro.TextBox txtProject;
        protected global::FineUIPro.DropDownList drpRecordMan;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.HiddenField hdWelderId;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
