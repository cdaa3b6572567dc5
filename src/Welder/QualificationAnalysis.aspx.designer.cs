namespace FineUIPro.Web.Welder
{
    public partial class QualificationAnalysis
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnNew;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Window Window1;

        protected global::FineUIPro.Menu Menu1;
    }
}
