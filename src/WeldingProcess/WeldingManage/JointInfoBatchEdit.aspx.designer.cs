namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfoBatchEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.TextBox txtWeldJointCode;

        protected global::FineUIPro.NumberBox txtWeldJointCode1;

        protected global::FineUIPro.NumberBox txtWeldJointCode2;

        protected global::FineUIPro.DropDownList drpJointAttribute;

        protected global::FineUIPro.DropDownList drpMaterial1;

        protected global::FineUIPro.DropDownList drpMaterial2;

        protected global::FineUIPro.DropDownList drpWeldType;

        protected global::FineUIPro.NumberBox txtSize;

        protected global::FineUIPro.NumberBox txtDia;

        protected global::FineUIPro.NumberBox txtThickness;

        protected global::FineUIPro.TextBox txtSpecification;

        protected global::FineUIPro.DropDownList drpWeldingMethod;

        protected global::FineUIPro.DropDownList drpGrooveType;

        protected global::FineUIPro.DropDownList drpWeldingLocation;

        protected global::FineUIPro.DropDownList drpWeldSilk;

        protected global::FineUIPro.DropDownList drpWeldMat;

        protected global::FineUIPro.DropDownList drpIsHotProess;

        protected global::FineUIPro.Form SimpleForm2;

        protected global::FineUIPro.Label lbUnitName;

        protected global::FineUIPro.Label lbInstallationName;

        protected global::FineUIPro.Label txtWorkAreaId;

        protected global::FineUIPro.Label txtPipelineCode;
    }
}
