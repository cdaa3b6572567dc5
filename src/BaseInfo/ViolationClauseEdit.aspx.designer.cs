namespace FineUIPro.Web.BaseInfo
{
    public partial class ViolationClauseEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.TextBox txtClauseDef;
        protected global::FineUIPro.TextArea txtApplicationDef;
        protected global::FineUIPro.NumberBox numDeductionIndividual1;
        protected global::FineUIPro.NumberBox numDeductionComPany1;
        protected global::FineUIPro.NumberBox numDeductionIndividual2;
        protected global::FineUIPro.NumberBox numDeductionComPany2;
        protected global::FineUIPro.NumberBox numDeductionIndividual3;
        protected global::FineUIPro.NumberBox numDeductionComPany3;
        protected global::FineUIPro.NumberBox numSortIndex;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
