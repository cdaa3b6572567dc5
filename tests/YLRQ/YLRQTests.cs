/*
 * Drives the pressure-vessel welding pages through a logged-in WebClient and checks each outcome
 * in the returned page and straight in the database. NewVesselProject seeds a new project, steel
 * and groove type by SQL. SaveSeam posts the seam edit form, and WeldOnReport gives the seam its
 * methods and puts it on a daily weld report. SeamInHardnessRequest chains those with a stress
 * relief and a hardness confirmation. Each test runs these helpers in order, because every step
 * looks up the rows the previous one wrote, such as a seam's DReportID or its open hardness
 * result, by the seam's code or id.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.YLRQ;

/// <summary>Pressure vessels, construction and trusts (src/YLRQ): every page opens; a seam welded on a weld report,
/// confirmed into an inspection commission that prints it; a hardness request with its result; the feedback lists the seam.</summary>
public class YLRQTests
{
    /// <summary>
    /// Page paths under YLRQ, without the .aspx suffix, that EveryPageOpens requests with one
    /// seeded project id; a new page only needs its path added here.
    /// </summary>
    static readonly string[] Pages =
    {
        "ConstructionManagement/ReworkBeforeConfirmation", "ConstructionManagement/ReworkTestingMethod", "ConstructionManagement/WeldReport", "ConstructionManagement/WeldReportEdit", "ConstructionManagement/WeldReportItemEdit", "ConstructionManagement/WeldingManagement", "ConstructionManagement/WeldingManagementBatchEdit", "ConstructionManagement/WeldingManagementEdit", "ConstructionManagement/WeldingMethod", "EntrustedManagement/InspectionCommissionPrint", "EntrustedManagement/ReworkCommissionPrint", "EntrustedManagement/ReworkConfirmation", "EntrustedManagement/WeldingConfirmation", "HardProessManage/HardProessResult", "HardProessManage/HardProessTrust", "HardProessManage/HardProessTrustEdit", "HardProessManage/HardProessTrustItemEdit", "HotProessManage/HardProessTrustConfirm", "HotProessManage/HotProessResult", "HotProessManage/HotProessTrust", "HotProessManage/HotProessTrustItemEdit", "WeldingReport/FeedbackResultSelect", "WeldingReport/FeedbackResultShowColumn", "WeldingReport/StatisticsSampleTable", "HotProessManage/HotProessTrustEdit",
    };

    /// <summary>
    /// Gathers every failing page instead of stopping at the first, so one run reports all of them
    /// in a single assertion message.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var failed = new List<string>();
        // One project seeded for the whole loop; its id goes in each query string, so a page that
        // reads ProjectId gets a project that exists.
        string project = NewVesselProject().Project;
        foreach (var name in Pages)
        {
            var page = await web.Open($"YLRQ/{name}.aspx?ProjectId={project}");
            // A page fails when its status isn't 200, when it has no #form1 element, or when the
            // final URL path contains OperationError, which catches error redirects that still
            // answer 200; the entry keeps the page name, status and only the first line of the
            // trimmed body text.
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Url.AbsolutePath.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // Passes on an empty list; otherwise the message shows one failing page per line.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    [Fact]
    public async Task FeedbackColumnChoiceAppliedToTheFeedbackList()
    {
        // Runs as a new user made by the WeldingProcess tests rather than the admin, and the
        // column choice below is saved under that user.
        using var web = await WeldingProcess.WeldingProcessTests.NewUser();
        // 施工号 (1) and 焊缝编号 (2) chosen.
        await WeldingProcess.WeldingProcessTests.ChooseColumns(web, "YLRQ/WeldingReport/FeedbackResultShowColumn.aspx", "1", "2");
        // The header row must start with 序号 and then exactly the two chosen columns in the order
        // given; 焊工号, not chosen, must not appear anywhere among the headers.
        var headers = WeldingProcess.WeldingProcessTests.Headers(await web.Open("YLRQ/WeldingReport/FeedbackResultSelect.aspx"));
        Assert.Equal(new[] { "序号", "施工号", "焊缝编号" }, headers.Take(3));
        Assert.DoesNotContain("焊工号", headers);
    }

    /// <summary>A pressure-vessel project (ProjectSoft 2) with the seed's construction unit, a steel and a groove type.</summary>
    internal static (string Project, string Steel, string Groove) NewVesselProject()
    {
        // Every key is a new GUID and the code comes from Admin.Unique with prefix V; the code
        // serves as both project code and name, and for a code c the steel's code and name are "S"
        // + c and the groove's are "G" + c.
        string id = Guid.NewGuid().ToString(), code = Admin.Unique("V"), steel = Guid.NewGuid().ToString(), groove = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Base_Project (ProjectId, ProjectCode, ProjectName, ProjectSoft, IsClosed) VALUES (@id, @code, @code, '2', 0)", ("@id", id), ("@code", code));
        // Puts the unit Admin.Builder.Id on the project; SaveSeam, the weld report and the heat
        // request later post this same id as their unit.
        Admin.Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (@pu, @id, @unit, '4')", ("@pu", Guid.NewGuid().ToString()), ("@id", id), ("@unit", Admin.Builder.Id));
        // INSERT … SELECT copies the admin account gly onto the project under the same unit, so
        // the row is added only when that account exists in Sys_User.
        Admin.Sql("INSERT INTO Project_User (ProjectUserId, ProjectId, UserId, UnitId) SELECT @pu, @id, UserId, @unit FROM Sys_User WHERE Account = 'gly'",
            ("@pu", Guid.NewGuid().ToString()), ("@id", id), ("@unit", Admin.Builder.Id));
        Admin.Sql("INSERT INTO HJGL_BS_Steel (STE_ID, STE_Code, STE_Name) VALUES (@s, @c, @c)", ("@s", steel), ("@c", "S" + code));
        Admin.Sql("INSERT INTO HJGL_BS_SlopeType (JST_ID, JST_Code, JST_Name) VALUES (@g, @c, @c)", ("@g", groove), ("@c", "G" + code));
        // Returns ids rather than codes, since SaveSeam posts them as the dropdown values.
        return (id, steel, groove);
    }

    /// <summary>
    /// Posts the seam edit form with fixed geometry, length 1200 and thickness 12, which
    /// SeamAddedAndDuplicateRefused reads back as JointDesc 1200x12. Both base materials take the
    /// same steel. heat goes into the heat-treatment dropdown's value field; the empty default
    /// leaves it unset, and SeamInHardnessRequest passes "4". The returned page carries the save's
    /// script message.
    /// </summary>
    internal static Task<Page> SaveSeam(WebClient web, Page edit, string code, (string Project, string Steel, string Groove) p, string heat = "") =>
        Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
        {
            ["txtWeldingCode"] = code, ["ddlUnit"] = Admin.Builder.Id, ["ddlTextureMaterial1"] = p.Steel, ["ddlTextureMaterial2"] = p.Steel,
            ["txtWeldLength"] = "1200", ["ddlWeldUnit"] = "1", ["ddlGrooveType"] = p.Groove, ["txtThickness"] = "12", ["ddlHeatTreatmentType$value"] = heat,
        });

    [Fact]
    public async Task SeamAddedAndDuplicateRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var p = NewVesselProject();
        string code = Admin.Unique("W");
        // An empty WeldingId opens the form for a new seam.
        var edit = await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}");
        Assert.Contains("提交成功", Admin.Script(await SaveSeam(web, edit, code, p)));
        Assert.Equal("1200x12", Admin.Sql("SELECT JointDesc FROM PV_WeldInformation WHERE WeldingCode = @c", ("@c", code)));
        // The form is opened again as a new seam and saved with the same code, which the page
        // refuses with 焊缝编号已存在.
        edit = await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}");
        Assert.Contains("焊缝编号已存在", Admin.Script(await SaveSeam(web, edit, code, p)));

        // The feedback result lists the seam of the project.
        var feedback = await web.Open("YLRQ/WeldingReport/FeedbackResultSelect.aspx");
        // BtnAnalyse runs the feedback query filtered by the seam code; RowIndexOf then has to
        // find the seam in the result.
        feedback = await Admin.Click(web, feedback, "BtnAnalyse", new Dictionary<string, string> { ["txtWeldingCode"] = code });
        Assert.True(Admin.RowIndexOf(feedback, code) >= 0, feedback.Text);
    }

    /// <summary>The seam's testing method set on WeldingMethod, then the seam put on a daily weld report with its welders.</summary>
    /// (With ndt and wme given, the seam takes that testing and welding method, as a seam welded before it.)
    internal static async Task<string> WeldOnReport(WebClient web, (string Project, string Steel, string Groove) p, string code, string ndtCode = "RT",
        string? ndt = null, string? wme = null)
    {
        // A second seam of the same project (ndt given) is welded by the welder given for the first.
        bool first = ndt == null;
        // The first call for a project seeds its own testing method, with ndtCode as code and
        // name, and a welding method, assigning their new ids to ndt and wme inside the parameter
        // tuples. Later calls pass those ids in and skip the seeding.
        if (first)
        {
            Admin.Sql("INSERT INTO PV_TestMethod (Ndt_Id, Ndt_NdtCode, Ndt_NdtName, Ndt_NdtrRate, Ndt_Level, Ndt_ProjectSoft, Ndt_TestStandardId) VALUES (@id, @c, @c, 20, 'Ⅱ', '4', 'NB/T 47013')",
                ("@id", ndt = Guid.NewGuid().ToString()), ("@c", ndtCode));
            Admin.Sql("INSERT INTO HJGL_BS_WeldMethod (WME_ID, WME_Code, WME_Name) VALUES (@id, 'GTAW', '氩弧焊')", ("@id", wme = Guid.NewGuid().ToString()));
        }
        // Opening default.aspx with this project comes before the YLRQ pages below, which carry no
        // ProjectId of their own.
        await web.Open($"default.aspx?menuModule=5&projectId={p.Project}");
        // The first seam takes a welder from Admin.GiveSyncedWelder; a later seam takes the welder
        // whose code is OA001.
        string welder = first ? await Admin.GiveSyncedWelder(web) : (string)Admin.Sql("SELECT WED_ID FROM HJGL_BS_Welder WHERE WED_Code = 'OA001'")!;

        var method = await web.Open("YLRQ/ConstructionManagement/WeldingMethod.aspx");
        // Row index of the seam in the method grid; when it is missing the assert fails with the
        // page text.
        int row = Admin.RowIndexOf(method, code);
        Assert.True(row >= 0, method.Text);
        const string grid = "Grid1";
        // Grid edits post as Grid1$e$row$column: column 1 takes the welding method id and column 3
        // the testing method id, e.g. row 0 posts Grid1$e$0$1 and Grid1$e$0$3.
        method = await Admin.Click(web, method, "btnSave", new Dictionary<string, string> { [$"{grid}$e${row}$1"] = wme, [$"{grid}$e${row}$3"] = ndt });
        // The saved PV_ManagementMethod row, joined to the seam by WeldingId, must carry the
        // testing method's code.
        Assert.Equal(ndtCode, Admin.Sql("SELECT NdtCode FROM PV_ManagementMethod m JOIN PV_WeldInformation w ON w.WeldingId = m.WeldingId WHERE w.WeldingCode = @c", ("@c", code)));

        // Opened with no DReportID, so the save below creates a new report.
        var report = await web.Open("YLRQ/ConstructionManagement/WeldReportEdit.aspx");
        string weldingId = (string)Admin.Sql("SELECT WeldingId FROM PV_WeldInformation WHERE WeldingCode = @c", ("@c", code))!;
        // The picker's strList is project|unit|; the seam must be listed there before the report
        // is filled, but the items are posted through the hidden field below, not through the
        // picker.
        var picker = await web.Open($"YLRQ/ConstructionManagement/WeldReportItemEdit.aspx?strList={p.Project}|{Admin.Builder.Id}|&jotIds=&jointList=");
        Assert.True(Admin.RowIndexOf(picker, code) >= 0, picker.Text);
        // Closing Window1 posts hdItemsString as weldingId|welder|welder, the same welder in both
        // welder slots; SeamDeletedFromAWeldReportLeavesIt joins several such items with #.
        report = await web.PostBack(report, "Window1", "Close$", new Dictionary<string, string> { [report.NameOf("hdItemsString")] = $"{weldingId}|{welder}|{welder}" });
        Assert.True(Admin.RowIndexOf(report, code) >= 0, report.Text);
        string admin = (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = 'gly'")!;
        // The report is saved under the builder unit with the admin as tabler.
        report = await Admin.Click(web, report, "btnSave", new Dictionary<string, string> { ["drpUnit"] = Admin.Builder.Id, ["ddlTabler"] = admin });
        Assert.Contains("提交成功", Admin.Script(report));
        // A seam counts as reported only when DReportID is set, and its cover welder must be the
        // one posted.
        Assert.Equal(welder, Admin.Sql("SELECT CoverWelderId FROM PV_WeldInformation WHERE WeldingCode = @c AND DReportID IS NOT NULL", ("@c", code)));
        return weldingId;
    }

    [Fact]
    public async Task SeamWeldedOnReportAndConfirmedIntoCommission()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var p = NewVesselProject();
        string code = Admin.Unique("W");
        await SaveSeam(web, await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}"), code, p);
        await WeldOnReport(web, p, code);

        var list = await web.Open("YLRQ/ConstructionManagement/WeldReport.aspx");
        // The report list must show today's date as yyyy-MM-dd, the date of the report just saved.
        Assert.Contains(DateTime.Today.ToString("yyyy-MM-dd"), list.Text);

        // Welding confirmation: the appearance check passed, then the seam's RT entrusted.
        var confirm = await web.Open("YLRQ/EntrustedManagement/WeldingConfirmation.aspx");
        int row = Admin.RowIndexOf(confirm, code);
        Assert.True(row >= 0, confirm.Text);
        string weldingId = (string)Admin.Sql("SELECT WeldingId FROM PV_WeldInformation WHERE WeldingCode = @c", ("@c", code))!;
        // Confirm_OK|weldingId|1 through PageManager1 records the appearance check for the seam;
        // the row click that follows loads the seam's tests into Grid2, where RT must show.
        confirm = await web.PostBack(confirm, "PageManager1", $"Confirm_OK|{weldingId}|1");
        confirm = await web.PostBack(confirm, "Grid1", $"RowClick${row}");
        Assert.True(Admin.RowIndexOf(confirm, "RT", "Grid2") >= 0, confirm.Text);
        // Column 1 of Grid2's first row set True ticks the RT test, and the submit entrusts it.
        confirm = await Admin.Click(web, confirm, "btnSubmit", new Dictionary<string, string> { ["Grid2$e$0$1"] = "True" });
        Assert.Contains("操作成功", Admin.Script(confirm));
        // Expected commission code: today's date, the testing code RT and 001 joined with
        // underscores; it is used to find the commission both in SQL and in the print list.
        string entrustCode = $"{DateTime.Today:yyyy-MM-dd}_RT_001";
        Assert.Equal("待检测", Admin.Sql("SELECT RT_States FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId)));

        // A second seam of the same methods joins that commission: it too waits for testing under its code.
        string second = Admin.Unique("W");
        await SaveSeam(web, await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}"), second, p);
        // The second seam passes the first seam's NdtId and WmeId, so WeldOnReport skips its
        // seeding and the two seams share both methods.
        string secondId = await WeldOnReport(web, p, second, "RT", (string)Admin.Sql("SELECT NdtId FROM PV_ManagementMethod WHERE WeldingId = @w", ("@w", weldingId))!,
            (string)Admin.Sql("SELECT WmeId FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId))!);
        confirm = await web.Open("YLRQ/EntrustedManagement/WeldingConfirmation.aspx");
        confirm = await web.PostBack(confirm, "PageManager1", $"Confirm_OK|{secondId}|1");
        // The row index is read from the page returned after Confirm_OK, so it matches the grid
        // the row click posts to.
        confirm = await web.PostBack(confirm, "Grid1", $"RowClick${Admin.RowIndexOf(confirm, second)}");
        Assert.Contains("操作成功", Admin.Script(await Admin.Click(web, confirm, "btnSubmit", new Dictionary<string, string> { ["Grid2$e$0$1"] = "True" })));
        // A count of 2 means both seams wait for testing under the same RT_TrustCode, so the
        // second seam joined the first commission instead of getting one of its own.
        Assert.Equal(2, Admin.Sql("SELECT COUNT(*) FROM PV_WeldInformation WHERE WeldingId IN (@a, @b) AND RT_States = N'待检测' AND RT_TrustCode = @c",
            ("@a", weldingId), ("@b", secondId), ("@c", entrustCode)));

        // The inspection commission lists the seam and prints (an Excel file); the commission is marked printed.
        var print = await web.Open("YLRQ/EntrustedManagement/InspectionCommissionPrint.aspx");
        // The commission row is found by its code in the print list, then clicked to load its
        // seams into Grid2.
        int commission = Admin.RowIndexOf(print, entrustCode);
        Assert.True(commission >= 0, print.Text);
        print = await web.PostBack(print, "Grid1", $"RowClick${commission}");
        Assert.True(Admin.RowIndexOf(print, code, "Grid2") >= 0, print.Text);
        // btnExport is posted with the commission's row selected through Admin.Select; a reply
        // body starting with PK is the zip header that an xlsx file begins with.
        var file = await Admin.Click(web, print, "btnExport", new Dictionary<string, string> { [Admin.Select(print, commission).Key] = commission.ToString() });
        Assert.Equal(200, file.Status);
        Assert.StartsWith("PK", file.Html);
        // IsPrint is checked on the commission with this code in this project only.
        Assert.Equal(1, Admin.Sql("SELECT IsPrint FROM PV_EntrustRecord WHERE EntrustCode = @c AND ProjectId = @p", ("@c", entrustCode), ("@p", p.Project)));
    }

    /// <summary>A seam that needs a hardness test, stress relieved, confirmed into a hardness request (its result not yet
    /// fed back); returns the client, project, seam and request.</summary>
    static async Task<(WebClient Web, (string Project, string Steel, string Groove) P, string Code, string WeldingId, string Trust)> HardnessRequest()
    {
        // The client is returned without being disposed; each caller disposes it with a using
        // declaration.
        var web = new WebClient();
        await web.LogInAsAdmin();
        var p = NewVesselProject();
        string code = Admin.Unique("W");
        var (weldingId, trust) = await SeamInHardnessRequest(web, p, code);
        return (web, p, code, weldingId, trust);
    }

    /// <summary>The seam saved, welded (ndt and wme as WeldOnReport), stress relieved and confirmed into a hardness request
    /// of its own; returns the seam and request.</summary>
    static async Task<(string WeldingId, string Trust)> SeamInHardnessRequest(WebClient web, (string Project, string Steel, string Groove) p, string code,
        string? ndt = null, string? wme = null)
    {
        // Saved with heat treatment type "4", so the stress relief page below offers 消应力热处理 for
        // the seam.
        await SaveSeam(web, await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}"), code, p, "4");
        // ndt and wme stay null for a project's first seam, which makes WeldOnReport seed both
        // methods.
        string weldingId = await WeldOnReport(web, p, code, "RT", ndt, wme);

        // The stress relief (step 4) requested and done.
        var hot = await web.Open($"YLRQ/HotProessManage/HotProessTrustEdit.aspx?HotProessTrustId=&ProjectId={p.Project}");
        // The heat request's hdItemsString is the seam id followed by a comma, unlike the weld
        // report's pipe-separated items.
        hot = await web.PostBack(hot, "Window1", "Close$", new Dictionary<string, string> { [hot.NameOf("hdItemsString")] = weldingId + "," });
        Assert.Contains("消应力热处理", hot.Text);
        // The first grid row's process-type checkbox is ticked with 消应力热处理 and the request saved
        // under the builder unit.
        hot = await Admin.Click(web, hot, "btnSave", new Dictionary<string, string> { ["Grid1_r0$cblProessTypes$0"] = "消应力热处理", ["drpUnit"] = Admin.Builder.Id });
        Assert.Contains("提交成功", Admin.Script(hot));
        // The result grid lists the project's seams only after the project's tree node is
        // commanded.
        var hotResult = await web.PostBack(await web.Open("YLRQ/HotProessManage/HotProessResult.aspx"), "tvControlItem", "Command$" + p.Project);
        int row = Admin.RowIndexOf(hotResult, code);
        Assert.True(row >= 0, hotResult.Text);
        // Saved while the result's date cell is still empty: the save goes through.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, hotResult, "btnSave")));
        // Column 4 set True and column 5 set to today's date fill in the result; the seam's
        // HotProessResultOK must then read true.
        hotResult = await Admin.Click(web, hotResult, "btnSave", new Dictionary<string, string>
        {
            [$"Grid1$e${row}$4"] = "True", [$"Grid1$e${row}$5"] = DateTime.Today.ToString("yyyy-MM-dd"),
        });
        Assert.Equal(true, Admin.Sql("SELECT HotProessResultOK FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId)));

        // The hardness request: the seam confirmed as needing a hardness test, which writes the request.
        var confirm = await web.PostBack(await web.Open("YLRQ/HotProessManage/HardProessTrustConfirm.aspx"), "tvControlItem", "Command$" + p.Project);
        // The same project node is commanded on the confirmation page, and the seam must be listed
        // there.
        row = Admin.RowIndexOf(confirm, code);
        Assert.True(row >= 0, confirm.Text);
        // The seam's row is selected, its hardness-test column 4 set True and today's date put in
        // column 5; the save writes the hardness request and its result row.
        confirm = await Admin.Click(web, confirm, "btnSave", new Dictionary<string, string>
        {
            [Admin.Select(confirm, row).Key] = row.ToString(), ["drpUnit"] = Admin.Builder.Id,
            [$"Grid1$e${row}$4"] = "True", [$"Grid1$e${row}$5"] = DateTime.Today.ToString("yyyy-MM-dd"),
        });
        // IsOK IS NULL picks the seam's result row that has no outcome fed back yet, and its
        // HardProessTrustId is the request returned.
        return (weldingId, (string)Admin.Sql("SELECT HardProessTrustId FROM PV_CH_HardProessResult WHERE HotId = @w AND IsOK IS NULL", ("@w", weldingId))!);
    }

    [Fact]
    public async Task SeamRemovedFromAHardnessRequest()
    {
        var (web, p, code, weldingId, trust) = await HardnessRequest();
        using var _w = web;
        var edit = await web.Open($"YLRQ/HardProessManage/HardProessTrustEdit.aspx?HardProessTrustId={trust}&ProjectId={p.Project}");
        int row = Admin.RowIndexOf(edit, code);
        // btnDelete is posted with the seam's row selected; the reply shows 操作完成 and the seam has
        // gone from the grid.
        edit = await Admin.Click(web, edit, "btnDelete", new Dictionary<string, string>(new[] { Admin.Select(edit, row) }));
        Assert.Contains("操作完成", Admin.Script(edit));
        Assert.Equal(-1, Admin.RowIndexOf(edit, code));
        // The delete also removes the seam's row from PV_CH_HardProessResult, not only from the
        // grid.
        Assert.Equal(0L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM PV_CH_HardProessResult WHERE HotId = @w", ("@w", weldingId))));
    }

    [Fact]
    public async Task SeamPickedIntoAHardnessRequest()
    {
        var (web, p, code, weldingId, trust) = await HardnessRequest();
        using var _w = web;
        // Two more seams needing a hardness test, each taken off its own request (saved without it): they wait for one.
        string ndt = (string)Admin.Sql("SELECT NdtId FROM PV_ManagementMethod WHERE WeldingId = @w", ("@w", weldingId))!;
        string wme = (string)Admin.Sql("SELECT WmeId FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId))!;
        var seams = new List<(string Code, string Id)>();
        foreach (string seam in new[] { Admin.Unique("W"), Admin.Unique("W") })
        {
            // Each call makes a request holding only the new seam; deleting the seam from it and
            // saving leaves that seam waiting for a request.
            var (id, other) = await SeamInHardnessRequest(web, p, seam, ndt, wme);
            var own = await web.Open($"YLRQ/HardProessManage/HardProessTrustEdit.aspx?HardProessTrustId={other}&ProjectId={p.Project}");
            own = await Admin.Click(web, own, "btnDelete", new Dictionary<string, string>(new[] { Admin.Select(own, Admin.RowIndexOf(own, seam)) }));
            Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, own, "btnSave")));
            seams.Add((seam, id));
        }

        // 选择焊缝 on the first request: the project's node lists both; the second row ticked and 确定.
        var edit = await web.Open($"YLRQ/HardProessManage/HardProessTrustEdit.aspx?HardProessTrustId={trust}&ProjectId={p.Project}");
        // Clicking ckSelect answers with a window URL relative to HardProessManage, which is
        // opened as the pick page.
        var pick = await web.Open("YLRQ/HardProessManage/" + Admin.WindowUrl(await Admin.Click(web, edit, "ckSelect")));
        pick = await web.PostBack(pick, "tvControlItem", "Command$" + p.Project);
        // Both waiting seams are listed under the project node; the ticked one is the seam whose
        // code sits at row 1, and Single throws unless exactly one matches.
        var ticked = seams.Single(s => Admin.RowIndexOf(pick, s.Code) == 1);
        pick = await Admin.Click(web, pick, "btnAccept", new Dictionary<string, string>(new[] { Admin.Select(pick, 1) }));
        // WrittenBack, from the RepairHot tests, reads the pick page's written-back value; closing
        // Window1 with it in hdItemsString adds the ticked seam to the request.
        edit = await web.PostBack(edit, edit.NameOf("Window1"), "Close$", new Dictionary<string, string> { [edit.NameOf("hdItemsString")] = HJGL.RepairHotTests.WrittenBack(pick) }.ToList());
        // The request must now hold the original seam and the ticked one, while the unticked seam
        // stays off it.
        Assert.True(Admin.RowIndexOf(edit, code) >= 0 && Admin.RowIndexOf(edit, ticked.Code) >= 0 && Admin.RowIndexOf(edit, seams.Single(s => s != ticked).Code) < 0, edit.Text);
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, edit, "btnSave")));
        // After the save the request keeps exactly two items: the original seam and the ticked
        // one.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM PV_HardProessItem WHERE HardProessTrustId = @t AND HotId IN (@a, @b)",
            ("@t", trust), ("@a", weldingId), ("@b", ticked.Id))));

        // In the request list (全部) the request shows under its project; the ticked seam deleted by its row's 删除: the other stays listed.
        var list = await web.PostBack(await web.Open("YLRQ/HardProessManage/HardProessTrust.aspx"), "tvControlItem", "Expand$" + p.Project);
        list = await web.PostBack(list, "tvControlItem", "Command$" + trust);
        int del = Admin.RowIndexOf(list, ticked.Code);
        // Command$row$6 fires the 删除 in column 6 of the ticked seam's row, with that row selected.
        list = await web.PostBack(list, "Grid1", $"Command${del}$6", new Dictionary<string, string> { [Admin.Select(list, del).Key] = del.ToString() });
        Assert.True(Admin.RowIndexOf(list, code) >= 0 && Admin.RowIndexOf(list, ticked.Code) < 0, list.Text);
        // The print filter changed (the tree built again, no node selected), then 已打印 ticked: the page answers.
        list = await web.PostBack(list, list.NameOf("rblPrint"), "", new Dictionary<string, string> { [list.NameOf("rblPrint")] = "1" });
        list = await web.PostBack(list, list.NameOf("cbIsPrint"), "", new Dictionary<string, string> { [list.NameOf("cbIsPrint")] = "on" });
        Assert.True(list.Status == 200 && !list.Html.Contains("OperationError"), list.Text);
        // The request marked printed (its node chosen, 已打印 ticked): the list opened again (全部) still shows it.
        list = await web.PostBack(await web.Open("YLRQ/HardProessManage/HardProessTrust.aspx"), "tvControlItem", "Expand$" + p.Project);
        list = await web.PostBack(list, "tvControlItem", "Command$" + trust);
        // Ticking cbIsPrint with the request node chosen writes IsPrint on the request.
        await web.PostBack(list, list.NameOf("cbIsPrint"), "", new Dictionary<string, string> { [list.NameOf("cbIsPrint")] = "on" });
        Assert.Equal(true, Admin.Sql("SELECT IsPrint FROM PV_CH_HardProessTrust WHERE HardProessTrustId = @t", ("@t", trust)));
        list = await web.PostBack(await web.Open("YLRQ/HardProessManage/HardProessTrust.aspx"), "tvControlItem", "Expand$" + p.Project);
        // The list opened fresh and expanded must still contain a tree node whose data-id is the
        // request.
        Assert.Contains($"data-id=\"{trust}\"", list.Html);
    }

    [Fact]
    public async Task HardnessRequestWithItsResult()
    {
        var (web, p, code, weldingId, trust) = await HardnessRequest();
        using var _w = web;
        // The request opened in its edit page must list the seam before any result is fed back.
        var edit = await web.Open($"YLRQ/HardProessManage/HardProessTrustEdit.aspx?HardProessTrustId={trust}&ProjectId={p.Project}");
        Assert.True(Admin.RowIndexOf(edit, code) >= 0, edit.Text);

        var result = await web.PostBack(await web.Open("YLRQ/HardProessManage/HardProessResult.aspx"), "tvControlItem", "Command$" + p.Project);
        int row = Admin.RowIndexOf(result, code);
        Assert.True(row >= 0, result.Text);
        // Column 4 set True and today's date in column 7 enter the hardness result; the save must
        // set the seam's HardProessResultOK.
        result = await Admin.Click(web, result, "btnSave", new Dictionary<string, string>
        {
            [$"Grid1$e${row}$4"] = "True", [$"Grid1$e${row}$7"] = DateTime.Today.ToString("yyyy-MM-dd"),
        });
        Assert.Contains("提交成功", Admin.Script(result));
        Assert.Equal(true, Admin.Sql("SELECT HardProessResultOK FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId)));

        // The feedback result lists the seam with its hardness request.
        var feedback = await web.Open("YLRQ/WeldingReport/FeedbackResultSelect.aspx");
        // Filtered by the seam code, the feedback query must list the seam once its hardness
        // result is in.
        feedback = await Admin.Click(web, feedback, "BtnAnalyse", new Dictionary<string, string> { ["txtWeldingCode"] = code });
        Assert.True(Admin.RowIndexOf(feedback, code) >= 0, feedback.Text);
    }

    [Fact]
    public async Task HeatTreatmentRequestSavedAgainKeepsItsResult()
    {
        var (web, p, code, weldingId, trust) = await HardnessRequest();
        using var _w = web;
        // The heat request is read from the seam's row in PV_CH_HotProessResult.
        string hot = (string)Admin.Sql("SELECT HotProessTrustId FROM PV_CH_HotProessResult WHERE HotId = @w", ("@w", weldingId))!;
        var edit = await web.Open($"YLRQ/HotProessManage/HotProessTrustEdit.aspx?HotProessTrustId={hot}&ProjectId={p.Project}");
        // Saved without changes, so the result entered in SeamInHardnessRequest must survive the
        // save.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, edit, "btnSave")));
        // The result fed back (合格) is still the request item's.
        Assert.Equal(1L, Convert.ToInt64(Admin.Sql("SELECT IsOK FROM PV_View_CH_HotProessTrustItem WHERE HotId = @w AND HotProessTrustId = @t", ("@w", weldingId), ("@t", hot))));
        // Marked printed (its node chosen, 已打印 ticked): the list opened again (全部) still shows the request.
        var list = await web.PostBack(await web.Open("YLRQ/HotProessManage/HotProessTrust.aspx"), "tvControlItem", "Expand$" + p.Project);
        // The project node is expanded, then the heat request's node commanded, before cbIsPrint
        // is ticked.
        list = await web.PostBack(list, "tvControlItem", "Command$" + hot);
        await web.PostBack(list, list.NameOf("cbIsPrint"), "", new Dictionary<string, string> { [list.NameOf("cbIsPrint")] = "on" });
        // Ticking cbIsPrint with the node chosen sets IsPrint on the heat request.
        Assert.Equal(true, Admin.Sql("SELECT IsPrint FROM PV_CH_HotProessTrust WHERE HotProessTrustId = @t", ("@t", hot)));
        list = await web.PostBack(await web.Open("YLRQ/HotProessManage/HotProessTrust.aspx"), "tvControlItem", "Expand$" + p.Project);
        // The list opened again must still show a tree node whose data-id is the heat request.
        Assert.Contains($"data-id=\"{hot}\"", list.Html);
    }

    [Fact]
    public async Task HardnessConfirmationListsTheProjectChosen()
    {
        var (web, p, code, weldingId, trust) = await HardnessRequest();
        using var _w = web;
        // Logged in to another project, the seam's project chosen in the project box: its seam (已委托) is listed.
        await web.Open($"default.aspx?menuModule=5&projectId={NewVesselProject().Project}");
        var confirm = await web.Open("YLRQ/HotProessManage/HardProessTrustConfirm.aspx");
        // drpProject is posted with the seam's project as its value and rblIsNeedHardTest set to 1
        // in the same postback.
        confirm = await web.PostBack(confirm, confirm.NameOf("drpProject"), "", new Dictionary<string, string>
        {
            [confirm.NameOf("drpProject") + "$value"] = p.Project, [confirm.NameOf("rblIsNeedHardTest")] = "1",
        });
        Assert.True(Admin.RowIndexOf(confirm, code) >= 0, confirm.Text);
    }

    [Fact]
    public async Task HardnessRequestListListsTheProjectChosen()
    {
        var (web, p, code, _, _) = await HardnessRequest();
        using var _w = web;
        // Logged in to another project, the seam's project chosen in the project box and its node clicked: its seam is listed.
        await web.Open($"default.aspx?menuModule=5&projectId={NewVesselProject().Project}");
        var list = await web.Open("YLRQ/HardProessManage/HardProessTrust.aspx");
        // The seam's project is chosen in drpProject, then its node commanded, so the list must
        // show the seam from that project.
        list = await web.PostBack(list, list.NameOf("drpProject"), "", new Dictionary<string, string> { [list.NameOf("drpProject") + "$value"] = p.Project });
        list = await web.PostBack(list, "tvControlItem", "Command$" + p.Project);
        Assert.True(Admin.RowIndexOf(list, code) >= 0, list.Text);
    }

    [Fact]
    public async Task SeamDeletedFromAWeldReportLeavesIt()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var p = NewVesselProject();
        string code = Admin.Unique("W"), second = Admin.Unique("W");
        await SaveSeam(web, await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}"), code, p);
        string weldingId = await WeldOnReport(web, p, code);
        // The report the first seam was put on, reused below for the second seam.
        string report = (string)Admin.Sql("SELECT DReportID FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId))!;
        // A second seam with the first one's testing method put on the same report.
        await SaveSeam(web, await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}"), second, p);
        string secondId = (string)Admin.Sql("SELECT WeldingId FROM PV_WeldInformation WHERE WeldingCode = @c", ("@c", second))!;
        // Instead of going through WeldingMethod, the second seam's testing method is copied in
        // SQL from the first seam's PV_ManagementMethod row into a new row with a new MethodId.
        Admin.Sql("INSERT INTO PV_ManagementMethod (MethodId, WeldingId, NdtId, NdtCode) SELECT @m, @b, NdtId, NdtCode FROM PV_ManagementMethod WHERE WeldingId = @a",
            ("@m", Guid.NewGuid().ToString()), ("@b", secondId), ("@a", weldingId));
        // The welder OA001 and the admin gly are looked up to fill the report's items and tabler.
        string welder = (string)Admin.Sql("SELECT WED_ID FROM HJGL_BS_Welder WHERE WED_Code = 'OA001'")!;
        string admin = (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = 'gly'")!;
        var edit = await web.Open($"YLRQ/ConstructionManagement/WeldReportEdit.aspx?DReportID={report}");
        // Both seams are posted in one hdItemsString, each item weldingId|welder|welder, joined
        // with #.
        edit = await web.PostBack(edit, "Window1", "Close$", new Dictionary<string, string> { [edit.NameOf("hdItemsString")] = $"{weldingId}|{welder}|{welder}#{secondId}|{welder}|{welder}" });
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["ddlTabler"] = admin })));
        // The second seam must now point at the same report as the first.
        Assert.Equal(report, Admin.Sql("SELECT DReportID FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", secondId)));

        // The report opened again, the second seam deleted and the report saved: the seam is off the report.
        edit = await web.Open($"YLRQ/ConstructionManagement/WeldReportEdit.aspx?DReportID={report}");
        // btnDelete is posted with the second seam's row selected, and the row must be gone from
        // the grid before the save.
        edit = await Admin.Click(web, edit, "btnDelete", new Dictionary<string, string>(new[] { Admin.Select(edit, Admin.RowIndexOf(edit, second)) }));
        Assert.Equal(-1, Admin.RowIndexOf(edit, second));
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["ddlTabler"] = admin })));
        // After the delete and save, the second seam's DReportID is NULL, which comes back as
        // DBNull.Value, while the first seam keeps the report.
        Assert.Equal(DBNull.Value, Admin.Sql("SELECT DReportID FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", secondId)));
        Assert.Equal(report, Admin.Sql("SELECT DReportID FROM PV_WeldInformation WHERE WeldingId = @w", ("@w", weldingId)));
    }
}
