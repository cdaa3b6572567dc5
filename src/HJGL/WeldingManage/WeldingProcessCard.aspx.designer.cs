namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcessCard
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill3;
        protected global::FineUIPro.RadioButtonList rblState;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnFinalAdd;
        protected global::FineUIPro.Button btnSearch;
        protected global::FineUIPro.Button btnExport;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtMaterialClass1;
        protected global::FineUIPro.TextBox txtMaterialGroup1;
        protected global::FineUIPro.TextBox txtSTE_Name1;
        protected global::FineUIPro.TextBox txtWME_Code;
        protected global::FineUIPro.TextBox txtSpecifications;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.TextBox txtMaterialClass2;
        protected global::FineUIPro.TextBox txtMaterialGroup2;
        protected global::FineUIPro.TextBox txtSTE_Name2;
        protected global::FineUIPro.TextBox txtThickness;
        protected global::FineUIPro.TextBox txtDia;
        protected global::FineUIPro.Toolbar Toolbar4;
        protected global::FineUIPro.TextBox txtIsHotTreatmentName;
        protected global::FineUIPro.TextBox txtWeldingProcedureCode;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.Button btnCancel;
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::System.Web.UI.WebControls.Label lblState;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
        protected global::FineUIPro.Window WindowAtt;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
