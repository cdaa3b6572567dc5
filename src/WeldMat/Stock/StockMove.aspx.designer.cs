namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockMove
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.DropDownList drpUnitStoreOut;

        protected global::FineUIPro.DropDownList drpUnitStoreIn;

        protected global::FineUIPro.DropDownList drpMoveInMan;

        protected global::FineUIPro.DatePicker txtMoveInDate;

        protected global::FineUIPro.RadioButtonList rdIsAll;

        protected global::FineUIPro.Grid Grid1;
    }
}
