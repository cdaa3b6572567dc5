namespace FineUIPro.Web.Report
{
    public partial class TimeSheetReportSelectColumn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.CheckBox ckAll;

        protected global::FineUIPro.CheckBoxList cblColumn;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnExport;
    }
}
