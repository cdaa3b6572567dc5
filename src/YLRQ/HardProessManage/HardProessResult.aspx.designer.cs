namespace FineUIPro.Web.YLRQ.HardProessManage
{
    public partial class HardProessResult
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.HiddenField hdIndex;

        protected global::FineUIPro.TextBox txtWeldingCode;

        protected global::FineUIPro.RadioButtonList rblIsOk;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.DatePicker txtResultDate;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
