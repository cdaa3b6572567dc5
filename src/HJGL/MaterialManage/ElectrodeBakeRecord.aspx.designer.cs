//------------------------------------------------------------------------------
// Designer fields: the controls of the markup that the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.MaterialManage
{

    public partial class ElectrodeBakeRecord
    {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtElectrodeCode;

        protected global::FineUIPro.DatePicker txtStartTime;

        protected global::FineUIPro.DatePicker txtEndTime;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window WindowEdit;
    }
}
