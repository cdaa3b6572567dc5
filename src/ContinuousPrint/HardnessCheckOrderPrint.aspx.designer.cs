namespace FineUIPro.Web.ContinuousPrint
{
    public partial class HardnessCheckOrderPrint
    {
        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtProjectCode;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.DropDownList drpIsPrint;
    }
}
