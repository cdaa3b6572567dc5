namespace FineUIPro.Web.HJGL.PersonManage
{
    public partial class WelderScoreEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Label lbWelder;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.TextBox txtProjectS;

        protected global::FineUIPro.TextBox txtUnitS;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.SimpleForm SimpleForm1;

        protected global::FineUIPro.HiddenField hfFormID;

        protected global::FineUIPro.TextBox txtProjectName;

        protected global::FineUIPro.TextBox txtUnitName;

        protected global::FineUIPro.NumberBox txtTotalJot;

        protected global::FineUIPro.NumberBox txtQualifiedJot;

        protected global::FineUIPro.TextArea txtWeldRange;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
