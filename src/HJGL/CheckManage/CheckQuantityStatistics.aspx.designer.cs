namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class CheckQuantityStatistics
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtWorkAreaCode;

        protected global::FineUIPro.Label txtTestCategoryNumber;

        protected global::FineUIPro.Label txtAcceptanceCriteria;

        protected global::FineUIPro.Label txtTestingStandard;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
