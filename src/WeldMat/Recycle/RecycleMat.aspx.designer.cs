namespace FineUIPro.Web.WeldMat.Recycle
{
    public partial class RecycleMat
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtWelderCode;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.TextBox txtUsingMan;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Label Label1;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuRecycleMat;

        protected global::FineUIPro.MenuButton btnRecycleFind;
    }
}
