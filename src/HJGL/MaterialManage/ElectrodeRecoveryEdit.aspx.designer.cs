namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeRecoveryEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Style1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnAudit;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtEletrodeCode;
        protected global::FineUIPro.DatePicker txtElectrodeRecoveryDate;
        protected global::FineUIPro.DropDownList drpCompileMan;
        protected global::FineUIPro.DatePicker txtCompileDate;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar5;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.TextBox txtWelderCode;
        protected global::FineUIPro.DropDownList drpWME_ID;
        protected global::FineUIPro.TextBox txtElectrodeRecoveryModel;
        protected global::FineUIPro.TextBox txtElectrodeGrade;
        protected global::FineUIPro.TextBox txtBatchNumber;
        protected global::FineUIPro.TextBox txtInLibCode;
        protected global::FineUIPro.TextBox txtSpecifications;
        protected global::FineUIPro.TextBox txtUseSite;
        protected global::FineUIPro.TextBox txtWeldingMaterial;
        protected global::FineUIPro.NumberBox txtRecipientsCount;
        protected global::FineUIPro.NumberBox txtRecoveryCount;
        protected global::FineUIPro.TextBox txtGrantMan;
    }
}
