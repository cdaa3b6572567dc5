namespace FineUIPro.Web.Welder
{
    public partial class WeldRecordIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.FileUpload FileExcel;

        protected global::FineUIPro.Button imgbtnImport;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button imgbtnUpload;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtWelderName;

        protected global::FineUIPro.TextBox txtWelderCode;

        protected global::FineUIPro.Button btnFind;

        protected global::FineUIPro.DatePicker txtYear;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuDelete;

        protected global::FineUIPro.Window Window1;
    }
}
