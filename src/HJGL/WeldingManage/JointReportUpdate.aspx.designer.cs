namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointReportUpdate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DatePicker txtWeldingDate;

        protected global::FineUIPro.DropDownList drpFloorWelder;

        protected global::FineUIPro.DropDownList drpCellWelder;

        protected global::FineUIPro.DropDownList drpLocation;
    }
}
