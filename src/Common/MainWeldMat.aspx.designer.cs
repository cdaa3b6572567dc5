namespace FineUIPro.Web.common
{
    public partial class MainWeldMat
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel2;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel Panel3;
        protected global::FineUIPro.Grid gvStock;
        protected global::FineUIPro.Panel Panel4;
        protected global::FineUIPro.Grid gvStockPlan;
        protected global::FineUIPro.Panel Panel5;
        protected global::FineUIPro.Panel Panel6;
        protected global::FineUIPro.Grid gvSupPlanUse;
        protected global::FineUIPro.Toolbar Toolbar5;
        protected global::FineUIPro.RadioButtonList rblIsUsing;
        protected global::FineUIPro.Panel Panel7;
        protected global::FineUIPro.Grid gvUsingPlan;
        protected global::FineUIPro.Window Window1;
    }
}
