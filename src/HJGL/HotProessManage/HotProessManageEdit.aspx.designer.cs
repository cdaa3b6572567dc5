namespace FineUIPro.Web.HJGL.HotProessManage
{
    public partial class HotProessManageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdHotProessId;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.RadioButtonList rblIsPrint;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Button btnPrintNew;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtHotProessNo;

        protected global::FineUIPro.TextBox txtUnit;

        protected global::FineUIPro.TextBox txtProessMethod;

        protected global::FineUIPro.TextBox txtProessEquipment;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.DropDownList drpIsoNo;

        protected global::FineUIPro.TextBox txtSearchNo;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.Button btnCopy;

        protected global::FineUIPro.Button ckSelect;

        protected global::System.Web.UI.WebControls.Label lbJOT_JointNo;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::FineUIPro.NumberBox nbPointCount;

        protected global::FineUIPro.TextBox txtRequiredT;

        protected global::FineUIPro.TextBox txtActualT;

        protected global::FineUIPro.TextBox txtRequestTime;

        protected global::FineUIPro.TextBox txtActualTime;

        protected global::FineUIPro.DatePicker txtHotProessDate;

        protected global::FineUIPro.TextBox txtRecordChartNo;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Window Window4;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnAdd;

        protected global::FineUIPro.MenuButton btnDelete;
    }
}
