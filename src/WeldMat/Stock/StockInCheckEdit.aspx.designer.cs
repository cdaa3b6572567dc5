namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInCheckEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.Label lblWeldCode;
        protected global::FineUIPro.Label lblWeldName;
        protected global::FineUIPro.Label lblWeldSpec;
        protected global::FineUIPro.Label lblWarrantybook;
        protected global::FineUIPro.Label lblWeldType;
        protected global::FineUIPro.Label lblWeldUnit;
        protected global::FineUIPro.Label lblWeight;
        protected global::FineUIPro.Label lblAmount;
        protected global::FineUIPro.Label lblMaterialman;
        protected global::FineUIPro.Label lblInStockDate;
        protected global::FineUIPro.DropDownList drpReviewMan;
        protected global::FineUIPro.DatePicker txtReviewDate;
        protected global::FineUIPro.RadioButtonList rblReviewResult;
        protected global::FineUIPro.LinkButton UploadAttach;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.Window Window1;
    }
}
