namespace FineUIPro.Web.ManHours
{
    public partial class ManHours
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtUserName;

        protected global::FineUIPro.Tree tvUser;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.HiddenField hidpersonnel;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtJobNo;

        protected global::FineUIPro.DropDownList drpJobType;

        protected global::FineUIPro.DropDownList drpJobStatus;

        protected global::FineUIPro.RadioButtonList rblAutoPostBack;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnAddOther;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnEdit;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Window Window4;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton MenuAdd;

        protected global::FineUIPro.MenuButton btnMenuDel;
    }
}
