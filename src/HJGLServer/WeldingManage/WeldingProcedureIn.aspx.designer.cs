namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class WeldingProcedureIn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Toolbar Toolbar2;

        protected global::FineUIPro.FileUpload FileExcel;

        protected global::FineUIPro.Button imgbtnImport;
    }
}
