namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class RepairHotProessTrust
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtSearchNo;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.RadioButtonList rblPrint;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdTrustID;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtProjectName;

        protected global::FineUIPro.CheckBox cbIsPrint;

        protected global::FineUIPro.Label txtHotProessTrustCode;

        protected global::FineUIPro.Label drpCH_TrustUnit;

        protected global::FineUIPro.Label txtConstructionNo;

        protected global::FineUIPro.Label drpCH_TrustMan;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.DropDownList drpProessTypes;

        protected global::FineUIPro.TextBox txtIsoNo;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Window Window3;
    }
}
