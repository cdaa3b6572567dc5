namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtPipelineCode;

        protected global::FineUIPro.Button btnTreeSearch;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtWeldJointCode;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSelectColumn;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnBatchAdd;

        protected global::FineUIPro.Button btnOut2;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Window Window4;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;

        protected global::FineUIPro.MenuButton btnMenuDelAll;
    }
}
