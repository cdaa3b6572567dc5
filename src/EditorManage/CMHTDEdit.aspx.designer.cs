namespace FineUIPro.Web.EditorManage
{
    public partial class CMHTDEdit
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

        protected global::FineUIPro.DropDownList drpContractor;

        protected global::FineUIPro.DropDownList drpDiscipline;
    }
}
