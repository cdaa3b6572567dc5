namespace FineUIPro.Web.Email_Send
{
    public partial class Email_Pop_Edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.TextBox EmailFwq;
        protected global::FineUIPro.TextBox EmailDk;
        protected global::FineUIPro.TextBox EmailYx;
        protected global::FineUIPro.TextBox EmailUsername;
        protected global::FineUIPro.TextBox EmailPass;
        protected global::FineUIPro.Button btnSubmit;
    }
}
