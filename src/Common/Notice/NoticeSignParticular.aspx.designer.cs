namespace FineUIPro.Web.common.Notice
{
    public partial class NoticeSignParticular
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtNoticeCode;

        protected global::FineUIPro.TextBox txtNoticeTitle;

        protected global::FineUIPro.TextBox txtClearUpMan;

        protected global::FineUIPro.TextBox txtIsRelease;

        protected global::FineUIPro.LinkButton btnAttachUrl;

        protected global::FineUIPro.TextArea txtMainContent;

        protected global::FineUIPro.FormRow trSystems;

        protected global::FineUIPro.TextBox txtSystems;

        protected global::FineUIPro.FormRow trProjects;

        protected global::FineUIPro.TextBox txtProjects;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::FineUIPro.Window WindowAtt;
    }
}
