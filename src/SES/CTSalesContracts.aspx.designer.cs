namespace FineUIPro.Web.SES
{
    public partial class CTSalesContracts
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Panel panelTopRegion;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.HiddenField hdID;
        protected global::FineUIPro.TextBox txtContractNumber;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnNew;
        protected global::FineUIPro.Button btnEdit;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.Button btnExport;
        protected global::System.Web.UI.WebControls.Label lblNumber;
        protected global::FineUIPro.DropDownList DropDownList4;
        protected global::FineUIPro.DropDownList DropDownList1;
        protected global::FineUIPro.DropDownList DropDownList2;
        protected global::FineUIPro.DropDownList DropDownList3;
        protected global::FineUIPro.DropDownList DropDownList5;
        protected global::FineUIPro.DropDownList DropDownList7;
        protected global::FineUIPro.DropDownList DropDownList8;
        protected global::FineUIPro.DropDownList DropDownList9;
        protected global::FineUIPro.DropDownList DropDownList11;
        protected global::FineUIPro.DropDownList DropDownList12;
        protected global::FineUIPro.DropDownList DropDownList6;
        protected global::FineUIPro.DropDownList DropDownList10;
        protected global::FineUIPro.DropDownList DropDownList17;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.Panel panelBottomRegion;
        protected global::FineUIPro.TabStrip TabStrip1;
        protected global::FineUIPro.Tab TabSigned;
        protected global::FineUIPro.Grid Grid2;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.DropDownList drpFileType2;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.DropDownList drpFileType2Select;
        protected global::FineUIPro.Button btnAddFile2;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.LinkButton lbtnUrl1;
        protected global::FineUIPro.Tab TabManagement;
        protected global::FineUIPro.Grid Grid3;
        protected global::FineUIPro.Toolbar Toolbar3;
        protected global::FineUIPro.DropDownList drpFileType3;
        protected global::FineUIPro.ToolbarFill ToolbarFill3;
        protected global::FineUIPro.DropDownList drpFileType3Select;
        protected global::FineUIPro.Button btnAddFile3;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.LinkButton lbtnUrl2;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window WindowAtt;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
        protected global::FineUIPro.MenuButton btnMenuView;
        protected global::FineUIPro.Menu Menu2;
        protected global::FineUIPro.MenuButton btnMenuEdit2;
        protected global::FineUIPro.MenuButton btnMenuDelete2;
        protected global::FineUIPro.Menu Menu3;
        protected global::FineUIPro.MenuButton btnMenuEdit3;
        protected global::FineUIPro.MenuButton btnMenuDelete3;
    }
}
