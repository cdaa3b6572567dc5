namespace FineUIPro.Web
{
    public partial class OperationError
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell LeftTDTable;

        protected global::System.Web.UI.HtmlControls.HtmlTable LeftTable;

        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;

        protected global::System.Web.UI.WebControls.Image Image1;
    }
}
