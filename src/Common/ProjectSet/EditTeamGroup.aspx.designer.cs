namespace FineUIPro.Web.common.ProjectSet
{
    public partial class EditTeamGroup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DatePicker txtInTime;
        protected global::FineUIPro.DatePicker txtOutTime;
        protected global::FineUIPro.TextBox txtPhone;
        protected global::FineUIPro.DropDownList drpUnitType;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextArea txtProjectRange;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.Toolbar Toolbar5;
        protected global::FineUIPro.Button btnNew2;
        protected global::FineUIPro.Button btnDelete2;
        protected global::FineUIPro.TextBox txtTeamGroupCode;
        protected global::FineUIPro.TextBox txtTeamGroupName;
        protected global::FineUIPro.TextBox txtRemark;
    }
}
