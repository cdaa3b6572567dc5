namespace FineUIPro.Web.ManHours
{
    public partial class AddManHours
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.DropDownList drpJobNo;
        protected global::FineUIPro.DropDownList drpDiscipline;
        protected global::FineUIPro.DropDownList drpEngineer;
        protected global::FineUIPro.TextBox txtAccount;
        protected global::FineUIPro.NumberBox txtManHours;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
