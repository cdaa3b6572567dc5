namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointInfoOut
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
