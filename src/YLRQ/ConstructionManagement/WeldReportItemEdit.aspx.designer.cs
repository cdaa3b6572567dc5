namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldReportItemEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList drpFloorWelder;

        protected global::FineUIPro.DropDownList drpCellWelder;
    }
}
