namespace FineUIPro.Web.ManHours
{
    public partial class ManHoursActual
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnSelect;

        protected global::FineUIPro.DatePicker txtMonth;

        protected global::FineUIPro.HiddenField hidsIdArr;

        protected global::FineUIPro.HiddenField HiddenField1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddType;

        protected global::FineUIPro.TextBox txtAccount;

        protected global::FineUIPro.TextBox txtDescription;

        protected global::FineUIPro.NumberBox txtHours;

        protected global::FineUIPro.TextBox txttime;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;
    }
}
