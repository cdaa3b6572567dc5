namespace FineUIPro.Web.SES
{
    public partial class ContractorQualificationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtQueName;

        protected global::FineUIPro.TextArea txtQueDef;

        protected global::FineUIPro.DatePicker txtLimitStartDate;

        protected global::FineUIPro.DatePicker txtLimitEndDate;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Label lblAttach;

        protected global::FineUIPro.Button btnAttach;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.HiddenField hdAttachUrl;

        protected global::FineUIPro.HiddenField hdId;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window WindowAtt;
    }
}
