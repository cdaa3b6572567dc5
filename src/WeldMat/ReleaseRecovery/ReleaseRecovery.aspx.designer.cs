namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class ReleaseRecovery
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtTeamGroup;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.DatePicker txtStarTime;

        protected global::FineUIPro.Toolbar Toolbar6;

        protected global::FineUIPro.DatePicker txtEndTime;

        protected global::FineUIPro.Button btnTreeSearch;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.DropDownList drpStoreMan;

        protected global::FineUIPro.DropDownList drpWeldType;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Button btnPrint2;

        protected global::FineUIPro.GroupField GroupField2;

        protected global::FineUIPro.GroupField GroupField1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
