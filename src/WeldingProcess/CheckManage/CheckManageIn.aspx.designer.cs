namespace FineUIPro.Web.WeldingProcess.CheckManage
{
    public partial class CheckManageIn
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
        /// SimpleForm1 控件。
        /// </summary>
        protected global::FineUIPro.Form SimpleForm1;

        /// <summary>
        /// Toolbar2 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar2;

        /// <summary>
        /// btnAudit 控件。
        /// </summary>
        protected global::FineUIPro.Button btnAudit;

        /// <summary>
        /// btnImport 控件。
        /// </summary>
        protected global::FineUIPro.Button btnImport;

        /// <summary>
        /// btnDownLoad 控件。
        /// </summary>
        protected global::FineUIPro.Button btnDownLoad;

        /// <summary>
        /// fuAttachUrl 控件。
        /// </summary>
        protected global::FineUIPro.FileUpload fuAttachUrl;

        /// <summary>
        /// hdFileName 控件。
        /// </summary>
        protected global::FineUIPro.HiddenField hdFileName;

        /// <summary>
        /// hdCheckResult 控件。
        /// </summary>
        protected global::FineUIPro.HiddenField hdCheckResult;

        /// <summary>
        /// Window1 控件。
        /// </summary>
        protected global::FineUIPro.Window Window1;

        /// <summary>
        /// Window2 控件。
        /// </summary>
        protected global::FineUIPro.Window Window2;
    }
}
