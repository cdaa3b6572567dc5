//------------------------------------------------------------------------------
// Designer file written for the markup: the controls the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.WeldMat.MatBake
{

    public partial class ElectrodeBakeRecordEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtEletrodeCode;
        protected global::FineUIPro.DatePicker txtElectrodeDate;
        protected global::FineUIPro.DatePicker txtCompileDate;
        protected global::FineUIPro.HiddenField hdItemsString;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnSelect;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Window Window1;
    }
}
