namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardTestResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtSearchNo;

        protected global::FineUIPro.Toolbar Toolbar7;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvHardTestTrust;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.HiddenField hdIndex;

        protected global::FineUIPro.Button btnView;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtIsoNo;

        protected global::FineUIPro.TextBox txtJointNo;

        protected global::FineUIPro.RadioButtonList rblState;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::System.Web.UI.WebControls.Label labNumber;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
