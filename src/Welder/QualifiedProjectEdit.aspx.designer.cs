namespace FineUIPro.Web.Welder
{
    public partial class QualifiedProjectEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label lbWedlerName;

        protected global::FineUIPro.Label lbWedlerCode;

        protected global::FineUIPro.TextBox txtQualifiedProjectCode;

        protected global::FineUIPro.DatePicker txtLimitDate;

        protected global::FineUIPro.TextBox txtCertificateNo;

        protected global::FineUIPro.DatePicker txtCheckDate;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label lbTemp;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
