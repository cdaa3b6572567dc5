namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class CancelTrust
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.CheckBox ckbCancelTrust;

        protected global::FineUIPro.TextBox txtCancelReason;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
