namespace FineUIPro.Web.YLRQ.ReportInputOut
{
    public partial class WeldAppearance
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.RadioButtonList rblIsEnter;

        protected global::FineUIPro.TextBox txtWeldingCode;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.NumberBox txtMaxStaggerEdge;

        protected global::FineUIPro.NumberBox txtMaxAngularity;

        protected global::FineUIPro.NumberBox txtMaxUndercutDepth;

        protected global::FineUIPro.NumberBox txtMaxUndercutLength;

        protected global::FineUIPro.NumberBox txtMaxContinuousLength;

        protected global::FineUIPro.NumberBox txtWeldLegHeigth;

        protected global::FineUIPro.DropDownList ddlInspectConclusion;

        protected global::FineUIPro.DatePicker txtInspectTime;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid2;
    }
}
