namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class EWeldRHRecordEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Style1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label lbName;

        protected global::FineUIPro.Label lblProjectName;

        protected global::FineUIPro.TextBox txtEletrodeCode;

        protected global::FineUIPro.DatePicker txtCompileDate;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.NumberBox txtEWeldRHRecordMonth;

        protected global::FineUIPro.NumberBox txtEWeldRHRecordDay;

        protected global::FineUIPro.NumberBox txtEWeldRHRecordHours;

        protected global::FineUIPro.NumberBox txtRoomTemperature;

        protected global::FineUIPro.NumberBox txtHumidity;

        protected global::FineUIPro.TextBox txtRecordMan;

        protected global::FineUIPro.TextBox txtRemark;
    }
}
