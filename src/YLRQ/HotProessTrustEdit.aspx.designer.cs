namespace FineUIPro.Web.YLRQ
{
    public partial class HotProessTrustEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtProjectName;

        protected global::FineUIPro.TextBox txtHotProessTrustCode;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.TextBox txtConstructionNo;

        protected global::FineUIPro.DropDownList drpTrustMan;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button ckSelect;

        protected global::FineUIPro.TemplateField ProessTypes;

        protected global::System.Web.UI.WebControls.CheckBoxList cblProessTypes;

        protected global::FineUIPro.DatePicker txtTrustDate;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
