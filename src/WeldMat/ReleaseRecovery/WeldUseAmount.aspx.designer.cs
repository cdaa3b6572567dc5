namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class WeldUseAmount
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.RegionPanel RegionPanel1;

        protected global::FineUIPro.Region Region1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpProject;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.DatePicker txtStarTime;

        protected global::FineUIPro.DatePicker txtEndTime;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button BtnAnalyse;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.Region Region2;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
