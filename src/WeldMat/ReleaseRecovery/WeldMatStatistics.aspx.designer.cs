namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class WeldMatStatistics
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelLeftRegion;
        protected global::FineUIPro.Toolbar Toolbar4;
        protected global::FineUIPro.DropDownList drpProjectId;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.Panel Panel2;
        protected global::FineUIPro.Panel panelTopRegion;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtWeldName;
        protected global::FineUIPro.DatePicker txtStarTime;
        protected global::FineUIPro.DatePicker txtEndTime;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnOut;
        protected global::FineUIPro.GroupField GroupField1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Panel panelBottomRegion;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.GroupField GroupField2;
    }
}
