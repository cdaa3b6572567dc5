namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class QualityRatingView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;
    }
}
