/*
 * Exercises contractor evaluation through its pages and web service, as the administrator and as
 * users created per contract. NewContract seeds a discipline, a contractor and a user, saves the
 * contract through SESRelatedDataEdit, then sets that user as contract admin and user
 * representative; the user's mail address lets tests find the notices in the mail folder. Scores
 * are posted through the grids and read back from FC_Score, where a star count is stored doubled.
 * Several tests move DateIn to the first of the month so last month's reports pick scores up, and
 * exports are polled through the page's web methods and read as workbook strings.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.Evaluation;

/// <summary>Contractor evaluation: starting an evaluation of a contract, scoring it, the reports, and MyWebService.</summary>
public class EvaluationTests
{
    /// <summary>
    /// EvaluationUpload needs a contract number in its query to open.
    /// </summary>
    static readonly string[] Pages =
    {
        "Evaluation/ContractorEvaluation.aspx", "Evaluation/Evaluation.aspx", "Evaluation/EvaluationNew.aspx", "Evaluation/SafetyEvaluation.aspx",
        "Evaluation/SafetyPerformance.aspx", "Evaluation/ExportDetails.aspx", "Evaluation/FilesManagement.aspx", "Evaluation/EvaluationReport.aspx",
        "Evaluation/PerformanceReport.aspx", "Evaluation/EvaluationUpload.aspx?fo=FO1", "MyWebService.asmx",
    };

    /// <summary>
    /// Each call gives a new logged-in client, which the caller disposes.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>
    /// A page fails on a non-200 status, a link to the error page, or the framework's "Server
    /// Error" text.
    /// </summary>
    static bool Failed(Page page) => page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Html.Contains("Server Error");

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = await LogIn();
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open(name);
            if (Failed(page))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>
    /// Builds posted form fields from pairs; a repeated key throws, as ToDictionary does.
    /// </summary>
    static Dictionary<string, string> F(params (string Key, string Value)[] kv) => kv.ToDictionary(x => x.Key, x => x.Value);

    /// <summary>
    /// Sent mails land here as .eml files; SGGL_MAIL overrides the relative default.
    /// </summary>
    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    /// <summary>A contract added through SESRelatedDataEdit that ends in three months, whose contract admin and user
    /// representative is a new user with an e-mail address; returns that user's account.</summary>
    static async Task<string> NewContract(WebClient web, string fo, string? discipline = null)
    {
        // Every id and the account are new on each call, so contracts never share a user; a given
        // discipline is reused instead of adding one.
        string d = discipline ?? Guid.NewGuid().ToString(), c = Guid.NewGuid().ToString(), user = Guid.NewGuid().ToString(), account = Admin.Unique("u");
        if (discipline == null)
            Admin.Sql("INSERT INTO Base_Discipline (DisciplineId, Discipline) VALUES (@id, @n)", ("@id", d), ("@n", "Piping " + fo));
        Admin.Sql("INSERT INTO Base_Contractor (ContractorId, Contractor) VALUES (@id, @n)", ("@id", c), ("@n", "Contractor " + fo));
        // The user copies the role and password of the gly account, which lets tests log in as it
        // with WebClient.AdminPassword.
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, IsPost, RoleId, Password, Email) SELECT @id, @a, @a, 1, RoleId, Password, @m FROM Sys_User WHERE Account = 'gly'",
            ("@id", user), ("@a", account), ("@m", account + "@example.com"));
        await Admin.Click(web, await web.Open("SES/SESRelatedDataEdit.aspx"), "btnSave",
            F(("drpDiscispline", d), ("drpContractor", c), ("txtFO_NO", fo), ("drpAllocation", "N"), ("txtActual_Budget", "1000"),
              ("txtValidate_Date", "2026-01-01"), ("txtExpire_Date", DateTime.Today.AddMonths(3).ToString("yyyy-MM-dd"))));
        // Contract admin and user representative are set afterwards, by FO number, to the new
        // user's id.
        Admin.Sql("UPDATE FC_SESRelatedData SET Contract_Admin = @u, User_Representative = @u WHERE FO_NO = @fo", ("@u", user), ("@fo", fo));
        return account;
    }

    [Fact]
    public async Task EvaluationIsStartedScoredAndShownInTheOverviewAndAnOutOfRangeScoreRefused()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        string account = await NewContract(admin, fo);
        // A contract without a discipline is reminded too, and stops no other's reminder.
        string bare = Admin.Unique("FO"), bareAccount = await NewContract(admin, bare);
        // Clearing the discipline after the save leaves the second contract without one.
        Admin.Sql("UPDATE FC_SESRelatedData SET DisciplineId = NULL WHERE FO_NO = @fo", ("@fo", bare));

        // Started: the notice of the evaluation reaches the contract's people.
        var start = await Admin.Click(admin, await admin.Open("Evaluation/ContractorEvaluation.aspx"), "btnSendEmail");
        Assert.True(Directory.GetFiles(MailDir, "*.eml").Any(f => File.ReadAllText(f).Contains(account + "@example.com")), Admin.Script(start));
        Assert.True(Directory.GetFiles(MailDir, "*.eml").Any(f => File.ReadAllText(f).Contains(bareAccount + "@example.com")), Admin.Script(start));

        // Scored by the user representative: a score above five stars is refused, three stars each is saved (stored doubled).
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        var page = await web.Open("Evaluation/Evaluation.aspx");
        Assert.True(Admin.RowIndexOf(page, fo) >= 0, page.Text);
        // The row's save button name comes from the row index; hidSaveValue carries the FO number,
        // six star counts, a 0 and the role.
        string save = $"Grid1_r{Admin.RowIndexOf(page, fo)}$btnSave";
        var refused = await web.PostBack(page, save, "", F(("hidSaveValue", $"{fo},7,3,3,3,3,3,0,User"), (save, "Save")));
        Assert.Contains("Invalid evaluation value!", Admin.Script(refused));
        // The refusal leaves FC_Score without any row for the contract.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", fo)));
        var saved = await web.PostBack(page, save, "", F(("hidSaveValue", $"{fo},3,3,3,3,3,3,0,User"), (save, "Save")));
        Assert.Contains("Evaluated successfully", Admin.Script(saved));
        // Three stars are stored as 6 in Score1.
        Assert.Equal(6m, Admin.Sql("SELECT Score1 FROM FC_Score WHERE Contract_No = @fo AND Role = 'User'", ("@fo", fo)));

        // The overview report of the month before (scores entered from the 1st to the 13th of this month) shows it.
        Admin.Sql("UPDATE FC_Score SET DateIn = @d WHERE Contract_No = @fo", ("@d", new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)), ("@fo", fo));
        var report = await Admin.PageTo(admin, await admin.Open("Evaluation/EvaluationReport.aspx"), fo);
        // The row is found by a cell equal to the FO number; one of its cells must show 6.00, the
        // stored score with two decimals.
        var row = report.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").FirstOrDefault(tr => tr.QuerySelectorAll("td").Any(td => td.TextContent.Trim() == fo));
        Assert.True(row != null && row.QuerySelectorAll("td").Any(td => td.TextContent.Trim() == "6.00"), report.Text);
    }

    [Fact]
    public async Task FiveStarScoreIsSavedOnlyOnceConfirmed()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        string account = await NewContract(admin, fo);
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        var page = await web.Open("Evaluation/Evaluation.aspx");
        int row = Admin.RowIndexOf(page, fo);
        // Five stars on the first score make the page ask for confirmation before saving.
        string save = $"Grid1_r{row}$btnSave", value = $"{fo},5,3,3,3,3,3,0,User";
        var asked = await web.PostBack(page, save, "", F(("hidSaveValue", value), (save, "Save")));
        Assert.Contains("是否确认保存", Admin.Script(asked));
        // Nothing is stored while the question is open.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", fo)));
        // The confirmation posts Confirm_OK with the row index to PageManager1; only then is 10,
        // five stars doubled, stored.
        var saved = await web.PostBack(asked, "PageManager1", $"Confirm_OK|{row}");
        Assert.Contains("Evaluated successfully", Admin.Script(saved));
        Assert.Equal(10m, Admin.Sql("SELECT Score1 FROM FC_Score WHERE Contract_No = @fo AND Role = 'User'", ("@fo", fo)));
    }

    [Fact]
    public async Task UnscoredContractAsksForStarsThenScoredOnceIsEvaluated()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        string account = await NewContract(admin, fo);
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        var page = await web.Open("Evaluation/EvaluationNew.aspx");
        int row = Admin.RowIndexOf(page, fo);
        Assert.True(row >= 0, page.Text);
        // Command$row$15 is the row's save command; with no stars posted the page asks for them.
        Assert.Contains("请点击星星评价!", Admin.Script(await web.PostBack(page, "Grid1", $"Command${row}$15")));
        // The stars go in the editor cells of columns 3 to 13, odd ones only, each set to 3.
        var scores = new[] { 3, 5, 7, 9, 11, 13 }.ToDictionary(c => $"Grid1$e${row}${c}", _ => "3");
        Assert.Contains("Evaluated successfully", Admin.Script(await web.PostBack(page, "Grid1", $"Command${row}$15", scores)));
        // Reopening loads the saved score, so a command without stars now says the row was
        // evaluated.
        page = await web.Open("Evaluation/EvaluationNew.aspx");
        row = Admin.RowIndexOf(page, fo);
        Assert.Contains("已评价，无法继续评价!", Admin.Script(await web.PostBack(page, "Grid1", $"Command${row}$15")));
        // Rated again with stars: refused, the one score stays.
        scores = new[] { 3, 5, 7, 9, 11, 13 }.ToDictionary(c => $"Grid1$e${row}${c}", _ => "3");
        Assert.Contains("You have already evaluated", Admin.Script(await web.PostBack(page, "Grid1", $"Command${row}$15", scores)));
        // Still one score for the contract after the second attempt.
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", fo))));
    }

    [Fact]
    public async Task ConfirmedStarsSaveOnlyTheEvaluatedRow()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO"), other = Admin.Unique("FO");
        string account = await NewContract(admin, fo);
        await NewContract(admin, other);
        var user = Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!;
        // The second contract gets the same user, so both rows show on this user's page.
        Admin.Sql("UPDATE FC_SESRelatedData SET Contract_Admin = @u, User_Representative = @u WHERE FO_NO = @fo", ("@u", user), ("@fo", other));
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        var page = await web.Open("Evaluation/EvaluationNew.aspx");
        int row = Admin.RowIndexOf(page, fo), otherRow = Admin.RowIndexOf(page, other);
        // Five stars on the row evaluated, three on the other row (not evaluated): only the confirmed row is saved.
        var scores = new[] { 3, 5, 7, 9, 11, 13 }.SelectMany(c => new[] { ($"Grid1$e${row}${c}", "5"), ($"Grid1$e${otherRow}${c}", "3") })
            .ToDictionary(x => x.Item1, x => x.Item2);
        var asked = await web.PostBack(page, "Grid1", $"Command${row}$15", scores);
        // The confirmation's postback argument is cut from the script text up to the first quote
        // or backslash and posted back as it stands.
        string confirm = System.Text.RegularExpressions.Regex.Match(Admin.Script(asked), "Confirm_OK[^\"'\\\\]*").Value;
        Assert.Contains("Evaluated successfully", Admin.Script(await web.PostBack(asked, "PageManager1", confirm)));
        // The confirmed row gets its one score and the other row none, though stars were posted
        // for both.
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", fo))));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", other))));
    }

    [Fact]
    public async Task OnlyTheAdministratorUndoesAndAutoEvaluates()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO"), other = Admin.Unique("FO");
        string account = await NewContract(admin, fo);
        await NewContract(admin, other);
        var user = Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!.ToString()!;
        // A User score dated this month's first is seeded for the undo.
        Admin.Sql("INSERT INTO FC_Score (Contract_No, Score1, Score2, Score3, Score4, Score5, Score6, UserId, UserName, Role, DateIn) " +
                  "VALUES (@fo, 6, 6, 6, 6, 6, 6, @u, @a, 'User', @d)", ("@fo", fo), ("@u", user), ("@a", account), ("@d", FirstOfMonth));
        int Scores(string no) => Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", no)));

        // Another user posting the hidden buttons: the score stays, and no automatic score is added (from the 12th on).
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        foreach (var name in new[] { "Evaluation/Evaluation.aspx", "Evaluation/SafetyEvaluation.aspx" })
        {
            var page = await web.Open(name);
            // The user and contract dropdown values are posted with their $shown fields, picking
            // the seeded score.
            var pick = F(("drpUser", user), ("drpUser$shown", "1"), ("drpContractNo", fo), ("drpContractNo$shown", "1"));
            await web.PostBack(page, "btnUndo", "", pick);
            await web.PostBack(page, "btnAutoEvaluation", "", pick);
        }
        // Neither button changed anything for this user: one score for fo, none added for other.
        Assert.Equal(1, Scores(fo));
        Assert.Equal(0, Scores(other));

        // The administrator undoes it.
        var undo = await admin.PostBack(await admin.Open("Evaluation/Evaluation.aspx"), "drpUser", "", F(("drpUser", user)));
        undo = await admin.PostBack(undo, "btnUndo", "", F(("drpContractNo", fo)));
        Assert.Contains("Already Undo Evaluation", Admin.Script(undo));
        Assert.Equal(0, Scores(fo));
    }

    [Fact]
    public async Task ProposalWarningIsStoredOnceOverSaves()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        await NewContract(admin, fo);
        // Three NCR reviews make the save store the proposal warning.
        Admin.Sql("UPDATE FC_SESRelatedData SET NCRReviewNum = 3 WHERE FO_NO = @fo", ("@fo", fo));
        // Saved twice through the edit page; the stored proposal must hold the warning once and
        // not twice.
        for (int i = 0; i < 2; i++)
            Assert.Contains("Save successfully", Admin.Script(await Admin.Click(admin, await admin.Open("Evaluation/ContractorEvaluationEdit.aspx?foNo=" + fo), "btnSave")));
        Assert.Equal("序号1：该合同累计三个NCR提前终止合同且不得参与下轮合同", Admin.Sql("SELECT Proposed FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@fo", fo)));
    }

    [Fact]
    public async Task AuditCountsAndTechnicalBonusAreSavedAndShownAgain()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        await NewContract(admin, fo);
        string url = "Evaluation/ContractorEvaluationEdit.aspx?foNo=" + fo;
        Assert.Contains("Save successfully", Admin.Script(await Admin.Click(admin, await admin.Open(url), "btnSave",
            F(("numWorkRe", "2"), ("txtGreenTimes", "1"), ("txtRedTimes", "3"), ("txtTechnicalBonus", "5")))));
        var again = await admin.Open(url);
        // The counts come back as whole numbers and the bonus with two decimals.
        Assert.Equal(new[] { "2", "1", "3", "5.00" }, new[] { "numWorkRe", "txtGreenTimes", "txtRedTimes", "txtTechnicalBonus" }.Select(again.Value));
    }

    [Fact]
    public async Task WebServiceListsTheContracts()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        await NewContract(admin, fo);
        // GetFCList is fetched by URL, and the new contract's number must be in the response.
        var list = await admin.Open("MyWebService.asmx/GetFCList");
        Assert.Contains(fo, list.Text);
    }

    /// <summary>
    /// Contracts of this fixed discipline are scored in SafetyEvaluation and not listed in
    /// EvaluationNew.
    /// </summary>
    const string SafetyDiscipline = "ddcd51c2-1059-4cc8-8f6f-8936da88a4c4";
    /// <summary>
    /// Months in yyyy-MM, the form the report filters take; computed once when the class is first
    /// used.
    /// </summary>
    static readonly string ThisMonth = DateTime.Today.ToString("yyyy-MM"), LastMonth = DateTime.Today.AddMonths(-1).ToString("yyyy-MM");
    static readonly DateTime FirstOfMonth = new(DateTime.Today.Year, DateTime.Today.Month, 1);

    /// <summary>A web method of a page (the progress the export and extraction scripts poll).</summary>
    /// <summary>Calls a web method of the page in web's session, as the page's polling script does.</summary>
    internal static async Task<string> PageMethod(WebClient web, string page, string name, string json = "{}")
    {
        // The response is JSON with the result under "d", which is returned as a string.
        var r = await web.Post(page + "/" + name, new StringContent(json, System.Text.Encoding.UTF8, "application/json"));
        return System.Text.Json.JsonDocument.Parse(r.Html).RootElement.GetProperty("d").ToString();
    }

    /// <summary>Waits for the export thread of a page that web started and returns the file it wrote (its url comes from getUrl).</summary>
    internal static async Task<byte[]> ExportedFile(WebClient web, string page)
    {
        // Polls once a second for up to 60 tries; an empty url means the file isn't written yet.
        for (int i = 0; i < 60; i++)
        {
            string url = await PageMethod(web, page, "getUrl");
            if (url != "")
                return await new HttpClient().GetByteArrayAsync(new Uri(new Uri(WebClient.BaseUrl), url.Replace('\\', '/')));
            await Task.Delay(1000);
        }
        // No file after about a minute fails the test.
        throw new TimeoutException(page + " wrote no file");
    }

    static string XlsxText(byte[] xlsx)
    {
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(xlsx));
        var strings = zip.GetEntry("xl/sharedStrings.xml");
        // A workbook without a shared strings table gives an empty text.
        return strings == null ? "" : new StreamReader(strings.Open()).ReadToEnd();
    }

    [Fact]
    public async Task SafetyContractIsScoredShownInTheSafetyReportsTheInterfaceAndTheExtraction()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FOS");
        string account = await NewContract(admin, fo, SafetyDiscipline);

        // The safety evaluator scores it in SafetyEvaluation (not in EvaluationNew, which lists the other contracts).
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        // This safety contract must not show in EvaluationNew.
        Assert.True(Admin.RowIndexOf(await web.Open("Evaluation/EvaluationNew.aspx"), fo) < 0);
        var page = await web.Open("Evaluation/SafetyEvaluation.aspx");
        int row = Admin.RowIndexOf(page, fo);
        Assert.True(row >= 0, page.Text);
        // Five star columns are posted, 9 left out, each with 4 stars, so Score2 stores 8.
        var scores = new[] { 3, 5, 7, 11, 13 }.ToDictionary(c => $"Grid1$e${row}${c}", _ => "4");
        Assert.Contains("Evaluated successfully", Admin.Script(await web.PostBack(page, "Grid1", $"Command${row}$15", scores)));
        Assert.Equal(8m, Admin.Sql("SELECT Score2 FROM FC_Score WHERE Contract_No = @fo", ("@fo", fo)));

        // Entered from the 1st of this month: last month's safety overview and this month's interface show it.
        Admin.Sql("UPDATE FC_Score SET DateIn = @d WHERE Contract_No = @fo", ("@d", FirstOfMonth), ("@fo", fo));
        var report = await admin.Open("Evaluation/EvaluationReport.aspx");
        // The default report leaves the safety contract out; drpIsSpecial 1 with last month as
        // start lists it.
        Assert.True(Admin.RowIndexOf(report, fo) < 0);
        report = await Admin.PageTo(admin, await admin.PostBack(report, "drpIsSpecial", "", F(("drpIsSpecial", "1"), ("txtStartTime", LastMonth))), fo);
        Assert.True(Admin.RowIndexOf(report, fo) >= 0, report.Text);
        // The web service takes the same month, last month, and must list the contract.
        Assert.Contains(fo, (await admin.Open("MyWebService.asmx/GetContractEvaluation?month=" + LastMonth)).Text);

        // The extraction (a score a month earlier too) fills the safety overview of both months, the latest included,
        // and the server lives on.
        Admin.Sql("INSERT INTO FC_Score (Contract_No, Score1, Score2, Score3, Score4, Score5, Score6, UserId, UserName, Role, DateIn) " +
                  "SELECT Contract_No, Score1, Score2, Score3, Score4, Score5, Score6, UserId, UserName, Role, @d FROM FC_Score WHERE Contract_No = @fo",
            ("@d", FirstOfMonth.AddMonths(-1)), ("@fo", fo));
        await admin.PostBack(await admin.Open("Evaluation/PerformanceReport.aspx"), "btnExtract");
        // The extraction runs in the background; the table is checked once a second for up to 60
        // seconds until two safety rows exist.
        for (int i = 0; i < 60 && Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_OverviewReport WHERE FO_NO = @fo AND IsSafe = 1", ("@fo", fo))) < 2; i++)
            await Task.Delay(1000);
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_OverviewReport WHERE FO_NO = @fo AND IsSafe = 1", ("@fo", fo))));
        // The page still opens after the extraction.
        Assert.Equal(200, (await admin.Open("Evaluation/PerformanceReport.aspx")).Status);
    }

    [Fact]
    public async Task ReportsAndSheetsAreExported()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        await NewContract(admin, fo);
        // Scores seeded directly (7, 8, 7, 7, 8, 10) for the contract's user representative, dated
        // this month's first.
        Admin.Sql("INSERT INTO FC_Score (Contract_No, Score1, Score2, Score3, Score4, Score5, Score6, UserId, UserName, Role, DateIn) " +
                  "SELECT FO_NO, 7, 8, 7, 7, 8, 10, User_Representative, 'u', 'User', @d FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@d", FirstOfMonth), ("@fo", fo));

        // The score report of the contract (FN_AveScore) and the month scores of ExportDetails.
        var print = await admin.Open($"Report/ReportPrint.aspx?report=4&fcid={fo}&sData={ThisMonth}");
        // The print must show 7 after Preparation, the single seeded row's Score1.
        Assert.Matches("Preparation\\s*7", print.Text);
        var details = await admin.Open("Evaluation/ExportDetails.aspx");
        // Searches this month, then exports; the workbook strings must contain the FO number.
        Assert.Contains(fo, XlsxText(await admin.PostBackForBytes(await admin.PostBack(details, "btnSearch", "", F(("StartTime", ThisMonth), ("EndTime", ThisMonth))), "btnExport", "")));

        // The evaluation sheet of the contract, the evaluation report and the performance report.
        var ce = await admin.Open("Evaluation/ContractorEvaluation.aspx");
        ce = await admin.PostBack(ce, "btnSearch", "", F(("txtFO_NO", fo)));
        // Row 0, the contract found by the search, is selected before the export.
        Assert.Contains(fo, XlsxText(await admin.PostBackForBytes(await admin.PostBack(ce, "Grid1", "RowSelect$0", new[] { Admin.Select(ce, 0) }), "btnExport", "")));
        // These two exports start work on the server; their files are fetched through
        // ExportedFile.
        await admin.PostBack(await admin.Open("Evaluation/EvaluationReport.aspx"), "btnExport", "", F(("txtStartTime", LastMonth)));
        Assert.Contains(fo, XlsxText(await ExportedFile(admin, "Evaluation/EvaluationReport.aspx")));
        await admin.PostBack(await admin.Open("Evaluation/PerformanceReport.aspx"), "btnExportCN");
        Assert.Contains(fo, XlsxText(await ExportedFile(admin, "Evaluation/PerformanceReport.aspx")));
    }

    [Fact]
    public async Task SafetyPrizesAndEvaluationFiles()
    {
        using var admin = await LogIn();
        // The year is drawn from 2030 to 2098.
        string c = Guid.NewGuid().ToString(), fo = Admin.Unique("FO"), year = "20" + Random.Shared.Next(30, 99);
        Admin.Sql("INSERT INTO Base_Contractor (ContractorId, Contractor) VALUES (@id, @n)", ("@id", c), ("@n", "Prize " + fo));

        // One first prize a year: a second one is refused.
        var sp = await admin.Open("Evaluation/SafetyPerformance.aspx");
        var prize = F(("dateYear", year), ("drpContractor", c), ("drpYearPrize", "一等奖"), ("numBonus", "2"));
        // The same prize posted twice: the first saves, the second is refused, and one row remains
        // for the year.
        Assert.Contains("保存成功", Admin.Script(await admin.PostBack(sp, "btnSave", "", prize)));
        Assert.Contains("年度一等奖数量只有一名", Admin.Script(await admin.PostBack(sp, "btnSave", "", prize)));
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM SafetyPerformance WHERE Years = @y", ("@y", year))));

        // A file uploaded for a contract is listed under it in FilesManagement and downloads.
        await NewContract(admin, fo);
        var up = await admin.Open("Evaluation/EvaluationUpload.aspx?fo=" + fo);
        // The file is posted with type NCR and a remark; the upload list must then show its name.
        up = await admin.PostBackFile(up, "btnSubmit", "foFile", "ncr.txt", "NCR 1"u8.ToArray(), F(("ddlType", "NCR"), ("txtRemark", "first")));
        Assert.True(Admin.RowIndexOf(up, "ncr.txt") >= 0, up.Text);
        // The tree command with the FO number lists that contract's files.
        var files = await admin.PostBack(await admin.Open("Evaluation/FilesManagement.aspx"), "tvFileManagement", "Command$" + fo);
        Assert.True(Admin.RowIndexOf(files, "ncr.txt") >= 0, files.Text);
        // Double-clicking the row downloads exactly the bytes uploaded.
        Assert.Equal("NCR 1"u8.ToArray(), await admin.PostBackForBytes(files, "Grid1", "RowDoubleClick$0"));
    }

    [Fact]
    public async Task EditOfAContractDeletedMeanwhileIsRefused()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        await NewContract(admin, fo);
        var ce = await admin.PostBack(await admin.Open("Evaluation/ContractorEvaluation.aspx"), "btnSearch", "", F(("txtFO_NO", fo)));
        // The contract is deleted after the search lists it, so the edit acts on a row that is
        // gone; the page must answer with a message and not the error page.
        Admin.Sql("DELETE FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@fo", fo));
        var edit = await admin.PostBack(ce, ce.NameOf("btnEdit"), "", new[] { Admin.Select(ce, 0) });
        Assert.False(Failed(edit), edit.Text);
        Assert.Contains("does not exist", Admin.Script(edit));
    }

    [Fact]
    public async Task LeaderViewShowsTheUserRepresentativeScore()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FOS");
        string account = await NewContract(admin, fo, SafetyDiscipline);
        // The user is made main coordinator too.
        Admin.Sql("UPDATE FC_SESRelatedData SET Main_Coordinator = User_Representative WHERE FO_NO = @fo", ("@fo", fo));
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        var page = await web.Open("Evaluation/SafetyEvaluation.aspx");
        Assert.DoesNotContain("User Representative", page.Text);
        // Choosing 2 on rdbUserType switches the page to the view that shows the User
        // Representative column.
        page = await web.PostBack(page, page.NameOf("rdbUserType"), "", F((page.NameOf("rdbUserType"), "2")));
        Assert.Contains("User Representative", page.Text);
    }
}
