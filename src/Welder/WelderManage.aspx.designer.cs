namespace FineUIPro.Web.Welder
{
    public partial class WelderManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtUnitName;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtWelderCodeS;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.TextBox txtWelderNameS;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtWorkCodeS;

        protected global::FineUIPro.TextBox txtClassS;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSync;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnIn;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuSync;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
