namespace FineUIPro.Web.EditorManage
{
    public partial class CostReportEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList drpEProjectId;

        protected global::FineUIPro.TextBox txtJobType;

        protected global::FineUIPro.DatePicker txtMonth;

        protected global::FineUIPro.NumberBox txtOrginalBudget;

        protected global::FineUIPro.NumberBox txtChangedBudget;

        protected global::FineUIPro.NumberBox txtActualCost;

        protected global::FineUIPro.NumberBox txtCommittedPRPO;

        protected global::FineUIPro.NumberBox txtCommittedSSRs;

        protected global::FineUIPro.NumberBox txtCostToComplete;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
