namespace FineUIPro.Web.EditorManage
{
    public partial class KeyQuantityEditorEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.DropDownList drpType;

        protected global::FineUIPro.DropDownList drpIdentifier;

        protected global::FineUIPro.DropDownList drpDescipline;

        protected global::FineUIPro.DropDownList drpQuantityDesctiption;

        protected global::FineUIPro.DropDownList drpPlanMHRsUnit;

        protected global::FineUIPro.NumberBox txtInputQuantity;

        protected global::FineUIPro.NumberBox txtPlanMHRs;

        protected global::FineUIPro.NumberBox txtPlanMHRsSummary;

        protected global::FineUIPro.NumberBox txtActualMHRs;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
