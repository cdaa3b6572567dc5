namespace FineUIPro.Web.Email_Send
{
    public partial class Email_Params_Edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.TextBox txtMailClassName;
        protected global::FineUIPro.TextBox txtMailClassID;
        protected global::FineUIPro.Button btnSubmit;
    }
}
