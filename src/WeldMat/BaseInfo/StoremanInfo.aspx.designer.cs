namespace FineUIPro.Web.WeldMat.BaseInfo
{
    public partial class StoremanInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Grid Grid1;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.TextBox txtName;
        protected global::FineUIPro.ToolbarFill ToolbarFill2;
        protected global::FineUIPro.Button lbWelderRead;
        protected global::FineUIPro.Button btnWelderFaceRead;
        protected global::FineUIPro.ImageField imgUrl;
        protected global::FineUIPro.ToolbarSeparator ToolbarSeparator1;
        protected global::FineUIPro.ToolbarText ToolbarText1;
        protected global::FineUIPro.DropDownList ddlPageSize;
        protected global::FineUIPro.SimpleForm SimpleForm1;
        protected global::FineUIPro.HiddenField hfFormID;
        protected global::FineUIPro.TextBox txtStoreName;
        protected global::FineUIPro.TextBox txtIdentityCard;
        protected global::FineUIPro.FileUpload filePhoto;
        protected global::FineUIPro.Image imgPhoto;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnDelete;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Menu Menu1;
        protected global::FineUIPro.MenuButton btnMenuEdit;
        protected global::FineUIPro.MenuButton btnMenuDelete;
        protected global::FineUIPro.Window Window1;
        protected global::FineUIPro.Window Window2;
    }
}
