namespace FineUIPro.Web.CCP
{
    public partial class CCPUpload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Form Form2;

        protected global::FineUIPro.FileUpload ccpFile;

        protected global::FineUIPro.DropDownList ddlType;

        protected global::FineUIPro.TextBox txtRemark;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button btnSubmit;

        protected global::FineUIPro.Grid Grid1;

        protected global::System.Web.UI.WebControls.LinkButton lblLock;

        protected global::FineUIPro.HiddenField hidId;

        protected global::FineUIPro.HiddenField hidContractNo;

        protected global::FineUIPro.HiddenField hidccpNo;

        protected global::FineUIPro.HiddenField hidtype;
    }
}
