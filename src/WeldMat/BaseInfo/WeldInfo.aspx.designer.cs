//------------------------------------------------------------------------------
// Designer file written for the markup: the controls the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.WeldMat.BaseInfo
{

    public partial class WeldInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtCode;
        protected global::FineUIPro.TextBox txtName;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.Button btnIn;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.HiddenField hfFormID;
        protected global::FineUIPro.TextBox txtWeldCode;
        protected global::FineUIPro.TextBox txtWeldName;
        protected global::FineUIPro.DropDownList drpWeldTypeId;
        protected global::FineUIPro.DropDownList drpWeldSpec;
        protected global::FineUIPro.TextBox txtWeldUnit;
        protected global::FineUIPro.DropDownList ddlSteelType;
        protected global::FineUIPro.NumberBox txtConvertValue;
        protected global::FineUIPro.NumberBox txtWarnAmount;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
