namespace FineUIPro.Web.EditorManage
{
    public partial class CMEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.GroupPanel GroupPanel1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.DatePicker txtCM_CC_RevisedStart;
        protected global::FineUIPro.CheckBox cbCM_CC_RevisedStart;
        protected global::FineUIPro.DatePicker txtCM_CC_RevisedEnd;
        protected global::FineUIPro.CheckBox cbCM_CC_RevisedEnd;
        protected global::FineUIPro.NumberBox txtCM_CC_AcutalProgress;
        protected global::FineUIPro.GroupPanel GroupPanel8;
        protected global::FineUIPro.Form Form3;
        protected global::FineUIPro.DatePicker txtCM_CM_RevisedStart;
        protected global::FineUIPro.CheckBox cbCM_CM_RevisedStart;
        protected global::FineUIPro.DatePicker txtCM_CM_RevisedEnd;
        protected global::FineUIPro.CheckBox cbCM_CM_RevisedEnd;
        protected global::FineUIPro.NumberBox txtCM_CM_AcutalProgress;
        protected global::FineUIPro.GroupPanel GroupPanel2;
        protected global::FineUIPro.Form Form4;
        protected global::FineUIPro.DatePicker txtCM_KickOffMetting;
        protected global::FineUIPro.DatePicker txtCM_MA_MC;
        protected global::FineUIPro.GroupPanel GroupPanel9;
        protected global::FineUIPro.Form Form5;
        protected global::FineUIPro.NumberBox txtCM_Cost;
        protected global::FineUIPro.GroupPanel GroupPanel5;
        protected global::FineUIPro.Form Form6;
        protected global::FineUIPro.CheckBox chbNA;
        protected global::FineUIPro.DatePicker txtCM_Punch_CKilledDate;
        protected global::FineUIPro.GroupPanel GroupPanel4;
        protected global::FineUIPro.Form Form8;
        protected global::FineUIPro.DatePicker txtDate_of_Registration;
        protected global::FineUIPro.GroupPanel GroupPanel3;
        protected global::FineUIPro.Form Form7;
        protected global::FineUIPro.TextArea txtCM_Remarks_Construction;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.Label lblPMProcurement;
        protected global::FineUIPro.TextArea txtCM_Remarks_Procurement;
        protected global::FineUIPro.TextArea txtCM_Remarks_QualityHSE;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnCalculated;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
