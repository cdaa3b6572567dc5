namespace FineUIPro.Web.common
{
    public partial class mainFullViews
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Panel Panel5;

        protected global::FineUIPro.Form formRight1;

        protected global::FineUIPro.ContentPanel picContent;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Label Label2;

        protected global::FineUIPro.Panel Panel6;

        protected global::FineUIPro.ContentPanel ContentPanel1;

        protected global::FineUIPro.Toolbar Toolbar5;

        protected global::FineUIPro.Label Label3;

        protected global::FineUIPro.LinkButton lbtnWelder;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Panel Panel7;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.DropDownList drpProjectId;

        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;

        protected global::FineUIPro.Panel Panel8;

        protected global::FineUIPro.Toolbar Toolbar6;

        protected global::FineUIPro.Label Label4;

        protected global::FineUIPro.Grid GridWelder;

        protected global::FineUIPro.Panel Panel4;

        protected global::FineUIPro.Panel Panel9;

        protected global::FineUIPro.Toolbar Toolbar4;

        protected global::FineUIPro.ContentPanel cpArea1;

        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart2;

        protected global::FineUIPro.Panel Panel10;

        protected global::FineUIPro.ContentPanel ContentPanel2;

        protected global::FineUIPro.Toolbar Toolbar3;

        protected global::FineUIPro.Label Label1;

        protected global::FineUIPro.LinkButton lbtnUnit;

        protected global::FineUIPro.Window Window1;
    }
}
