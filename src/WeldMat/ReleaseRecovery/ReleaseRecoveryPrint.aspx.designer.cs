namespace FineUIPro.Web.WeldMat.ReleaseRecovery
{
    public partial class ReleaseRecoveryPrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table1;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabbtn;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img2;
        protected global::System.Web.UI.HtmlControls.HtmlImage btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img1;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img3;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table5;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table3;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.HtmlControls.HtmlTable Table4;
        protected global::System.Web.UI.WebControls.Label txtProjectCode;
        protected global::System.Web.UI.WebControls.Label txtProjectName;
        protected global::System.Web.UI.WebControls.Label txtUnitName;
        protected global::System.Web.UI.WebControls.GridView gvElectrodeRecovery;
    }
}
