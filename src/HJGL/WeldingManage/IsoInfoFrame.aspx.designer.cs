namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class IsoInfoFrame
    {
        /// <summary>
        /// Head1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// PageManager1 控件。
        /// </summary>
        protected global::FineUIPro.PageManager PageManager1;

        /// <summary>
        /// RegionPanel1 控件。
        /// </summary>
        protected global::FineUIPro.Panel RegionPanel1;

        /// <summary>
        /// Toolbar1 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar1;

        /// <summary>
        /// txtIsono 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtIsono;

        /// <summary>
        /// leftTree 控件。
        /// </summary>
        protected global::FineUIPro.Tree leftTree;

        /// <summary>
        /// mainPanel 控件。
        /// </summary>
        protected global::FineUIPro.Panel mainPanel;
    }
}
