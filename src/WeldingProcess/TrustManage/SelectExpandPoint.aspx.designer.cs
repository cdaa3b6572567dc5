namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class SelectExpandPoint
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
        /// lbTitle 控件。
        /// </summary>
        protected global::FineUIPro.Label lbTitle;

        /// <summary>
        /// drpPointBatch 控件。
        /// </summary>
        protected global::FineUIPro.DropDownList drpPointBatch;

        /// <summary>
        /// drpPointBatchItem 控件。
        /// </summary>
        protected global::FineUIPro.DropDownList drpPointBatchItem;

        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        /// <summary>
        /// btnAccept 控件。
        /// </summary>
        protected global::FineUIPro.Button btnAccept;

        /// <summary>
        /// Toolbar2 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar2;

        /// <summary>
        /// txtMark 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtMark;

        /// <summary>
        /// txtTrustCode 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtTrustCode;

        /// <summary>
        /// txtRemark 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtRemark;

        /// <summary>
        /// ToolbarFill2 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
    }
}
