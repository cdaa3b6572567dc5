namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class UsingPlanEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.HiddenField hdWeldId;

        protected global::FineUIPro.HiddenField hdUsingMan1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.Button btnSelect;

        protected global::FineUIPro.TextBox txtWeldSpec;

        protected global::FineUIPro.TextBox txtWeldCode;

        protected global::FineUIPro.DropDownList drpUsingUnit;

        protected global::FineUIPro.DropDownList drpUsePosition;

        protected global::FineUIPro.DropDownList drpIsSteelStru;

        protected global::FineUIPro.TextBox txtUsingManOne;

        protected global::FineUIPro.Button btnSelectUsingMan;

        protected global::FineUIPro.DropDownList drpTeamGroup;

        protected global::FineUIPro.NumberBox txtAmount;

        protected global::FineUIPro.DatePicker txtInPutDate;

        protected global::FineUIPro.DatePicker txtOrderDate;

        protected global::FineUIPro.DropDownList drpOrderTime;

        protected global::FineUIPro.DropDownList drpSheet;

        protected global::FineUIPro.RadioButtonList rblIsCancel;

        protected global::FineUIPro.DatePicker txtCancelDate;

        protected global::FineUIPro.TextBox txtCancelResult;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnSubmit;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
