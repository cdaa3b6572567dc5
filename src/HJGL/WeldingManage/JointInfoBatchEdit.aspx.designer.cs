namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointInfoBatchEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.TextBox txtJointNoS;
        protected global::FineUIPro.Button btnCopy;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.TextBox txtJointNo;
        protected global::FineUIPro.NumberBox txtJointNo1;
        protected global::FineUIPro.NumberBox txtJointNo2;
        protected global::FineUIPro.Label Label1;
        protected global::FineUIPro.DropDownList drpInstallationId;
        protected global::FineUIPro.DropDownList ddlSTE1;
        protected global::FineUIPro.DropDownList ddlSTE2;
        protected global::FineUIPro.DropDownList ddlWLO_CODE;
        protected global::FineUIPro.DropDownList ddlJOTY_ID;
        protected global::FineUIPro.DropDownList ddlJST_ID;
        protected global::FineUIPro.DropDownList ddlJointAttribute;
        protected global::FineUIPro.DropDownList ddlWME_ID;
        protected global::FineUIPro.NumberBox txtDia;
        protected global::FineUIPro.NumberBox txtSize;
        protected global::FineUIPro.NumberBox txtSch;
        protected global::FineUIPro.TextBox txtJointDesc;
        protected global::FineUIPro.NumberBox txtLastTemp;
        protected global::FineUIPro.NumberBox txtCellTemp;
        protected global::FineUIPro.NumberBox txtPrepareTemp;
        protected global::FineUIPro.TextBox txtElectricity;
        protected global::FineUIPro.DropDownList drpIsSpecial;
        protected global::FineUIPro.DropDownList drpNDTR_ID;
        protected global::FineUIPro.DropDownList drpJOT_QualifiedLevel;
        protected global::FineUIPro.TextBox txtHardQuaStandard;
        protected global::FineUIPro.DropDownList ddlWeldSilk;
        protected global::FineUIPro.DropDownList ddlWeldMat;
        protected global::FineUIPro.DropDownList drpIS_Proess;
        protected global::FineUIPro.DropDownBox drpProessTypes;
        protected global::FineUIPro.SimpleForm SimpleForm3;
        protected global::FineUIPro.Label Label10;
        protected global::FineUIPro.CheckBoxList RadioButtonList1;
        protected global::FineUIPro.Label lb1;
        protected global::FineUIPro.TextBox txtPressureTestPackageNo;
        protected global::FineUIPro.NumberBox txtWeldL;
        protected global::FineUIPro.Label lbDef;
        protected global::FineUIPro.Form SimpleForm2;
        protected global::FineUIPro.Label lbUnitName;
        protected global::FineUIPro.Label txtISONO;
    }
}
