namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class RepairNotice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window WindowAtt;
    }
}
