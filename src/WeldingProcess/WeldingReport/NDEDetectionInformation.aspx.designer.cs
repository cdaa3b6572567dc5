namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class NDEDetectionInformation
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::FineUIPro.PageManager PageManager1;

        protected global::FineUIPro.Panel Panel1;

        protected global::FineUIPro.Toolbar Toolbar1;

        protected global::FineUIPro.DatePicker txtDate;

        protected global::FineUIPro.ToolbarFill ToolbarFill1;

        protected global::FineUIPro.Button BtnAnalyse;

        protected global::FineUIPro.Button btnOut;

        protected global::FineUIPro.ContentPanel ContentPanel1;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRT;

        protected global::System.Web.UI.WebControls.GridView gvRT;

        protected global::System.Web.UI.WebControls.GridView gvPT;

        protected global::System.Web.UI.WebControls.GridView gvMT;

        protected global::System.Web.UI.WebControls.GridView gvUT;

        protected global::System.Web.UI.WebControls.GridView gvPMI;
    }
}
