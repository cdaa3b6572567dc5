namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class UsingPlanImport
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
        /// Toolbar1 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar1;

        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;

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
    }
}
