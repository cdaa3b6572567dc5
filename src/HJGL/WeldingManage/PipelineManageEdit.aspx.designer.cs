namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PipelineManageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.TabStrip TabStrip1;
        protected global::FineUIPro.Tab Tab1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.TextBox txtISO_IsoNoS;
        protected global::FineUIPro.Button btnCopy;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.TextBox txtISO_IsoNo;
        protected global::FineUIPro.DropDownList drpBUS_ID;
        protected global::FineUIPro.DropDownList drpWorkAreaId;
        protected global::FineUIPro.DropDownList drpIDName;
        protected global::FineUIPro.DropDownList drpExecStandard;
        protected global::FineUIPro.DropDownList drpSTEName;
        protected global::FineUIPro.DropDownList drpMaterialStandardId;
        protected global::FineUIPro.DropDownList drpSER;
        protected global::FineUIPro.TextBox txtServiceAbbreviate;
        protected global::FineUIPro.TextBox txtPressureTestPackageNo;
        protected global::FineUIPro.DropDownList drpPipeLineClass;
        protected global::FineUIPro.TextBox txtISO_Paint;
        protected global::FineUIPro.TextBox txtISO_Insulator;
        protected global::FineUIPro.TextBox txtOperatingPressure;
        protected global::FineUIPro.TextBox txtOperatingTemperature;
        protected global::FineUIPro.TextBox txtLeakageTest;
        protected global::FineUIPro.NumberBox txtISO_DesignPress;
        protected global::FineUIPro.NumberBox txtISO_DesignTemperature;
        protected global::FineUIPro.NumberBox txtISO_TestPress;
        protected global::FineUIPro.NumberBox txtDia;
        protected global::FineUIPro.NumberBox txtSch;
        protected global::FineUIPro.NumberBox txtPipeLineLength;
        protected global::FineUIPro.TextBox txtTestCategoryNum;
        protected global::FineUIPro.DropDownList drpIsHot;
        protected global::FineUIPro.DropDownBox drpIsHotType;
        protected global::FineUIPro.SimpleForm SimpleForm3;
        protected global::FineUIPro.Label Label10;
        protected global::FineUIPro.CheckBoxList RadioButtonList1;
        protected global::FineUIPro.Label lbl;
        protected global::FineUIPro.TextBox txtISO_Remark;
        protected global::FineUIPro.Tab Tab2;
        protected global::FineUIPro.Grid Grid1;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.DropDownList drpJoty_B_Rate;
        protected global::FineUIPro.DropDownList drpJoty_Level;
        protected global::FineUIPro.DropDownList drpJoty_C_Rate;
        protected global::FineUIPro.DropDownList drpJoty_C_Level;
        protected global::FineUIPro.DropDownList drpJoty_D_Rate;
        protected global::FineUIPro.DropDownList drpJoty_D_Level;
        protected global::FineUIPro.Label Label3;
    }
}
