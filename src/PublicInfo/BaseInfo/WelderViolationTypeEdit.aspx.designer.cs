namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class WelderViolationTypeEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Form SimpleForm1;

        protected global::FineUIPro.TextBox txtWelderViolationType;

        protected global::FineUIPro.DropDownList drpFlag;

        protected global::FineUIPro.TextArea txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.Button btnSave;

        protected global::FineUIPro.Button btnClose;
    }
}
