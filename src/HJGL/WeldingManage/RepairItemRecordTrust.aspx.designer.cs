namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class RepairItemRecordTrust
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpIsProjectClosed;

        protected global::FineUIPro.DropDownBox DropDownBox1;

        protected global::FineUIPro.SimpleForm SimpleForm2;

        protected global::FineUIPro.Label Label2;

        protected global::FineUIPro.CheckBoxList RadioButtonList1;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.RadioButtonList rblIsTrust;

        protected global::FineUIPro.Label lbDef;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnSave2;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label lbExtendedNum;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.TextBox txtCheckPlace;

        protected global::FineUIPro.TextBox txtTrustRemark;

        protected global::FineUIPro.TextBox txtCheckPerson;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuExtend;
    }
}
