/*
 * Drives the common pages of the web application through a logged-in WebClient, posting forms,
 * buttons and grid commands as a browser would, and checks the returned scripts, grid rows and
 * database rows. Most tests log in as the administrator through LogIn and create their own rows
 * with codes from Admin.Unique, so those rows can be found again in lists shared with other data.
 * A page shown in a window is reached in two steps: post the button that shows the window, then
 * open the URL its script names, which is what OpenWindow does. After a window saves, posting
 * Window1's Close$ to the list page returns the list rebound. The class sits in the
 * WeldingProcessCardFlow collection, so xUnit never runs it in parallel with other classes of that
 * collection, which touch the same approval flow rows.
 */
using System.Text.RegularExpressions;
using Sggl.Tests.BaseInfo;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.Common;

/// <summary>The common parts of module 1: projects, departments, approval flows, notices and attachments.</summary>
// The welding process card's approval flow is shared with WeldingManageTests, whose card needs one.
[Collection("WeldingProcessCardFlow")]
public class CommonTests
{
    /// <summary>
    /// Flow module key of the welding process card. ApprovalFlowEndsAtTheStepMarkedLast deletes and
    /// rebuilds the AudiFlow rows stored under this key, which is why the class shares its
    /// collection.
    /// </summary>
    const string WeldingProcessCardMenu = "F9F110BD-C417-4B4C-B61B-14046644521F";
    /// <summary>
    /// Notice menu key. It is the upload window's menuId and the menu whose buttons
    /// NoticeIsSavedOnAnotherSystem grants to a new user.
    /// </summary>
    const string NoticeMenu = "7A07FD8A-18FC-44D4-ACDC-E4F80C6122B5";

    /// <summary>
    /// Returns a client already logged in as the administrator. Each test owns the client and
    /// disposes it with using.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>Opens the window the page's script shows, in the page's folder.</summary>
    static Task<Page> OpenWindow(WebClient web, string folder, Page page) =>
        web.Open(folder + System.Net.WebUtility.HtmlDecode(Admin.WindowUrl(page)));

    /// <summary>
    /// The script a save returns. Pages put both their success call F.activeHide('postback' and
    /// their refusal messages there, so tests assert on this one value in either case.
    /// </summary>
    static string Saved(Page page) => Admin.Script(page);

