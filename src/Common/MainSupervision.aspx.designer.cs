namespace FineUIPro.Web.common
{
    public partial class MainSupervision
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;

        protected global::FineUIPro.Panel Panel6;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.ContentPanel cpArea1;

        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart2;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Panel Panel7;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label Label2;

        protected global::FineUIPro.Grid gvPointNoTrust;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator2;

        protected global::FineUIPro.ToolbarText ToolbarText2;

        protected global::FineUIPro.DropDownList drpPageSize;

        protected global::FineUIPro.Panel Panel8;

        protected global::FineUIPro.Toolbar Toolbar6;

        protected global::FineUIPro.Label Label4;

        protected global::FineUIPro.Grid gvTrustNoCheck;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.Panel Panel9;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.Grid gvCheckNoAudit;

        protected global::FineUIPro.Panel Panel10;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.Label Label3;

        protected global::FineUIPro.Grid Grid2;
    }
}
