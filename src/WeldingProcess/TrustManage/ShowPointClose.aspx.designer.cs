namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class ShowPointClose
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
        /// panelCenterRegion 控件。
        /// </summary>
        protected global::FineUIPro.Panel panelCenterRegion;

        /// <summary>
        /// Grid1 控件。
        /// </summary>
        protected global::FineUIPro.Grid Grid1;

        /// <summary>
        /// Toolbar1 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar1;

        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        /// <summary>
        /// btnAccept 控件。
        /// </summary>
        protected global::FineUIPro.Button btnAccept;
    }
}