    /// <summary>
    /// Adds a project in a window opened from the list and shows that a second save with the same
    /// code is refused. It then edits the name through the selected row and deletes the project
    /// with the grid's row command.
    /// </summary>
    [Fact]
    public async Task ProjectIsAddedEditedAndDeleted()
    {
        using var web = await LogIn();
        var unit = Admin.Owner;
        var account = Admin.Unique("c");
        // New user to be the project's creator. drpCreateMan posts a user id, so the id is read
        // back by account on the next line.
        await Admin.NewUser(web, account, "创建" + account, "0A0B5B3E-0000-4000-8000-000000000002", unit.Id, "13700002222");
        string userId = (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!;
        string code = Admin.Unique("GD");

        var list = await web.Open("Common/BaseInfo/Project.aspx");
        // btnNew's postback answers with the script that shows the window; OpenWindow opens that
        // URL relative to Common/BaseInfo/.
        var form = await OpenWindow(web, "Common/BaseInfo/", await Admin.Click(web, list, "btnNew"));
        var fields = new Dictionary<string, string>
        {
            ["txtProjectCode"] = code, ["txtProjectName"] = "管道项目", ["drpCreateMan"] = userId, ["drpCheckUnit"] = unit.Id,
        };
        // A successful save is recognised only by the F.activeHide('postback' call in the returned
        // script.
        Assert.Contains("F.activeHide('postback'", Saved(await Admin.Click(web, form, "btnSave", fields)));
        // The same construction number again is refused.
        form = await web.Open("Common/BaseInfo/ProjectSave.aspx?projectSoft=1");
        // A fresh form posting the same fields reuses the code. The save must answer 此施工号已存在
        // instead of adding a second project.
        Assert.Contains("此施工号已存在", Saved(await Admin.Click(web, form, "btnSave", fields)));

        // Closing the window posts the list back, so the grid is rebound and includes the new
        // project.
        list = await web.PostBack(list, "Window1", "Close$");
        int row = Admin.RowIndexOf(list, code);
        Assert.True(row >= 0, list.Text);
        // The edit postback carries the grid's selection of the found row; without it btnEdit
        // would have no project to open.
        var edit = await web.PostBack(list, list.NameOf("btnEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) });
        form = await OpenWindow(web, "Common/BaseInfo/", edit);
        Assert.Equal(code, form.Value("txtProjectCode"));
        // Only txtProjectName is changed; every other field is posted with the value the form
        // already shows.
        Assert.Contains("F.activeHide('postback'", Saved(await Admin.Click(web, form, "btnSave", new Dictionary<string, string> { ["txtProjectName"] = "管道项目改" })));
        list = await web.PostBack(list, "Window1", "Close$");
        Assert.True(Admin.RowIndexOf(list, "管道项目改") >= 0, list.Text);

        // The row is looked up again because the list was rebound after the rename and indexes may
        // have moved.
        row = Admin.RowIndexOf(list, code);
        // Posts the grid command for the project's row. Both 删除数据成功 in the script and the row's
        // absence from the rebound grid confirm the delete.
        list = await web.PostBack(list, "Grid1", $"Command${row}$20");
        Assert.Contains("删除数据成功", Admin.Script(list));
        Assert.Equal(-1, Admin.RowIndexOf(list, code));
    }

    /// <summary>Dates, type and test standard set back to blank stay blank; the project keeps its 项目软件 and 检测工程编号.</summary>
    [Fact]
    public async Task ProjectEditsClearTheFieldsLeftBlank()
    {
        // Sets dates, a test standard and a type, then clears them through the two edit pages and
        // checks in the database that each stays null.
        using var web = await LogIn();
        string code = Admin.Unique("GD"), standard = Admin.Unique("S"), typeName = Admin.Unique("类型"), account = Admin.Unique("c");
        await Admin.NewUser(web, account, "创建" + account, "0A0B5B3E-0000-4000-8000-000000000002", Admin.Owner.Id, "13700004444");
        // A test standard and a project type with unique names, so their ids can be found by name
        // or option text for the dropdowns below.
        await Admin.Click(web, await web.Open("HJGLServer/BaseInfo/TestStandard.aspx"), "btnSave", new Dictionary<string, string> { ["txtTestStandardCode"] = standard, ["txtTestStandardName"] = "标准" });
        await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectTypeEdit.aspx"), "btnSave", new Dictionary<string, string> { ["txtProjectTypeName"] = typeName });
        string type = (string)Admin.Sql("SELECT ProjectTypeId FROM Base_ProjectType WHERE ProjectTypeName = @n", ("@n", typeName))!;
        var form = await web.Open("Common/BaseInfo/ProjectSave.aspx?projectSoft=1");
        // The project starts with both dates and a test standard filled in. ProjectSoft comes from
        // projectSoft=1 in the query string and is checked later.
        await Admin.Click(web, form, "btnSave", new Dictionary<string, string> { ["txtProjectCode"] = code, ["txtProjectName"] = "管道项目", ["txtStartDate"] = "2024-01-02", ["txtEndDate"] = "2024-12-31",
            ["drpCreateMan"] = Admin.Option(form, "drpCreateMan", "创建" + account), ["drpCheckUnit"] = "26645a1f-3256-4962-9b27-d33d7dea087e", ["drpTestStandardId"] = Admin.Option(form, "drpTestStandardId", standard) });
        string id = (string)Admin.Sql("SELECT ProjectId FROM Base_Project WHERE ProjectCode = @c", ("@c", code))!;
        // The clause matches the project only while all four fields are null. A count of 0
        // therefore means something is still set, and a value read through the clause means all
        // four were cleared.
        const string Where = " FROM Base_Project WHERE ProjectId = @id AND StartDate IS NULL AND EndDate IS NULL AND ProjectTypeId IS NULL AND TestStandardId IS NULL";

        // ProjectEdit sets the type, then clears it; ProjectSave clears the dates and the standard.
        foreach (var t in new[] { type, "null" })
            await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectEdit.aspx?ProjectId=" + id), "btnSave", new Dictionary<string, string> { ["drpProjectType"] = t });
        // After the type is set and cleared, the dates and the standard are still filled, so the
        // all-null clause must match nothing yet.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*)" + Where, ("@id", id)));
        // An empty date text and the "null" option clear the three remaining fields.
        await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectSave.aspx?projectSoft=1&ProjectId=" + id), "btnSave",
            new Dictionary<string, string> { ["txtStartDate"] = "", ["txtEndDate"] = "", ["drpTestStandardId"] = "null" });
        // Reads the number through the all-null clause plus ProjectSoft '1'. A null here means
        // either a field was not cleared or the project lost its 项目软件, and the next assertion then
        // fails.
        string number = (string)Admin.Sql("SELECT TestEngineeringCode" + Where + " AND ProjectSoft = '1'", ("@id", id))!;
        // Expected prefix: YA, then the last two digits of the current year, then -GD.
        Assert.StartsWith("YA" + DateTime.Now.ToString("yy") + "-GD", number);
        // PageTo moves the list to the page holding the code. The number must sit on the same row
        // as the code, which shows 检测工程编号 is kept.
        var list = await Admin.PageTo(web, await web.Open("Common/BaseInfo/Project.aspx"), code);
        Assert.True(Admin.RowIndexOf(list, code) >= 0 && Admin.RowIndexOf(list, number) == Admin.RowIndexOf(list, code), list.Text);
    }

    /// <summary>
    /// The second department has a fresh code but the same name, so its refusal shows the check
    /// covers the name and not only the code. The first department must still be listed.
    /// </summary>
    [Fact]
    public async Task DepartmentWithTheSameCodeOrNameIsRefused()
    {
        using var web = await LogIn();
        string code = Admin.Unique("D"), name = Admin.Unique("部门");
        var form = await web.Open("Common/BaseInfo/DepartEdit.aspx");
        var fields = new Dictionary<string, string> { ["txtDepartCode"] = code, ["txtDepartName"] = name };
        Assert.Contains("增加部门数据成功", Saved(await Admin.Click(web, form, "btnSave", fields)));
        form = await web.Open("Common/BaseInfo/DepartEdit.aspx");
        // Only the code changes; txtDepartName keeps the name already saved.
        fields["txtDepartCode"] = Admin.Unique("D");
        Assert.Contains("部门编号或名称已存在", Saved(await Admin.Click(web, form, "btnSave", fields)));
        // PageTo reaches the page of DepartList that holds the name before the row is looked up.
        Assert.True(Admin.RowIndexOf(await Admin.PageTo(web, await web.Open("Common/BaseInfo/DepartList.aspx"), name), name) >= 0);
    }

    /// <summary>
    /// Builds the welding process card's flow step by step and checks that a missing role and a
    /// second end step are both refused.
    /// </summary>
    [Fact]
    public async Task ApprovalFlowEndsAtTheStepMarkedLast()
    {
        using var web = await LogIn();
        // Starts from no steps for the module, so the final count of 2 depends on this test alone.
        Admin.Sql("DELETE FROM AudiFlow WHERE FlowModule = @m", ("@m", WeldingProcessCardMenu));
        var set = await web.Open("Common/BaseInfo/AudiFlowSet.aspx");
        // Chooses the welding process card module in the tree before any step is added.
        set = await web.PostBack(set, "tvAudiFlow", "Command$" + WeldingProcessCardMenu);

        // Adds one step through the window btnNew shows and returns the save script. When end is
        // false, IsFlowEnd is left out of the post, as a browser leaves out an unchecked box.
        async Task<string> Step(string name, string roles, bool end)
        {
            var form = await OpenWindow(web, "Common/BaseInfo/", await Admin.Click(web, set, "btnNew"));
            var fields = new Dictionary<string, string> { ["txtAuditFlowName"] = name, ["DropDownBox1$value"] = roles };
            if (end) fields["IsFlowEnd"] = "on";
            return Saved(await Admin.Click(web, form, "btnSave", fields));
        }

        Assert.Contains("F.activeHide('postback'", await Step("编制", Admin.AdminRoleId, false));
        // A step that does not end the flow and has no role is refused with 请选择角色.
        Assert.Contains("请选择角色", await Step("审核", "", false));
        // The end step saves even though no role is chosen.
        Assert.Contains("F.activeHide('postback'", await Step("审批完成", "", true));
        // The flow has its last step: another end step is refused.
        Assert.Contains("流程步骤设置已完成", await Step("再结束", "", true));

        // The closed window's postback rebinds the step list before rows are counted.
        set = await web.PostBack(set, "Window1", "Close$");
        Assert.True(Admin.RowIndexOf(set, "审批完成") >= 0, set.Text);
        Assert.Equal(-1, Admin.RowIndexOf(set, "再结束"));
        // Two rows remain, 编制 and 审批完成. Neither refused step added anything.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM AudiFlow WHERE FlowModule = @m", ("@m", WeldingProcessCardMenu))));
    }

    /// <summary>
    /// Adds a notice, signs it through two steps, publishes it and checks the signing details and
    /// the open steps.
    /// </summary>
    [Fact]
    public async Task NoticeIsSignedThroughItsStepsThenPublished()
    {
        using var web = await LogIn();
        string code = Admin.Unique("TZ");
        // The administrator's own id serves as both the compiler and the signer, so one login can
        // sign every step.
        string admin = (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = 'gly'")!;
        var add = await web.Open("Common/Notice/AddNotice.aspx");
        Assert.Contains("F.activeHide('postback'", Saved(await Admin.Click(web, add, "btnSave", new Dictionary<string, string>
        {
            ["txtNoticeCode"] = code, ["txtNoticeTitle"] = "安全通知", ["drpClearUpMan"] = admin, ["drpSignMan"] = admin, ["txtMainContent"] = "内容",
        })));

        var list = await web.Open("Common/Notice/Notice.aspx");
        // Not finished yet: it can't be published.
        Assert.Contains("未办理完成", Admin.Script(await web.PostBack(list, "Grid1", $"Command${Admin.RowIndexOf(list, code)}$9")));
        // Each pass opens the sign window from the row's command 8, checks the proposed step and
        // signs. The first pass moves the notice to 签发, the second to 审批完成.
        foreach (var (next, state) in new[] { ("2", "签发"), ("3", "审批完成") })
        {
            // The row is looked up on each pass because list is replaced by the rebound page at
            // the end of every pass.
            var sign = await OpenWindow(web, "Common/Notice/", await web.PostBack(list, "Grid1", $"Command${Admin.RowIndexOf(list, code)}$8"));
            // drpSignStep comes preset to the next step: "2" on the first pass, "3" on the second.
            Assert.Equal(next, sign.Value("drpSignStep"));
            Assert.Contains("F.activeHide('postback'", Saved(await Admin.Click(web, sign, "btnSave", new Dictionary<string, string>
                { ["txtSignIdea"] = "同意", ["drpSignMan"] = admin })));
            list = await web.PostBack(list, "Window1", "Close$");
            Assert.Contains(state, list.Text);
        }

        // The same command 9 that was refused before now publishes the notice, which IsRelease
        // confirms.
        list = await web.PostBack(list, "Grid1", $"Command${Admin.RowIndexOf(list, code)}$9");
        Assert.Equal(true, Admin.Sql("SELECT IsRelease FROM Common_Notice WHERE NoticeCode = @c", ("@c", code)));
        // Who signed: the details list the signed step with its handler and opinion.
        var detail = await OpenWindow(web, "Common/Notice/", await web.PostBack(list, "Grid1", $"Command${Admin.RowIndexOf(list, code)}$10"));
        // The details window lists the opinion 同意 and the signer's name 系统管理员.
        Assert.True(Admin.RowIndexOf(detail, "同意") >= 0, detail.Text);
        Assert.True(Admin.RowIndexOf(detail, "系统管理员") >= 0, detail.Text);
        // The signing step is signed too: no step is left open.
        Assert.Equal(0L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Common_NoticeSign s JOIN Common_Notice n ON n.NoticeId = s.NoticeId WHERE n.NoticeCode = @c AND s.SinaDate IS NULL", ("@c", code))));
    }

    /// <summary>A notice saved for its attachment upload and then saved has one step; sent back to its compiler and
    /// submitted again, it has one open step, for the handler chosen.</summary>
    [Fact]
    public async Task NoticeSavedForAnUploadOrSentBackHasOneOpenStep()
    {
        // Checks that saving before an upload does not double the sign steps, and that sending the
        // notice back and resubmitting leaves a single open step.
        using var web = await LogIn();
        string code = Admin.Unique("TZ");
        string admin = (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = 'gly'")!;
        var fields = new Dictionary<string, string>
            { ["txtNoticeCode"] = code, ["txtNoticeTitle"] = "附件通知", ["drpClearUpMan"] = admin, ["drpSignMan"] = admin, ["txtMainContent"] = "内容" };
        // btnAttachUrl saves the notice before the upload window opens. The btnSave that follows
        // must not add a second step, so exactly one is expected.
        var add = await Admin.Click(web, await web.Open("Common/Notice/AddNotice.aspx"), "btnAttachUrl", fields);
        await Admin.Click(web, add, "btnSave", fields);
        string id = (string)Admin.Sql("SELECT NoticeId FROM Common_Notice WHERE NoticeCode = @c", ("@c", code))!;
        // Counts the notice's sign rows; where adds an extra condition, and an empty string counts
        // them all.
        long Steps(string where) => Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Common_NoticeSign WHERE NoticeId = @id" + where, ("@id", id)));
        Assert.Equal(1L, Steps(""));

        var sign = await web.Open("Common/Notice/NoticeSign.aspx?noticeId=" + id);
        // Disagreeing with step "0" sends the notice back to its compiler, which State "0" then
        // shows.
        await Admin.Click(web, sign, "btnSave", new Dictionary<string, string>
            { ["rblIsAgree"] = "False", ["drpSignStep"] = "0", ["drpSignMan"] = admin, ["txtSignIdea"] = "退回" });
        Assert.Equal("0", Admin.Sql("SELECT State FROM Common_Notice WHERE NoticeId = @id", ("@id", id)));
        string handler = Guid.NewGuid().ToString();
        // A user inserted straight into Sys_User to be the new handler, so the open step's SignMan
        // can be told apart from the administrator.
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, IsPost) VALUES (@id, @a, @a, 1)", ("@id", handler), ("@a", Admin.Unique("h")));
        // Resubmits with only the handler changed; every other field keeps the value the page
        // shows.
        await Admin.Click(web, await web.Open("Common/Notice/AddNotice.aspx?noticeId=" + id), "btnSave", new Dictionary<string, string> { ["drpSignMan"] = handler });
        // After the resubmission, one step is open, not one per submission, and it belongs to the
        // chosen handler.
        Assert.Equal(1L, Steps(" AND SinaDate IS NULL"));
        Assert.Equal(handler, Admin.Sql("SELECT SignMan FROM Common_NoticeSign WHERE NoticeId = @id AND SinaDate IS NULL", ("@id", id)));
    }

    /// <summary>Law regulations selected together and deleted are the ones deleted.</summary>
    [Fact]
    public async Task LawRegulationsSelectedTogetherAreTheOnesDeleted()
    {
        using var web = await LogIn();
        string name = Admin.Unique("法规");
        // Codes below any other, so the rows are listed first (the list is by code); 2: checked, not built in.
        int code = -Random.Shared.Next(1000000, 9000000);
        // Three consecutive codes from code. For example, with code -1234567 the rows get
        // -1234567, -1234566 and -1234565.
        for (int i = 0; i < 3; i++)
            Admin.Sql("INSERT INTO Common_LawRegulation (LawRegulationId, LawRegulationCode, LawRegulationName, Type, IsModel) VALUES (@id, @c, @n, '1', '2')",
                ("@id", Guid.NewGuid().ToString()), ("@c", code + i), ("@n", name + i));
        var list = await web.Open("Common/Resource/LawRegulationList.aspx");
        // One delete postback carries two grid selections. Only the third row may survive, and the
        // next two queries check its count and its name.
        await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, name + 0)), Admin.Select(list, Admin.RowIndexOf(list, name + 1)) });
        Assert.Equal(1L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Common_LawRegulation WHERE LawRegulationName LIKE @n", ("@n", name + "%"))));
        Assert.Equal(name + 2, Admin.Sql("SELECT LawRegulationName FROM Common_LawRegulation WHERE LawRegulationName LIKE @n", ("@n", name + "%")));
    }

    /// <summary>A law regulation's 审核 link marks it checked for a user with the list's 修改 right, not for one without.</summary>
    [Fact]
    public async Task LawRegulationIsCheckedOnlyWithTheModifyRight()
    {
        // Adds a regulation with IsModel '0', follows its 审核 link first as a user without 修改 and
        // then as one with it, and checks IsModel after each.
        string id = Guid.NewGuid().ToString(), name = Admin.Unique("法规");
        Admin.Sql("INSERT INTO Common_LawRegulation (LawRegulationId, LawRegulationCode, LawRegulationName, Type, IsModel) VALUES (@id, @c, @n, '1', '0')",
            ("@id", id), ("@c", -Random.Shared.Next(1000000, 9000000)), ("@n", name));
        // Opens the list under tree node 10, finds the 审核 link in the regulation's row, and posts
        // the Command$row$column argument from the link's onclick to the grid's data-uid, as the
        // link's script would.
        async Task Check(WebClient web)
        {
            var list = await web.PostBack(await web.Open("Common/Resource/LawRegulationList.aspx"), "tvType", "Command$10");
            // First throws if the row has no 审核 link. Both users therefore see the link, and the
            // difference between them shows only in IsModel afterwards.
            var link = list.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{Admin.RowIndexOf(list, name)}'] a.f-link").First(a => a.TextContent.Trim() == "审核");
            await web.PostBack(list, list.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!, Regex.Match(link.GetAttribute("onclick")!, "Command\\$\\d+\\$\\d+").Value);
        }
        using var user = new WebClient();
        // This user holds only 删除 on the list's menu.
        await user.LogIn(Admin.NewUserWithButtons(("96DE448F-0629-40BC-2222-3E79686D3343", "删除")).Account, WebClient.AdminPassword);
        await Check(user);
        // Without 修改 the link leaves IsModel at "0".
        Assert.Equal("0", Admin.Sql("SELECT IsModel FROM Common_LawRegulation WHERE LawRegulationId = @id", ("@id", id)));
        using var editor = new WebClient();
        await editor.LogIn(Admin.NewUserWithButtons(("96DE448F-0629-40BC-2222-3E79686D3343", "修改")).Account, WebClient.AdminPassword);
        await Check(editor);
        // With 修改 the same link sets IsModel to "2", the checked value.
        Assert.Equal("2", Admin.Sql("SELECT IsModel FROM Common_LawRegulation WHERE LawRegulationId = @id", ("@id", id)));
    }

    [Fact]
    public async Task AttachmentsAreUploadedListedDownloadedAndDeleted()
    {
        // Uploads two files for a fresh key, saves, downloads one by its stored path and through
        // the grid, then removes it and saves again.
        using var web = await LogIn();
        string key = Guid.NewGuid().ToString();
        // toKeyId ties the uploads to the fresh key, which is later used to find the AttachFile
        // row. edit=1 opens the window in edit mode.
        string url = $"AttachFile/webuploader.aspx?toKeyId={key}&path=FileUpload/Notice&menuId={NoticeMenu}&edit=1";
        var page = await web.Open(url);
        // The upload address is read from the page's script and HTML-decoded because it is
        // embedded in markup.
        string upload = System.Net.WebUtility.HtmlDecode(Regex.Match(page.Html, "xhr\\.open\\('POST', '([^']+)'").Groups[1].Value);
        Assert.Equal(200, await web.PostFile("AttachFile/" + upload, "file", "a.txt", "hello A"u8.ToArray()));
        Assert.Equal(200, await web.PostFile("AttachFile/" + upload, "file", "b.txt", "hello B"u8.ToArray()));
        // The RebindGrid postback refreshes the grid so the two uploads are listed before saving.
        page = await web.PostBack(page, "", "RebindGrid");
        Assert.True(Admin.RowIndexOf(page, "a.txt") >= 0 && Admin.RowIndexOf(page, "b.txt") >= 0, page.Text);
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, page, "btnSave")));

        // The saved paths are where the links read the files, and the window downloads them.
        string attachUrl = (string)Admin.Sql("SELECT AttachUrl FROM AttachFile WHERE ToKeyId = @k", ("@k", key))!;
        // AttachUrl holds the saved paths separated by commas. The stored name of a.txt ends in
        // _a.txt, and backslashes become slashes so the path can be opened as a URL.
        string first = attachUrl.Split(',').First(u => u.EndsWith("_a.txt")).Replace('\\', '/');
        Assert.Equal("hello A", (await web.Open(first)).Html);
        page = await web.Open(url);
        // Command 4 on the a.txt row answers with the file's own bytes.
        Assert.Equal("hello A", (await web.PostBack(page, "Grid1", $"Command${Admin.RowIndexOf(page, "a.txt")}$4")).Html);

        // Command 5 removes a.txt from the grid only. The database keeps it until btnSave, after
        // which AttachUrl no longer names _a.txt.
        page = await web.PostBack(page, "Grid1", $"Command${Admin.RowIndexOf(page, "a.txt")}$5");
        Assert.Equal(-1, Admin.RowIndexOf(page, "a.txt"));
        await Admin.Click(web, page, "btnSave");
        Assert.DoesNotContain("_a.txt", (string)Admin.Sql("SELECT AttachUrl FROM AttachFile WHERE ToKeyId = @k", ("@k", key))!);
    }

    [Fact]
    public async Task PrintReportIsPickedAndOpenedInTheDesigner()
    {
        using var web = await LogIn();
        var page = await web.Open("Common/ReportPrint/PrintDesigner.aspx");
        // The report is chosen by its option text 委托单, then the designer button is posted.
        page = await Admin.Click(web, page, "btnReportDesigner", new Dictionary<string, string> { ["drpPrintReport"] = Admin.Option(page, "drpPrintReport", "委托单") });
        Assert.Contains("ExPrintSet.aspx", page.Url.ToString());
        Assert.Equal("委托单", page.Document.GetElementById("reportName")?.TextContent);
    }

    [Fact]
    public async Task OrganizationChartListsTheUnitsOfAType()
    {
        using var web = await LogIn();
        // Gives the owner unit type 1 on a new project, then checks that the chart refuses a type
        // without units and lists the owner for type 1.
        var project = Admin.NewProject();
        // The owner given to the project in ProjectUnit's 选择单位 as 建设单位 (role 1): its type's units are listed.
        var units = await web.PostBack(await web.Open("Common/ProjectSet/ProjectUnit.aspx"), "tvProject", "Command$" + project.Id);
        // Opens the unit selection window that btnSelectUnit shows.
        var select = await web.Open("Common/ProjectSet/" + Admin.WindowUrl(await Admin.Click(web, units, "btnSelectUnit")));
        // One postback carries both the owner's row selection and drpUnitType "1".
        await web.PostBack(select, select.NameOf("btnSave"), "", new List<KeyValuePair<string, string>>
            { Admin.Select(select, Admin.RowIndexOf(select, Admin.Owner.Code)), new(select.NameOf("drpUnitType"), "1") });
        var chart = await web.Open("Common/BaseInfo/OrganizationChart.aspx?ProjectId=" + project.Id);
        // No supervision unit: the button's alert reaches the browser.
        Assert.Contains("alert('监理类型的单位不存在！');", (await web.PostBack(chart, "", "", new Dictionary<string, string> { ["btnOrganization2"] = "监理单位组织" })).Html);
        // A submit button posts its own name and text as a field. The answer for 业主单位组织 lands on
        // OrganizationParticular with unitType=1.
        var list = await web.PostBack(chart, "", "", new Dictionary<string, string> { ["btnOrganization1"] = "业主单位组织" });
        Assert.Contains("OrganizationParticular.aspx?unitType=1", list.Url.ToString());
        // The owner's code is listed, while U05 is not.
        Assert.True(Admin.RowIndexOf(list, Admin.Owner.Code) >= 0 && Admin.RowIndexOf(list, "U05") < 0, list.Text);
    }

    [Fact]
    public async Task ProjectPlanHoldsTheWeldingMaterialsPicked()
    {
        // Picks a new welding material for a new project's plan, gives it a remark, saves it and
        // deletes it.
        using var web = await LogIn();
        var (_, weldId, name) = await WeldMat.WeldMatTests.NewMaterial(web);
        var project = Admin.NewProject();
        var list = await Admin.PageTo(web, await web.Open("Common/BaseInfo/Project.aspx"), project.Code);
        // btnProjectPlan is posted with the project's row selected; the window it shows is opened
        // next.
        list = await web.PostBack(list, list.NameOf("btnProjectPlan"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, project.Code)) });
        var plan = await OpenWindow(web, "Common/BaseInfo/", list);
        // 新增 opens the material picker; its double click writes the material back and closes it.
        var picker = await web.Open("Common/BaseInfo/ProjectWeldMat.aspx");
        // Posting txtName's own event with the name typed narrows the picker to that material.
        picker = await Admin.Click(web, picker, "txtName", new Dictionary<string, string> { ["txtName"] = name });
        picker = await web.PostBack(picker, "Grid1", "RowDoubleClick$" + Admin.RowIndexOf(picker, name));
        // The double click writes back the material's id and nothing else.
        Assert.Contains($"F.writeBack([\"{weldId}\"])", Admin.Script(picker));
        // The write-back is imitated by posting hdWeldId with that id when Window1 closes.
        plan = await web.PostBack(plan, "Window1", "Close$", new Dictionary<string, string> { [plan.NameOf("hdWeldId")] = weldId });
        Assert.True(Admin.RowIndexOf(plan, name) == 0, plan.Text);
        string uid = plan.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        // The field named from the grid uid plus $e$0$4 carries the remark for the plan's only
        // row. The next assertion reads it from Weld_ProjectPlan.Remark.
        plan = await Admin.Click(web, plan, "btnSave", new Dictionary<string, string> { [uid + "$e$0$4"] = "for unit 3" });
        Assert.Equal("for unit 3", Admin.Sql("SELECT Remark FROM Weld_ProjectPlan WHERE ProjectId = @p AND WeldId = @w", ("@p", project.Id), ("@w", weldId)));
        // Deletes with row 0 selected, the material's row.
        plan = await web.PostBack(plan, plan.NameOf("btnDelete"), "", new[] { Admin.Select(plan, 0) });
        Assert.Equal(-1, Admin.RowIndexOf(plan, name));
    }

    [Fact]
    public async Task ProjectTestStandardIsViewed()
    {
        using var web = await LogIn();
        var project = Admin.NewProject();
        // The detection type whose name the view shows as 超声检测, and a unique standard name.
        string ut = "8F2C6A10-0002-4C1E-9A51-000000000002", standard = Admin.Unique("NB/T 47013-");
        await Admin.Click(web, await web.Open("PublicInfo/BaseInfo/TestStandardEdit.aspx"), "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = standard });
        var edit = await web.Open("Common/ProjectSet/ProjectTestStandardEdit.aspx?projectId=" + project.Id);
        // The standard is chosen by its option text among the project's choices.
        var saved = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
            { ["drpDetectionType"] = ut, ["drpTestStandard"] = Admin.Option(edit, "drpTestStandard", standard) });
        Assert.Contains("F.activeHide('postback'", Admin.Script(saved));
        var id = Admin.Sql("SELECT ProjectTestStandardId FROM Project_TestStandard WHERE ProjectId = @p", ("@p", project.Id));
        var view = await web.Open("Common/ProjectSet/ProjectTestStandardView.aspx?projectTestStandardId=" + id);
        // The view shows the project as 项目 followed by its code.
        Assert.Equal("项目" + project.Code, view.Value("txtProject"));
        Assert.Equal("超声检测", view.Value("txtDetectionType"));
        Assert.Equal(standard, view.Value("txtTestStandardNames"));
        // The view page has no save button.
        Assert.Null(view.Document.QuerySelector("[id$='btnSave']"));
    }

    /// <summary>焊工导入: the template 模板下载 sends, filled with two welders, is 审核ed, 导入ed and 保存d; they are listed in
    /// 焊工信息. A row without its 身份证号 is refused at 审核.</summary>
    [Fact]
    public async Task WelderImportListsTheWeldersOfTheTemplateAndRefusesAnEmptyIdentityCard()
    {
        using var web = await LogIn();
        // Downloads the import template, fills it twice with two welders, imports the version
        // whose rows are complete and finds both welders in the welder list.
        const string In = "Common/WelderManage/WelderIn.aspx";
        var page = await web.Open(In);
        // btnDownLoad first answers with a confirm script; posting Confirm_OK to PageManager1
        // returns the template bytes.
        Assert.Contains("Confirm_OK", Admin.Script(await Admin.Click(web, page, "btnDownLoad")));
        byte[] template = await web.PostBackForBytes(page, "PageManager1", "Confirm_OK");
        string a = Admin.Unique("W"), b = Admin.Unique("W");
        // One data row in the template's column order, with code and card as the only varying
        // values; card null leaves 身份证号 empty.
        object?[] Row(string code, string? card) =>
            new object?[] { "施工单位", code, "焊工" + code, "男", new DateTime(1980, 5, 6), card, "GZ" + code, new DateTime(2030, 1, 1), "一班", "是", "导入" };

        var bad = Xlsx.Fill(template, Row(a, Admin.Unique("ID")), Row(b, null));
        // The second welder has no card, so the audit names 第3行, that welder's row, and 身份证号.
        Assert.Contains("第3行,身份证号,此项为必填项", Admin.Script(await web.PostBackFile(page, page.NameOf("btnAudit"), "fuAttachUrl", "w.xls", bad)));

        var good = Xlsx.Fill(template, Row(a, Admin.Unique("ID")), Row(b, Admin.Unique("ID")));
        page = await web.PostBackFile(page, page.NameOf("btnAudit"), "fuAttachUrl", "w.xls", good);
        Assert.Contains("审核完成", Admin.Script(page));
        // btnImport fills the grid from the audited file; both codes must be listed before saving.
        page = await Admin.Click(web, page, "btnImport");
        Assert.True(Admin.RowIndexOf(page, a) >= 0 && Admin.RowIndexOf(page, b) >= 0, page.Text);
        Assert.Contains("导入成功", Admin.Script(await Admin.Click(web, page, "btnSave")));

        foreach (var code in new[] { a, b })
        {
            // Searching by code through txtCodeS's own event limits the list to that welder.
            var list = await Admin.Click(web, await web.Open("Common/WelderManage/WelderManage.aspx"), "txtCodeS", new Dictionary<string, string> { ["txtCodeS"] = code });
            int row = Admin.RowIndexOf(list, code);
            // Code, name and U05-施工单位 must all be on one row.
            Assert.True(row >= 0 && Admin.RowIndexOf(list, "焊工" + code) == row && Admin.RowIndexOf(list, "U05-施工单位") == row, list.Text);
        }
    }

    [Fact]
    public async Task WrongShowsTheMessage()
    {
        using var web = await LogIn();
        // Message=0 shows a fixed text; MessageText shows the text passed in.
        Assert.Contains("请求已被拒绝", (await web.Open("Wrong.aspx?Message=0")).Text);
        Assert.Contains("<b>Not allowed</b>", (await web.Open("Wrong.aspx?MessageText=" + Uri.EscapeDataString("<b>Not allowed</b>"))).Text);
    }

    [Fact]
    public async Task EveryPageOfTheCommonPartsOpens()
    {
        using var web = await LogIn();
        // Opens each page once. A page passes when it answers 200, holds a form and shows no
        // OperationError.
        foreach (var url in new[]
        {
            "Common/BaseInfo/Project.aspx", "Common/BaseInfo/ProjectSave.aspx", "Common/BaseInfo/ProjectYlrqSave.aspx",
            "Common/BaseInfo/ProjectEdit.aspx", "Common/BaseInfo/ProjectView.aspx", "Common/BaseInfo/TestEngineering.aspx",
            "Common/BaseInfo/ProjectType.aspx", "Common/BaseInfo/ProjectTypeEdit.aspx", "Common/BaseInfo/ProjectTypeView.aspx",
            "Common/BaseInfo/DepartList.aspx", "Common/BaseInfo/AudiFlowSet.aspx", "Common/BaseInfo/OrganizationChart.aspx",
            "Common/BaseInfo/SelectProject.aspx", "Common/BaseInfo/UnitView.aspx", "Common/Notice/Notice.aspx",
            "Common/Notice/NoticeFinalFile.aspx", "Common/Resource/LawRegulationList.aspx", "Common/Resource/EditLawRegulation.aspx?type=1",
            "Common/ReportPrint/PrintDesigner.aspx", "Common/ReportPrint/ExReportPrint.aspx?reportId=4", "Common/ReportPrint/ExPrintSet.aspx?reportId=4&projectId=0", "Common/FileManage/FileManageList.aspx",
            "FileManage/FileManageList.aspx", "FileManage/EditOffice.aspx", "FileManage/editCAD.aspx",
            "Doc/index.aspx", "Downloads/index.aspx", "File/index.aspx",
            "FileUpload/index.aspx", "Images/index.aspx", "Styles/index.aspx",
            "config/enable_gzip_iis6.aspx",
        })
        {
            var page = await web.Open(url);
            Assert.True(page.Status == 200 && !page.Html.Contains("OperationError") && page.Html.Contains("<form"), url + "\n" + page.Text);
        }
    }

    /// <summary>The approval flow control of a module without flow steps (the welding process card opened without its match).</summary>
    [Fact]
    public async Task ApprovalFlowControlOpensForAModuleWithoutSteps()
    {
        using var web = await LogIn();
        // Opened without a query string, so the card matches nothing and its module has no flow
        // steps.
        var page = await web.Open("HJGL/WeldingManage/WeldingProcessCardEdit.aspx");
        Assert.True(page.Status == 200 && !page.Html.Contains("OperationError"), page.Text);
        var list = await web.Open("HJGL/WeldingManage/WeldingProcessCard.aspx");
        // Posts rblState's change with "2" so the list is filtered by that state.
        list = await web.PostBack(list, list.NameOf("rblState"), "", new Dictionary<string, string> { [list.NameOf("rblState")] = "2" });
        Assert.True(list.Status == 200 && !list.Html.Contains("OperationError"), list.Text);
    }

    /// <summary>A user with the notice menu's 提交, logged into another system than 综合平台, attaches files to a notice
    /// and saves it for that system.</summary>
    [Fact]
    public async Task NoticeIsSavedOnAnotherSystem()
    {
        // Checks that a user with only 提交 and 编制 on the notice menu can save a notice, with
        // attachments, under system 3.
        var (id, account) = Admin.NewUserWithButtons((NoticeMenu, "提交"), (NoticeMenu, "编制"));
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        // Opening default.aspx with menuModule=3 switches the session to that system, which
        // SystemId records below.
        await web.Open("default.aspx?menuModule=3");
        // btnNew's window is AddNotice, so this user can open it to add a notice.
        Assert.Contains("AddNotice.aspx", Admin.WindowUrl(await Admin.Click(web, await web.Open("Common/Notice/Notice.aspx"), "btnNew")));
        string code = Admin.Unique("TZ");
        var fields = new Dictionary<string, string> { ["txtNoticeCode"] = code, ["txtNoticeTitle"] = "焊接通知", ["drpClearUpMan"] = id, ["drpSignMan"] = id, ["txtMainContent"] = "内容" };
        var add = await Admin.Click(web, await web.Open("Common/Notice/AddNotice.aspx"), "btnAttachUrl", fields);
        // btnAttachUrl shows the upload window in edit mode.
        Assert.Contains("edit=1", Admin.WindowUrl(add));
        Assert.Contains("F.activeHide('postback'", Saved(await Admin.Click(web, add, "btnSave", fields)));
        // The saved notice belongs to system "3", the one chosen on default.aspx.
        Assert.Equal("3", Admin.Sql("SELECT SystemId FROM Common_Notice WHERE NoticeCode = @c", ("@c", code)));
    }
}
