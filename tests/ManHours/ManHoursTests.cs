/*
 * Integration tests for man hours, resource plans and design inputs. They seed projects,
 * engineers, plans and constants straight into the database with Admin.Sql, then work the pages
 * over HTTP. NewProject, NewEngineer and NewPlan build the fixtures; BookHours posts a time-sheet
 * row. Several helpers are internal so that other test classes can reuse them. Effects are checked
 * through page text, reply scripts, direct SQL, and mail files read from a folder.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.ManHours;

/// <summary>Man hours (plans, time sheets, statistics, MainHandler), resource plans and design inputs with their issued
/// notices, on an engineering project (Editor_EProject, whose own pages come later) and a CTE engineer.</summary>
public class ManHoursTests
{
    /// <summary>
    /// The department id given to every engineer, and passed with the engineer in the statistics
    /// tree command.
    /// </summary>
    const string CteEngineering = "770DF268-0000-4000-8000-000000000001";
    /// <summary>
    /// Folder read for mail files: the SGGL_MAIL environment variable when set, otherwise a
    /// relative default.
    /// </summary>
    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    /// <summary>
    /// Each caller owns the returned client and disposes it with using.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>An engineering project led by CTE; returns its id and job number.</summary>
    internal static (string Id, string JobNo) NewProject()
    {
        // The job number gets a unique "J" prefix, so the grid searches by job number find only
        // this project.
        string id = Guid.NewGuid().ToString(), jobNo = Admin.Unique("J");
        // IsNewCreate is 1, and the title is "Title " followed by the job number.
        Admin.Sql(@"INSERT INTO Editor_EProject (EProjectId, ProjectControl_JobNo, ProjectControl_JobTitle, ProjectControl_JobType,
                    ProjectControl_JobStatus, ProjectControl_LeadByName, IsNewCreate) VALUES (@id, @no, @t, 'Projects', 'On Going', 'CTE', 1)",
            ("@id", id), ("@no", jobNo), ("@t", "Title " + jobNo));
        return (id, jobNo);
    }

    /// <summary>An engineer on post of CTE Engineering with this mail address (account = the address, password as the
    /// administrator's); returns his id.</summary>
    internal static string NewEngineer(string email = "")
    {
        string id = Guid.NewGuid().ToString();
        // Copies Password, AllowLoginSystem and LoginSystemId from the row of account 'gly'. That
        // is why the engineer can log in with WebClient.AdminPassword. The account is the mail
        // address when one is given, otherwise a unique "e" value. The role is Admin.AdminRoleId.
        Admin.Sql(@"INSERT INTO Sys_User (UserId, Account, UserName, ChineseName, Email, IsPost, RoleId, DepartId, Password, AllowLoginSystem, LoginSystemId)
                    SELECT @id, @a, @n, @n, @e, 1, @r, @d, Password, AllowLoginSystem, LoginSystemId FROM Sys_User WHERE Account = 'gly'",
            ("@id", id), ("@a", email == "" ? Admin.Unique("e") : email), ("@n", Admin.Unique("Engineer ")), ("@e", email), ("@r", Admin.AdminRoleId), ("@d", CteEngineering));
        return id;
    }

    /// <summary>The engineer's man-hour plan row of the project (as a resource plan gives it); returns its id.</summary>
    internal static string NewPlan(string projectId, string engineerId, int hours)
    {
        string id = Guid.NewGuid().ToString();
        // ResourcePlanId is left empty, as for a row that no resource plan produced. Account
        // 'WO-1', discipline 'Piping' and role 'Designer' are the same values BookHours posts, so
        // a booked row matches this plan.
        Admin.Sql(@"INSERT INTO ManHours_Plan (ManHoursPlanId, ResourcePlanId, EProjectId, DisciplineId, Discipline, EngineerId, EngineerName,
                    Roles, Account, ManHours, AccountDisabled, IsClose) VALUES (@id, '', @p, 'D1', 'Piping', @e, 'Engineer', 'Designer', 'WO-1', @h, 0, 0)",
            ("@id", id), ("@p", projectId), ("@e", engineerId), ("@h", hours));
        return id;
    }

    /// <summary>
    /// Opens each page with a project and an engineer that exist. A page fails on a status other
    /// than 200, on a response that mentions OperationError.aspx, or when it has no form.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        var (projectId, _) = NewProject();
        using var web = await LogIn();
        string[] pages =
        {
            "ManHours/ManHours.aspx", "ManHours/ManHoursActual.aspx?UserId=" + NewEngineer(), "ManHours/ManHoursPlanEditNew.aspx?UserId=x",
            "ManHours/ManHoursStatistics.aspx", "ManHours/ManHoursStatisticsNew.aspx", "ManHours/SelectPlan.aspx",
            "ResourcePlan/ResourcePlan.aspx", "ResourcePlan/ResourcePlanAdd.aspx?eProjectId=" + projectId,
            "Design/DesignInput.aspx", "Design/DesignInputMatrix.aspx?eProjectId=" + projectId, "Design/OtherDesignInput.aspx?eProjectId=" + projectId,
            "Design/DocumentFallback.aspx?eprojectId=" + projectId,
        };
        var failed = new List<string>();
        foreach (var url in pages)
        {
            var page = await web.Open(url);
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{url}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // Assert.Empty prints the failing entries when the list is not empty.
        Assert.Empty(failed);
    }

    /// <summary>The unique id of a grid on the page (its editors post as id$e$row$column, its rows as id$rows).</summary>
    static string GridUid(Page page, string grid = "Grid1") =>
        page.Document.QuerySelector($"[id$='{grid}_t']")!.GetAttribute("data-uid")!;

    /// <summary>Books hours of this month on the engineer's plan row through his time sheet (ManHoursActual), as the plan
    /// window fills a new row in; returns the page saved and the posted row.</summary>
    internal static async Task<(Page Saved, Dictionary<string, string> Row)> BookHours(WebClient web, string engineer, string projectId,
        string jobNo, string plan, string hours)
    {
        // Seeds the 'MyTimeSheet-Type' constant only when the count comes back as an int equal to
        // zero. The posted type value T00_Normal Work then has an entry to match.
        if (Admin.Sql("SELECT COUNT(*) FROM Base_Const WHERE GroupId='MyTimeSheet-Type'") is int n && n == 0)
            Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, 'T00_Normal Work', 'T00_Normal Work', 'MyTimeSheet-Type', 1)",
                ("@id", Guid.NewGuid().ToString()));
        var sheet = await web.Open("ManHours/ManHoursActual.aspx?UserId=" + engineer);
        // Posted keys have the form uid$e$row$column. "n0s" names the one new row, and listing it
        // under uid$rows makes the server read that row's editors.
        string g = GridUid(sheet);
        var row = new Dictionary<string, string>
        {
            [g + "$rows"] = "n0s", [g + "$e$n0s$1"] = "T00_Normal Work", [g + "$e$n0s$2"] = "WO-1", [g + "$e$n0s$3"] = jobNo,
            [g + "$e$n0s$4"] = DateTime.Now.ToString("yyyy-MM-dd"), [g + "$e$n0s$5"] = hours, [g + "$e$n0s$6"] = plan,
            [g + "$e$n0s$8"] = projectId, [g + "$e$n0s$10"] = "Piping", [g + "$e$n0s$11"] = engineer, [g + "$e$n0s$13"] = "Designer",
        };
        // The posted row is returned along with the page, so callers can reuse or inspect it.
        return (await Admin.Click(web, sheet, "btnSave", row), row);
    }

    /// <summary>
    /// Books 7.5 hours on a plan of 120, then checks that the sum appears in the database, in the
    /// statistics grid and in MainHandler's JSON. An anonymous client must not see them.
    /// </summary>
    [Fact]
    public async Task TimeSheetHoursOfAPlanAreSummedByTheStatistics()
    {
        var (projectId, jobNo) = NewProject();
        string engineer = NewEngineer(), plan = NewPlan(projectId, engineer, 120);
        using var web = await LogIn();

        // ManHours information: the engineer chosen in the tree shows his plan; Time sheet opens his time sheet of the month.
        var list = await web.Open("ManHours/ManHours.aspx");
        // A tree postback with the command U@ followed by the engineer's id selects that engineer,
        // and his plan rows are shown.
        list = await web.PostBack(list, "tvUser", "Command$U@" + engineer);
        Assert.True(Admin.RowIndexOf(list, jobNo) >= 0, list.Text);
        string url = Admin.WindowUrl(await Admin.Click(web, list, "btnEdit"));
        // btnEdit opens the engineer's time sheet window with his id in the URL.
        Assert.Equal("ManHoursActual.aspx?UserId=" + engineer, url);

        // The time sheet: a new row booked on the plan, as the plan window fills it in.
        var (saved, _) = await BookHours(web, engineer, projectId, jobNo, plan, "7.5");
        Assert.Contains("Save successfully", saved.Text);
        // SUM over the plan's actual rows must be exactly the 7.5 just booked, because the plan is
        // new to this test.
        Assert.Equal(7.5, Convert.ToDouble(Admin.Sql("SELECT SUM(Hours) FROM ManHours_Actual WHERE ManHoursPlanId=@p", ("@p", plan))));

        // A row without hours is refused.
        Assert.Contains("Please fill in the Hours", (await BookHours(web, engineer, projectId, jobNo, plan, "")).Saved.Text);

        // The statistics of the engineer: the project with its planned and booked hours.
        var stats = await web.Open("ManHours/ManHoursStatisticsNew.aspx");
        // The statistics tree command UD@ takes the engineer's id and the department id, separated
        // by "@".
        stats = await web.PostBack(stats, "tvControlItem", "Command$UD@" + engineer + "@" + CteEngineering);
        int i = Admin.RowIndexOf(stats, jobNo);
        Assert.True(i >= 0, stats.Text);
        // The cells of the project's row, trimmed, so the 120 planned hours and the 7.5 booked
        // hours can each be checked by exact text.
        var cells = stats.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{i}'] td").Select(td => td.TextContent.Trim()).ToList();
        Assert.Contains("120", cells);
        Assert.Contains("7.5", cells);

        // The staffing plan window lists the plan; MainHandler answers with the project's months.
        var staffing = await web.Open("ManHours/ManHoursPlanEditNew.aspx?UserId=" + engineer);
        Assert.True(Admin.RowIndexOf(staffing, jobNo) >= 0, staffing.Text);
        // MainHandler is asked for the project by its sId. The JSON's json1 array holds at least
        // one object and names the current month in yyyyMM form.
        var json = await web.Open("Common/MainHandler.ashx?sId=" + projectId);
        Assert.Contains("\"json1\":[{", json.Html);
        Assert.Contains(DateTime.Now.ToString("yyyyMM"), json.Html);
        Assert.Contains("7.5", json.Html);
        using var anonymous = new WebClient();
        // A client that never logged in gets a reply without the booked hours.
        Assert.DoesNotContain("7.5", (await anonymous.Open("Common/MainHandler.ashx?sId=" + projectId)).Html);
    }

    /// <summary>
    /// Two engineers on two projects. A plain engineer asking for the other's plans gets only his
    /// own, and the administrator gets the plans of the user named.
    /// </summary>
    [Fact]
    public async Task ManHoursHandlerGivesAPlainUserHisOwnPlans()
    {
        var (mine, myJobNo) = NewProject();
        var (theirs, theirJobNo) = NewProject();
        string me = NewEngineer(), other = NewEngineer();
        NewPlan(mine, me, 40);
        NewPlan(theirs, other, 80);

        // An engineer (not the administrator, the man-hours role or department) asking for another's plans gets his own.
        using var web = new WebClient();
        // The engineer's account is looked up by id, since NewEngineer made it unique. The
        // password is the administrator's, copied by NewEngineer.
        await web.LogIn((string)Admin.Sql("SELECT Account FROM Sys_User WHERE UserId=@u", ("@u", me))!, WebClient.AdminPassword);
        // The handler is asked for the other user, but the reply must hold only the caller's own
        // job number.
        var json = (await web.Open("ManHours/ManHoursHandler.ashx?UserId=" + other)).Html;
        Assert.Contains(myJobNo, json);
        Assert.DoesNotContain(theirJobNo, json);
        // His own plans open; another's plans and time sheet are refused.
        Assert.True(Admin.RowIndexOf(await web.Open("ManHours/ManHoursPlanEditNew.aspx?UserId=" + me), myJobNo) >= 0);
        // Another user's time sheet and staffing plan answer with status 400.
        Assert.Equal(400, (await web.Open("ManHours/ManHoursActual.aspx?UserId=" + other)).Status);
        Assert.Equal(400, (await web.Open("ManHours/ManHoursPlanEditNew.aspx?UserId=" + other)).Status);

        // The administrator gets the plans of the user asked for.
        using var admin = await LogIn();
        Assert.Contains(theirJobNo, (await admin.Open("ManHours/ManHoursHandler.ashx?UserId=" + other)).Html);
    }

    /// <summary>
    /// One booking of 7.5 hours must show as "7.50" in the grid's summary row, two decimals kept
    /// rather than rounded to a whole hour.
    /// </summary>
    [Fact]
    public async Task StatisticsTotalsKeepHalfHours()
    {
        var (projectId, jobNo) = NewProject();
        string engineer = NewEngineer(), plan = NewPlan(projectId, engineer, 120);
        using var web = await LogIn();
        Assert.Contains("Save successfully", (await BookHours(web, engineer, projectId, jobNo, plan, "7.5")).Saved.Text);

        // The engineer's totals under the grid: 7.5 booked hours, not rounded to 8.
        var stats = await web.Open("ManHours/ManHoursStatisticsNew.aspx");
        stats = await web.PostBack(stats, "tvControlItem", "Command$UD@" + engineer + "@" + CteEngineering);
        // The summary row is the grid table's tr.f-summary. When it is missing, the assertion
        // message carries the page text.
        var summary = stats.Document.QuerySelector("[id$='Grid1_t'] tr.f-summary");
        Assert.True(summary != null, stats.Text);
        Assert.Contains("7.50", summary!.TextContent);
    }

    /// <summary>A design discipline/WBS (Base_DisciplinesWBS type 1); returns its code.</summary>
    static string NewDesignWbs()
    {
        string code = Admin.Unique("W");
        // Type '1' with role 'Designer'. The new WBS's code is what the resource-plan grid row is
        // found by.
        Admin.Sql(@"INSERT INTO Base_DisciplinesWBS (DisciplinesWBSId, DisciplinesWBSCode, DisciplinesWBSName, WBS, NetworkOper, WorkorderOper, Roles, Type)
                    VALUES (@id, @c, @n, 'WBS-1', '0010', '0020', 'Designer', '1')", ("@id", Guid.NewGuid().ToString()), ("@c", code), ("@n", "Piping " + code));
        return code;
    }

    [Fact]
    public async Task ResourcePlanIsAddedWithItsManHoursAndViewed()
    {
        var (projectId, jobNo) = NewProject();
        string engineer = NewEngineer(), code = NewDesignWbs();
        using var web = await LogIn();

        // The project's resource plan: the engineer designs the discipline for 40 hours.
        var add = await web.Open("ResourcePlan/ResourcePlanAdd.aspx?eProjectId=" + projectId);
        string g = GridUid(add, "Grid3");
        int row = Admin.RowIndexOf(add, code, "Grid3");
        Assert.True(row >= 0, add.Text);
        // Column 9 of the Grid3 row takes the engineer and column 11 the hours. The WO number and
        // the phase Study are filled in as well.
        var saved = await Admin.Click(web, add, "btnSave", new Dictionary<string, string>
        {
            ["txtWO"] = "WO-" + jobNo, ["checkPhase"] = "Study",
            [g + "$e$" + row + "$9"] = engineer, [g + "$e$" + row + "$11"] = "40",
        });
        Assert.True(Admin.Script(saved).Contains("Save Successfully"), Admin.Script(saved));
        // The project is new, so it has a single resource plan, and a direct lookup by project
        // finds it.
        string planId = (string)Admin.Sql("SELECT ResourcePlanId FROM Resource_Plan WHERE EProjectId=@p", ("@p", projectId))!;
        // Saving the resource plan creates the engineer's man-hour plan row, linked by
        // ResourcePlanId, with the 40 hours entered.
        Assert.Equal(40, Convert.ToInt32(Admin.Sql("SELECT ManHours FROM ManHours_Plan WHERE ResourcePlanId=@r AND EngineerId=@e", ("@r", planId), ("@e", engineer))));

        // The list shows it under its project, and the view window shows it.
        var list = await Admin.Click(web, await web.Open("ResourcePlan/ResourcePlan.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNO"] = jobNo });
        // Selecting the project's row in the first grid posts RowSelect with the row index; Grid2
        // then lists that project's resource plans.
        list = await web.PostBack(list, GridUid(list), "RowSelect$" + Admin.RowIndexOf(list, jobNo));
        Assert.True(Admin.RowIndexOf(list, "WO-" + jobNo, "Grid2") >= 0, list.Text);
        // The view page is opened directly with both ids, and it shows the saved WO number and the
        // WBS row.
        var view = await web.Open($"ResourcePlan/ResourcePlanView.aspx?ResourcePlanId={planId}&eProjectId={projectId}");
        Assert.Equal("WO-" + jobNo, view.Value("txtWO"));
        Assert.True(Admin.RowIndexOf(view, code, "Grid3") >= 0, view.Text);
    }

    /// <summary>
    /// A fractional 12.5 hours entered in Grid3 must still save. The stored hours then read back as
    /// 12 through Convert.ToInt32, which rounds a value ending in .5 to the even integer.
    /// </summary>
    [Fact]
    public async Task ResourcePlanWithFractionalManHoursIsAdded()
    {
        var (projectId, jobNo) = NewProject();
        string engineer = NewEngineer(), code = NewDesignWbs();
        using var web = await LogIn();
        var add = await web.Open("ResourcePlan/ResourcePlanAdd.aspx?eProjectId=" + projectId);
        string g = GridUid(add, "Grid3");
        int row = Admin.RowIndexOf(add, code, "Grid3");
        var saved = await Admin.Click(web, add, "btnSave", new Dictionary<string, string>
        {
            ["txtWO"] = "WO-" + jobNo, ["checkPhase"] = "Study",
            [g + "$e$" + row + "$9"] = engineer, [g + "$e$" + row + "$11"] = "12.5",
        });
        Assert.True(Admin.Script(saved).Contains("Save Successfully"), Admin.Script(saved));
        Assert.Equal(12, Convert.ToInt32(Admin.Sql("SELECT ManHours FROM ManHours_Plan WHERE EProjectId=@p AND EngineerId=@e", ("@p", projectId), ("@e", engineer))));
    }

    /// <summary>The mails the stand-in got to this address.</summary>
    static string[] MailsTo(string address) => Directory.Exists(MailDir)
        ? Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray()
        : Array.Empty<string>();

    /// <summary>
    /// Follows a design input from creation through its plan and issued notice to the receiver's
    /// confirmation, checking the mail each person gets and the flow's pending step.
    /// </summary>
    [Fact]
    public async Task DesignInputPlanAndItsIssuedNoticeMailTheirPeople()
    {
        var (projectId, jobNo) = NewProject();
        // Unique addresses ensure that mail found for an address comes from this test;
        // Assert.Single depends on that.
        string issuer = Admin.Unique("i") + "@example.com", receiver = Admin.Unique("r") + "@example.com";
        string issuedMan = NewEngineer(issuer), receivedMan = NewEngineer(receiver);
        // Seeds the 'DesignInput' mail template only when the count is zero. Mail sent later then
        // has a template to fill.
        if (Admin.Sql("SELECT COUNT(*) FROM Email_SendTemplate WHERE EmailParamsID='DesignInput'") is int n && n == 0)
            Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EmailContext, EmailUserYN) VALUES (@id, 'DesignInput', 'Design input {projectNo}', 'Dear {UserName}: {IssuedDiscOrNo}', 1)",
                ("@id", Guid.NewGuid().ToString()));
        using var web = await LogIn();

        // Another design input of the project, from Piping to Electrical.
        var other = await web.Open("Design/OtherDesignInput.aspx?eProjectId=" + projectId);
        // A save without the issued discipline is refused with the "提出专业不能为空" message.
        var refused = await Admin.Click(web, other, "btnSave", new Dictionary<string, string> { ["txtDesignInputChName"] = "条件", ["drpReceivedDiscipline"] = "60-电气 Electrical" });
        Assert.Contains("提出专业不能为空", refused.Text);
        await Admin.Click(web, other, "btnSave", new Dictionary<string, string>
        {
            ["txtDesignInputChName"] = "条件", ["txtDesignInputEnName"] = "Loads " + jobNo, ["txtDesignInputNo"] = "DI-9",
            ["drpIssuedDiscipline"] = "50-配管 Piping", ["drpReceivedDiscipline"] = "60-电气 Electrical",
        });
        // The project is new, so the saved design input is its only one.
        string inputId = (string)Admin.Sql("SELECT DesignInputId FROM Design_Input WHERE EProjectId=@p", ("@p", projectId))!;

        // Its plan: who issues, who receives, when; the issuer gets the mail.
        var plan = await web.Open("Design/DesignInputPlan.aspx?designInputId=" + inputId);
        var planned = await Admin.Click(web, plan, "btnSave", new Dictionary<string, string>
        {
            ["drpIssuedMan"] = issuedMan, ["drpReceivedMan"] = receivedMan,
            ["txtPlanStartDate"] = DateTime.Today.ToString("yyyy-MM-dd"), ["txtPlanEndDate"] = DateTime.Today.AddDays(10).ToString("yyyy-MM-dd"),
        });
        Assert.Contains("Save Successfully", Admin.Script(planned));
        // Saving the plan sends exactly one mail to the issuer.
        Assert.Single(MailsTo(issuer));

        // The issued notice, submitted by its issuer: the flow waits on the receiver, who gets the mail.
        using var issuing = new WebClient();
        await issuing.LogIn(issuer, WebClient.AdminPassword);
        var notice = await issuing.Open($"Design/IssuedNotice.aspx?designInputId={inputId}&flag=add");
        // The proposed notice number starts with the job number, "DI", and the two discipline
        // codes chosen, 50 and 60.
        Assert.StartsWith(jobNo + "-DI-50-60-", notice.Value("txtMutualIssuedNo"));
        await Admin.Click(issuing, notice, "btnIssuedManSubmit", new Dictionary<string, string> { ["txtMutualIssuedDef"] = "Loads attached" });
        // After the issuer submits, the flow row still to be handled (待办理) is at step 接收人, which
        // waits on the receiver.
        Assert.Equal("接收人", Admin.Sql("SELECT f.SubmitStep FROM Design_NoticeFlow f JOIN Design_Notice n ON n.DesignNoticeId=f.DesignNoticeId WHERE n.DesignInputId=@i AND f.HandleState='待办理'", ("@i", inputId)));
        // Exactly one mail reaches the receiver, and it names the job number.
        var mail = Assert.Single(MailsTo(receiver));
        Assert.Contains(jobNo, mail);

        // Only the person the flow waits on confirms it; the receiver's confirmation completes the design input.
        string noticeId = (string)Admin.Sql("SELECT DesignNoticeId FROM Design_Notice WHERE DesignInputId=@i", ("@i", inputId))!;
        string edit = $"Design/IssuedNotice.aspx?designNoticeId={noticeId}&flag=edit";
        // The administrator's confirm is refused with "非当前办理人", because the flow waits on the
        // receiver.
        Assert.Contains("非当前办理人", Admin.Script(await Admin.Click(web, await web.Open(edit), "btnConfirm")));
        using var receiving = new WebClient();
        await receiving.LogIn(receiver, WebClient.AdminPassword);
        // Pause (暂存) by the receiver keeps the flow waiting on him.
        await Admin.Click(receiving, await receiving.Open(edit), "btnPause", new Dictionary<string, string> { ["txtReceivedManDef"] = "Reading" });
        // The pending step is unchanged after the pause.
        Assert.Equal("接收人", Admin.Sql("SELECT f.SubmitStep FROM Design_NoticeFlow f WHERE f.DesignNoticeId=@n AND f.HandleState='待办理'", ("@n", noticeId)));
        await Admin.Click(receiving, await receiving.Open(edit), "btnConfirm", new Dictionary<string, string> { ["txtReceivedManDef"] = "Received" });
        // The receiver's confirmation marks the design input complete.
        Assert.Equal(true, Admin.Sql("SELECT IsComplete FROM Design_Input WHERE DesignInputId=@i", ("@i", inputId)));
    }

    /// <summary>The project's PM deletes two selected design inputs at once: those two go, the third stays.</summary>
    [Fact]
    public async Task SelectedDesignInputsAreTheOnesDeleted()
    {
        var (projectId, jobNo) = NewProject();
        // Makes the user of account 'gly' the project manager; the project's PM is the one who may
        // delete its inputs.
        Admin.Sql("UPDATE Editor_EProject SET ProjectControl_ProjectManagerId = (SELECT UserId FROM Sys_User WHERE Account = 'gly') WHERE EProjectId = @p", ("@p", projectId));
        // Three inputs with discipline codes 10, 20 and 30 and numbers DI-10, DI-20 and DI-30.
        foreach (var c in new[] { "10", "20", "30" })
            Admin.Sql("INSERT INTO Design_Input (DesignInputId, EProjectId, DesignInputChName, DesignInputEnName, DesignInputNo, IssuedDisciplineCode) VALUES (@id, @p, 'A', 'B', @no, @c)",
                ("@id", Guid.NewGuid().ToString()), ("@p", projectId), ("@no", "DI-" + c), ("@c", c));
        using var web = await LogIn();
        var page = await Admin.Click(web, await web.Open("Design/DesignInput.aspx"), "btnSearch", new Dictionary<string, string> { ["txtJobNO"] = jobNo });
        // Selecting the project's row fills Grid2 with its design inputs.
        page = await web.PostBack(page, GridUid(page), "RowSelect$" + Admin.RowIndexOf(page, jobNo));
        // Two Grid2 selections are posted together with the context-menu delete, so both rows are
        // deleted in one request.
        page = await web.PostBack(page, page.NameOf("btnMenuDelete"), "",
            new[] { Admin.Select(page, Admin.RowIndexOf(page, "DI-10", "Grid2"), "Grid2"), Admin.Select(page, Admin.RowIndexOf(page, "DI-20", "Grid2"), "Grid2") });
        // One input remains, and the next query shows it is DI-30, the one not selected.
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM Design_Input WHERE EProjectId = @p", ("@p", projectId))));
        Assert.Equal("DI-30", Admin.Sql("SELECT DesignInputNo FROM Design_Input WHERE EProjectId = @p", ("@p", projectId)));
    }

    /// <summary>
    /// Adds hours for a second engineer to a project through the plan list's add window. It then
    /// disables that row's account and checks that the row leaves the list.
    /// </summary>
    [Fact]
    public async Task ManHoursAreAddedToAPlanProjectAndTheirAccountDisabled()
    {
        var (projectId, jobNo) = NewProject();
        string engineer = NewEngineer(), other = NewEngineer(), account = Admin.Unique("WO-");
        NewPlan(projectId, engineer, 40);
        using var web = await LogIn();
        var list = await web.PostBack(await web.Open("ManHours/ManHours.aspx"), "tvUser", "Command$U@" + engineer);
        // The selection of the engineer's plan row decides which project the add window is opened
        // for.
        var sel = Admin.Select(list, Admin.RowIndexOf(list, jobNo));

        // Add ManHours on the engineer's plan row: the window of its project gives the other engineer 16 hours on Civil.
        string url = Admin.WindowUrl(await web.PostBack(list, list.NameOf("MenuAdd"), "", new[] { sel }));
        Assert.Equal("AddManHours.aspx?eprojectId=" + projectId, url);
        var add = await web.Open("ManHours/" + url);
        var saved = await Admin.Click(web, add, "btnSave", new Dictionary<string, string>
            { ["drpDiscipline"] = "5D1A0000-0000-4000-8000-000000000003", ["drpEngineer"] = other, ["txtAccount"] = account, ["txtManHours"] = "16" });
        Assert.Contains("F.activeHide('postback'", Admin.Script(saved));
        // The query pins down the new row by project, engineer, discipline Civil and 16 hours.
        var plan = (string)Admin.Sql("SELECT ManHoursPlanId FROM ManHours_Plan WHERE EProjectId = @p AND EngineerId = @e AND Discipline = 'Civil' AND ManHours = 16", ("@p", projectId), ("@e", other))!;
        list = await web.PostBack(await web.Open("ManHours/ManHours.aspx"), "tvUser", "Command$U@" + other);
        // The tree now selects the other engineer, whose list must hold a row with the new
        // account.
        int row = Admin.RowIndexOf(list, account);
        Assert.True(row >= 0, list.Text);

        // Account Disabled: the row is closed and leaves the list of open accounts.
        url = Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new[] { Admin.Select(list, row) }));
        var disable = await web.Open("ManHours/" + url);
        Assert.Equal(account, disable.Value("txtAccount"));
        // rblAccountDisabled 1 disables the account. The reply closes the window with a postback.
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, disable, "btnSave", new Dictionary<string, string> { ["rblAccountDisabled"] = "1" })));
        // The database row's AccountDisabled is read back as the integer 1.
        Assert.Equal(1, Admin.Sql("SELECT AccountDisabled FROM ManHours_Plan WHERE ManHoursPlanId = @p", ("@p", plan)));
        // Closing Window3 refreshes the list, and the disabled row must be gone from it (-1).
        list = await web.PostBack(list, "Window3", "Close$");
        Assert.Equal(-1, Admin.RowIndexOf(list, account));
    }

    /// <summary>The resource plan's Construction Management row starts with the project's construction manager, who is saved on it.</summary>
    [Fact]
    public async Task ResourcePlanConstructionManagementRowTakesTheProjectsConstructionManager()
    {
        var (projectId, jobNo) = NewProject();
        string manager = NewEngineer(), wbs = Guid.NewGuid().ToString();
        Admin.Sql("UPDATE Editor_EProject SET ProjectControl_ConstManagerId = @m WHERE EProjectId = @p", ("@m", manager), ("@p", projectId));
        // Type '2' with role 'CM'. The row's id is kept, to find its detail row after the save.
        Admin.Sql(@"INSERT INTO Base_DisciplinesWBS (DisciplinesWBSId, DisciplinesWBSCode, DisciplinesWBSName, WBS, NetworkOper, WorkorderOper, Roles, Type)
                    VALUES (@id, @c, 'Construction Management', 'WBS-2', '0030', '0030', 'CM', '2')", ("@id", wbs), ("@c", Admin.Unique("M")));
        using var web = await LogIn();
        var add = await web.Open("ResourcePlan/ResourcePlanAdd.aspx?eProjectId=" + projectId);
        // Saving without touching the grid must still store the construction manager on that row.
        var saved = await Admin.Click(web, add, "btnSave", new Dictionary<string, string> { ["txtWO"] = "WO-" + jobNo, ["checkPhase"] = "Study" });
        Assert.True(Admin.Script(saved).Contains("Save Successfully"), Admin.Script(saved));
        // The detail row of that WBS must hold the manager's id in DesignersId.
        Assert.Equal(manager, Admin.Sql("SELECT DesignersId FROM Resource_PlanDetail WHERE EProjectId = @p AND DisciplinesWBSId = @w", ("@p", projectId), ("@w", wbs)));
    }

    /// <summary>Editing a resource plan with only the start of the construction civil schedule filled saves it.</summary>
    [Fact]
    public async Task ResourcePlanEditSavesASingleConstructionCivilDate()
    {
        // Creates a resource plan, then edits it with only the first civil construction date
        // filled in.
        var (projectId, jobNo) = NewProject();
        using var web = await LogIn();
        var add = await web.Open("ResourcePlan/ResourcePlanAdd.aspx?eProjectId=" + projectId);
        Assert.Contains("Save Successfully", Admin.Script(await Admin.Click(web, add, "btnSave", new Dictionary<string, string> { ["txtWO"] = "WO-" + jobNo, ["checkPhase"] = "Study" })));
        string planId = (string)Admin.Sql("SELECT ResourcePlanId FROM Resource_Plan WHERE EProjectId=@p", ("@p", projectId))!;
        // ResourcePlanEdit is opened by plan id and project id.
        var edit = await web.Open($"ResourcePlan/ResourcePlanEdit.aspx?ResourcePlanId={planId}&eProjectId={projectId}");
        // Only DatePicker5 is posted, so every other date on the page stays empty.
        var saved = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["DatePicker5"] = "2026-12-01" });
        Assert.True(Admin.Script(saved).Contains("Save Successfully"), Admin.Script(saved));
        // The posted date must come back from Const_Civil_Sch_Start as the same date.
        Assert.Equal(new DateTime(2026, 12, 1), Admin.Sql("SELECT Const_Civil_Sch_Start FROM Resource_Plan WHERE ResourcePlanId=@r", ("@r", planId)));
    }
}
