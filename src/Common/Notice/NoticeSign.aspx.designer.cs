namespace FineUIPro.Web.common.Notice
{
    public partial class NoticeSign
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

        protected global::FineUIPro.TextArea txtSignIdea;

        protected global::FineUIPro.Label Label25;

        protected global::FineUIPro.RadioButtonList rblIsAgree;

        protected global::FineUIPro.Label lbHidden;

        protected global::FineUIPro.DropDownList drpSignStep;

        protected global::FineUIPro.DropDownList drpSignMan;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.HiddenField hdCompileMan;

        protected global::FineUIPro.Window WindowAtt;
    }
}
