namespace FineUIPro.Web.CPT
{
    public partial class SESReportToCPTEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table1;

        protected global::System.Web.UI.HtmlControls.HtmlImage Img1;

        protected global::System.Web.UI.HtmlControls.HtmlImage Img3;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table3;

        protected global::System.Web.UI.WebControls.Label lblContract_No;

        protected global::System.Web.UI.WebControls.Label lblContractor;

        protected global::System.Web.UI.WebControls.Label lblFC_Description;

        protected global::System.Web.UI.WebControls.Label lblFC_Price_scheme;

        protected global::System.Web.UI.WebControls.Label lblTime_Progress;

        protected global::System.Web.UI.WebControls.Label lblFC_Start_Date;

        protected global::System.Web.UI.WebControls.Label lblFC_End_Date;

        protected global::System.Web.UI.WebControls.Label lblCost_Progress;

        protected global::System.Web.UI.WebControls.Label lblAmount_tobe_NET;

        protected global::System.Web.UI.WebControls.Label lblAmount_tobe_Includingtax;

        protected global::System.Web.UI.WebControls.Label lblTax;

        protected global::System.Web.UI.WebControls.Label lblCurrency;

        protected global::System.Web.UI.WebControls.CheckBoxList CheckBoxList;

        protected global::System.Web.UI.WebControls.Label lblSESs;

        protected global::System.Web.UI.WebControls.Label lblRemark;

        protected global::System.Web.UI.HtmlControls.HtmlTable Table2;

        protected global::System.Web.UI.WebControls.Repeater Repeater_list;
    }
}
