namespace FineUIPro.Web.PublicInfo.FileControl
{
    public partial class DomesticLawsRegulationsEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtDomesticLawsRegulationsCode;
        protected global::FineUIPro.TextBox txtDomesticLawsRegulationsName;
        protected global::FineUIPro.TextArea txtAbstract;
        protected global::FineUIPro.DropDownList drpCompileMan;
        protected global::FineUIPro.DatePicker txtCompileDate;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnAttachUrl;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.Window WindowAtt;
    }
}
