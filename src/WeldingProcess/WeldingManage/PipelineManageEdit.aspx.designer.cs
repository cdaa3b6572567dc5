namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class PipelineManageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelCenterRegion;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtPipelineCode;
        protected global::FineUIPro.TextBox txtUnitName;
        protected global::FineUIPro.TextBox txtWorkAreaCode;
        protected global::FineUIPro.DropDownList drpMainMaterial;
        protected global::FineUIPro.DropDownList drpMedium;
        protected global::FineUIPro.DropDownList drpPipingClass;
        protected global::FineUIPro.TextBox txtSpecification;
        protected global::FineUIPro.TextBox txtSingleNumber;
        protected global::FineUIPro.TextBox txtWorkPackageCode;
        protected global::FineUIPro.TextBox txtSystemNumber;
        protected global::FineUIPro.TextBox txtSubSystemNumber;
        protected global::FineUIPro.NumberBox txtPipeSegment;
        protected global::FineUIPro.TextBox txtSheet;
        protected global::FineUIPro.TextBox txtDrawingsNum;
        protected global::FineUIPro.TextBox txtDesignTemperature;
        protected global::FineUIPro.TextBox txtTestPressure;
        protected global::FineUIPro.TextBox txtDesignPressure;
        protected global::FineUIPro.DropDownList drpIfPickling;
        protected global::FineUIPro.TextBox txtRemark;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
