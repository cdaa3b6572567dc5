/*
 * These tests drive the project report pages through a logged-in admin WebClient. They seed data
 * either directly with Admin.Sql or through the man-hour and editor pages, then read the report
 * grids, export workbooks and print pages to check the figures. Grid rows are located with
 * Admin.RowIndexOf and read with Cells. Exports are checked by their zip "PK" signature or by
 * opening the workbook's parts. A test seeds data first and logs in after, so each report it reads
 * already holds its rows.
 */
using Sggl.Tests.ManHours;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.Report;

/// <summary>Project reports (src/Report): every report opens; the man-hour reports sum the plans and time sheet rows
/// entered through the man-hour pages; the CPT report prints its SES entries.</summary>
public class ReportTests
{
    /// <summary>
    /// Each call makes a fresh client with its own admin session; callers dispose it through using
    /// var.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>
    /// Collects the trimmed text of every cell in the grid row whose data-index equals row, inside
    /// the element whose id ends in Grid1_t; a row of -1 or an absent grid yields an empty list, so
    /// later Contains checks fail rather than throw.
    /// </summary>
    static List<string> Cells(Page page, int row) =>
        page.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{row}'] td").Select(td => td.TextContent.Trim()).ToList();

    /// <summary>
    /// A page counts as broken when its status is not 200, its HTML links to OperationError.aspx,
    /// or it has no form; failures are gathered so one run lists every broken report together.
    /// </summary>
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
            // The message keeps only the first line of the page text, which is enough to tell
            // which error each page hit.
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // Assert.Empty prints the whole list of failed pages when any is present.
        Assert.Empty(failed);
    }

    [Fact]
    public async Task ManHourReportsSumThePlansAndTimeSheets()
    {
        // A project and engineer of the test's own, with a plan of 120 hours, so the report row
        // found below can only hold this test's figures.
        var (projectId, jobNo) = ManHoursTests.NewProject();
        string engineer = ManHoursTests.NewEngineer(), plan = ManHoursTests.NewPlan(projectId, engineer, 120);
        using var web = await LogIn();
        // The 7.5 hours must be booked and saved before the reports are opened, since they read
        // what was saved.
        Assert.Contains("Save successfully", (await ManHoursTests.BookHours(web, engineer, projectId, jobNo, plan, "7.5")).Saved.Text);

        // The project man-hour report: the plan row with its planned and booked hours.
        var report = await Admin.Click(web, await web.Open("Report/ProjectManhourReport.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNo"] = jobNo });
        // RowIndexOf gives -1 when the job number is absent; the page text is the failure message
        // to show what the report did list.
        int i = Admin.RowIndexOf(report, jobNo);
        Assert.True(i >= 0, report.Text);
        var cells = Cells(report, i);
        // The plan row must carry both the planned 120 and the booked 7.5 hours.
        Assert.True(cells.Contains("120") && cells.Contains("7.5"), string.Join(" | ", cells));
        var sheet = await Admin.Click(web, report, "btnExport");
        // An xlsx workbook is a zip archive, and every zip starts with the bytes "PK".
        Assert.StartsWith("PK", sheet.Html);
        // A job number that matches nothing must give an empty grid rather than an error page.
        var none = await Admin.Click(web, report, "btnSearch", new Dictionary<string, string> { ["txtJobNo"] = "no-such-" + jobNo });
        Assert.Empty(none.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row"));

        // The time sheet summary of this month: the engineer's hours, all normal work; an empty month lists nothing.
        string name = (string)Admin.Sql("SELECT UserName FROM Sys_User WHERE UserId=@u", ("@u", engineer))!;
        var summary = await web.Open("Report/TimeSheetSummary.aspx");
        // Changing txtMonth posts back with the current month as yyyyMM, then PageTo moves through
        // the grid's pages until the engineer's name shows.
        summary = await Admin.PageTo(web, await web.PostBack(summary, "txtMonth", "", new Dictionary<string, string> { ["txtMonth"] = DateTime.Now.ToString("yyyyMM") }), name);
        int r = Admin.RowIndexOf(summary, name);
        Assert.True(r >= 0, summary.Text);
        // The row must hold 7.5 in exactly two cells; a different count means the hours were
        // spread or repeated in other columns.
        Assert.Equal(2, Cells(summary, r).Count(c => c == "7.5"));
        Assert.StartsWith("PK", (await Admin.Click(web, summary, "btnExport")).Html);
        // January 1900, a month with no time sheets, must list no rows without sending the page to
        // the error page.
        var empty = await web.PostBack(summary, "txtMonth", "", new Dictionary<string, string> { ["txtMonth"] = "190001" });
        Assert.DoesNotContain("OperationError", empty.Html);
        Assert.Empty(empty.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row"));
    }

    [Fact]
    public async Task CptReportPrintsItsSesEntries()
    {
        // Unique numbers keep these rows apart from other runs and tests sharing the database.
        string cpt = Admin.Unique("CPT"), fo = Admin.Unique("FO"), ses = Admin.Unique("SES");
        // The chain is FO to CPT (Contract_No) to SES (CPT_No); the report finds the SES rows
        // through the CPT number in the query string.
        Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO, Actual_Budget) VALUES (@fo, 30000)", ("@fo", fo));
        Admin.Sql("INSERT INTO CPTList (CPT_No, Contract_No, Currency, Net_Amount) VALUES (@c, @fo, 'CNY', 1200)", ("@c", cpt), ("@fo", fo));
        Admin.Sql("INSERT INTO SESList (SES, CPT_No, Short_Description, Net_Value) VALUES (@s, @c, 'Pipe rack repair', 1200)", ("@s", ses), ("@c", cpt));
        using var web = await LogIn();

        // The report query parameter selects the report; 3 is the one these CPT tests print.
        var page = await web.Open("Report/ReportPrint.aspx?report=3&CptNo=" + cpt);
        var data = page.Document.QuerySelector("table.report-data[data-name='SES']");
        Assert.True(data != null, page.Text);
        Assert.Contains(ses, data!.TextContent);
        Assert.Contains("Pipe rack repair", data.TextContent);
        // The contract number must appear among the printed parameters, taken from the CPT's
        // Contract_No.
        Assert.Contains(fo, page.Document.QuerySelector("table.report-parameters")!.TextContent);
    }

    [Fact]
    public async Task CptReportShowsTheContractsElapsedTimeAndPrintsWithoutItsData()
    {
        // A contract a quarter through its term (ending after the evaluation notices' six months), with no total
        // budget: time progress is the part gone by.
        string cpt = Admin.Unique("CPT"), fo = Admin.Unique("FO");
        // The term runs from 300 days ago to 900 days ahead, 1200 days in all, so 300/1200 gives
        // the 25% time progress checked below; Total_Budget 0 leaves no budget to measure progress
        // by.
        Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO, Actual_Budget, Total_Budget, Validate_Date, Expire_Date) VALUES (@fo, 30000, 0, @v, @x)",
            ("@fo", fo), ("@v", DateTime.Today.AddDays(-300)), ("@x", DateTime.Today.AddDays(900)));
        Admin.Sql("INSERT INTO CPTList (CPT_No, Contract_No, Currency, Net_Amount) VALUES (@c, @fo, 'CNY', 1200)", ("@c", cpt), ("@fo", fo));
        using var web = await LogIn();
        var page = await web.Open("Report/ReportPrint.aspx?report=3&CptNo=" + cpt);
        var parameters = page.Document.QuerySelector("table.report-parameters");
        Assert.True(parameters != null, page.Text);
        // Spaces and line breaks are stripped so a label and its value, printed in separate cells,
        // read as one string.
        Assert.Contains("Time_Progress25%", parameters!.TextContent.Replace(" ", "").Replace("\n", ""));

        // A CPT whose contract has no related data prints N/A for its contractor.
        string other = Admin.Unique("CPT");
        // The fresh FO has no FC_SESRelatedData row, which is what makes the contractor print as
        // N/A.
        Admin.Sql("INSERT INTO CPTList (CPT_No, Contract_No, Currency, Net_Amount) VALUES (@c, @fo, 'CNY', 800)", ("@c", other), ("@fo", Admin.Unique("FO")));
        page = await web.Open("Report/ReportPrint.aspx?report=3&CptNo=" + other);
        parameters = page.Document.QuerySelector("table.report-parameters");
        Assert.True(parameters != null, page.Text);
        Assert.Contains("ContractorN/A", parameters!.TextContent.Replace(" ", "").Replace("\n", ""));
    }

    [Fact]
    public async Task ScoreReportPrintsTheContractsAveragedScores()
    {
        // The month is written as yyyy-MM, the form the report's sData parameter is given in.
        string fo = Admin.Unique("FO"), month = DateTime.Today.ToString("yyyy-MM");
        Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO, Contract_Title) VALUES (@fo, 'Scaffolding services')", ("@fo", fo));
        // Two score rows for the contract, one per role, each with all six scores equal; DateIn is
        // today moved back by Day-1 days, the first of this month (on the 17th it goes back 16
        // days), so both rows fall in the month printed.
        foreach (var (score, role) in new[] { (6, "User"), (8, "Dep") })
            Admin.Sql("INSERT INTO FC_Score (Contract_No, Score1, Score2, Score3, Score4, Score5, Score6, Role, DateIn) VALUES (@fo, @s, @s, @s, @s, @s, @s, @r, @d)",
                ("@fo", fo), ("@s", score), ("@r", role), ("@d", DateTime.Today.AddDays(1 - DateTime.Today.Day)));
        using var web = await LogIn();

        var page = await web.Open($"Report/ReportPrint.aspx?report=4&fcid={fo}&sData={month}");
        var data = page.Document.QuerySelector("table.report-data[data-name='ScoreDC']");
        Assert.True(data != null, page.Text);
        var parameters = page.Document.QuerySelector("table.report-parameters")!.TextContent;
        Assert.Contains("Scaffolding services", parameters);
        // Six scores of 6 give 36 and six of 8 give 48, together 84.
        Assert.Contains("ScoreSum84", parameters.Replace(" ", "").Replace("\n", ""));
    }

    /// <summary>A row of a base list (Base_Const) of this group; returns its id.</summary>
    static string Const(string group, string text)
    {
        // ConstValue and ConstText are both the text given, so a page can choose the row by
        // either; the returned id is a new GUID.
        string id = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, @t, @t, @g, 1)", ("@id", id), ("@t", text), ("@g", group));
        return id;
    }

    /// <summary>The text of an exported workbook's cells (its shared strings).</summary>
    static string Workbook(byte[] xlsx)
    {
        // Text cells of an exported workbook are stored in xl/sharedStrings.xml; a workbook
        // without that part makes GetEntry return null and the read fail.
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(xlsx));
        return new StreamReader(zip.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
    }

    [Fact]
    public async Task ProjectReportsShowWhatTheEditorsEntered()
    {
        var (id, jobNo) = ManHoursTests.NewProject();
        // The test expects the FCR number to be built from the job number, the "50" leading the
        // discipline text and the serial 001 of the project's first FCR.
        string discipline = Const("FCRLog-Discipline", "50_Piping " + Admin.Unique("")), fcrNo = jobNo + "-FCR-50-001";
        string category = Const("AreaCencerns-Category", Admin.Unique("Access ")), tdcType = "D02_AS-BUILT";
        // COUNT(*) comes back boxed, and "is 0" matches only a zero count, so the shared TDC-Type
        // row is added once and later runs reuse it.
        if (Admin.Sql("SELECT COUNT(*) FROM Base_Const WHERE GroupId='TDC-Type' AND ConstValue=@v", ("@v", tdcType)) is 0) Const("TDC-Type", tdcType);
        using var web = await LogIn();
        // Every editor save must answer with a script holding "Save Successfully", compared
        // ignoring case.
        async Task Save(Page edit, Dictionary<string, string> fields) =>
            Assert.Contains("Save Successfully", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)), StringComparison.OrdinalIgnoreCase);

        var fcr = await web.Open("EditorManage/FCRLogEditorEdit.aspx?eProjectId=" + id);
        // The discipline is posted back on its own before the save, so the page can react to the
        // choice before the record is written.
        fcr = await web.PostBack(fcr, fcr.NameOf("drpDiscipline"), "", new Dictionary<string, string> { [fcr.NameOf("drpDiscipline")] = discipline });
        await Save(fcr, new() { ["txtCost"] = "1200", ["txtRemark"] = "Reroute line 12" });
        await Save(await web.Open("EditorManage/AreaConcernEditorEdit.aspx?eProjectId=" + id), new() { ["drpCategoryCause"] = category, ["txtRemark"] = "Scaffold blocks the road" });
        // Original 50000 plus changed 5000 is 55000 and committed PRPO 8000 plus SSRs 4000 is
        // 12000, the two figures looked for in the cost report below.
        await Save(await web.Open("EditorManage/CostReportEdit.aspx"), new()
        {
            ["drpEProjectId"] = id, ["txtMonth"] = "2026-11", ["txtOrginalBudget"] = "50000", ["txtChangedBudget"] = "5000",
            ["txtActualCost"] = "32000", ["txtCommittedPRPO"] = "8000", ["txtCommittedSSRs"] = "4000", ["txtCostToComplete"] = "11000",
        });
        var tdc = await web.Open("EditorManage/TDCEditorEdit.aspx?eProjectId=" + id);
        // The TDC grid's posted field names start with its data-uid, read from the page rather
        // than assumed.
        string g = tdc.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        // Adds one new grid row keyed n0s, filling columns 0, 2 and 3 with the type, a count and
        // the date the takeover report must show.
        await Save(tdc, new() { [g + "$rows"] = "n0s", [g + "$e$n0s$0"] = tdcType, [g + "$e$n0s$2"] = "12", [g + "$e$n0s$3"] = "2026-11-20" });

        // FCR report: the grid (column filter postback) and its export
        var report = await web.Open("Report/FCRReport.aspx");
        // A FilterChange postback on txtJobNo narrows the FCR grid to this project.
        report = await web.PostBack(report, report.NameOf("txtJobNo"), "FilterChange", new Dictionary<string, string> { [report.NameOf("txtJobNo")] = jobNo });
        Assert.Contains("Reroute line 12", Cells(report, Admin.RowIndexOf(report, fcrNo)));
        // The export answers with the workbook's bytes, read straight from the postback.
        string sheet = Workbook(await web.PostBackForBytes(report, report.NameOf("btnExport"), ""));
        Assert.True(sheet.Contains(fcrNo) && sheet.Contains("Reroute line 12"), sheet);

        // Concern, cost and documentation takeover reports, searched by job number
        var search = new Dictionary<string, string> { ["txtJobNo"] = jobNo };
        report = await Admin.Click(web, await web.Open("Report/ConcernReport.aspx"), "btnSearch", search);
        Assert.Contains("Scaffold blocks the road", Cells(report, Admin.RowIndexOf(report, jobNo)));
        // A copy of the search fields with the month added, so the shared search dictionary keeps
        // only the job number for the next report.
        report = await Admin.Click(web, await web.Open("Report/ProjectCostReport.aspx"), "btnSearch", new Dictionary<string, string>(search) { ["txtMonth"] = "2026-11" });
        var cells = Cells(report, Admin.RowIndexOf(report, jobNo));
        // Cells are matched by prefix because the report may show the sums with decimals.
        Assert.True(cells.Any(c => c.StartsWith("55000")) && cells.Any(c => c.StartsWith("12000")), string.Join(" | ", cells));
        Assert.Contains(jobNo, Workbook(await web.PostBackForBytes(report, report.NameOf("btnExport"), "")));
        report = await Admin.Click(web, await web.Open("Report/DocumentationTakeoverReport.aspx"), "btnSearch", search);
        Assert.Contains("2026-11-20", Cells(report, Admin.RowIndexOf(report, jobNo)));
    }

    [Fact]
    public async Task DocumentationTakeoverExportHoldsTheRowsOfTheStatusShown()
    {
        // A job status whose value is a code: the grid and the export both filter by its text.
        var (id, jobNo) = ManHoursTests.NewProject();
        // The status code and the text shown differ, so a filter that compared the wrong one finds
        // no row.
        string status = Admin.Unique("Status "), value = Admin.Unique("JS");
        Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, @v, @t, 'ProjectPlanner-JobStatus', 1)",
            ("@id", Guid.NewGuid().ToString()), ("@v", value), ("@t", status));
        // The project stores the status text, while the dropdown below posts the code.
        Admin.Sql("UPDATE Editor_EProject SET ProjectControl_JobStatus=@s WHERE EProjectId=@id", ("@s", status), ("@id", id));
        using var web = await LogIn();
        // The search posts the code as drpJobStatus; the row must still be found and the export
        // must hold it too.
        var report = await Admin.Click(web, await web.Open("Report/DocumentationTakeoverReport.aspx"), "btnSearch",
            new Dictionary<string, string> { ["txtJobNo"] = jobNo, ["drpJobStatus"] = value });
        Assert.True(Admin.RowIndexOf(report, jobNo) >= 0, report.Text);
        Assert.Contains(jobNo, Workbook(await web.PostBackForBytes(report, report.NameOf("btnExport"), "")));
    }

    [Fact]
    public async Task OverviewExportReachesTheBrowser()
    {
        using var web = await LogIn();
        // The click starts the export's thread; the page's script polls getUrl and sends the browser to the workbook.
        var clicked = await Admin.Click(web, await web.Open("Report/OverviewReport.aspx"), "btnExport");
        // The click's answer only starts the progress bar; the workbook is fetched afterwards.
        Assert.Contains("showProcessBar()", Admin.Script(clicked));
        Assert.Contains("function showProcessBar", clicked.Html);
        // ExportedFile gives the finished workbook's bytes, whose workbook.xml must name a sheet
        // called Overview.
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(await Evaluation.EvaluationTests.ExportedFile(web, "Report/OverviewReport.aspx")));
        Assert.Contains("sheet name=\"Overview\"", new StreamReader(zip.GetEntry("xl/workbook.xml")!.Open()).ReadToEnd());
    }

    [Fact]
    public async Task ExportProgressAndFileAreTheExportingUsersOwn()
    {
        using var web = await LogIn();
        using var other = await LogIn();
        // For each report, one session exports while a second session, also admin, asks the same
        // page methods.
        foreach (var report in new[] { "Report/DocumentationStatusMC.aspx", "Report/OverviewReport.aspx", "Report/RolesReport.aspx" })
        {
            await Admin.Click(web, await web.Open(report), "btnExport");
            await Evaluation.EvaluationTests.ExportedFile(web, report);
            // Another session that started no export is offered no file and no progress.
            Assert.Equal("", await Evaluation.EvaluationTests.PageMethod(other, report, "getUrl"));
            Assert.Equal("0", await Evaluation.EvaluationTests.PageMethod(other, report, "getPercent"));
        }
    }

    [Fact]
    public async Task TimeSheetExportWritesTheColumnsChosenInItsWindow()
    {
        using var web = await LogIn();
        var pick = await web.Open("Report/TimeSheetReportSelectColumn.aspx");
        // Ticking ckAll posts back so every column is chosen before the export.
        pick = await web.PostBack(pick, pick.NameOf("ckAll"), "", new Dictionary<string, string> { [pick.NameOf("ckAll")] = "on" });
        // The export's script carries the chosen column names joined by '#', in this order.
        Assert.Contains("Month#Name#Work Center#Account#Job Title#Type#Op#Sub Op#Planned#Hours", Admin.Script(await Admin.Click(web, pick, "btnExport")));

        var report = await web.Open("Report/TimeSheetReport.aspx");
        // Closing Window1 with "Close$Month#Hours" posts back just two columns; the table then has
        // those headers and no Name.
        var table = await web.PostBack(report, report.NameOf("Window1"), "Close$Month#Hours");
        Assert.Contains("<td>Month</td><td>Hours</td>", table.Html);
        Assert.DoesNotContain("<td>Name</td>", table.Html);
    }

    [Fact]
    public async Task ProjectListExportWritesTheMechanicalActualStart()
    {
        var (id, jobNo) = ManHoursTests.NewProject();
        // Only the revised start, not the scheduled one, is expected in the mechanical actual
        // start column checked below.
        Admin.Sql(@"INSERT INTO Editor_PM (PMId, EProjectId, DisciplinesWBSName, SchStart, SchEnd, RevisedStart, RevisedEnd)
                    VALUES (@id, @p, 'Piping', '2026-01-05', '2026-03-31', '2026-01-12', '2026-04-15')", ("@id", Guid.NewGuid().ToString()), ("@p", id));
        using var web = await LogIn();
        var report = await Admin.Click(web, await web.Open("Report/ProjectListReport.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNo"] = jobNo });
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(await web.PostBackForBytes(report, report.NameOf("btnExport"), "")));
        // The export is searched with the job number, so its data row is row 2 under the header;
        // Excel keeps dates as OLE Automation serial numbers, hence ToOADate compared with cell
        // AS2.
        string sheet = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml")!.Open()).ReadToEnd();
        // Column AS (CE_MechanicalStart) holds the mechanical actual (revised) start.
        Assert.Equal(new DateTime(2026, 1, 12).ToOADate().ToString(), System.Text.RegularExpressions.Regex.Match(sheet, "<c r=\"AS2\"[^>]*><v>([^<]*)</v>").Groups[1].Value);
    }
}
