// Stands in for the report designer page (ExPrintSet), not in the repository: in the original it drives the browser's
// print designer control (not in the repository either) over the chosen report's stored template. Here it shows the
// chosen report: its name and the template (TabContent, InitTabContent) Common_ReportServer holds for it.
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Common.ReportPrint
{
    public partial class ExPrintSet : System.Web.UI.Page
    {
        protected string reportId;
        protected string reportName;
        protected string projectId;
        protected string tabContent;
        protected string initTabContent;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                reportId = Request.QueryString["reportId"];
                reportName = Request.QueryString["reportName"];
                projectId = Request.QueryString["projectId"];
                DataRow report = BLL.Common_ReportPrintService.GetReport(reportId, projectId);
                if (report != null)
                {
                    reportName = report["ReportName"].ToString();
                    tabContent = report["TabContent"].ToString();
                    initTabContent = report["InitTabContent"].ToString();
                }
            }
        }
    }
}
