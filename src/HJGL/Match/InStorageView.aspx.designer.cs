namespace FineUIPro.Web.HJGL.Match
{
    public partial class InStorageView
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.Label txtInStorageCode;

        protected global::FineUIPro.Label txtUnitName;

        protected global::FineUIPro.Label txtInTime;

        protected global::FineUIPro.Grid Grid1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnClose;
    }
}
