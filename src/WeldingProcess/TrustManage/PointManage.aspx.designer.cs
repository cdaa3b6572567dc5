namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class PointManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DropDownList drpState;

        protected global::FineUIPro.DropDownList drpTrust;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.TextBox txtWelderCode;

        protected global::FineUIPro.TextBox txtPointBatchCode;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.DatePicker txtJotDate;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Button btnGenerate;

        protected global::FineUIPro.Button btnPrint;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Button btnOpenResetPoint;

        protected global::FineUIPro.Button btnClear;

        protected global::FineUIPro.Button btnSelectExpandPoint;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtStartDate;

        protected global::FineUIPro.Label txtEndDate;

        protected global::FineUIPro.Label txtState;

        protected global::FineUIPro.Label txtClearDate;

        protected global::FineUIPro.Label txtClearState;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;

        protected global::FineUIPro.MenuButton btnCancel;

        protected global::FineUIPro.MenuButton btnCut;
    }
}
