namespace FineUIPro.Web.ContinuousPrint
{
    public partial class WeldingJointInspection
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Panel panelTopRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtProjectCode;

        protected global::FineUIPro.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Button btnWeldingRecord;

        protected global::System.Web.UI.WebControls.Label labNumber;

        protected global::System.Web.UI.WebControls.HiddenField hidProjectId;

        protected global::System.Web.UI.WebControls.HiddenField hidNDTR_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidJOTY_Group;

        protected global::System.Web.UI.WebControls.HiddenField hidVICheckDate;

        protected global::System.Web.UI.WebControls.HiddenField hidProjectName;

        protected global::FineUIPro.Window Window1;
    }
}
