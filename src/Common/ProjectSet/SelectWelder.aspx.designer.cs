namespace FineUIPro.Web.common.ProjectSet
{
    public partial class SelectWelder
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.TextBox txtWeldCode;

        protected global::FineUIPro.TextBox txtWeldName;

        protected global::FineUIPro.Button btnSearch;

        protected global::FineUIPro.Button btnEdit;

        protected global::FineUIPro.Grid Grid1;
    }
}
