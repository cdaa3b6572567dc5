namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfoEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.TextBox txtWeldJointCode;

        protected global::FineUIPro.DropDownList drpPipingClass;

        protected global::FineUIPro.DropDownList drpWeldType;

        protected global::FineUIPro.TextBox txtPipeSegment;

        protected global::FineUIPro.DropDownList drpMaterial1;

        protected global::FineUIPro.DropDownList drpMaterial2;

        protected global::FineUIPro.DropDownList drpWeldingMethod;

        protected global::FineUIPro.NumberBox txtSize;

        protected global::FineUIPro.NumberBox txtDia;

        protected global::FineUIPro.NumberBox txtThickness;

        protected global::FineUIPro.TextBox txtSpecification;

        protected global::FineUIPro.DropDownList drpJointAttribute;

        protected global::FineUIPro.DropDownList drpGrooveType;

        protected global::FineUIPro.TextBox txtTestPackageNo;

        protected global::FineUIPro.TextBox txtHeartNo1;

        protected global::FineUIPro.TextBox txtHeartNo2;

        protected global::FineUIPro.DropDownList drpPipeAssembly1;

        protected global::FineUIPro.DropDownList drpPipeAssembly2;

        protected global::FineUIPro.DropDownList drpWeldSilk;

        protected global::FineUIPro.DropDownList drpWeldMat;

        protected global::FineUIPro.DropDownList drpWeldingLocation;

        protected global::FineUIPro.DropDownList drpIsHotProess;

        protected global::FineUIPro.TextBox txtSystemNumber;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.CheckBox ckbIsCancel;

        protected global::FineUIPro.Form SimpleForm2;

        protected global::FineUIPro.Label txtReport;

        protected global::FineUIPro.Label txtPoint;

        protected global::FineUIPro.Label ddlTrustFlag;

        protected global::FineUIPro.Label ddlCheckFlag;

        protected global::FineUIPro.Label lbUnitName;

        protected global::FineUIPro.Label lbInstallationName;

        protected global::FineUIPro.Label txtWorkAreaId;

        protected global::FineUIPro.Label txtPipelineCode;

        protected global::FineUIPro.Label ddlReportCode;

        protected global::FineUIPro.Label txtReportDate;

        protected global::FineUIPro.Label txtBackingWelder;

        protected global::FineUIPro.Label txtBackingWelderName;

        protected global::FineUIPro.Label txtDoneDia;

        protected global::FineUIPro.Label ddlJointStatus;

        protected global::FineUIPro.Label txtCoverWelder;

        protected global::FineUIPro.Label txtCoverWelderName;
    }
}
