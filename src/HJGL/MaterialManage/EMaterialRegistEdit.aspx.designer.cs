namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class EMaterialRegistEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Style1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label lbName;

        protected global::FineUIPro.Label lblProjectName;

        protected global::FineUIPro.TextBox txtUnitName;

        protected global::FineUIPro.TextBox txtEMaterialRegistCode;

        protected global::FineUIPro.TextBox txtDeliveryMan;

        protected global::FineUIPro.DatePicker txtEMaterialRegistDate;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.DropDownList drpWME_ID;

        protected global::FineUIPro.TextBox txtSpecificationsModel;

        protected global::FineUIPro.TextBox txtModels;

        protected global::FineUIPro.TextBox txtUnit;

        protected global::FineUIPro.NumberBox txtMaterialCount;

        protected global::FineUIPro.TextBox txtItemCode;

        protected global::FineUIPro.TextBox txtTestrecords;
    }
}
