namespace FineUIPro.Web.EditorManage
{
    public partial class PermitEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.Label Label2;
        protected global::FineUIPro.Label Label3;
        protected global::FineUIPro.CheckBox chkPermit_PS_EnvAssess;
        protected global::FineUIPro.DatePicker txtPermit_PS_EnvAssess;
        protected global::FineUIPro.DatePicker txtPermit_PPA_EnvAssess;
        protected global::FineUIPro.CheckBox chkPermit_PS_EnergySaving;
        protected global::FineUIPro.DatePicker txtPermit_PS_EnergySaving;
        protected global::FineUIPro.DatePicker txtPermit_PPA_EnergySaving;
        protected global::FineUIPro.CheckBox chkPermit_PS_ProjectRegistr;
        protected global::FineUIPro.DatePicker txtPermit_PS_ProjectRegistr;
        protected global::FineUIPro.DatePicker txtPermit_PPA_ProjectRegistration;
        protected global::FineUIPro.CheckBox chkPermit_PS_PlanningPermit;
        protected global::FineUIPro.DatePicker txtPermit_PS_PlanningPermit;
        protected global::FineUIPro.DatePicker txtPermit_PPA_PlanningPermit;
        protected global::FineUIPro.CheckBox chkPermit_PS_SafetyConReview;
        protected global::FineUIPro.DatePicker txtPermit_PS_SafetyConReview;
        protected global::FineUIPro.DatePicker txtPermit_PPA_SafetyConRev;
        protected global::FineUIPro.CheckBox chkPermit_PS_SafetyDesginReview;
        protected global::FineUIPro.DatePicker txtPermit_PS_SafetyDesginReview;
        protected global::FineUIPro.DatePicker txtPermit_PPA_SafetyDesignRev;
        protected global::FineUIPro.CheckBox chkPermit_PS_FFDesginReview;
        protected global::FineUIPro.DatePicker txtPermit_PS_FFDesginReview;
        protected global::FineUIPro.DatePicker txtPermit_PPA_FFDesignReview;
        protected global::FineUIPro.CheckBox chkPermit_PS_ConstPermit;
        protected global::FineUIPro.DatePicker txtPermit_PS_ConstPermit;
        protected global::FineUIPro.DatePicker txtPermit_PA_ConstPermit;
        protected global::FineUIPro.CheckBox chkPermit_PS_SafetyFinalAcc;
        protected global::FineUIPro.DatePicker txtPermit_PS_SafetyFinalAcc;
        protected global::FineUIPro.DatePicker txtPermit_PA_SafetyFinalACC;
        protected global::FineUIPro.CheckBox chkPermit_PS_FFFinalAcc;
        protected global::FineUIPro.DatePicker txtPermit_PS_FFFinalAcc;
        protected global::FineUIPro.DatePicker txtPermit_PA_FFFinalACC;
        protected global::FineUIPro.CheckBox chkPermit_PS_EnvFinalAcc;
        protected global::FineUIPro.DatePicker txtPermit_PS_EnvFinalAcc;
        protected global::FineUIPro.DatePicker txtPermit_PA_EnvFinalACC;
        protected global::FineUIPro.CheckBox chkPermit_PS_ArchiveAccep;
        protected global::FineUIPro.DatePicker txtPermit_PS_ArchiveAccep;
        protected global::FineUIPro.Label Label4;
        protected global::FineUIPro.CheckBox chkPermit_PS_3rdConstJian;
        protected global::FineUIPro.DatePicker txtPermit_PS_3rdConstJian;
        protected global::FineUIPro.Label Label5;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
