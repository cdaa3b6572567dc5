namespace FineUIPro.Web.HJGL.TrustManage
{
    public partial class TrustManageItemEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label lblCH_TrustCode;

        protected global::FineUIPro.Label lblCH_TrustUnit;

        protected global::FineUIPro.Label lblInstallationName;

        protected global::FineUIPro.HiddenField hdCH_TrustUnitId;

        protected global::FineUIPro.HiddenField hdCH_InstallationId;

        protected global::FineUIPro.Label lblCH_TrustDate;

        protected global::FineUIPro.Label txtCH_TrustType;

        protected global::FineUIPro.Label lblCH_TrustMan;

        protected global::FineUIPro.Label lblCH_NDTMethod;

        protected global::FineUIPro.Label lblCH_NDTRate;

        protected global::FineUIPro.DropDownList drpCH_AcceptGrade;

        protected global::FineUIPro.DropDownList drpCH_NDTCriteria;

        protected global::FineUIPro.DropDownList drpCH_CheckUnit;

        protected global::FineUIPro.DropDownList drpCH_SlopeType;

        protected global::FineUIPro.DropDownList drpCH_WeldMethod;

        protected global::FineUIPro.TextBox txtCH_Remark;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
