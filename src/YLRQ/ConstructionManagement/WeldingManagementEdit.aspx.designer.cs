namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldingManagementEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtWeldingCodeS;

        protected global::FineUIPro.Button btnCopy;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.TextBox txtWeldingCode;

        protected global::FineUIPro.DropDownList ddlUnit;

        protected global::FineUIPro.DropDownList ddlTextureMaterial1;

        protected global::FineUIPro.DropDownList ddlTextureMaterial2;

        protected global::FineUIPro.TextBox txtWeldLength;

        protected global::FineUIPro.DropDownList ddlWeldUnit;

        protected global::FineUIPro.DropDownList ddlGrooveType;

        protected global::FineUIPro.NumberBox txtThickness;

        protected global::FineUIPro.DropDownBox ddlHeatTreatmentType;

        protected global::FineUIPro.SimpleForm SimpleForm3;

        protected global::FineUIPro.Label Label10;

        protected global::FineUIPro.CheckBoxList RadioButtonList1;

        protected global::FineUIPro.DropDownList drpCreate;

        protected global::FineUIPro.TextBox txtHardQuaStandard;

        protected global::FineUIPro.Label lbDef;
    }
}
