using Sggl.Tests.ManHours;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.Report;

/// <summary>Project reports (src/Report): every report opens; the man-hour reports sum the plans and time sheet rows
/// entered through the man-hour pages; the CPT report prints its SES entries.</summary>
public class ReportTests
{
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    static List<string> Cells(Page page, int row) =>
        page.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{row}'] td").Select(td => td.TextContent.Trim()).ToList();

    [Fact]
    public async Task EveryReportOpens()
    {
        using var web = await LogIn();
        string[] pages =
        {
            "ConcernReport", "DocumentationStatusMC", "DocumentationTakeoverReport", "FCRReport", "FTEReport", "OthersManhours",
            "OverviewReport", "ProjectClosureReport", "ProjectCostReport", "ProjectListReport", "ProjectManhourReport", "RolesReport",
            "SiteJobReport", "StaffingPlanReport", "TaskListReport", "TimeSheetReport", "TimeSheetSummary", "WebForm1", "ReportPrint",
        };
        var failed = new List<string>();
        foreach (var name in pages)
        {
            var page = await web.Open("Report/" + name + ".aspx");
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.Empty(failed);
    }

    [Fact]
    public async Task ManHourReportsSumThePlansAndTimeSheets()
    {
        var (projectId, jobNo) = ManHoursTests.NewProject();
        string engineer = ManHoursTests.NewEngineer(), plan = ManHoursTests.NewPlan(projectId, engineer, 120);
        using var web = await LogIn();
        Assert.Contains("Save successfully", (await ManHoursTests.BookHours(web, engineer, projectId, jobNo, plan, "7.5")).Saved.Text);

        // The project man-hour report: the plan row with its planned and booked hours.
        var report = await Admin.Click(web, await web.Open("Report/ProjectManhourReport.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNo"] = jobNo });
        int i = Admin.RowIndexOf(report, jobNo);
        Assert.True(i >= 0, report.Text);
        var cells = Cells(report, i);
        Assert.True(cells.Contains("120") && cells.Contains("7.5"), string.Join(" | ", cells));
        var sheet = await Admin.Click(web, report, "btnExport");
        Assert.StartsWith("PK", sheet.Html);
        var none = await Admin.Click(web, report, "btnSearch", new Dictionary<string, string> { ["txtJobNo"] = "no-such-" + jobNo });
        Assert.Empty(none.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row"));

        // The time sheet summary of this month: the engineer's hours, all normal work; an empty month lists nothing.
        string name = (string)Admin.Sql("SELECT UserName FROM Sys_User WHERE UserId=@u", ("@u", engineer))!;
        var summary = await web.Open("Report/TimeSheetSummary.aspx");
        summary = await web.PostBack(summary, "txtMonth", "", new Dictionary<string, string> { ["txtMonth"] = DateTime.Now.ToString("yyyyMM") });
        int r = Admin.RowIndexOf(summary, name);
        Assert.True(r >= 0, summary.Text);
        Assert.Equal(2, Cells(summary, r).Count(c => c == "7.5"));
        Assert.StartsWith("PK", (await Admin.Click(web, summary, "btnExport")).Html);
        var empty = await web.PostBack(summary, "txtMonth", "", new Dictionary<string, string> { ["txtMonth"] = "190001" });
        Assert.DoesNotContain("OperationError", empty.Html);
        Assert.Empty(empty.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row"));
    }

    [Fact]
    public async Task CptReportPrintsItsSesEntries()
    {
        string cpt = Admin.Unique("CPT"), fo = Admin.Unique("FO"), ses = Admin.Unique("SES");
        Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO, Actual_Budget) VALUES (@fo, 30000)", ("@fo", fo));
        Admin.Sql("INSERT INTO CPTList (CPT_No, Contract_No, Currency, Net_Amount) VALUES (@c, @fo, 'CNY', 1200)", ("@c", cpt), ("@fo", fo));
        Admin.Sql("INSERT INTO SESList (SES, CPT_No, Short_Description, Net_Value) VALUES (@s, @c, 'Pipe rack repair', 1200)", ("@s", ses), ("@c", cpt));
        using var web = await LogIn();

        var page = await web.Open("Report/ReportPrint.aspx?report=3&CptNo=" + cpt);
        var data = page.Document.QuerySelector("table.report-data[data-name='SES']");
        Assert.True(data != null, page.Text);
        Assert.Contains(ses, data!.TextContent);
        Assert.Contains("Pipe rack repair", data.TextContent);
        Assert.Contains(fo, page.Document.QuerySelector("table.report-parameters")!.TextContent);
    }
}
