namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkInputTestResults
    {
        protected global::FineUIPro.DropDownBox drpProject;

        protected global::FineUIPro.Grid GridProject;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.TextBox txtEntrustCode;

        protected global::FineUIPro.DropDownList drpNdtType;

        protected global::FineUIPro.DropDownList drpState;

        protected global::FineUIPro.TextBox txtWeldingCode;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
