namespace FineUIPro.Web.SendEmail
{
    public partial class SendEmailLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::FineUIPro.DropDownList DropDownList4;

        protected global::FineUIPro.DatePicker DatePicker2;

        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;

        protected global::FineUIPro.ToolbarText ToolbarText1;

        protected global::FineUIPro.DropDownList ddlPageSize;
    }
}
