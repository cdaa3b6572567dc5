namespace FineUIPro.Web.WeldMat.UsingSentMat {
    
    
    public partial class WelderUsing {
        
        /// <summary>
        /// welderCode 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputText welderCode;
        
        /// <summary>
        /// welderQRCode 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputText welderQRCode;
    }
}
