namespace FineUIPro.Web.WeldMat.Recycle
{
    public partial class RecycleMatEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtWeldName;

        protected global::FineUIPro.Label txtWeldSpec;

        protected global::FineUIPro.Label txtWarrantybook;

        protected global::FineUIPro.Label txtNumber;

        protected global::FineUIPro.NumberBox txtRecycleAmount;

        protected global::FineUIPro.NumberBox txtRecycleTopAmount;

        protected global::FineUIPro.DatePicker txtRecycleDate;

        protected global::FineUIPro.DropDownList drpWelder;

        protected global::FineUIPro.DropDownList drpStoreMan;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;
    }
}
