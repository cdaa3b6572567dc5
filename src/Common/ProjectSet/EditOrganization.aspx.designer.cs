namespace FineUIPro.Web.common.ProjectSet
{
    public partial class EditOrganization
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.DropDownList drpUnitType;

        protected global::FineUIPro.DatePicker txtInTime;

        protected global::FineUIPro.DatePicker txtOutTime;

        protected global::FineUIPro.TextBox txtPhone;

        protected global::FineUIPro.TextArea txtProjectRange;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Button btnNew2;

        protected global::FineUIPro.Button btnDelete2;

        protected global::FineUIPro.Button btnSave;
    }
}
