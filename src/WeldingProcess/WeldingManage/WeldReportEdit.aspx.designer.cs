namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class WeldReportEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.HiddenField hdTablerId;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtWeldingDailyCode;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.DropDownList drpInstallation;

        protected global::FineUIPro.DatePicker txtWeldingDate;

        protected global::FineUIPro.TextBox txtTabler;

        protected global::FineUIPro.DatePicker txtTableDate;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Label lbAmount;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button ckSelect;

        protected global::FineUIPro.DropDownList drpJointAttribute;

        protected global::FineUIPro.DropDownList drpWeldingLocation;

        protected global::FineUIPro.NumberBox txtSize;

        protected global::FineUIPro.NumberBox txtDia;

        protected global::FineUIPro.NumberBox txtThickness;

        protected global::FineUIPro.DropDownList drpWeldingMethod;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
