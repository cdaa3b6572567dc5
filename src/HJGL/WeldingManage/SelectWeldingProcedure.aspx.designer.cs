namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class SelectWeldingProcedure
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtStandardCode;

        protected global::FineUIPro.TextBox txtWeldingProcedureCode;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.TextBox txtMaterialClass1;

        protected global::FineUIPro.CheckBox ckMaterialClass1;

        protected global::FineUIPro.TextBox txtMaterialGroup1;

        protected global::FineUIPro.CheckBox ckMaterialGroup1;

        protected global::FineUIPro.TextBox txtSTE_Name1;

        protected global::FineUIPro.CheckBox ckSTE_Name1;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtMaterialClass2;

        protected global::FineUIPro.CheckBox ckMaterialClass2;

        protected global::FineUIPro.TextBox txtMaterialGroup2;

        protected global::FineUIPro.CheckBox ckMaterialGroup2;

        protected global::FineUIPro.TextBox txtSTE_Name2;

        protected global::FineUIPro.CheckBox ckSTE_Name2;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.TextBox txtThickness;

        protected global::FineUIPro.CheckBox ckThickness;

        protected global::FineUIPro.TextBox txtDia;

        protected global::FineUIPro.CheckBox ckbDia;

        protected global::FineUIPro.TextBox txtWeldingPosition;

        protected global::FineUIPro.CheckBox ckWeldingPosition;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.TextBox txtWME_Code;

        protected global::FineUIPro.CheckBox ckWME_Code;

        protected global::FineUIPro.TextBox txtIsHotTreatment;

        protected global::FineUIPro.CheckBox ckIsHotTreatment;

        protected global::FineUIPro.CheckBox ckImpact;

        protected global::System.Web.UI.WebControls.Label lblNumber;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuSelect;
    }
}
