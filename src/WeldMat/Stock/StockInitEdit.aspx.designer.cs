namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInitEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.HiddenField hdWeldId;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.Button btnSelect;

        protected global::FineUIPro.TextBox txtWeldSpec;

        protected global::FineUIPro.TextBox txtWarrantybook;

        protected global::FineUIPro.TextBox txtWeldType;

        protected global::FineUIPro.TextBox txtHeartNo;

        protected global::FineUIPro.TextBox txtWeldUnit;

        protected global::FineUIPro.NumberBox txtWeight;

        protected global::FineUIPro.NumberBox txtAmount;

        protected global::FineUIPro.NumberBox txtRecWeight;

        protected global::FineUIPro.NumberBox txtRecAmount;

        protected global::FineUIPro.DropDownList drpUnitStore;

        protected global::FineUIPro.DropDownList drpMaterialman;

        protected global::FineUIPro.DatePicker txtInStockDate;

        protected global::FineUIPro.DatePicker txtReviewDate;

        protected global::FineUIPro.LinkButton UploadAttach;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;
    }
}
