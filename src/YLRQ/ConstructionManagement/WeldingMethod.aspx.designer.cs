namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldingMethod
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

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddlWMECode;

        protected global::FineUIPro.DropDownBox ddlNDTCodes;

        protected global::FineUIPro.Grid Grid2;

        protected global::System.Web.UI.WebControls.Label lblProessTypes;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid3;

        protected global::FineUIPro.Window Window1;
    }
}
