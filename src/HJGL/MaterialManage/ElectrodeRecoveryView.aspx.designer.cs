namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeRecoveryView
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Style1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnPrint;
        protected global::FineUIPro.Label lbName;
        protected global::FineUIPro.Label lblProjectName;
        protected global::FineUIPro.Label lbEletrodeCode;
        protected global::FineUIPro.Label lbElectrodeRecoveryDate;
        protected global::FineUIPro.Label lbCompileMan;
        protected global::FineUIPro.Label lbCompileDate;
        protected global::FineUIPro.Label lbAuditMan;
        protected global::FineUIPro.Label lbAuditDate;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Window Window1;
    }
}
