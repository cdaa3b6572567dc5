namespace FineUIPro.Web.WeldMat.UsingPlan {
    
    
    public partial class ShowUsingMan {
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// PageManager1 控件。
        /// </summary>
        protected global::FineUIPro.PageManager PageManager1;
        
        /// <summary>
        /// Panel1 控件。
        /// </summary>
        protected global::FineUIPro.Panel Panel1;
        
        /// <summary>
        /// Grid1 控件。
        /// </summary>
        protected global::FineUIPro.Grid Grid1;
        
        /// <summary>
        /// Toolbar2 控件。
        /// </summary>
        protected global::FineUIPro.Toolbar Toolbar2;
        
        /// <summary>
        /// txtCode 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtCode;
        
        /// <summary>
        /// txtName 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtName;
        
        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        
        /// <summary>
        /// btnSure 控件。
        /// </summary>
        protected global::FineUIPro.Button btnSure;
        
        /// <summary>
        /// ToolbarSeparator1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        
        /// <summary>
        /// ToolbarText1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarText ToolbarText1;
        
        /// <summary>
        /// ddlPageSize 控件。
        /// </summary>
        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
