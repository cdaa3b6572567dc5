namespace FineUIPro.Web.Welder
{
    public partial class QualifiedProject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.DropDownList drpUnitId;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtWelderCodeS;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtWelderNameS;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label lblCode;

        protected global::FineUIPro.Label lblName;

        protected global::FineUIPro.CheckBox drpIsLimit;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.DropDownList drpType;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Button btnAdd;

        protected global::FineUIPro.Button btnQualificationAnalysis;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
