namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HotHardSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnGenerating;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpIsoNo;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
