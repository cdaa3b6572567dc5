namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairManageItemEdit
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
        protected global::FineUIPro.Label txtCH_RepairNo;
        protected global::FineUIPro.Label drpCH_TrustUnit;
        protected global::FineUIPro.Label drpInstallationId;
        protected global::FineUIPro.Label lblRepairTrustDate;
        protected global::FineUIPro.Label txtCH_TrustType;
        protected global::FineUIPro.Label drpCH_Tabler;
        protected global::FineUIPro.Label lblCH_NDTMethod;
        protected global::FineUIPro.Label lblIsoNo;
        protected global::FineUIPro.Label lblCH_NDTRate;
        protected global::FineUIPro.DropDownList drpCH_AcceptGrade;
        protected global::FineUIPro.TextBox txtCH_NDTCriteria;
        protected global::FineUIPro.DropDownList drpCH_CheckUnit;
        protected global::FineUIPro.DropDownList drpCH_SlopeType;
        protected global::FineUIPro.DropDownList drpCH_WeldMethod;
        protected global::FineUIPro.TextBox txtCH_Remark;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
