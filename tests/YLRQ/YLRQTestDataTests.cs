/*
 * Checks the pressure-vessel test-data pages through the same WebClient and Admin helpers.
 * YLRQTestDataTests opens each page and saves base data. YLRQRatingTests takes a seam from
 * entrustment through rating, repair, rework, report entry and printing. EntrustedSeam builds an
 * entrusted seam with YLRQTests' construction helpers, and RatingWindow opens a seam's rating
 * window from a list's project node; most rating tests start from these two. Results are checked
 * in page scripts and grids and in the PV_ tables, and printed files are opened as zip packages
 * and searched in xl/sharedStrings.xml.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.YLRQ;

/// <summary>Pressure vessels, test data (src/YLRQ/TestDataManagement, BaseInfo, ReportInputOut): every page opens; the
/// base data; an RT result entered and rated; a failed rating made a repair record whose rework is rated; the testing report prints the result.</summary>
public class YLRQTestDataTests
{
    /// <summary>
    /// Paths under YLRQ without the .aspx extension; EveryPageOpens adds both and reports the name
    /// when a page fails.
    /// </summary>
    static readonly string[] Pages =
    {
        "BaseInfo/DetectionTime", "BaseInfo/PV_Testing", "ReportInputOut/WeldAppearance", "TestDataManagement/MTReportEdit",
        "TestDataManagement/NonRTQualityRating", "TestDataManagement/PTReportEdit", "TestDataManagement/QualityRating",
        "TestDataManagement/QualityRatingView", "TestDataManagement/RTQualityRating", "TestDataManagement/RTReportEdit",
        "TestDataManagement/RemakeReasonEdit", "TestDataManagement/ReworkInputTestResults", "TestDataManagement/ReworkNonRTQualityRating",
        "TestDataManagement/ReworkQualityRating", "TestDataManagement/ReworkQualityRatingView", "TestDataManagement/ReworkRTQualityRating",
        "TestDataManagement/ReworkTestRecordtPrint", "TestDataManagement/TestRecordtPrint", "TestDataManagement/TestingReportPrint",
        "TestDataManagement/UTReportEdit",
    };

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // menuModule=5 is opened on the home page first, as both tests in this class do before any
        // YLRQ page.
        await web.Open("default.aspx?menuModule=5");
        // Failures are collected rather than asserted one by one, so a single run reports each
        // page that failed.
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open($"YLRQ/{name}.aspx");
            // A page fails if its status is not 200, it has no #form1 element, or the URL it ends
            // at is an OperationError page.
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Url.AbsolutePath.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // The message lists each failed name with its status and the first line of its text.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>
    /// Saves a detection time and a testing method on the base-data pages and shows each refuses
    /// the same entry twice; the detection time is also edited and deleted from its grid menu.
    /// </summary>
    [Fact]
    public async Task DetectionTimeAndTestingMethodKeptWithDuplicatesRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        await web.Open("default.aspx?menuModule=5");
        string name = Admin.Unique("焊后");
        var page = await web.Open("YLRQ/BaseInfo/DetectionTime.aspx");
        // The page holds both the grid and the entry form, so btnSave is clicked on the list page
        // itself.
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string> { ["txtDetectionTime"] = name, ["txtRemark"] = "24h" });
        Assert.Contains("提交成功", Admin.Script(page));
        // The row is found by name and ProjectSoft '5', the value this page stores with it.
        Assert.Equal("24h", Admin.Sql("SELECT Remark FROM PV_DetectionTime WHERE DetectionTime = @n AND ProjectSoft = '5'", ("@n", name)));
        // A fresh page posting only the same name is enough to reach the duplicate check.
        page = await Admin.Click(web, await web.Open("YLRQ/BaseInfo/DetectionTime.aspx"), "btnSave", new Dictionary<string, string> { ["txtDetectionTime"] = name });
        Assert.Contains("此检测时机已存在", Admin.Script(page));

        // Edited from the grid's menu, then deleted.
        page = await web.Open("YLRQ/BaseInfo/DetectionTime.aspx");
        int row = Admin.RowIndexOf(page, name);
        // Menu commands act on the selected row: the key from Admin.Select is posted with the row
        // index as its value.
        page = await Admin.Click(web, page, "btnMenuEdit", new Dictionary<string, string> { [Admin.Select(page, row).Key] = row.ToString() });
        // After btnMenuEdit the same page's form holds the chosen row.
        Assert.Equal(name, page.Value("txtDetectionTime"));
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string> { ["txtRemark"] = "48h" });
        Assert.Equal("48h", Admin.Sql("SELECT Remark FROM PV_DetectionTime WHERE DetectionTime = @n", ("@n", name)));
        // The row is looked up again on the page the save returned before deleting from it.
        row = Admin.RowIndexOf(page, name);
        page = await Admin.Click(web, page, "btnMenuDelete", new Dictionary<string, string> { [Admin.Select(page, row).Key] = row.ToString() });
        // A count of 0 shows the row is gone for every ProjectSoft value.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM PV_DetectionTime WHERE DetectionTime = @n", ("@n", name)));

        // A testing method from the welding base data (method, rate, standard); the same one again is refused.
        string standard = Guid.NewGuid().ToString(), code = Admin.Unique("TS");
        // The test standard and NDT type go straight into the welding base tables; the NDT type's
        // code and name are both "N" + code, the value posted for ddlmethodNdt.
        Admin.Sql("INSERT INTO HJGL_BS_TestStandard (TestStandardId, TestStandardCode) VALUES (@id, @c)", ("@id", standard), ("@c", code));
        Admin.Sql("INSERT INTO HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name) VALUES (@id, @c, @c)", ("@id", Guid.NewGuid().ToString()), ("@c", "N" + code));
        var testing = await web.Open("YLRQ/BaseInfo/PV_Testing.aspx");
        // Admin.Option resolves the ddlmethodNdtr option for 20; the stored rate reads back as the
        // int 20.
        var fields = new Dictionary<string, string>
        {
            ["ddlmethodNdt"] = "N" + code, ["ddlmethodNdtr"] = Admin.Option(testing, "ddlmethodNdtr", "20"),
            ["ddlmethodLevel"] = "Ⅱ", ["ddlmethodTestStandard"] = standard,
        };
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, testing, "btnSave", fields)));
        // The method is found by its test standard, a new GUID in this run.
        Assert.Equal(20, Admin.Sql("SELECT Ndt_NdtrRate FROM PV_TestMethod WHERE Ndt_TestStandardId = @s", ("@s", standard)));
        // The same fields on a fresh page must be refused.
        Assert.Contains("此检测方法已存在", Admin.Script(await Admin.Click(web, await web.Open("YLRQ/BaseInfo/PV_Testing.aspx"), "btnSave", fields)));
    }
}

/// <summary>
/// Takes seams of vessel projects through RT and non-RT rating, repair and rework, report entry and
/// printing, and the weld appearance check.
/// </summary>
public class YLRQRatingTests
{
    /// <summary>A seam of a new vessel project welded and entrusted for RT (as the construction pages do it); returns the
    /// project, seam id and trust code.</summary>
    static async Task<(string Project, string WeldingId, string Code)> EntrustedSeam(WebClient web, string ndtCode = "RT")
    {
        // The project comes from YLRQTests; WeldOnReport returns the seam's id, which every later
        // lookup uses.
        var p = YLRQTests.NewVesselProject();
        string code = Admin.Unique("W");
        await YLRQTests.SaveSeam(web, await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}"), code, p);
        string weldingId = await YLRQTests.WeldOnReport(web, p, code, ndtCode);
        var confirm = await web.Open("YLRQ/EntrustedManagement/WeldingConfirmation.aspx");
        // The row is found before the postbacks, and its index is used for the row click after the
        // PageManager call.
        int row = Admin.RowIndexOf(confirm, code);
        // The PageManager postback carries Confirm_OK with the seam id and 1, answering the page's
        // confirm prompt as the browser would.
        confirm = await web.PostBack(confirm, "PageManager1", $"Confirm_OK|{weldingId}|1");
        // The row click fills Grid2 for the seam; column 1 of its first row is ticked before
        // submitting.
        confirm = await web.PostBack(confirm, "Grid1", $"RowClick${row}");
        confirm = await Admin.Click(web, confirm, "btnSubmit", new Dictionary<string, string> { ["Grid2$e$0$1"] = "True" });
        // Every caller depends on this success, so the helper fails here rather than in a later
        // step.
        Assert.Contains("操作成功", Admin.Script(confirm));
        return (p.Project, weldingId, code);
    }

    /// <summary>The rating window of the row of text in a rating list (tree node of the project), opened by its edit button.</summary>
    static async Task<Page> RatingWindow(WebClient web, string list, string project, string text)
    {
        // The list is narrowed to the project's tree node before the text is searched.
        var page = await web.PostBack(await web.Open($"YLRQ/TestDataManagement/{list}.aspx"), "tvControlItem", "Command$" + project);
        int row = Admin.RowIndexOf(page, text);
        // A missing row fails here with the page text, before edit could be clicked on row -1.
        Assert.True(row >= 0, page.Text);
        // btnEdit acts on the selected row; the answer names the window to open under
        // TestDataManagement.
        page = await Admin.Click(web, page, "btnEdit", new Dictionary<string, string> { [Admin.Select(page, row).Key] = row.ToString() });
        return await web.Open("YLRQ/TestDataManagement/" + Admin.WindowUrl(page));
    }

    /// <summary>
    /// Rates an RT film as failed, makes its repair record, takes the rework through method,
    /// confirmation, commission print and result entry, rates the rework as passed and prints the
    /// rework test record.
    /// </summary>
    [Fact]
    public async Task RTResultRatedFailedThenReworkRated()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var s = await EntrustedSeam(web);

        // The RT result: film A of the seam rated IV with a crack, not passed.
        var rating = await RatingWindow(web, "RTQualityRating", s.Project, s.Code);
        // The seam's film is in the window's first row, so the Grid1$e$0$ fields below edit that
        // row.
        Assert.True(Admin.RowIndexOf(rating, s.Code) == 0, rating.Url + rating.Html);
        // Fields are named Grid1$e$row$column: row 0, columns 9 and 10 ticked, 21 the defect, 30
        // the grade and 31 the result.
        var rated = new Dictionary<string, string>
        {
            ["Grid1$e$0$9"] = "True", ["Grid1$e$0$10"] = "True", ["Grid1$e$0$21"] = "裂纹", ["Grid1$e$0$30"] = "IV", ["Grid1$e$0$31"] = "不合格",
        };
        rating = await Admin.Click(web, rating, "btnSave", rated);
        Assert.Contains("提交成功", Admin.Script(rating));
        // Saved again: its base-metal repair (母材) is counted once.
        rating = await Admin.Click(web, rating, "btnSave", rated);
        Assert.Equal(1, Admin.Sql("SELECT R_Material FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // The rating row is found by film letter A.
        Assert.Equal("不合格", Admin.Sql("SELECT IsPass FROM PV_BO_QualityRating WHERE WeldingId = @w AND FilmNum = 'A'", ("@w", s.WeldingId)));
        // Saving a failed rating moves the seam's RT state to 待返修.
        Assert.Equal("待返修", Admin.Sql("SELECT RT_States FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // QualityRatingView takes the rating's MethodId and the method's NdtId, both read from the
        // database for this seam.
        var view = await web.Open($"YLRQ/TestDataManagement/QualityRatingView.aspx?methodId={Admin.Sql("SELECT MethodId FROM PV_BO_QualityRating WHERE WeldingId = @w", ("@w", s.WeldingId))}&ndtId={Admin.Sql("SELECT NdtId FROM PV_ManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId))}");
        Assert.True(Admin.RowIndexOf(view, "不合格") >= 0, view.Text);

        // The window's 提交 under the ratings makes the failed film a repair record (R1); the rework goes through the rework pages.
        rating = await Admin.Click(web, rating, "btnSubmit");
        Assert.Contains("成功生成返修通知单", Admin.Script(rating));
        // A third argument makes RowIndexOf search Grid2, which lists the repair records.
        Assert.True(Admin.RowIndexOf(rating, "R1", "Grid2") >= 0, rating.Text);
        Assert.Equal("A", Admin.Sql("SELECT FilmNum FROM PV_CH_RepairItemRecord WHERE WeldingId = @w AND RepairMark = 'R1'", ("@w", s.WeldingId)));
        // The seam's NdtId is kept and posted in column 5 of its row on ReworkTestingMethod.
        string ndt = (string)Admin.Sql("SELECT NdtId FROM PV_ManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId))!;
        var method = await web.Open("YLRQ/ConstructionManagement/ReworkTestingMethod.aspx");
        // The project drop-down posts back with its value under drpProject$value, which narrows
        // the list to this project.
        method = await web.PostBack(method, "drpProject", "", new Dictionary<string, string> { ["drpProject$value"] = s.Project });
        int row = Admin.RowIndexOf(method, s.Code);
        Assert.True(row >= 0, method.Text);
        method = await Admin.Click(web, method, "btnSave", new Dictionary<string, string> { [$"Grid1$e${row}$5"] = ndt });
        var before = await web.Open("YLRQ/ConstructionManagement/ReworkBeforeConfirmation.aspx");
        before = await web.PostBack(before, "drpProject", "", new Dictionary<string, string> { ["drpProject$value"] = s.Project });
        // Column 6 of the seam's row is ticked to confirm before the rework.
        before = await Admin.Click(web, before, "btnSave", new Dictionary<string, string> { [$"Grid1$e${Admin.RowIndexOf(before, s.Code)}$6"] = "True" });
        var confirm = await web.Open("YLRQ/EntrustedManagement/ReworkConfirmation.aspx");
        confirm = await web.PostBack(confirm, "drpProject", "", new Dictionary<string, string> { ["drpProject$value"] = s.Project });
        // Row click then submit, as in EntrustedSeam, but on the rework confirmation page.
        confirm = await web.PostBack(confirm, "Grid1", $"RowClick${Admin.RowIndexOf(confirm, s.Code)}");
        confirm = await Admin.Click(web, confirm, "btnSubmit", new Dictionary<string, string> { ["Grid2$e$0$1"] = "True" });
        // DetectionStatus 1 is the rework method's state after confirmation.
        Assert.Equal(1, Admin.Sql("SELECT DetectionStatus FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // The rework commission lists the seam and prints (an Excel file); the commission is marked printed.
        string reworkCode = (string)Admin.Sql("SELECT EntrustCode FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId))!;
        // The rework trust's code was read first so its commission row can be found by it.
        var print = await web.Open("YLRQ/EntrustedManagement/ReworkCommissionPrint.aspx");
        print = await web.PostBack(print, "drpProject", "", new Dictionary<string, string> { ["drpProject$value"] = s.Project });
        row = Admin.RowIndexOf(print, reworkCode);
        print = await web.PostBack(print, "Grid1", $"RowClick${row}");
        Assert.True(Admin.RowIndexOf(print, s.Code, "Grid2") >= 0, print.Text);
        // The export answer is a zip package, so its body starts with PK; the selected row's key
        // goes with the click.
        Assert.StartsWith("PK", (await Admin.Click(web, print, "btnExport", new Dictionary<string, string> { [Admin.Select(print, row).Key] = row.ToString() })).Html);
        // IsPrint is checked on the trust with this code in this project.
        Assert.Equal(1, Admin.Sql("SELECT IsPrint FROM PV_EntrustRecord WHERE EntrustCode = @c AND ProjectId = @p", ("@c", reworkCode), ("@p", s.Project)));

        // The rework trust is listed for its result, then rated: passed.
        var input = await web.PostBack(await web.Open("YLRQ/TestDataManagement/ReworkInputTestResults.aspx"), "tvControlItem", "Command$" + s.Project);
        Assert.True(Admin.RowIndexOf(input, s.Code) >= 0, input.Text);
        // The radio list's name is read from the page because it carries the row's generated
        // prefix; 1 and 3 are the values posted below.
        string state = input.Document.QuerySelector("input[type=radio][name*='cblCheckState']")!.GetAttribute("name")!;
        input = await Admin.Click(web, input, "btnSave", new Dictionary<string, string> { [state] = "3" });
        Assert.Equal(3, Admin.Sql("SELECT DetectionStatus FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // FeedbackPeople takes the logged-in user's name, 系统管理员 for the admin.
        Assert.Equal("系统管理员", Admin.Sql("SELECT FeedbackPeople FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // Put back to 1 (待检测): the status saved is 1 again; then 3 once more.
        input = await Admin.Click(web, input, "btnSave", new Dictionary<string, string> { [state] = "1" });
        Assert.Equal(1, Admin.Sql("SELECT DetectionStatus FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId)));
        input = await Admin.Click(web, input, "btnSave", new Dictionary<string, string> { [state] = "3" });
        Assert.Equal(3, Admin.Sql("SELECT DetectionStatus FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // The rework rating window is opened only after the status is back at 3.
        rating = await RatingWindow(web, "ReworkRTQualityRating", s.Project, s.Code);
        // Marked for remake without its remake record: refused, and nothing of the rating is saved.
        Assert.Contains("重拍口需先编辑重拍记录", Admin.Script(await Admin.Click(web, rating, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$7"] = "True" })));
        // Rework ratings are joined through ReworkId = MethodId, so 0 rows means nothing was saved
        // for this rework.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM PV_BO_QualityRating q JOIN PV_ReworkManagementMethod r ON r.ReworkId = q.MethodId WHERE r.WeldingId = @w", ("@w", s.WeldingId)));
        rating = await Admin.Click(web, rating, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$30"] = "I", ["Grid1$e$0$31"] = "合格" });
        Assert.Contains("提交成功", Admin.Script(rating));
        // A passing rework rating moves DetectionStatus to 2.
        Assert.Equal(2, Admin.Sql("SELECT DetectionStatus FROM PV_ReworkManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // The rework rating carries the repair tag R1 of the repair record.
        Assert.Equal("R1", Admin.Sql("SELECT q.RepairTag FROM PV_BO_QualityRating q JOIN PV_ReworkManagementMethod r ON r.ReworkId = q.MethodId WHERE r.WeldingId = @w", ("@w", s.WeldingId)));
        // Saved again: the repair film is recorded on the seam once, not once a save.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, rating, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$30"] = "I", ["Grid1$e$0$31"] = "合格" })));
        Assert.Equal(1, Admin.Sql("SELECT RT1_RepairFilmNum FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // The rework test record prints the seam with its rework result.
        string projectCode = (string)Admin.Sql("SELECT ProjectCode FROM Base_Project WHERE ProjectId = @p", ("@p", s.Project))!;
        // The record list is searched by project code; the project row is then clicked to fill
        // Grid2 with its seams.
        var record = await Admin.Click(web, await web.Open("YLRQ/TestDataManagement/ReworkTestRecordtPrint.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtProjectCode"] = projectCode });
        record = await web.PostBack(record, "Grid1", $"RowClick${Admin.RowIndexOf(record, projectCode)}");
        Assert.True(Admin.RowIndexOf(record, s.Code, "Grid2") >= 0, record.Text);
        // btnPrint answers with the xlsx bytes; its text cells are stored in xl/sharedStrings.xml.
        using var book = new System.IO.Compression.ZipArchive(new MemoryStream(await web.PostBackForBytes(record, record.NameOf("btnPrint"), "")));
        string strings = new StreamReader(book.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
        Assert.Contains(s.Code, strings);
        Assert.Contains("合格 I", strings);
    }

    /// <summary>
    /// Marks a new film's row for remake and shows the save refused until the row's remake-reason
    /// record is saved; after that the save passes and the seam waits for a retest.
    /// </summary>
    [Fact]
    public async Task RemakeNeedsItsReasonRecord()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var s = await EntrustedSeam(web);
        var rating = await RatingWindow(web, "RTQualityRating", s.Project, s.Code);
        // btnNew adds a film row; the check looks for an input in the grid whose value is B.
        rating = await Admin.Click(web, rating, "btnNew");
        Assert.Contains(rating.Document.QuerySelectorAll("[id$='Grid1_t'] input"), i => i.GetAttribute("value") == "B");
        // Row 0 is edited: 7 marks the remake, 30 the grade, 31 the result; the same fields go
        // with each later postback so the grid keeps them.
        var fields = new Dictionary<string, string> { ["Grid1$e$0$7"] = "True", ["Grid1$e$0$30"] = "II", ["Grid1$e$0$31"] = "合格" };
        rating = await Admin.Click(web, rating, "btnSave", fields);
        Assert.Contains("重拍口需先编辑重拍记录才可提交", Admin.Script(rating));
        // No rating row exists for the seam, so the refusal saved nothing.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM PV_BO_QualityRating WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // The remake record of film A (its 重拍记录 command), then the rating is taken.
        var reason = await web.Open("YLRQ/TestDataManagement/" + Admin.WindowUrl(await web.PostBack(rating, "Grid1", "Command$0$8", fields)));
        reason = await Admin.Click(web, reason, "btnSave", new Dictionary<string, string> { ["cbkGhosting"] = "true" });
        Assert.Contains("保存成功", Admin.Script(reason));
        // The join through QualityRatingId also shows a rating row for the seam exists once the
        // reason is saved.
        Assert.Equal(true, Admin.Sql("SELECT r.Ghosting FROM PV_BO_RemakeReason r JOIN PV_BO_QualityRating q ON q.QualityRatingId = r.QualityRatingId WHERE q.WeldingId = @w", ("@w", s.WeldingId)));
        // Reopened, another reason ticked and saved again: the stored record takes it.
        reason = await web.Open("YLRQ/TestDataManagement/" + Admin.WindowUrl(await web.PostBack(rating, "Grid1", "Command$0$8", fields)));
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, reason, "btnSave", new Dictionary<string, string> { ["cbkWashPiece"] = "true" })));
        Assert.Equal(true, Admin.Sql("SELECT r.WashPiece FROM PV_BO_RemakeReason r JOIN PV_BO_QualityRating q ON q.QualityRatingId = r.QualityRatingId WHERE q.WeldingId = @w", ("@w", s.WeldingId)));
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, rating, "btnSave", fields)));
        // With the reason recorded the save passes, and the seam's RT state becomes 待重检.
        Assert.Equal("待重检", Admin.Sql("SELECT RT_States FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", s.WeldingId)));
    }

    /// <summary>
    /// Rates an RT seam as passed with a defect note, enters its RT report, prints the report and
    /// the trust's test record, and finds the seam and result in both files.
    /// </summary>
    [Fact]
    public async Task TestingReportEnteredAndPrintedWithTheResult()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var s = await EntrustedSeam(web);
        var rating = await RatingWindow(web, "RTQualityRating", s.Project, s.Code);
        // Column 34 holds the defect note, later looked for in the report window and the printed
        // file.
        rating = await Admin.Click(web, rating, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$30"] = "II", ["Grid1$e$0$31"] = "合格", ["Grid1$e$0$34"] = "圆形缺陷2点" });
        Assert.Contains("提交成功", Admin.Script(rating));

        // The report list: the project's trust under its node, the seam's report entered on the RT report window.
        string entrust = (string)Admin.Sql("SELECT EntrustId FROM PV_ManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId))!;
        // Expand$ opens the project's node so its trusts show; Command$ on the trust then fills
        // the grid.
        var list = await web.PostBack(await web.Open("YLRQ/TestDataManagement/TestingReportPrint.aspx"), "tvControlItem", "Expand$" + s.Project);
        list = await web.PostBack(list, "tvControlItem", "Command$" + entrust);
        int row = Admin.RowIndexOf(list, s.Code);
        Assert.True(row >= 0, list.Text);
        // Column 10's command opens the row's report window.
        var edit = await web.Open("YLRQ/TestDataManagement/" + Admin.WindowUrl(await web.PostBack(list, "Grid1", $"Command${row}$10")));
        Assert.True(Admin.RowIndexOf(edit, "圆形缺陷2点") >= 0, edit.Text);
        edit = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTubeVoltage"] = "250kv" });
        Assert.Contains("提交成功", Admin.Script(edit));
        Assert.Equal("250kv", Admin.Sql("SELECT TubeVoltage FROM PV_CH_TestingReportPrint WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // Printed: an Excel file holding the seam's result; the report is then printed.
        list = await web.PostBack(list, "tvControlItem", "Command$" + entrust);
        // The print answers with the file itself, read as bytes.
        var file = await web.PostBackForBytes(list, "Grid1", $"Command${Admin.RowIndexOf(list, s.Code)}$11");
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(file));
        string strings = new StreamReader(zip.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
        Assert.Contains(s.Code, strings);
        Assert.Contains("圆形缺陷2点", strings);
        Assert.Contains("250kv", strings);
        // A set PrintTime marks the report as printed.
        Assert.NotNull(Admin.Sql("SELECT PrintTime FROM PV_CH_TestingReportPrint WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // The test record of the trust, printed from the project's trust items: the seam and its result.
        string projectCode = (string)Admin.Sql("SELECT ProjectCode FROM Base_Project WHERE ProjectId = @p", ("@p", s.Project))!;
        var record = await Admin.Click(web, await web.Open("YLRQ/TestDataManagement/TestRecordtPrint.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtProjectCode"] = projectCode });
        record = await web.PostBack(record, "Grid1", $"RowClick${Admin.RowIndexOf(record, projectCode)}");
        // On failure the message lists each cell's text, to show what the page held.
        Assert.True(Admin.RowIndexOf(record, s.Code, "Grid2") >= 0, string.Join("|", record.Document.QuerySelectorAll("td").Select(t => t.TextContent.Trim())));
        file = await web.PostBackForBytes(record, record.NameOf("btnPrint"), "");
        using var book = new System.IO.Compression.ZipArchive(new MemoryStream(file));
        strings = new StreamReader(book.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
        Assert.Contains(s.Code, strings);
        // Result and grade joined by a space, as in the rework record.
        Assert.Contains("合格 II", strings);
    }

    /// <summary>
    /// Runs once each for UT, MT and PT: field is the report window's text box, column the
    /// PV_CH_TestingReportPrint column it is stored in, and value what is typed and then looked for
    /// in the printed file.
    /// </summary>
    [Theory]
    [InlineData("UT", "txtProbeType", "UT_ProbeType", "2.5P13x13K2")]
    [InlineData("MT", "txtCurrentType", "MT_CurrentType", "AC")]
    [InlineData("PT", "txtPenetrantGrade", "PT_PenetrantGrade", "DPT-5")]
    public async Task NonRTResultEnteredRatedAndPrinted(string ndt, string field, string column, string value)
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var s = await EntrustedSeam(web, ndt);
        // The seam's state column is named after the method, e.g. UT gives UT_States.
        Assert.Equal("待检测", Admin.Sql($"SELECT {ndt}_States FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // Rated on the non-RT rating window: its one default row is 合格 I.
        var rating = await RatingWindow(web, "NonRTQualityRating", s.Project, s.Code);
        // btnSave is clicked with no fields, so only the default row is rated.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, rating, "btnSave")));
        Assert.Equal("检测合格", Admin.Sql($"SELECT {ndt}_States FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", s.WeldingId)));

        // The report entered on the method's own report window, printed with the result, and its file name shown.
        string entrust = (string)Admin.Sql("SELECT EntrustId FROM PV_ManagementMethod WHERE WeldingId = @w", ("@w", s.WeldingId))!;
        var list = await web.PostBack(await web.Open("YLRQ/TestDataManagement/TestingReportPrint.aspx"), "tvControlItem", "Expand$" + s.Project);
        list = await web.PostBack(list, "tvControlItem", "Command$" + entrust);
        int row = Admin.RowIndexOf(list, s.Code);
        string url = Admin.WindowUrl(await web.PostBack(list, "Grid1", $"Command${row}$10"));
        // Each method has its own report window, e.g. MT gives MTReportEdit.aspx.
        Assert.StartsWith(ndt + "ReportEdit.aspx", url);
        var edit = await web.Open("YLRQ/TestDataManagement/" + url);
        Assert.True(Admin.RowIndexOf(edit, s.Code) >= 0, edit.Text);
        edit = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { [field] = value });
        Assert.Contains("提交成功", Admin.Script(edit));
        // The column comes from the test data, e.g. PT_PenetrantGrade for PT.
        Assert.Equal(value, Admin.Sql($"SELECT {column} FROM PV_CH_TestingReportPrint WHERE WeldingId = @w", ("@w", s.WeldingId)));
        list = await web.PostBack(list, "tvControlItem", "Command$" + entrust);
        // The row index found earlier is reused, as the same trust's grid is shown again.
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(await web.PostBackForBytes(list, "Grid1", $"Command${row}$11")));
        string strings = new StreamReader(zip.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
        Assert.Contains(s.Code, strings);
        Assert.Contains(value, strings);
        Assert.Contains("合格", strings);
        // Column 12's command opens the window showing the file name; txtCode must hold the method
        // between dashes, e.g. -UT-.
        var name = await web.Open("YLRQ/TestDataManagement/" + Admin.WindowUrl(await web.PostBack(list, "Grid1", $"Command${row}$12")));
        Assert.Contains($"-{ndt}-", name.Value("txtCode"));
    }

    /// <summary>
    /// Enters a passing appearance check for an entrusted seam, then finds it under the entered
    /// filter together with its testing method.
    /// </summary>
    [Fact]
    public async Task WeldAppearanceCheckEntered()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var s = await EntrustedSeam(web);
        var page = await web.Open("YLRQ/ReportInputOut/WeldAppearance.aspx");
        page = await web.PostBack(page, "drpProject", "", new Dictionary<string, string> { ["drpProject$value"] = s.Project });
        int row = Admin.RowIndexOf(page, s.Code);
        Assert.True(row >= 0, page.Text);
        // Columns of the seam's row: 1 gets 1.5, 7 the conclusion and 8 today's date as
        // yyyy-MM-dd.
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string>
        {
            [$"Grid1$e${row}$1"] = "1.5", [$"Grid1$e${row}$7"] = "合格", [$"Grid1$e${row}$8"] = DateTime.Today.ToString("yyyy-MM-dd"),
        });
        Assert.Contains("操作成功", Admin.Script(page));
        Assert.Equal("合格", Admin.Sql("SELECT InspectConclusion FROM PV_WeldAppearanceRecord WHERE WeldingId = @w", ("@w", s.WeldingId)));
        // Entered checks are listed under 已录入, with the seam's testing method below when picked.
        page = await web.PostBack(page, page.NameOf("rblIsEnter"), "", new Dictionary<string, string> { [page.NameOf("rblIsEnter")] = "2" });
        page = await web.PostBack(page, "Grid1", $"RowClick${Admin.RowIndexOf(page, s.Code)}");
        // RT is the method EntrustedSeam entrusts the seam for by default.
        Assert.True(Admin.RowIndexOf(page, "RT", "Grid2") >= 0, page.Text);
    }
}
