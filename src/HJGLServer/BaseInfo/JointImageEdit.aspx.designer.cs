namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class JointImageEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Form Form2;
        protected global::FineUIPro.TextBox txtJointImageName;
        protected global::FineUIPro.TextArea txtRemark;
        protected global::FineUIPro.LinkButton UploadAttach;
        protected global::FineUIPro.Toolbar Toolbar2;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Button btnClose;
        protected global::FineUIPro.Window Window1;
    }
}
