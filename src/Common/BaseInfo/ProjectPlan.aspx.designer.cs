namespace FineUIPro.Web.common.BaseInfo
{
    public partial class ProjectPlan
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.HiddenField hdWeldId;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnAdd;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.TextBox txtRemark;
        protected global::FineUIPro.Window Window1;
    }
}
