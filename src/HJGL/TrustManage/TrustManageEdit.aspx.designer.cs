#pragma warning disable 1591

namespace FineUIPro.Web.HJGL.TrustManage {
    
    
    public partial class TrustManageEdit {
        
        /// <summary>
        /// Head1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// form1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// PageManager1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.PageManager PageManager1;
        
        /// <summary>
        /// Panel1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Panel Panel1;
        
        /// <summary>
        /// panelLeftRegion控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Panel panelLeftRegion;
        
        /// <summary>
        /// Toolbar1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Toolbar Toolbar1;
        
        /// <summary>
        /// drpIsProjectClosed控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList drpIsProjectClosed;
        
        /// <summary>
        /// drpProjectId控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList drpProjectId;
        
        /// <summary>
        /// drpNdtType控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList drpNdtType;
        
        /// <summary>
        /// drpIsPrint控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList drpIsPrint;
        
        /// <summary>
        /// tvControlItem控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Tree tvControlItem;
        
        /// <summary>
        /// PanelTree控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Panel PanelTree;
        
        /// <summary>
        /// panelCenterRegion控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Panel panelCenterRegion;
        
        /// <summary>
        /// Toolbar2控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Toolbar Toolbar2;
        
        /// <summary>
        /// ToolbarFill1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        
        /// <summary>
        /// btnPrint控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Button btnPrint;
        
        /// <summary>
        /// btnPrint2控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Button btnPrint2;
        
        /// <summary>
        /// Button1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Button Button1;
        
        /// <summary>
        /// btnEdit控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Button btnEdit;
        
        /// <summary>
        /// btnDelete控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Button btnDelete;
        
        /// <summary>
        /// SimpleForm1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Form SimpleForm1;
        
        /// <summary>
        /// txtCH_TrustCode控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label txtCH_TrustCode;
        
        /// <summary>
        /// drpCH_TrustUnit控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_TrustUnit;
        
        /// <summary>
        /// drpInstallationId控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpInstallationId;
        
        /// <summary>
        /// txtCH_TrustDate控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label txtCH_TrustDate;
        
        /// <summary>
        /// txtCH_TrustType控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label txtCH_TrustType;
        
        /// <summary>
        /// drpCH_TrustMan控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_TrustMan;
        
        /// <summary>
        /// drpCH_NDTMethod控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_NDTMethod;
        
        /// <summary>
        /// drpCH_CheckUnit控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_CheckUnit;
        
        /// <summary>
        /// drpCH_NDTRate控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_NDTRate;
        
        /// <summary>
        /// drpCH_AcceptGrade控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_AcceptGrade;
        
        /// <summary>
        /// txtCH_NDTCriteria控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label txtCH_NDTCriteria;
        
        /// <summary>
        /// drpCH_SlopeType控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_SlopeType;
        
        /// <summary>
        /// drpCH_WeldMethod控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label drpCH_WeldMethod;
        
        /// <summary>
        /// txtCH_Remark控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label txtCH_Remark;
        
        /// <summary>
        /// ckbIsPrint控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.CheckBox ckbIsPrint;
        
        /// <summary>
        /// lbPrinter控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label lbPrinter;
        
        /// <summary>
        /// lbPrintDate控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Label lbPrintDate;
        
        /// <summary>
        /// Grid1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Grid Grid1;
        
        /// <summary>
        /// ToolbarSeparator1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        
        /// <summary>
        /// ToolbarText1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.ToolbarText ToolbarText1;
        
        /// <summary>
        /// ddlPageSize控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.DropDownList ddlPageSize;
        
        /// <summary>
        /// Window1控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码后置文件。
        /// </remarks>
        protected global::FineUIPro.Window Window1;
    }
}
