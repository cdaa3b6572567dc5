//------------------------------------------------------------------------------
// Designer file written for the markup: the controls the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.WeldMat.Recycle
{

    public partial class RecycleMatTopEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtWeldName;
        protected global::FineUIPro.TextBox txtWeldSpec;
        protected global::FineUIPro.TextBox txtWarrantybook;
        protected global::FineUIPro.TextBox txtNumber;
        protected global::FineUIPro.NumberBox txtRecycleAmount;
        protected global::FineUIPro.DropDownList drpWelder;
        protected global::FineUIPro.DropDownList drpStoreMan;
        protected global::FineUIPro.DatePicker txtRecycleDate;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
    }
}
