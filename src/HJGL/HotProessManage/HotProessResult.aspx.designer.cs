namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.RadioButtonList rblIsOK;

        protected global::FineUIPro.Tree tvHotProessTrust;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.DropDownList drpProessTypes;

        protected global::FineUIPro.TextBox txtSearchNo;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::FineUIPro.TemplateField IsNeedHardTest;

        protected global::System.Web.UI.WebControls.CheckBox cbIsNeedHardTest;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.TemplateField HardIsOK;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.TemplateField IsOK;

        protected global::System.Web.UI.WebControls.CheckBox cbIsOK;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
