namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class WeldingProcedureEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.TextBox txtWeldingProcedureCode;

        protected global::FineUIPro.DatePicker txtCompileDate;

        protected global::FineUIPro.DropDownList drpSteel1;

        protected global::FineUIPro.DropDownList drpSteel2;

        protected global::FineUIPro.TextBox txtMaterialClass1;

        protected global::FineUIPro.TextBox txtMaterialClass2;

        protected global::FineUIPro.TextBox txtMaterialGroup1;

        protected global::FineUIPro.TextBox txtMaterialGroup2;

        protected global::FineUIPro.TextBox txtSpecifications;

        protected global::FineUIPro.TextBox txtWeldingModel;

        protected global::FineUIPro.TextBox txtWeldingGrade;

        protected global::FineUIPro.TextBox txtWeldingSpecifications;

        protected global::FineUIPro.TextBox txtWeldingPosition;

        protected global::FineUIPro.DropDownList drpWeldingMethodId;

        protected global::FineUIPro.NumberBox txtMinImpactDia;

        protected global::FineUIPro.NumberBox txtMaxImpactDia;

        protected global::FineUIPro.NumberBox txtMinImpactThickness;

        protected global::FineUIPro.NumberBox txtMaxImpactThickness;

        protected global::FineUIPro.NumberBox txtNoMinImpactThickness;

        protected global::FineUIPro.NumberBox txtNoMaxImpactThickness;

        protected global::FineUIPro.DropDownList drpStandardId;

        protected global::FineUIPro.CheckBox cbkIsHotTreatment;

        protected global::FineUIPro.TextBox txtJointType;

        protected global::FineUIPro.TextBox txtMotorization;

        protected global::FineUIPro.TextBox txtProtectiveGas;

        protected global::FineUIPro.TextBox txtStretching;

        protected global::FineUIPro.TextBox txtBend;

        protected global::FineUIPro.TextBox txtToAttack;

        protected global::FineUIPro.TextBox txtOthers;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.LinkButton UploadAttach;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;
    }
}
