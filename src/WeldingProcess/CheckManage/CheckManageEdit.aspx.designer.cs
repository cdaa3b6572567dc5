namespace FineUIPro.Web.WeldingProcess.CheckManage
{
    public partial class CheckManageEdit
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

        protected global::FineUIPro.TextBox txtNDECode;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.DropDownList drpInstallation;

        protected global::FineUIPro.DatePicker txtNDEDate;

        protected global::FineUIPro.DropDownList drpNDEUnit;

        protected global::FineUIPro.DropDownList drpDetectionType;

        protected global::FineUIPro.TextBox txtPipelineCode;

        protected global::FineUIPro.DropDownList drpBatchTrust;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.CheckBox ckAllFilmDate;

        protected global::FineUIPro.CheckBox ckAllReportDate;

        protected global::FineUIPro.TextBox changeFilmDate;

        protected global::FineUIPro.TextBox changeReportDate;

        protected global::FineUIPro.TextBox changeId;

        protected global::FineUIPro.DatePicker txtFilmDate;

        protected global::FineUIPro.DatePicker txtReportDate;

        protected global::FineUIPro.NumberBox txtTotalFilm;

        protected global::FineUIPro.NumberBox txtPassFilm;

        protected global::FineUIPro.TextBox txtCheckResult;

        protected global::FineUIPro.DropDownList drpJudgeGrade;

        protected global::FineUIPro.DropDownList drpCheckDefects;

        protected global::FineUIPro.TextBox txtRepairLocation;

        protected global::FineUIPro.TextBox txtNDEReportNo;

        protected global::FineUIPro.TextBox txtRemark;
    }
}
