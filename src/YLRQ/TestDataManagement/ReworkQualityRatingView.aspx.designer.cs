namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkQualityRatingView
    {
        protected global::FineUIPro.Grid Grid1;
    }
}
