using System;
using System.Linq;

namespace FineUIPro.Web.Report
{
    /// <summary>
    /// The column choice of the time sheet report's export (not in the first commit; written for TimeSheetReport, which
    /// opens it in Window1): the report grid's column headers to tick; Export closes the window with the ticked headers
    /// joined by '#', and the report's Window1_Close writes those columns.
    /// </summary>
    public partial class TimeSheetReportSelectColumn : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                foreach (string header in new[] { "Month", "Name", "Work Center", "Account", "Job Title", "Type", "Op", "Sub Op", "Planned", "Hours" })
                {
                    this.cblColumn.Items.Add(new CheckItem(header, header));
                }
            }
        }

        protected void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (CheckItem item in this.cblColumn.Items)
            {
                item.Selected = this.ckAll.Checked;
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            string columns = string.Join("#", this.cblColumn.Items.Cast<CheckItem>().Where(x => x.Selected).Select(x => x.Value));
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference(columns));
        }
    }
}
