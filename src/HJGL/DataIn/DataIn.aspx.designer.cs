//------------------------------------------------------------------------------
// Designer fields: the controls of the markup that the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.DataIn
{

    public partial class DataIn
    {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.FileUpload FileExcel;

        protected global::FineUIPro.CheckBox ckUpdate;

        protected global::FineUIPro.Label lbDataCout;

        protected global::FineUIPro.TextBox txtValue1;

        protected global::FineUIPro.TextBox txtValue2;

        protected global::FineUIPro.TextBox txtValue3;

        protected global::FineUIPro.TextBox txtValue4;

        protected global::FineUIPro.TextBox txtToopValue;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
