//------------------------------------------------------------------------------
// Designer file written for the page's markup: the controls its code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardTestReportEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.DropDownList ddlSTE;
        protected global::FineUIPro.DropDownList drpEquipment;
        protected global::FineUIPro.DropDownList drpUnit;
        protected global::FineUIPro.HiddenField hdItemsString;
        protected global::FineUIPro.TextBox txtContractUnit;
        protected global::FineUIPro.TextBox txtExecStandard;
        protected global::FineUIPro.TextBox txtHardTestReportCode;
        protected global::FineUIPro.TextBox txtHotProessState;
        protected global::FineUIPro.TextBox txtIsoNo;
        protected global::FineUIPro.TextBox txtIsoNo2;
        protected global::FineUIPro.TextBox txtMaterialStandard;
        protected global::FineUIPro.TextBox txtSurfaceAppearance;
        protected global::FineUIPro.NumberBox txtTestCount;
        protected global::FineUIPro.TextBox txtTestMethod;
        protected global::FineUIPro.TextBox txtTestRate;
        protected global::FineUIPro.TextBox txtTestStandard;
        protected global::FineUIPro.Window Window1;
    }
}
