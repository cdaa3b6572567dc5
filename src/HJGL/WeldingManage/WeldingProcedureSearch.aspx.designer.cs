namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcedureSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtWeldingProcedureCode;

        protected global::FineUIPro.TextBox txtSteelName1;

        protected global::FineUIPro.TextBox txtSteelName2;

        protected global::FineUIPro.TextBox txtSpecifications;

        protected global::FineUIPro.TextBox txtWeldingModel;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtWeldingGrade;

        protected global::FineUIPro.TextBox txtWeldingSpecifications;

        protected global::FineUIPro.TextBox txtWeldingPosition;

        protected global::FineUIPro.TextBox txtWeldMethodName;

        protected global::FineUIPro.TextBox txtJointType;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.NumberBox txtMinImpactDia;

        protected global::FineUIPro.Label lblTo;

        protected global::FineUIPro.NumberBox txtMaxImpactDia;

        protected global::FineUIPro.NumberBox txtMinImpactThickness;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.NumberBox txtMaxImpactThickness;

        protected global::FineUIPro.NumberBox txtNoMinImpactThickness;

        protected global::FineUIPro.Label Label2;

        protected global::FineUIPro.NumberBox txtNoMaxImpactThickness;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
