namespace FineUIPro.Web.Email_Send
{
    public partial class Email_SendTemplate_Edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.DropDownList ddlEmailParamsID;

        protected global::FineUIPro.TextBox txtTemplateCondition;

        protected global::FineUIPro.TextBox txtTemplateName;

        protected global::FineUIPro.HtmlEditor txtContent;

        protected global::FineUIPro.RadioButtonList rblAutoPostBack;

        protected global::FineUIPro.DropDownBox ddlSendUserName;

        protected SelectUserControl SelectUserControl1;

        protected global::FineUIPro.DropDownBox ddlSendRole;

        protected SelectRoleControl SelectRoleControl1;

        protected global::FineUIPro.DropDownBox ddlccUserName;

        protected SelectUserControl SelectUserControl2;

        protected global::FineUIPro.DropDownBox ddlccRole;

        protected SelectRoleControl SelectRoleControl2;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;
    }
}
