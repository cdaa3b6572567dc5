//------------------------------------------------------------------------------
// Designer file written for the page's markup: the controls its code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.HotHardManage
{
    public partial class HardReportSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.DropDownList drpIsoNo;
        protected global::FineUIPro.DropDownList drpProjectId;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.DatePicker txtCheckDate;
    }
}
