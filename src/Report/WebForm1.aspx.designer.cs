namespace FineUIPro.Web.Report
{
    public partial class JobListReport
    {
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// PageManager1 控件。
        /// </summary>
        protected global::FineUIPro.PageManager PageManager1;

        /// <summary>
        /// Panel1 控件。
        /// </summary>
        protected global::FineUIPro.Panel Panel1;

        /// <summary>
        /// Grid1 控件。
        /// </summary>
        protected global::FineUIPro.Grid Grid1;

        /// <summary>
        /// Toolbar1 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar1;

        /// <summary>
        /// txtJobNo 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtJobNo;

        /// <summary>
        /// btnSearch 控件。
        /// </summary>
        protected global::FineUIPro.Button btnSearch;

        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        /// <summary>
        /// btnExport 控件。
        /// </summary>
        protected global::FineUIPro.Button btnExport;

        /// <summary>
        /// ToolbarSeparator1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        /// <summary>
        /// ToolbarText1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarText ToolbarText1;

        /// <summary>
        /// ddlPageSize 控件。
        /// </summary>
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
