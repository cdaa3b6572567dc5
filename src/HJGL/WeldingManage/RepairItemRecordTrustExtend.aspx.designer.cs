namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class RepairItemRecordTrustExtend
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnCancel;

        protected global::FineUIPro.Button btnOut;

        protected global::System.Web.UI.WebControls.Label labNumber;

        protected global::System.Web.UI.WebControls.Label lbJOT_JointNoRepair;

        protected global::FineUIPro.DatePicker txtConfirmDate;

        protected global::System.Web.UI.WebControls.Label lblTrustDate;

        protected global::System.Web.UI.WebControls.Label lblCheckDate;

        protected global::FineUIPro.TextBox txtCheckAddress;

        protected global::System.Web.UI.WebControls.Label lblProessTypes;

        protected global::System.Web.UI.WebControls.HiddenField hdBatchDetailId;

        protected global::System.Web.UI.WebControls.CheckBox cbHotPass;

        protected global::System.Web.UI.WebControls.CheckBox cbHardPass;

        protected global::System.Web.UI.WebControls.CheckBox cbHotTrust;

        protected global::System.Web.UI.WebControls.CheckBox cbHotHard;

        protected global::FineUIPro.TextBox txtChecker;

        protected global::FineUIPro.TextBox txtRemark;
    }
}
