namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class MediaComprehensive
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpUnitId;

        protected global::FineUIPro.DropDownList drpWorkAreaId;

        protected global::FineUIPro.DropDownList drpMediumId;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button BtnAnalyse;

        protected global::FineUIPro.Button btnOut;

        protected global::System.Web.UI.WebControls.Label labNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
