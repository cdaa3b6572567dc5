//------------------------------------------------------------------------------
// Designer file written for the markup: the controls the code-behind uses.
//------------------------------------------------------------------------------

namespace FineUIPro.Web.WeldMat.BaseInfo
{

    public partial class WeldInfoIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FineUIPro.PageManager PageManager1;
        protected global::FineUIPro.Panel Panel1;
        protected global::FineUIPro.Form SimpleForm1;
        protected global::FineUIPro.FileUpload fuAttachUrl;
        protected global::FineUIPro.HiddenField hdFileName;
        protected global::FineUIPro.Toolbar Toolbar1;
        protected global::FineUIPro.Button btnAudit;
        protected global::FineUIPro.Button btnImport;
        protected global::FineUIPro.Button btnDownLoad;
        protected global::FineUIPro.ToolbarFill ToolbarFill1;
        protected global::FineUIPro.Button btnSave;
        protected global::FineUIPro.Grid Grid1;
    }
}
