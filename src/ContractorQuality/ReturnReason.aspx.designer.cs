namespace FineUIPro.Web.ContractorQuality
{
    public partial class ReturnReason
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
        /// txtContents 控件。
        /// </summary>
        protected global::FineUIPro.TextArea txtContents;

        /// <summary>
        /// Toolbar1 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar1;

        /// <summary>
        /// btnSure 控件。
        /// </summary>
        protected global::FineUIPro.Button btnSure;
    }
}
