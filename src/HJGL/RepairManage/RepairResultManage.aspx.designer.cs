namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairResultManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panel2;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtBatchCode;

        protected global::FineUIPro.TextBox txtIsoNo;

        protected global::FineUIPro.DropDownList drpNdtType;

        protected global::FineUIPro.DropDownList drpState;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.CheckBox ckbIsExp;

        protected global::FineUIPro.CheckBox ckbIsFilm;

        protected global::FineUIPro.ToolbarFill ToolbarFill3;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnSee;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.RadioButtonList cblCheckState;

        protected global::System.Web.UI.WebControls.CheckBox cbShootingNum;

        protected global::FineUIPro.TextBox TextBox1;

        protected global::FineUIPro.DatePicker DatePicker1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator2;

        protected global::FineUIPro.ToolbarText ToolbarText2;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
