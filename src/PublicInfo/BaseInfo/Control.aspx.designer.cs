namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class Control
    {
        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.TextBox txtOutSizeDia;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;
    }
}
