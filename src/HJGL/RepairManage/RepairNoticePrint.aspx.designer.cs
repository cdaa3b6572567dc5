namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class RepairNoticePrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table1;

        protected global::System.Web.UI.HtmlControls.HtmlTable tabbtn;

        protected global::System.Web.UI.WebControls.Image image15;

        protected global::System.Web.UI.HtmlControls.HtmlImage Img2;

        protected global::System.Web.UI.HtmlControls.HtmlImage btnPrint;

        protected global::System.Web.UI.HtmlControls.HtmlImage Img1;

        protected global::System.Web.UI.HtmlControls.HtmlImage Img3;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table5;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table6;

        protected global::System.Web.UI.WebControls.Label lblProjectCode;

        protected global::System.Web.UI.WebControls.Label lblUnitName;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table2;

        protected global::System.Web.UI.WebControls.Label lblCode;

        protected global::System.Web.UI.WebControls.Label lblName;

        protected global::System.Web.UI.WebControls.GridView gvGrid;

        protected global::System.Web.UI.HtmlControls.HtmlImage imgUrl;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table3;

        protected global::System.Web.UI.WebControls.Label lblSignMan;

        protected global::System.Web.UI.WebControls.Label lblSignDate;

        protected global::System.Web.UI.WebControls.Label lblReceiveMan;

        protected global::System.Web.UI.WebControls.Label lblReceiveDate;
    }
}
