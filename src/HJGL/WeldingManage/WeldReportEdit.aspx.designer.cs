namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldReportEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.DropDownList drpUnit;

        protected global::FineUIPro.TextBox txtDailyReportNo;

        protected global::FineUIPro.DropDownList drpCHT_Tabler;

        protected global::FineUIPro.DatePicker txtCHT_TableDate;

        protected global::FineUIPro.DatePicker txtJOT_WeldDate;

        protected global::FineUIPro.TextBox txtJOT_Remark;

        protected global::FineUIPro.Label lbAmount;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button ckSelect;

        protected global::FineUIPro.DropDownList drpCellWelderCode;

        protected global::FineUIPro.DropDownList drpFloorWelderCode;

        protected global::FineUIPro.DropDownList drpCodeName;

        protected global::FineUIPro.DropDownList drpJointAttribute;

        protected global::FineUIPro.DropDownList drpLocation;

        protected global::FineUIPro.NumberBox txtDoneDin;

        protected global::FineUIPro.NumberBox txtDia;

        protected global::FineUIPro.TextBox txtSch;

        protected global::FineUIPro.DropDownList ddlWME_ID;

        protected global::System.Web.UI.WebControls.Label Label8;

        protected global::FineUIPro.DropDownList ddlWeldMat;

        protected global::FineUIPro.DropDownList ddlWeldSilk;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
