namespace FineUIPro.Web.ContractorQuality
{
    public partial class IncidentInvestigationReport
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
        /// Toolbar2 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar2;

        /// <summary>
        /// txtFoNo 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtFoNo;

        /// <summary>
        /// txtOriginal_WC 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtOriginal_WC;

        /// <summary>
        /// drpSeType 控件。
        /// </summary>
        protected global::FineUIPro.DropDownList drpSeType;

        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        /// <summary>
        /// btnSearch 控件。
        /// </summary>
        protected global::FineUIPro.Button btnSearch;

        /// <summary>
        /// btnExport 控件。
        /// </summary>
        protected global::FineUIPro.Button btnExport;

        /// <summary>
        /// lblNumber 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblNumber;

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
