/*
 * Tests the EditorManage project pages by driving them as the admin through WebClient, after
 * seeding rows straight into the database with Admin.Sql: projects in Editor_EProject, list
 * entries in Base_Const, and mail templates with recipients. Each test then checks both what the
 * page replies and what was stored. NewProject and Const prepare the data, FirstOption picks real
 * dropdown values from a loaded page, and Save clicks btnSave and checks the message in the reply
 * script. Each test makes its own project with a unique job number, and the mail tests use
 * addresses from Admin.Unique, so rows and mails from other tests or runs are not counted.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.EditorManage;

/// <summary>The project editors of project control (the projects themselves), lessons learned, PM, permits,
/// punch items, SQIB and TDC.</summary>
public class ProjectControlEditorTests
{
    /// <summary>
    /// Returns a new client already logged in as the admin; the caller owns it and disposes it
    /// through `using var`.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>
    /// Inserts a project straight into Editor_EProject with a new Guid id and a unique job number,
    /// status "Not Start" by default. The two Const calls first make sure the type "Projects" and
    /// the given status exist as list entries, so the edit pages can offer the stored values.
    /// Returns the id for page URLs and SQL, and the job number for finding grid rows.
    /// </summary>
    static (string Id, string JobNo) NewProject(string status = "Not Start")
    {
        string id = Guid.NewGuid().ToString(), jobNo = Admin.Unique("P");
        Const("ProjectPlanner-JobType", "Projects");
        Const("ProjectPlanner-JobStatus", status);
        // The budget of 5000000 is only a starting value;
        // LessonsAreImportedAndTheBigProjectIsMailed overwrites it before its import.
        Admin.Sql(@"INSERT INTO Editor_EProject (EProjectId, ProjectControl_JobNo, ProjectControl_JobTitle, ProjectControl_JobType, ProjectControl_JobStatus, ProjectControl_OrginalBudget)
                    VALUES (@id, @no, @t, 'Projects', @s, 5000000)", ("@id", id), ("@no", jobNo), ("@t", "Title " + jobNo), ("@s", status));
        return (id, jobNo);
    }

    /// <summary>
    /// Opens every page, collects each failure with its status and the first line of its text, and
    /// asserts once at the end, so one run reports every broken page rather than only the first.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        var (id, _) = NewProject();
        using var web = await LogIn();
        // ProjectControlEditorEdit appears twice: without an id it is the new-project form, with
        // eProjectId it edits the seeded project. The id's query key is written as eProjectId or
        // EProjectId, page by page, exactly as listed here.
        string[] pages =
        {
            "LessonsLearnedEditor.aspx", "LessonsLearnedEditorEdit.aspx?eProjectId=" + id, "LessonsLearnedEditorIn.aspx?eProjectId=" + id,
            "LessonsLearnedEditorList.aspx?eProjectId=" + id, "LessonsLearnedOut.aspx", "PMEditor.aspx", "PMEditorEdit.aspx?EProjectId=" + id,
            "PermitEditor.aspx", "PermitEditorEdit.aspx?EProjectId=" + id, "ProjectControlEditor.aspx", "ProjectControlEditorEdit.aspx",
            "ProjectControlEditorEdit.aspx?eProjectId=" + id, "PunchEditor.aspx", "PunchEditorEdit.aspx?eProjectId=" + id,
            "PunchEditorIn.aspx?eProjectId=" + id, "PunchEditorList.aspx?eProjectId=" + id, "PunchEditorOut.aspx", "SQIBEditor.aspx",
            "SQIBEditorEdit.aspx?EProjectId=" + id, "TDCEditor.aspx", "TDCEditorEdit.aspx?eProjectId=" + id,
        };
        var failed = new List<string>();
        foreach (var url in pages)
        {
            var page = await web.Open("EditorManage/" + url);
            // A page fails when its status isn't 200, when its HTML refers to OperationError.aspx,
            // or when it has no form element.
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{url}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.Empty(failed);
    }
    /// <summary>A row of a base list (Base_Const) unless the group has one with this text.</summary>
    static void Const(string group, string text, string groupType = "1")
    {
        // COUNT(*) comes back boxed, and `is 0` matches only a boxed int zero, so a row is
        // inserted only when the group has no entry with this text. This keeps repeated runs on
        // one database from adding duplicates. The text is stored as both value and text, with
        // SortIndex 1.
        if (Admin.Sql("SELECT COUNT(*) FROM Base_Const WHERE GroupId=@g AND ConstText=@t", ("@g", group), ("@t", text)) is 0)
            Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, GroupType, SortIndex) VALUES (@id, @t, @t, @g, @gt, 1)",
                ("@id", Guid.NewGuid().ToString()), ("@t", text), ("@g", group), ("@gt", groupType));
    }

    /// <summary>The value of the first item of the select that isn't "please select".</summary>
    static string FirstOption(Page page, string id) =>
        page.Document.QuerySelectorAll($"select[name='{page.NameOf(id)}'] option").Select(o => o.GetAttribute("value")!).First(v => v is not ("null" or "" or "0"));

    /// <summary>
    /// The reply's script must contain `expect`, ignoring case. It defaults to "Save Successfully",
    /// and refusals are checked by passing their own message instead, such as "already exists". The
    /// page after the click is returned.
    /// </summary>
    static async Task<Page> Save(WebClient web, Page edit, Dictionary<string, string> fields, string expect = "Save Successfully")
    {
        var done = await Admin.Click(web, edit, "btnSave", fields);
        Assert.Contains(expect, Admin.Script(done), StringComparison.OrdinalIgnoreCase);
        return done;
    }

    [Fact]
    public async Task ProjectIsCreatedEditedAndDeletedByProjectControl()
    {
        // The entries must exist before the edit page loads, so that "Projects" and "Not Start"
        // are real options of drpJobType and drpJobStatus when posted.
        Const("ProjectPlanner-JobType", "Projects");
        Const("ProjectPlanner-JobStatus", "Not Start");
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/ProjectControlEditorEdit.aspx");
        string jobNo = Admin.Unique("PC");
        var fields = new Dictionary<string, string>
        {
            ["txtJobNo"] = jobNo, ["txtJobTitle"] = "Boiler revamp", ["drpJobType"] = "Projects", ["drpJobStatus"] = "Not Start",
            ["drpBuCode"] = FirstOption(edit, "drpBuCode"), ["drpLeadBy"] = FirstOption(edit, "drpLeadBy"),
        };
        await Save(web, edit, fields);
        // The page's reply doesn't carry the new id, so it is looked up by the unique job number.
        string id = (string)Admin.Sql("SELECT EProjectId FROM Editor_EProject WHERE ProjectControl_JobNo=@n", ("@n", jobNo))!;

        // the same job number again is refused
        await Save(web, await web.Open("EditorManage/ProjectControlEditorEdit.aspx"), fields, "already exists");
        // The count staying at one proves the refused save wrote nothing.
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_EProject WHERE ProjectControl_JobNo=@n", ("@n", jobNo))));

        // Only the title is posted, and the stored title must change to it.
        await Save(web, await web.Open("EditorManage/ProjectControlEditorEdit.aspx?eProjectId=" + id), new() { ["txtJobTitle"] = "Boiler revamp 2" });
        Assert.Equal("Boiler revamp 2", Admin.Sql("SELECT ProjectControl_JobTitle FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));

        // The search narrows the grid to this job number before its row is found; the field key
        // txtJobNO is spelled as the page names it.
        var list = await Admin.Click(web, await web.Open("EditorManage/ProjectControlEditor.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNO"] = jobNo });
        // Admin.Select gives the form field that selects the row at the found index, and that
        // field is posted with the delete click.
        var after = await Admin.Click(web, list, "btnDelete", new Dictionary<string, string>(new[] { Admin.Select(list, Admin.RowIndexOf(list, jobNo)) }));
        // -1 means the row is gone from the grid after the delete, and the count that follows
        // checks the table as well.
        Assert.Equal(-1, Admin.RowIndexOf(after, jobNo));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_EProject WHERE EProjectId=@p", ("@p", id))));
    }
    [Fact]
    public async Task ProjectControlKeepsTheRevisedEndsAndMailsTheLessonsLearnedOnce()
    {
        var (id, jobNo) = NewProject();
        // "MC" must exist as a status entry so the later save can post it in drpJobStatus.
        Const("ProjectPlanner-JobStatus", "MC");
        // Unique addresses make these runs' mails the only ones the final filters can match in a
        // shared mail folder.
        string review = Admin.Unique("llr") + "@example.com", mc = Admin.Unique("ll") + "@example.com";
        // The LL1 and LLR2 templates are reused when present and created otherwise. A recipient
        // with this run's address is added each time, so only this run's mails count. The
        // templates' "projectNo" title is expected to come out as the job number, as the asserts
        // below require.
        foreach (var (param, title, address) in new[] { ("LL1", "projectNo Lesson Learn", mc), ("LLR2", "projectNo Lesson Learn Review", review) })
        {
            // When no template exists the query gives no string, the pattern fails, and the branch
            // assigns a new Guid. Either way `template` holds an id afterwards.
            if (Admin.Sql("SELECT EmailId FROM Email_SendTemplate WHERE EmailParamsID=@e", ("@e", param)) is not string template)
            {
                template = Guid.NewGuid().ToString();
                Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EmailContext, EmailUserYN) VALUES (@id, @e, @t, 'projectName', 1)",
                    ("@id", template), ("@e", param), ("@t", title));
            }
            Admin.Sql("INSERT INTO Email_ToPeople (EmID, EmtempID, EMPeopleType, EmuaerEmailAddress) VALUES (@id, @t, '0', @a)",
                ("@id", Guid.NewGuid().ToString()), ("@t", template), ("@a", address));
        }
        using var web = await LogIn();
        string url = "EditorManage/ProjectControlEditorEdit.aspx?eProjectId=" + id;
        var edit = await web.Open(url);
        // The first save sets the budget, the CC and CM schedule dates and the network number.
        await Save(web, edit, new()
        {
            ["drpBuCode"] = FirstOption(edit, "drpBuCode"), ["drpLeadBy"] = FirstOption(edit, "drpLeadBy"), ["txtOrginalBudget"] = "25000000",
            ["txtCCSchStart"] = "2026-01-05", ["txtCCSchEnd"] = "2026-03-31", ["txtCMSchStart"] = "2026-02-02", ["txtCMSchEnd"] = "2026-06-30",
            ["txtNetworkNo"] = "NW" + jobNo,
        });
        // Saving a network number stamps its date with today.
        Assert.Equal(DateTime.Today, Admin.Sql("SELECT ProjectControl_NetworkDate FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));
        // The revised ends must equal the scheduled ends entered here: CC ends 2026-03-31 and CM
        // ends 2026-06-30.
        Assert.Equal(new DateTime(2026, 3, 31), Admin.Sql("SELECT CM_CC_RevisedEnd FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));
        Assert.Equal(new DateTime(2026, 6, 30), Admin.Sql("SELECT CM_CM_RevisedEnd FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));

        // the review mail goes on the first save, the MC mail when the job reaches MC: each once
        await Save(web, await web.Open(url), new() { ["drpJobStatus"] = "MC" });
        // A third save with nothing changed must not mail again; the Single asserts below prove
        // that each mail went exactly once.
        await Save(web, await web.Open(url), new());
        // Mails are read as .eml files from the folder named by SGGL_MAIL, or from ../.run/mail
        // when that variable is unset.
        string dir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";
        var mails = Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).ToArray();
        Assert.Single(mails.Where(m => m.Contains(review) && m.Contains(jobNo + " Lesson Learn Review")));
        // "Lesson Learn" is also part of the review subject, so the match on the mc address is
        // what keeps the review mail out of this count.
        Assert.Single(mails.Where(m => m.Contains(mc) && m.Contains(jobNo + " Lesson Learn")));
    }

    [Fact]
    public async Task LessonLearnedIsAddedExportedAndDeleted()
    {
        var (id, jobNo) = NewProject();
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/LessonsLearnedEditorEdit.aspx?eProjectId=" + id);
        // The edit page proposes the first lesson id of the project: its job number followed by
        // -001.
        string lessonId = jobNo + "-001";
        Assert.Equal(lessonId, edit.Value("txtId"));
        await Save(web, edit, new() { ["txtDescription"] = "Valve delivered late", ["txtLessonLearned"] = "Order long-lead valves at FEED" });
        Assert.Equal("Order long-lead valves at FEED", Admin.Sql("SELECT LessonLearned FROM Editor_LessonsLearned WHERE EProjectId=@p", ("@p", id)));

        // Export is clicked with no filter, so the lesson is found in the reply's HTML among all
        // lessons.
        var export = await Admin.Click(web, await web.Open("EditorManage/LessonsLearnedOut.aspx"), "btnExport");
        Assert.Contains(lessonId, export.Html);
        Assert.Contains("Order long-lead valves at FEED", export.Html);

        var list = await web.Open("EditorManage/LessonsLearnedEditorList.aspx?eProjectId=" + id);
        // The lesson is deleted from the project's list by its id, and both the grid and the table
        // must be empty of it afterwards.
        var after = await Admin.Click(web, list, "btnDelete", new Dictionary<string, string>(new[] { Admin.Select(list, Admin.RowIndexOf(list, lessonId)) }));
        Assert.Equal(-1, Admin.RowIndexOf(after, lessonId));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_LessonsLearned WHERE EProjectId=@p", ("@p", id))));
    }

    [Fact]
    public async Task PunchItemsAreImportedFromExcelAndExported()
    {
        var (id, jobNo) = NewProject();
        // "Piping" must be a known discipline, because both sheets use it.
        Const("PunchDetails-Discipline", "Piping");
        // Priority A is inserted only if missing; the good rows use A and the bad row uses the
        // unknown Z.
        if (Admin.Sql("SELECT COUNT(*) FROM Base_Const WHERE GroupId='Resourses-Class' AND ConstValue='A'") is 0)
            Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, 'A', 'A: before MC', 'Resourses-Class', 1)",
                ("@id", Guid.NewGuid().ToString()));
        // The column titles the import reads, in this order. Dates are given as yyyy-MM-dd text.
        string[] header = { "Job No", "Area", "Discipline", "Description", "Action to be taken", "Priority", "Responsible Contractor",
            "Responsible BYC person", "Initiated By Name", "Initiated By Date", "Expected Finish Date", "Remark" };
        var xlsx = Sggl.Tests.BaseInfo.Xlsx.Sheet(header,
            new[] { jobNo, "Unit 100", "Piping", "Missing gasket", "Install", "A", "Contractor A", "Wang", "Li", "2026-12-01", "2026-12-20", "near P-101" },
            new[] { jobNo, "Unit 200", "Piping", "Loose bolt", "Tighten", "A", "Contractor A", "Wang", "Li", "2026-12-01", "2026-12-21", "" });
        string url = "EditorManage/PunchEditorIn.aspx?eProjectId=" + id;

        // a row with an unknown priority stops the whole import
        var bad = Sggl.Tests.BaseInfo.Xlsx.Sheet(header, new[] { jobNo, "Unit 100", "Piping", "x", "Install", "Z", "", "", "", "", "", "" });
        // PostWithFile posts the sheet in fuAttachUrl and clicks btnImport. The reply must name
        // the Priority problem.
        Assert.Contains("Priority", await Sggl.Tests.BaseInfo.BaseInfoCrud.PostWithFile(url, "fuAttachUrl", "bad.xlsx", bad, "btnImport"));
        // Zero rows for the project proves the one bad row stopped the whole import rather than
        // being skipped.
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_Punch WHERE EProjectId=@p", ("@p", id))));

        Assert.Contains("Import success", await Sggl.Tests.BaseInfo.BaseInfoCrud.PostWithFile(url, "fuAttachUrl", "punch.xlsx", xlsx, "btnImport"));
        // Tag numbers are given in sheet order from the job number: the first row gets -001 and
        // the second gets -002.
        Assert.Equal(jobNo + "-001", Admin.Sql("SELECT TagNo FROM Editor_Punch WHERE EProjectId=@p AND Description='Missing gasket'", ("@p", id)));
        Assert.Equal(jobNo + "-002", Admin.Sql("SELECT TagNo FROM Editor_Punch WHERE EProjectId=@p AND Description='Loose bolt'", ("@p", id)));

        using var web = await LogIn();
        var list = await web.Open("EditorManage/PunchEditorList.aspx?eProjectId=" + id);
        Assert.True(Admin.RowIndexOf(list, "Missing gasket") >= 0, list.Text);

        var export = await Admin.Click(web, await web.Open("EditorManage/PunchEditorOut.aspx"), "btnExport");
        Assert.Contains("Missing gasket", export.Html);
        Assert.Contains(jobNo + "-001", export.Html);
        // The report for this job number comes back as a workbook; xlsx files are zip archives,
        // which start with "PK".
        var report = await Admin.Click(web, await web.Open("EditorManage/PunchEditor.aspx"), "btnExport", new Dictionary<string, string> { ["txtJobNos"] = jobNo });
        Assert.StartsWith("PK", report.Html);
    }

    [Fact]
    public async Task PmEditOfAPressureVesselJobMailsTheReminder()
    {
        // This test's status is "In Construction" rather than the default.
        var (id, jobNo) = NewProject("In Construction");
        string address = Admin.Unique("pm") + "@example.com";
        // The WPR template is reused or created as in the lessons-learned test, and a fresh
        // recipient is added to it.
        if (Admin.Sql("SELECT EmailId FROM Email_SendTemplate WHERE EmailParamsID='WPR'") is not string template)
        {
            template = Guid.NewGuid().ToString();
            Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EmailContext, EmailUserYN) VALUES (@id, 'WPR', 'projectNo-pressure piping reminder', 'projectName is in construction.', 1)",
                ("@id", template));
        }
        Admin.Sql("INSERT INTO Email_ToPeople (EmID, EmtempID, EMPeopleType, EmuaerEmailAddress) VALUES (@id, @t, '0', @a)",
            ("@id", Guid.NewGuid().ToString()), ("@t", template), ("@a", address));
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/PMEditorEdit.aspx?EProjectId=" + id);
        // The pressure vessel box is posted as ticked together with an engineering remark. The
        // test then expects exactly one mail to this run's address, carrying the job number.
        var done = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["cbPM_PressureVessel"] = "true", ["txtPM_Remarks_Engineering"] = "Vessel registered" });
        Assert.Contains("Save", Admin.Script(done), StringComparison.OrdinalIgnoreCase);
        Assert.Equal("Vessel registered", Admin.Sql("SELECT PM_Remarks_Engineering FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));

        string dir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";
        // Only mails to this run's address are kept, so mails from other runs or tests don't
        // change the count.
        var mails = Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray();
        Assert.Single(mails);
        Assert.Contains(jobNo, mails[0]);

        // a job without a status yet saves too
        var (noStatus, _) = NewProject();
        // The status is cleared directly in the table because the edit pages post a chosen status.
        // The save below must still succeed and store its remark.
        Admin.Sql("UPDATE Editor_EProject SET ProjectControl_JobStatus=NULL WHERE EProjectId=@p", ("@p", noStatus));
        done = await Admin.Click(web, await web.Open("EditorManage/PMEditorEdit.aspx?EProjectId=" + noStatus), "btnSave",
            new Dictionary<string, string> { ["cbPM_PressureVessel"] = "true", ["txtPM_Remarks_Engineering"] = "Vessel planned" });
        Assert.Contains("Save", Admin.Script(done), StringComparison.OrdinalIgnoreCase);
        Assert.Equal("Vessel planned", Admin.Sql("SELECT PM_Remarks_Engineering FROM Editor_EProject WHERE EProjectId=@p", ("@p", noStatus)));
    }
    [Fact]
    public async Task PermitSqibAndTdcEntriesOfAProjectAreSaved()
    {
        var (id, _) = NewProject();
        using var web = await LogIn();
        // the date is open once its permit is ticked
        var permit = await web.Open("EditorManage/PermitEditorEdit.aspx?EProjectId=" + id);
        // The checkbox's posted name comes from the loaded page. Posting back with it "on" gives
        // the page on which the permit is ticked and its date field is open, and Save then posts
        // the date.
        string chk = permit.NameOf("chkPermit_PS_EnvAssess");
        permit = await web.PostBack(permit, chk, "", new Dictionary<string, string> { [chk] = "on" });
        await Save(web, permit, new() { ["txtPermit_PS_EnvAssess"] = "2026-11-02" });
        Assert.Equal(new DateTime(2026, 11, 2), Admin.Sql("SELECT Permit_PS_EnvAssess FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));

        // The SQIB date is saved through its own page, with no checkbox needed.
        await Save(web, await web.Open("EditorManage/SQIBEditorEdit.aspx?EProjectId=" + id), new() { ["txtSQIB_SQIB"] = "2026-11-03" });
        Assert.Equal(new DateTime(2026, 11, 3), Admin.Sql("SELECT SQIB_SQIB FROM Editor_EProject WHERE EProjectId=@p", ("@p", id)));

        // TDC: two documents added in the grid, then the first (by type) deleted
        Const("TDC-Type", "D02_AS-BUILT");
        // Both document types must exist as TDC-Type entries before the grid's rows are posted
        // with them.
        Const("TDC-Type", "D21_Construction");
        var tdc = await web.Open("EditorManage/TDCEditorEdit.aspx?eProjectId=" + id);
        // The grid's data-uid is the prefix of its posted fields. `$rows` lists the rows, and
        // `$e$<row>$<column>` holds an edited cell, so columns 0 and 8 here carry the type and the
        // remark.
        string g = tdc.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        await Save(web, tdc, new()
        {
            [g + "$rows"] = "n0s,n1s", [g + "$e$n0s$0"] = "D02_AS-BUILT", [g + "$e$n0s$2"] = "12", [g + "$e$n0s$8"] = "first",
            [g + "$e$n1s$0"] = "D21_Construction", [g + "$e$n1s$2"] = "3", [g + "$e$n1s$8"] = "second",
        });
        // Both new rows (n0s and n1s) must be stored for the project.
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_TDC WHERE EProjectId=@p", ("@p", id))));
        tdc = await web.Open("EditorManage/TDCEditorEdit.aspx?eProjectId=" + id);
        // On the reloaded grid, posting rows "1" keeps only the row at index 1, so the one at
        // index 0 is deleted. The asserts show the survivor is D21_Construction with remark
        // "second".
        await Save(web, tdc, new() { [g + "$rows"] = "1" });
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_TDC WHERE EProjectId=@p", ("@p", id))));
        Assert.Equal("second", Admin.Sql("SELECT Remarks FROM Editor_TDC WHERE EProjectId=@p AND Type='D21_Construction'", ("@p", id)));
        // The TDC list only has to answer a search with status 200.
        var list = await Admin.Click(web, await web.Open("EditorManage/TDCEditor.aspx"), "btnSearch");
        Assert.Equal(200, list.Status);
    }

    [Fact]
    public async Task LessonsAreImportedAndTheBigProjectIsMailed()
    {
        var (id, jobNo) = NewProject();
        // Budget and BU code are changed directly before the import. The test then expects exactly
        // one LLP mail to this run's address naming the job number.
        Admin.Sql("UPDATE Editor_EProject SET ProjectControl_OrginalBudget=20000000, ProjectControl_BUCode='BU1' WHERE EProjectId=@p", ("@p", id));
        string address = Admin.Unique("ll") + "@example.com";
        if (Admin.Sql("SELECT EmailId FROM Email_SendTemplate WHERE EmailParamsID='LLP'") is not string template)
        {
            template = Guid.NewGuid().ToString();
            Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EmailContext, EmailUserYN) VALUES (@id, 'LLP', 'projectNo lessons learned', 'projectName has new lessons.', 1)",
                ("@id", template));
        }
        Admin.Sql("INSERT INTO Email_ToPeople (EmID, EmtempID, EMPeopleType, EmuaerEmailAddress) VALUES (@id, @t, '0', @a)",
            ("@id", Guid.NewGuid().ToString()), ("@t", template), ("@a", address));
        // Post By takes the user name of account gly from Sys_User.
        string postBy = (string)Admin.Sql("SELECT UserName FROM Sys_User WHERE Account='gly'")!;
        var xlsx = Sggl.Tests.BaseInfo.Xlsx.Sheet(
            new[] { "Lessons ID", "Entry Date", "Applied Discip", "Stage", "KeyWord", "Post By", "Description", "Root Cause", "Best Practise & Lesson Learned" },
            new[] { jobNo + "-0007", "2026-12-01", "Piping", "Construction", "Schedule", postBy, "Late valves", "Ordered late", "Order early" });
        Assert.Contains("Import success", await Sggl.Tests.BaseInfo.BaseInfoCrud.PostWithFile("EditorManage/LessonsLearnedEditorIn.aspx?eProjectId=" + id, "fuAttachUrl", "ll.xlsx", xlsx, "btnImport"));
        Assert.Equal("Order early", Admin.Sql("SELECT LessonLearned FROM Editor_LessonsLearned WHERE EProjectId=@p AND Id=@i", ("@p", id), ("@i", jobNo + "-0007")));

        string dir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";
        Assert.Single(Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address) && m.Contains(jobNo)));
    }
    [Fact]
    public async Task PunchItemIsAddedEditedAndDeleted()
    {
        var (id, jobNo) = NewProject();
        // Priority class A is ensured because drpClass takes its first option from the page.
        if (Admin.Sql("SELECT COUNT(*) FROM Base_Const WHERE GroupId='Resourses-Class' AND ConstValue='A'") is 0)
            Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, 'A', 'A: before MC', 'Resourses-Class', 1)",
                ("@id", Guid.NewGuid().ToString()));
        // A user with IsPost set is inserted under a unique account before the edit page opens, so
        // it can appear among the CTE checker choices.
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, IsPost) VALUES (@id, @a, @a, 1)", ("@id", Guid.NewGuid().ToString()), ("@a", Admin.Unique("cte")));
        using var web = await LogIn();
        var edit = await web.Open("EditorManage/PunchEditorEdit.aspx?eProjectId=" + id);
        var fields = new Dictionary<string, string>
        {
            ["txtTagNo"] = jobNo + "-0001", ["drpClass"] = FirstOption(edit, "drpClass"), ["txtPlanedFinishDate"] = "2026-12-24",
            ["txtDescription"] = "Paint damaged",
        };
        // no CTE checker: refused
        await Save(web, edit, fields, "Please select CTEChecker!");
        // The checker is picked from the first page's options, and the save is posted on a freshly
        // opened page.
        fields["drpCTEChecker"] = FirstOption(edit, "drpCTEChecker");
        await Save(web, await web.Open("EditorManage/PunchEditorEdit.aspx?eProjectId=" + id), fields);
        Assert.Equal("Paint damaged", Admin.Sql("SELECT Description FROM Editor_Punch WHERE EProjectId=@p", ("@p", id)));

        string list = "EditorManage/PunchEditorList.aspx?eProjectId=" + id;
        var page = await web.Open(list);
        // Edit opens a window. Admin.WindowUrl takes its URL, relative to EditorManage, so the
        // edit form is opened directly and saved with the new description.
        var opened = await Admin.Click(web, page, "btnEdit", new Dictionary<string, string>(new[] { Admin.Select(page, Admin.RowIndexOf(page, jobNo + "-0001")) }));
        await Save(web, await web.Open("EditorManage/" + Admin.WindowUrl(opened)), new() { ["txtDescription"] = "Paint repaired" });
        Assert.Equal("Paint repaired", Admin.Sql("SELECT Description FROM Editor_Punch WHERE EProjectId=@p", ("@p", id)));

        page = await web.Open(list);
        // The list is reopened before the delete so the row index matches the current grid.
        var after = await Admin.Click(web, page, "btnDelete", new Dictionary<string, string>(new[] { Admin.Select(page, Admin.RowIndexOf(page, jobNo + "-0001")) }));
        Assert.Equal(-1, Admin.RowIndexOf(after, jobNo + "-0001"));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Editor_Punch WHERE EProjectId=@p", ("@p", id))));
    }
}
