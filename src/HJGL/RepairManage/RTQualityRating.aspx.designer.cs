//------------------------------------------------------------------------------
// Designer file written for the page's markup: the controls its code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RTQualityRating
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.CheckBox ckbShowAll;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.DropDownList drpProjectId;
        protected global::FineUIPro.DropDownList drpState;
        protected global::FineUIPro.Tree tvControlItem;
        protected global::FineUIPro.TextBox txtBatchCode;
        protected global::FineUIPro.TextBox txtIsoNo;
    }
}
