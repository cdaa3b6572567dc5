namespace FineUIPro.Web.EditorManage
{
    public partial class AreaConcernEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtSN;

        protected global::FineUIPro.DatePicker txtEntryDate;

        protected global::FineUIPro.DropDownList drpCreatedBy;

        protected global::FineUIPro.DropDownList drpCategoryCause;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
