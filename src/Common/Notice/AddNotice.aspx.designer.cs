namespace FineUIPro.Web.common.Notice
{
    public partial class AddNotice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtNoticeCode;

        protected global::FineUIPro.TextBox txtNoticeTitle;

        protected global::FineUIPro.DropDownList drpClearUpMan;

        protected global::FineUIPro.DropDownList drpIsRelease;

        protected global::FineUIPro.LinkButton btnAttachUrl;

        protected global::FineUIPro.TextArea txtMainContent;

        protected global::FineUIPro.FormRow trSystems;

        protected global::FineUIPro.DropDownList drpSystems;

        protected global::FineUIPro.FormRow trProjects;

        protected global::FineUIPro.DropDownList drpProjects;

        protected global::FineUIPro.Label Label25;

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
