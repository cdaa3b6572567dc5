namespace FineUIPro.Web.Evaluation
{
    public partial class ContractorEvaluationEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm _form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.GroupPanel GroupPanel1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.TextBox txtFo;
        protected global::FineUIPro.DatePicker txtValidate_Date;
        protected global::FineUIPro.DatePicker txtExpire_Date;
        protected global::FineUIPro.TextBox txtDiscipline;
        protected global::FineUIPro.TextBox txtApplicable_Area;
        protected global::FineUIPro.HiddenField txtYearDiff;
        protected global::FineUIPro.TextBox txtContractor;
        protected global::FineUIPro.TextBox txtPercentage;
        protected global::FineUIPro.TextBox txtSpending_commitment;
        protected global::FineUIPro.NumberBox txtForecasted;
        protected global::FineUIPro.TextBox txtTotal;
        protected global::FineUIPro.TextBox txtYearAvg;
        protected global::FineUIPro.CheckBox cbIfExtend;
        protected global::FineUIPro.TextBox txtPreviousFO;
        protected global::FineUIPro.TextBox txtFoValidateDate;
        protected global::FineUIPro.TextBox txtFoExpiryDate;
        protected global::FineUIPro.GroupPanel gpMonthEva;
        protected global::FineUIPro.Panel Panel8;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.GroupPanel GroupPanel3;
        protected global::FineUIPro.TextArea txtReviewOfFC;
        protected global::FineUIPro.Label lbPriceEvaluation;
        protected global::FineUIPro.TextBox txtPriceEvaluation1;
        protected global::FineUIPro.TextBox txtPriceEvaluation2;
        protected global::FineUIPro.CheckBoxList cbPriceLevel;
        protected global::FineUIPro.TextArea txtEnumeration;
        protected global::FineUIPro.GroupPanel GroupPanel2;
        protected global::FineUIPro.Label lblInterview;
        protected global::FineUIPro.NumberBox numInquiryTime;
        protected global::FineUIPro.Label Label4;
        protected global::FineUIPro.Label IM60;
        protected global::FineUIPro.NumberBox numIM60;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.NumberBox numNCRTime;
        protected global::FineUIPro.Label Label2;
        protected global::FineUIPro.NumberBox numWorkRe;
        protected global::FineUIPro.Label Label3;
        protected global::FineUIPro.TextBox txtGreenTimes;
        protected global::FineUIPro.TextBox txtYellowGreenTimes;
        protected global::FineUIPro.TextBox txtYellowTimes;
        protected global::FineUIPro.TextBox txtRedYellowTimes;
        protected global::FineUIPro.TextBox txtRedTimes;
        protected global::FineUIPro.CheckBox cbNotAudit;
        protected global::FineUIPro.GroupPanel GroupPanel5;
        protected global::FineUIPro.NumberBox txtSafetyBonus;
        protected global::FineUIPro.GroupPanel GroupPanel6;
        protected global::FineUIPro.Label lblOther;
        protected global::FineUIPro.NumberBox numOthers;
        protected global::FineUIPro.NumberBox txtTechnicalBonus;
        protected global::FineUIPro.TextArea txtProposed;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
