namespace FineUIPro.Web.EditorManage
{
    public partial class TDCEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.DropDownList ddType;

        protected global::FineUIPro.DropDownList ddDisc;

        protected global::FineUIPro.NumberBox txtA1Pages;

        protected global::FineUIPro.DatePicker DatePicker1;

        protected global::FineUIPro.DatePicker DatePicker2;

        protected global::FineUIPro.DatePicker DatePicker3;

        protected global::FineUIPro.DatePicker DatePicker4;

        protected global::FineUIPro.DatePicker DatePicker5;

        protected global::FineUIPro.TextBox txtRemarks;

        protected global::FineUIPro.DatePicker DatePicker6;
    }
}
