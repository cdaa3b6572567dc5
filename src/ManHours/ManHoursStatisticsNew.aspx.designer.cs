namespace FineUIPro.Web.ManHours
{
    public partial class ManHoursStatisticsNew
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Panel panelLeftRegion;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.TextBox txtUserName;

        protected global::FineUIPro.HiddenField hdId;

        protected global::FineUIPro.Tree tvControlItem;

        protected global::FineUIPro.Panel panelCenterRegion;

        protected global::FineUIPro.Panel panelTopRegion;

        protected global::FineUIPro.Panel Panel2;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Panel Panel3;

        protected global::FineUIPro.Grid Grid2;

        protected global::FineUIPro.Panel panelBottomRegion;

        protected global::FineUIPro.ContentPanel ContentPanel1;

        protected global::System.Web.UI.WebControls.HiddenField hidjson;

        protected global::System.Web.UI.WebControls.HiddenField ActualManHour;

        protected global::System.Web.UI.WebControls.HiddenField hidchildJson;

        protected global::System.Web.UI.WebControls.HiddenField hidTree1Node;
    }
}
