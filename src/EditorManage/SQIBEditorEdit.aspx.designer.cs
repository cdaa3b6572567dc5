namespace FineUIPro.Web.EditorManage
{
    public partial class SQIBEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DatePicker txtSQIB_PressureVessel;
        protected global::FineUIPro.DatePicker txtSQIB_PressurePiping;
        protected global::FineUIPro.DatePicker txtSQIB_SQIB;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
