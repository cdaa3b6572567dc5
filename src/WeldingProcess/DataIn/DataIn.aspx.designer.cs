namespace FineUIPro.Web.WeldingProcess.DataIn
{
    public partial class DataIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpInstallation;

        protected global::FineUIPro.FileUpload FileExcel;

        protected global::FineUIPro.Button imgbtnImport;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.CheckBox ckUpdate;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnAllDelete;

        protected global::FineUIPro.Button imgbtnUpload;

        protected global::FineUIPro.Button lkAchievements;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TextBox txtValue1;

        protected global::FineUIPro.TextBox txtValue2;

        protected global::FineUIPro.TextBox txtValue3;

        protected global::FineUIPro.TextBox txtValue4;

        protected global::FineUIPro.TextBox txtToopValue;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Label lbDataCout;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnMenuEdit;

        protected global::FineUIPro.MenuButton btnMenuDelete;
    }
}
