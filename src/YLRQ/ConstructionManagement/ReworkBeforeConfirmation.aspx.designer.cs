namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class ReworkBeforeConfirmation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
