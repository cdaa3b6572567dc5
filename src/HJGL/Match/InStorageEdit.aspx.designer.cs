namespace FineUIPro.Web.HJGL.Match
{
    public partial class InStorageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtInStorageCode;

        protected global::FineUIPro.DropDownList drpUnitId;

        protected global::FineUIPro.DatePicker txtInTime;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.Button btnDelete;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.DropDownBox drpMaterial;

        protected global::FineUIPro.Grid Grid2;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::FineUIPro.NumberBox tbxInCount;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnSubmit;

        protected global::FineUIPro.Button btnClose;
    }
}
