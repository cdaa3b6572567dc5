namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpUnitS;

        protected global::FineUIPro.TextBox txtCodeS;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtNameS;

        protected global::FineUIPro.TextBox txtWorkCodeS;

        protected global::FineUIPro.TextBox txtClassS;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnIn;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ImageField imgUrl;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window WindowWelderSave;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window WindowPersonQualifiedProject;

        protected global::FineUIPro.Window WindowWelderItem;

        protected global::FineUIPro.Window WelderScoreEdit;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
