/*
 * Drives the project editor pages over HTTP as the administrator and checks both the rendered
 * pages and the database rows behind them. Each test seeds its own engineering project straight
 * into Editor_EProject through NewProject, and base list rows through NewConst, so every project's
 * rows start empty. A typical flow opens an edit window, saves through Save, then reaches the row
 * again through OnRow on the list window to edit or delete it, asserting stored values with direct
 * SQL. Cost reports, CM completion mail and hand-over documents are checked through their effects
 * on the project and on other tables.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.EditorManage;

/// <summary>The project editors: area concerns, FCR log, key quantities, CM, cost reports and the project detail, on an
/// engineering project (Editor_EProject, whose own editor ProjectControlEditor is tested in ProjectControlEditorTests).</summary>
public class EditorTests
{
    /// <summary>
    /// Each call gives a new logged-in client; the caller owns it and disposes it, as every test
    /// here does with using.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>An engineering project; returns its id and job number.</summary>
    static (string Id, string JobNo) NewProject(string jobType = "Projects")
    {
        // The job number prefixes the serial numbers the editors derive, such as jobNo + "-001",
        // so the asserts below match this project's rows by it.
        string id = Guid.NewGuid().ToString(), jobNo = Admin.Unique("J");
        // The status starts at 'Detailed Design'; the CM test expects a save to change it to 'MC',
        // so the starting value must differ from that.
        Admin.Sql(@"INSERT INTO Editor_EProject (EProjectId, ProjectControl_JobNo, ProjectControl_JobTitle, ProjectControl_JobType, ProjectControl_JobStatus)
                    VALUES (@id, @no, @t, @type, 'Detailed Design')", ("@id", id), ("@no", jobNo), ("@t", "Title " + jobNo), ("@type", jobType));
        return (id, jobNo);
    }

    /// <summary>A row of a base list (Base_Const) of this group; returns its id.</summary>
    static string NewConst(string group, string text)
    {
        string id = Guid.NewGuid().ToString();
        // ConstValue and ConstText get the same text; tests post the returned id to a dropdown,
        // and the FCR test relies on the text's leading digits.
        Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, @t, @t, @g, 1)",
            ("@id", id), ("@t", text), ("@g", group));
        return id;
    }

    static async Task<Page> Save(WebClient web, Page edit, Dictionary<string, string> fields)
    {
        // A refused save fails the test here, so tests that expect a refusal click btnSave
        // themselves instead of calling Save.
        var done = await Admin.Click(web, edit, "btnSave", fields);
        Assert.Contains("Save Successfully", Admin.Script(done));
        return done;
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        // The project id goes into the query strings of the list and edit windows, which are
        // opened for an existing project.
        var (id, _) = NewProject();
        using var web = await LogIn();
        string[] pages =
        {
            "EditorManage/AreaConcernEditor.aspx", "EditorManage/AreaConcernEditorList.aspx?eProjectId=" + id,
            "EditorManage/AreaConcernEditorEdit.aspx?eProjectId=" + id, "EditorManage/CMEditor.aspx",
            "EditorManage/CMEditorEdit.aspx?EProjectId=" + id, "EditorManage/CMHTDEdit.aspx?eProjectId=" + id,
            "EditorManage/CostReport.aspx", "EditorManage/CostReportEdit.aspx", "EditorManage/EProjectDetail.aspx?eProjectId=" + id,
            "EditorManage/FCRLogEditor.aspx", "EditorManage/FCRLogEditorList.aspx?eProjectId=" + id,
            "EditorManage/FCRLogEditorEdit.aspx?eProjectId=" + id, "EditorManage/KeyQuantityEditor.aspx",
            "EditorManage/KeyQuantityEditorList.aspx?eProjectId=" + id, "EditorManage/KeyQuantityEditorEdit.aspx?eProjectId=" + id,
        };
        var failed = new List<string>();
        foreach (var url in pages)
        {
            var page = await web.Open(url);
            // A page fails on a non-200 status, on a link to the error page in its markup, or when
            // no form was rendered; failures are collected so one run reports every broken page.
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{url}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.Empty(failed);
    }

    /// <summary>Opens the list window of an editor for the project, selects the row showing text and clicks the button
    /// (btnEdit opens the edit window, which is returned; btnDelete deletes and the list is returned).</summary>
    static async Task<Page> OnRow(WebClient web, string list, string text, string button)
    {
        var page = await web.Open(list);
        // The row is found by the text it shows, so that text must appear on one row only; a
        // negative index fails with the page text for diagnosis.
        int row = Admin.RowIndexOf(page, text);
        Assert.True(row >= 0, $"no row {text}:\n{page.Text}");
        // The selection field of the row is posted together with the button, so the server handler
        // sees which row was chosen.
        var done = await Admin.Click(web, page, button, new Dictionary<string, string>(new[] { Admin.Select(page, row) }));
        // btnEdit answers with a script that opens a window; its URL is relative to EditorManage,
        // so it is prefixed and opened as a separate request.
        return button == "btnEdit" ? await web.Open("EditorManage/" + Admin.WindowUrl(done)) : done;
    }

    [Fact]
    public async Task AreaConcernIsAddedEditedAndDeleted()
    {
        var (id, jobNo) = NewProject();
        string category = NewConst("AreaCencerns-Category", Admin.Unique("Access "));
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/AreaConcernEditorEdit.aspx?eProjectId=" + id);
        // A new concern's serial is the job number plus a three-digit count; the project has no
        // concerns yet, so it is jobNo + "-001".
        Assert.Equal(jobNo + "-001", edit.Value("txtSN"));
        await Save(web, edit, new() { ["drpCategoryCause"] = category, ["txtRemark"] = "Scaffold blocks the road" });
        // The row is read back by project alone, since the project holds just this one concern.
        Assert.Equal("Scaffold blocks the road", Admin.Sql("SELECT Remark FROM Editor_AreaConcern WHERE EProjectId=@p", ("@p", id)));

        // the editor's project list shows the project's concerns when its row is selected
        var master = await Admin.Click(web, await web.Open("EditorManage/AreaConcernEditor.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNO"] = jobNo });
        // The post target is the grid's name with the selection suffix stripped, and row 0's
        // selection field is posted with it; row 0 is the project found by the job number search.
        master = await web.PostBack(master, Admin.Select(master, 0, "Grid1").Key.Replace("$sel", ""), "RowSelect$0",
            new Dictionary<string, string> { [Admin.Select(master, 0).Key] = "0" });
        // Grid2 holds the concerns of the selected project, so the new serial must be listed
        // there.
        Assert.True(Admin.RowIndexOf(master, jobNo + "-001", "Grid2") >= 0, master.Text);

        string list = "EditorManage/AreaConcernEditorList.aspx?eProjectId=" + id;
        edit = await OnRow(web, list, jobNo + "-001", "btnEdit");
        await Save(web, edit, new() { ["txtRemark"] = "Road cleared" });
        Assert.Equal("Road cleared", Admin.Sql("SELECT Remark FROM Editor_AreaConcern WHERE EProjectId=@p", ("@p", id)));

        // After the delete neither the list nor the table may hold the row.
        var after = await OnRow(web, list, jobNo + "-001", "btnDelete");
        Assert.Equal(-1, Admin.RowIndexOf(after, jobNo + "-001"));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_AreaConcern WHERE EProjectId=@p", ("@p", id))));
    }

    [Fact]
    public async Task FcrLogIsNumberedByDisciplineEditedAndDeleted()
    {
        var (id, jobNo) = NewProject();
        string discipline = NewConst("FCRLog-Discipline", "50_Piping " + Admin.Unique(""));
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/FCRLogEditorEdit.aspx?eProjectId=" + id);

        // an FCR without its discipline is refused
        var refused = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtRemark"] = "no discipline" });
        Assert.Contains("Please select Discipline!", Admin.Script(refused));
        // The refusal comes before any insert, so the project still has no FCR.
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_FCRLog WHERE EProjectId=@p", ("@p", id))));

        // Choosing the discipline posts back, and only then does the page fill in the FCR number.
        edit = await web.PostBack(edit, edit.NameOf("drpDiscipline"), "", new Dictionary<string, string> { [edit.NameOf("drpDiscipline")] = discipline });
        // The expected number is the job number, "FCR", the leading digits of the discipline text
        // ("50" of "50_Piping ..."), then a three-digit count, 001 for the project's first FCR.
        string fcrNo = jobNo + "-FCR-50-001";
        Assert.Equal(fcrNo, edit.Value("txtFCRNo"));
        await Save(web, edit, new() { ["txtCost"] = "1200", ["txtRemark"] = "Reroute line 12" });
        // txtCost is stored in CostCNY; the row is read by its FCR number.
        Assert.Equal(1200m, Convert.ToDecimal(Admin.Sql("SELECT CostCNY FROM Editor_FCRLog WHERE FCRNo=@n", ("@n", fcrNo))));

        string list = "EditorManage/FCRLogEditorList.aspx?eProjectId=" + id;
        edit = await OnRow(web, list, fcrNo, "btnEdit");
        await Save(web, edit, new() { ["txtRemark"] = "Reroute line 14" });
        Assert.Equal("Reroute line 14", Admin.Sql("SELECT Remark FROM Editor_FCRLog WHERE FCRNo=@n", ("@n", fcrNo)));

        var detail = await web.Open("EditorManage/EProjectDetail.aspx?eProjectId=" + id);
        // The project detail page lists the project's FCRs in GridFCRLog.
        Assert.True(Admin.RowIndexOf(detail, fcrNo, "GridFCRLog") >= 0, detail.Text);

        var after = await OnRow(web, list, fcrNo, "btnDelete");
        Assert.Equal(-1, Admin.RowIndexOf(after, fcrNo));
    }

    [Fact]
    public async Task KeyQuantityPlansHoursFromItsUnitEditedAndDeleted()
    {
        var (id, _) = NewProject();
        string wbs = Guid.NewGuid().ToString(), code = Admin.Unique("K"), description = Admin.Unique("Pipe spools ");
        // The WBS code is the identifier chosen in the edit page below; its quantity description
        // hangs off it by DisciplinesWBSId.
        Admin.Sql("INSERT INTO Base_DisciplinesWBS (DisciplinesWBSId, DisciplinesWBSCode, DisciplinesWBSName, Type) VALUES (@id, @c, @n, '1')",
            ("@id", wbs), ("@c", code), ("@n", "Piping " + code));
        // PlanMHRsUnit 0.5 is multiplied by the quantity entered: 10 gives 5 planned hours, 30
        // gives 15, as asserted below.
        Admin.Sql("INSERT INTO Base_QuantityDesctiption (KeyId, DepartId, DisciplinesWBSId, QuantityDesctiption, PlanMHRsUnit) VALUES (@k, '1', @w, @d, 0.5)",
            ("@k", Guid.NewGuid().ToString()), ("@w", wbs), ("@d", description));
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/KeyQuantityEditorEdit.aspx?eProjectId=" + id);
        // choosing the identifier fills the lower lists, each with its only choice
        edit = await web.PostBack(edit, edit.NameOf("drpIdentifier"), "", new Dictionary<string, string> { [edit.NameOf("drpIdentifier")] = code });
        Assert.Equal(description, edit.Value("drpQuantityDesctiption"));
        edit = await web.PostBack(edit, edit.NameOf("txtInputQuantity"), "", new Dictionary<string, string> { [edit.NameOf("txtInputQuantity")] = "10" });
        // The field may carry trailing zeros, such as 5.00, so the zeros and then the point are
        // trimmed before comparing with "5".
        Assert.Equal("5", edit.Value("txtPlanMHRs")?.TrimEnd('0').TrimEnd('.'));
        await Save(web, edit, new());
        Assert.Equal(5m, Convert.ToDecimal(Admin.Sql("SELECT PlanMHRs FROM Editor_KeyQuantity WHERE EProjectId=@p", ("@p", id))));

        string list = "EditorManage/KeyQuantityEditorList.aspx?eProjectId=" + id;
        edit = await OnRow(web, list, description, "btnEdit");
        // Posting a new quantity makes the page work out the plan again: 30 × 0.5 = 15.
        edit = await web.PostBack(edit, edit.NameOf("txtInputQuantity"), "", new Dictionary<string, string> { [edit.NameOf("txtInputQuantity")] = "30" });
        await Save(web, edit, new());
        Assert.Equal(15m, Convert.ToDecimal(Admin.Sql("SELECT PlanMHRs FROM Editor_KeyQuantity WHERE EProjectId=@p", ("@p", id))));

        // Deleting by the description removes the key quantity from the list.
        var after = await OnRow(web, list, description, "btnDelete");
        Assert.Equal(-1, Admin.RowIndexOf(after, description));
    }

    /// <summary>Key quantities selected together and deleted are the ones deleted.</summary>
    [Fact]
    public async Task KeyQuantitiesSelectedTogetherAreTheOnesDeleted()
    {
        var (id, _) = NewProject();
        string identifier = Admin.Unique("K");
        // listed by identifier: row i shows identifier + i
        for (int i = 0; i < 3; i++)
            Admin.Sql("INSERT INTO Editor_KeyQuantity (KeyQuantityId, EProjectId, Identifier) VALUES (@k, @p, @i)",
                ("@k", Guid.NewGuid().ToString()), ("@p", id), ("@i", identifier + i));
        using var web = await LogIn();
        var list = await web.Open("EditorManage/KeyQuantityEditorList.aspx?eProjectId=" + id);
        // The selection fields of two rows go with one delete postback; the only row left must be
        // the third, identifier + 2.
        await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, identifier + 0)), Admin.Select(list, Admin.RowIndexOf(list, identifier + 1)) });
        Assert.Equal(identifier + 2, Admin.Sql("SELECT Identifier FROM Editor_KeyQuantity WHERE EProjectId=@p", ("@p", id)));
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_KeyQuantity WHERE EProjectId=@p", ("@p", id))));
    }

    /// <summary>The key quantity editor's project list filtered on the job number: the pager counts the rows shown.</summary>
    [Fact]
    public async Task KeyQuantityProjectsFilteredByJobNoArePagedAsFiltered()
    {
        var (_, jobNo) = NewProject();
        // A second project keeps the unfiltered list longer than one row, so the totals below show
        // the filter took effect.
        NewProject();
        using var web = await LogIn();
        var page = await web.Open("EditorManage/KeyQuantityEditor.aspx");
        // The grid element's id ends in Grid1_t; its data-uid is the postback target, and filter
        // fields are named uid$filter$column.
        var grid = page.Document.QuerySelector("[id$='Grid1_t']")!;
        string uid = grid.GetAttribute("data-uid")!;
        page = await web.PostBack(page, uid, "Filter", new Dictionary<string, string> { [uid + "$filter$ProjectControl_JobNo"] = jobNo });
        Assert.True(Admin.RowIndexOf(page, jobNo) >= 0, page.Text);
        // The pager is the element after the grid's parent; a total of 1 and page 1 / 1 show the
        // count follows the filter.
        var pager = page.Document.QuerySelector("[id$='Grid1_t']")!.ParentElement!.NextElementSibling!;
        Assert.Equal("1", pager.QuerySelector(".f-total")!.TextContent);
        Assert.Equal("1 / 1", pager.QuerySelector(".f-pageinfo")!.TextContent);
    }

    [Fact]
    public async Task CostReportEntryGivesTheProjectItsCostFigures()
    {
        var (id, jobNo) = NewProject();
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/CostReportEdit.aspx");
        // a report without its month is refused
        var refused = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpEProjectId"] = id });
        Assert.Contains("Please select Month!", Admin.Script(refused));

        // Besides the month, the budgets and costs are posted as separate fields; the detail page
        // then shows this report's actual cost and cost to complete.
        var done = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
        {
            ["drpEProjectId"] = id, ["txtMonth"] = "2026-11", ["txtOrginalBudget"] = "50000", ["txtChangedBudget"] = "5000",
            ["txtActualCost"] = "32000", ["txtCommittedPRPO"] = "8000", ["txtCommittedSSRs"] = "4000", ["txtCostToComplete"] = "11000",
        });
        Assert.Contains("Save Successfully", Admin.Script(done));

        var list = await Admin.Click(web, await web.Open("EditorManage/CostReport.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNO"] = jobNo });
        Assert.True(Admin.RowIndexOf(list, "2026-11") >= 0, list.Text);
        var detail = await web.Open("EditorManage/EProjectDetail.aspx?eProjectId=" + id);
        // The detail page shows the figures of the one report the project has.
        Assert.Equal(32000m, decimal.Parse(detail.Value("txtActual")!));
        Assert.Equal(11000m, decimal.Parse(detail.Value("txtGeneral_CostToComplete")!));

        // the import (an Excel sheet of the template's columns) adds the month's report and sets the figures again
        var html = await Sggl.Tests.BaseInfo.BaseInfoCrud.PostWithFile("EditorManage/CostReportIn.aspx", "fuAttachUrl", "cost.xlsx", Sggl.Tests.BaseInfo.Xlsx.Sheet(
            new[] { "Month", "JOB_NO", "BUDGET_ORG", "Budget_CHK", "ACTUAL", "Commit_PO", "Commit_SSR", "Cost_To_CMPT" },
            new[] { "202612", jobNo, "50000", "5000", "36000", "6000", "3000", "9000" }), "btnImport");
        Assert.Contains("Import success!", html);
        // The imported month 202612 differs from 2026-11, so a second report is added, and the
        // project's actual cost follows the import: 36000.
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_CostReport WHERE EProjectId=@p", ("@p", id))));
        Assert.Equal(36000m, Convert.ToDecimal(Admin.Sql("SELECT ProjectControl_Actual FROM Editor_EProject WHERE EProjectId=@p", ("@p", id))));

        // a figure that isn't a number stops the import; two rows of one new month give one report, the last row's
        string[] header = { "Month", "JOB_NO", "BUDGET_ORG", "Budget_CHK", "ACTUAL", "Commit_PO", "Commit_SSR", "Cost_To_CMPT" };
        html = await Sggl.Tests.BaseInfo.BaseInfoCrud.PostWithFile("EditorManage/CostReportIn.aspx", "fuAttachUrl", "bad.xlsx", Sggl.Tests.BaseInfo.Xlsx.Sheet(header,
            new[] { "202701", jobNo, "50000", "5000", "n/a", "6000", "3000", "9000" }), "btnImport");
        // The error names the column in brackets.
        Assert.Contains("[ACTUAL]Must be in numeric format", html);
        html = await Sggl.Tests.BaseInfo.BaseInfoCrud.PostWithFile("EditorManage/CostReportIn.aspx", "fuAttachUrl", "twice.xlsx", Sggl.Tests.BaseInfo.Xlsx.Sheet(header,
            new[] { "202701", jobNo, "50000", "5000", "37000", "6000", "3000", "9000" }, new[] { "202701", jobNo, "50000", "5000", "38000", "6000", "3000", "8000" }), "btnImport");
        Assert.Contains("Import success!", html);
        // Of the two rows of 202701 the last is kept, 38000 and not 37000; the import that failed
        // added nothing, so there are three reports in all.
        Assert.Equal(38000m, Convert.ToDecimal(Admin.Sql("SELECT ActualCost FROM Editor_CostReport WHERE EProjectId=@p AND Monthly='202701'", ("@p", id))));
        Assert.Equal(3, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_CostReport WHERE EProjectId=@p", ("@p", id))));
    }

    [Fact]
    public async Task CmMechanicalCompletionSetsTheStatusAndMailsTheNotice()
    {
        var (id, jobNo) = NewProject();
        string address = Admin.Unique("cm") + "@example.com";
        // The MAM2 template is added only if none exists, with the keywords projectNo and
        // projectName in its title and body; an existing one is reused.
        if (Admin.Sql("SELECT EmailId FROM Email_SendTemplate WHERE EmailParamsID='MAM2'") is not string template)
        {
            template = Guid.NewGuid().ToString();
            Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EmailContext, EmailUserYN) VALUES (@id, 'MAM2', 'projectNo MC Completed', 'projectName reached MC on CM_MA_MC.', 1)",
                ("@id", template));
        }
        // A new recipient is tied to the template, so only this test's mail carries its address.
        Admin.Sql("INSERT INTO Email_ToPeople (EmID, EmtempID, EMPeopleType, EmuaerEmailAddress) VALUES (@id, @t, '0', @a)",
            ("@id", Guid.NewGuid().ToString()), ("@t", template), ("@a", address));
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/CMEditorEdit.aspx?EProjectId=" + id);
        string mc = DateTime.Today.ToString("yyyy-MM-dd");
        // Saving the mechanical completion date is what moves the job status to MC.
        var done = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtCM_MA_MC"] = mc, ["txtCM_Remarks_Construction"] = "Punch walk done" });
        Assert.Contains("Save successfully", Admin.Script(done));
        Assert.Equal("MC", Admin.Sql("SELECT ProjectControl_JobStatus FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));

        string dir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";
        // Mails are read as .eml files from the folder in SGGL_MAIL or a relative default; exactly
        // one must carry this address, and it must name the job number.
        var mails = Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray();
        Assert.Single(mails);
        Assert.Contains(jobNo, mails[0]);
    }

    [Fact]
    public async Task CmHandOverDocumentsListTheirConstructionDocuments()
    {
        var (id, _) = NewProject();
        string contractor = Admin.Unique("C");
        Admin.Sql("INSERT INTO Base_Contractor (ContractorId, ContractorName, ContractorShortName) VALUES (@id, @n, @s)",
            ("@id", Guid.NewGuid().ToString()), ("@n", "Contractor " + contractor), ("@s", contractor));
        string disc = "50_Piping";
        // Both base list values are added only when missing, so reruns don't duplicate them.
        foreach (var (group, value) in new[] { ("TDC-Disc", disc), ("TDC-Type", "D21_Construction") })
            if (Admin.Sql("SELECT COUNT(*) FROM Base_Const WHERE GroupId=@g AND ConstValue=@v", ("@g", group), ("@v", value)) is int n && n == 0)
                NewConst(group, value);
        using var web = await LogIn();
        var htd = await web.Open("EditorManage/CMHTDEdit.aspx?EProjectId=" + id);
        // The grid's data-uid names the editable grid fields: uid$rows lists the new rows n0s and
        // n1s, and uid$e$row$column holds each cell, posted as contractor, discipline, a date and,
        // on the first row, a status.
        string g = htd.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        var done = await Admin.Click(web, htd, "btnSave", new Dictionary<string, string>
        {
            [g + "$rows"] = "n0s,n1s", [g + "$e$n0s$0"] = contractor, [g + "$e$n0s$1"] = disc, [g + "$e$n0s$2"] = "2026-12-01", [g + "$e$n0s$3"] = "Received",
            [g + "$e$n1s$0"] = contractor, [g + "$e$n1s$1"] = disc, [g + "$e$n1s$2"] = "2026-12-02",
        });
        Assert.Contains("Save Successfully", Admin.Script(done));
        Assert.Equal(disc, Admin.Sql("SELECT Discipline FROM Editor_CM_HTD WHERE EProjectId=@p", ("@p", id)));
        // The construction document takes the contractor's full name as its remarks.
        Assert.Equal("Contractor " + contractor, Admin.Sql("SELECT Remarks FROM Editor_TDC WHERE EProjectId=@p AND Type='D21_Construction'", ("@p", id)));
        // two rows of one discipline give it one construction document
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_TDC WHERE EProjectId=@p", ("@p", id))));

        // the document editor saving it again keeps it synced from CM
        var tdc = await web.Open("EditorManage/TDCEditorEdit.aspx?eProjectId=" + id);
        string t = tdc.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        // Only row 0 of the document grid is posted, and the save must keep the row marked as
        // synced.
        Assert.Contains("Save Successfully", Admin.Script(await Admin.Click(web, tdc, "btnSave", new Dictionary<string, string> { [t + "$rows"] = "0" })));
        Assert.Equal(true, Admin.Sql("SELECT IsSync FROM Editor_TDC WHERE EProjectId=@p AND Type='D21_Construction'", ("@p", id)));
    }
}
