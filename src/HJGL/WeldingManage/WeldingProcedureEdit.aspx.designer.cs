namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcedureEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtWeldingProcedureCode;

        protected global::FineUIPro.TextBox txtWtype;

        protected global::FineUIPro.TextBox txtWeldMethod;

        protected global::FineUIPro.TextBox txtWeldPositionCode;

        protected global::FineUIPro.DropDownList drpSte_Name;

        protected global::FineUIPro.TextBox txtMaterialType;

        protected global::FineUIPro.TextBox txtMaterialGroup;

        protected global::FineUIPro.TextBox txtSpecification;

        protected global::FineUIPro.TextBox txtWelding;

        protected global::FineUIPro.TextBox txtJointsForm;

        protected global::FineUIPro.TextBox txtWRange;

        protected global::FineUIPro.NumberBox txtSpecimenThickness;

        protected global::FineUIPro.TextBox txtTubeDiameter;

        protected global::FineUIPro.TextBox txtWeldPreheating;

        protected global::FineUIPro.TextBox txtPWHT;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;
    }
}
