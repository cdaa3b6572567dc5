namespace FineUIPro.Web.Design
{
    public partial class IssuedNotice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.TextBox txtJobTitle;

        protected global::FineUIPro.TextBox txtJobNo;

        protected global::FineUIPro.TextBox txtDesignStage;

        protected global::FineUIPro.TextBox txtMutualIssuedNo;

        protected global::FineUIPro.TextBox txtMutualIssuedName;

        protected global::FineUIPro.DatePicker txtPlanMutualIssuedDate;

        protected global::FineUIPro.DatePicker txtActMutualIssuedDate;

        protected global::FineUIPro.TextBox txtIssuedDiscipline;

        protected global::FineUIPro.TextBox txtReceivedDiscipline;

        protected global::FineUIPro.DropDownList drpIssuedMan;

        protected global::FineUIPro.DropDownList drpReceivedMan;

        protected global::FineUIPro.RadioButtonList rdIsNeedConfirm;

        protected global::FineUIPro.DropDownList drpProjectMan;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.TextArea txtMutualIssuedDef;

        protected global::FineUIPro.Button btnPause;

        protected global::FineUIPro.Button btnIssuedManSubmit;

        protected global::FineUIPro.GroupPanel Pgroup;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.TextArea txtPMDef;

        protected global::FineUIPro.Button btnProjectManSubmit;

        protected global::FineUIPro.Button btnProjectManReturn;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.TextArea txtReceivedManDef;

        protected global::FineUIPro.Button btnConfirm;

        protected global::FineUIPro.Button btnReceivedManReturn;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnClose;
    }
}
