namespace FineUIPro.Web.ContinuousPrint
{
    public partial class TestRecordtPrint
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

        protected global::FineUIPro.DropDownList drpNDT;

        protected global::FineUIPro.DropDownList drpIsPrint;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnPrint;

        protected global::System.Web.UI.WebControls.Label lblContractor;

        protected global::System.Web.UI.WebControls.HiddenField hidCH_TrustID;

        protected global::System.Web.UI.WebControls.HiddenField hidJOT_JointDesc;

        protected global::System.Web.UI.WebControls.HiddenField hidISO_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidCH_NDTMethod;

        protected global::System.Web.UI.WebControls.HiddenField hidNDT_Code;

        protected global::System.Web.UI.WebControls.HiddenField hidSTE_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidSTE_ID2;

        protected global::System.Web.UI.WebControls.HiddenField hidWME_ID;

        protected global::System.Web.UI.WebControls.HiddenField hidWME_Name;

        protected global::FineUIPro.Window Window1;
    }
}
