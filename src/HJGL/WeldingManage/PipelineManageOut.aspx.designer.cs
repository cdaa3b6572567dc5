namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PipelineManageOut
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
