namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtId;
        protected global::FineUIPro.DropDownList drpAppliedDiscip;
        protected global::FineUIPro.TextBox txtJobNo;
        protected global::FineUIPro.DropDownList drpStage;
        protected global::FineUIPro.DropDownList drpPostBy;
        protected global::FineUIPro.DropDownList drpKeyword;
        protected global::FineUIPro.DatePicker txtEntryDate;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.TextArea txtDescription;
        protected global::FineUIPro.TextArea txtRootCause;
        protected global::FineUIPro.TextArea txtLessonLearned;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
