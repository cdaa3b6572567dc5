namespace FineUIPro.Web.PublicInfo.ProcessControl
{
    public partial class StatisticsByMonthly
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpProjectType;

        protected global::FineUIPro.TextBox txtProjectShort;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.DatePicker txtYear;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button BtnAnalyse;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Label label2;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.Label label3;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.Label label4;

        protected global::FineUIPro.Toolbar Toolbar6;

        protected global::FineUIPro.Label label5;
    }
}
