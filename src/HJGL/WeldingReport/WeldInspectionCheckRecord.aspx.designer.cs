namespace FineUIPro.Web.HJGL.WeldingReport
{
    public partial class WeldInspectionCheckRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.DropDownList drpJointType;

        protected global::FineUIPro.DatePicker txtStartDate;

        protected global::FineUIPro.DatePicker txtEndDate;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button BtnSelect;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
