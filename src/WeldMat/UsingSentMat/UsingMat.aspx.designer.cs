namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class UsingMat
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label 未完结领料计划;

        protected global::FineUIPro.ToolbarFill ToolbarFill2;

        protected global::FineUIPro.Button btnOnekeyReturnMat;

        protected global::FineUIPro.LinkButtonField lbtnReturnMat;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Grid Grid2;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.LinkButtonField lbtnUsingWeld;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.Grid Grid3;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.TemplateField TemplateField1;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::FineUIPro.TemplateField tfWeldName;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::FineUIPro.TemplateField tfWeldCode;

        protected global::System.Web.UI.WebControls.Label Label4;

        protected global::FineUIPro.TemplateField tfUsingMan;

        protected global::System.Web.UI.WebControls.Label lblUsingManName;

        protected global::FineUIPro.TemplateField tfStoreMan;

        protected global::System.Web.UI.WebControls.DropDownList drpStoreMan;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.HiddenField hdItemsString;

        protected global::FineUIPro.HiddenField hdOneAmount;

        protected global::FineUIPro.HiddenField hdTwoAmount;

        protected global::FineUIPro.Label Label7;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.HiddenField content;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Window Window2;

        protected global::FineUIPro.Window Window3;

        protected global::FineUIPro.Window Window4;
    }
}
