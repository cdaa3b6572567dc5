namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectPictureEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.TextBox txtProjectPictureCode;
        protected global::FineUIPro.TextBox txtProjectPictureName;
        protected global::FineUIPro.DatePicker txtCreateDate;
        protected global::FineUIPro.CheckBox cbIsShow;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.FileUpload filePhoto;
        protected global::FineUIPro.Image imgPhoto;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
    }
}
