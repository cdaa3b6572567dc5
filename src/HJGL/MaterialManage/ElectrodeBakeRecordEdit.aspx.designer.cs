//------------------------------------------------------------------------------
// Designer fields: the controls of the markup that the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.MaterialManage
{

    public partial class ElectrodeBakeRecordEdit
    {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Label lblProjectName;

        protected global::FineUIPro.TextBox txtEletrodeCode;

        protected global::FineUIPro.DatePicker txtElectrodeDate;

        protected global::FineUIPro.DatePicker txtCompileDate;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;
    }
}
