//------------------------------------------------------------------------------
// Designer file written for the markup: the controls the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.WeldMat.MatBake
{

    public partial class ElectrodeBakeRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.TextBox txtElectrodeCode;
        protected global::FineUIPro.DatePicker txtStartTime;
        protected global::FineUIPro.DatePicker txtEndTime;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Window WindowEdit;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
