/*
 * On first load, copies the report id, project id, replace parameter and variable value from the
 * query string into protected fields that the .aspx markup can reach; nothing here loads report
 * data.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Common.ReportPrint
{
    public partial class ExReportPrint : System.Web.UI.Page
    {
        protected string replaceParameter;
        protected string reportId;
        protected string varValue;
        protected string projectId;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                replaceParameter = Request.QueryString["replaceParameter"];
                reportId = Request.QueryString["reportId"];
                projectId = Request.QueryString["projectId"];
               
                // A missing varValue defaults to "1". Otherwise it is URL-decoded and every comma
                // becomes a slash, so "a,b" becomes "a/b".
                if (Request.QueryString["varValue"] != null)
                {
                    varValue = System.Web.HttpUtility.UrlDecode(Request.QueryString["varValue"]).Replace(",", "/");
                }
                else
                {
                    varValue = "1";
                }
            }
        }
    }
}
