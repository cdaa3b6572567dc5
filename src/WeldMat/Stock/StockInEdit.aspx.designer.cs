namespace FineUIPro.Web.WeldMat.Stock {
    
    
    public partial class StockInEdit {
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// PageManager1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.PageManager PageManager1;
        
        /// <summary>
        /// Form2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Form Form2;
        
        /// <summary>
        /// hdWeldId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.HiddenField hdWeldId;
        
        /// <summary>
        /// txtWeldName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.TextBox txtWeldName;
        
        /// <summary>
        /// btnSelect 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Button btnSelect;
        
        /// <summary>
        /// txtWeldSpec 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.TextBox txtWeldSpec;
        
        /// <summary>
        /// txtWarrantybook 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.TextBox txtWarrantybook;
        
        /// <summary>
        /// txtWeldType 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.TextBox txtWeldType;
        
        /// <summary>
        /// txtHeartNo 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.TextBox txtHeartNo;
        
        /// <summary>
        /// txtWeldUnit 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.TextBox txtWeldUnit;
        
        /// <summary>
        /// txtWeight 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.NumberBox txtWeight;
        
        /// <summary>
        /// txtAmount 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.NumberBox txtAmount;
        
        /// <summary>
        /// drpUnitStore 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList drpUnitStore;
        
        /// <summary>
        /// drpMaterialman 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList drpMaterialman;
        
        /// <summary>
        /// txtInStockDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.DatePicker txtInStockDate;
        
        /// <summary>
        /// txtReviewDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.DatePicker txtReviewDate;
        
        /// <summary>
        /// UploadAttach 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.LinkButton UploadAttach;
        
        /// <summary>
        /// Toolbar2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Toolbar Toolbar2;
        
        /// <summary>
        /// btnSave 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Button btnSave;
        
        /// <summary>
        /// btnClose 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Button btnClose;
        
        /// <summary>
        /// Window1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Window Window1;
        
        /// <summary>
        /// Window2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码文件。
        /// </remarks>
        protected global::FineUIPro.Window Window2;
        
        /// <summary>
        /// The Page property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        public new FineUIPro.Web.WeldMat.Stock.StockInEdit Page {
            get {
                return ((FineUIPro.Web.WeldMat.Stock.StockInEdit)(base.Page));
            }
        }
    }
}
