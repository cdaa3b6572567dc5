namespace FineUIPro.Web.common.Notice
{
    public partial class NoticeFinalFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtNoticeCode;

        protected global::FineUIPro.TextBox txtNoticeTitle;

        protected global::FineUIPro.DropDownList drpClearUpMan;

        protected global::FineUIPro.TextArea txtMainContent;

        protected global::FineUIPro.LinkButton UploadAttach;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;

        protected global::FineUIPro.Window Window1;
    }
}
