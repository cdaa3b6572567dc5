namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataContractManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpFileType;

        protected global::FineUIPro.DatePicker txtOccurDate;

        protected global::FineUIPro.TextBox txtFileName;

        protected global::FineUIPro.DropDownList drpBycDept;

        protected global::FineUIPro.DropDownList drpUploadMan;

        protected global::FineUIPro.DatePicker txtUploadDate;

        protected global::FineUIPro.TextBox txtContractor;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Label lblAttach;

        protected global::FineUIPro.Button btnAttach;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.HiddenField hdAttachUrl;

        protected global::FineUIPro.HiddenField hdId;

        protected global::FineUIPro.TextBox txtFoNo;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window WindowAtt;
    }
}
