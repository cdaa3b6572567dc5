namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PointManageMove
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.GroupPanel GroupPanel1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpLeftProject;

        protected global::FineUIPro.DropDownList drpLeftBatchId;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Button Button3;

        protected global::FineUIPro.Button Button1;

        protected global::FineUIPro.Button Button2;

        protected global::FineUIPro.Button Button4;

        protected global::FineUIPro.GroupPanel GroupPanel2;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpRightBatchId;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Button btnCheckSelected;
    }
}
