namespace FineUIPro.Web.Welder
{
    public partial class WelderCardPrint1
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

        protected global::System.Web.UI.WebControls.Image image1;

        protected global::System.Web.UI.WebControls.Image imgPhoto;

        protected global::System.Web.UI.WebControls.Label txtName;

        protected global::System.Web.UI.WebControls.Label txtCode;

        protected global::System.Web.UI.WebControls.Label txtWorkCode;

        protected global::System.Web.UI.WebControls.Label txtDate;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode1;

        protected global::System.Web.UI.WebControls.Label lbLimitDate1;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode2;

        protected global::System.Web.UI.WebControls.Label lbLimitDate2;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode3;

        protected global::System.Web.UI.WebControls.Label lbLimitDate3;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode4;

        protected global::System.Web.UI.WebControls.Label lbLimitDate4;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode5;

        protected global::System.Web.UI.WebControls.Label lbLimitDate5;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode6;

        protected global::System.Web.UI.WebControls.Label lbLimitDate6;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode7;

        protected global::System.Web.UI.WebControls.Label lbLimitDate7;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode8;

        protected global::System.Web.UI.WebControls.Label lbLimitDate8;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode9;

        protected global::System.Web.UI.WebControls.Label lbLimitDate9;

        protected global::System.Web.UI.WebControls.Label lbQualifyCode10;

        protected global::System.Web.UI.WebControls.Label lbLimitDate10;
    }
}
