namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class UsingPlan
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label txt112;

        protected global::FineUIPro.RadioButtonList rblUsed;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.TextBox txtUsingMan;

        protected global::FineUIPro.TextBox txtInputMan;

        protected global::FineUIPro.TextBox txtUsingUnit;

        protected global::FineUIPro.Button btnSelect;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnImport;

        protected global::FineUIPro.Button btnConfirm;

        protected global::FineUIPro.Button btnAudit;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::FineUIPro.LinkButtonField lbtnConfirmFinish;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;
    }
}
