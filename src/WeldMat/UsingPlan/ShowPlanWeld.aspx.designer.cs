namespace FineUIPro.Web.WeldMat.UsingPlan {
    
    
    public partial class ShowPlanWeld {
        
        /// <summary>
        /// Head1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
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
        /// txtName 控件。
        /// </summary>
        protected global::FineUIPro.TextBox txtName;
        
        /// <summary>
        /// drpWeldType 控件。
        /// </summary>
        protected global::FineUIPro.DropDownList drpWeldType;
        
        /// <summary>
        /// ToolbarFill1 控件。
        /// </summary>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        
        /// <summary>
        /// Label1 控件。
        /// </summary>
        protected global::FineUIPro.Label Label1;
        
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
