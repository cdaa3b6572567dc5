/*
 * xUnit tests that drive the weld materials pages through a logged-in WebClient and then check
 * both the script each response returns and the rows left in the database. Each page is opened
 * first, and every click or postback is built from the page object that came back, so steps within
 * a test run in order. NewMaterial builds a type, spec and material through the base pages.
 * PlanSite writes a project's unit, team group and steel straight into the tables and adds a
 * qualified welder. NewUser adds a project user with a role and returns a client logged in as that
 * user, and Stock reads what is left of one stock-in row. Names come from Admin.Unique, and later
 * SQL lookups find each test's rows by those names.
 */
using Xunit;
using Sggl.Tests.SysManage;
using Sggl.Tests.BaseInfo;

namespace Sggl.Tests.WeldMat;

/// <summary>Weld materials store: base data, a material stocked in, planned, issued and returned with the stock
/// after each step, the use statistics, and every page of the store.</summary>
public class WeldMatTests
{
    const string StoremanRole = "B1FA72CD-09E7-4BAA-B8ED-F16A6ACCB1E2";

    /// <summary>
    /// Turns (field, value) pairs into the form-field dictionary the clicks and postbacks take;
    /// ToDictionary throws if one field name is given twice.
    /// </summary>
    static Dictionary<string, string> F(params (string, string)[] kv) => kv.ToDictionary(x => x.Item1, x => x.Item2);

    static string Id(string sql, string value) => (string)Admin.Sql(sql, ("@v", value))!;

    /// <summary>A type (unit 根), its spec and a material of both through the base pages; returns the material's id.</summary>
    internal static async Task<(string TypeId, string WeldId, string Name)> NewMaterial(WebClient web)
    {
        // The unit 根 and spec 3.2 are fixed, while the type and material names are unique, so the
        // lookups by name below each match only the row this call made.
        string type = Admin.Unique("焊条"), name = Admin.Unique("J"), spec = "3.2";
        var page = await web.Open("WeldMat/BaseInfo/WeldType.aspx");
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, page, "btnSave", F(("txtWeldTypeName", type), ("txtWeldUnit", "根")))));
        // The type's id is read from the table because the spec and material pages select the type
        // by id, not by name.
        string typeId = Id("SELECT WeldTypeId FROM Weld_WeldType WHERE WeldTypeName = @v", type);

        page = await web.Open("WeldMat/BaseInfo/Specifications.aspx");
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, page, "btnSave",
            F(("drpWeldTypeId", typeId), ("txtSpecifications", spec), ("numMaxUsingNum", "50")))));

        page = await web.Open("WeldMat/BaseInfo/WeldInfo.aspx");
        // The type dropdown is posted back before saving, so the spec dropdown holds this type's
        // specs; Admin.Option then looks up the value of the 3.2 option on the refreshed page.
        page = await web.PostBack(page, page.NameOf("drpWeldTypeId"), "", new[] { KeyValuePair.Create(page.NameOf("drpWeldTypeId"), typeId) });
        var saved = await Admin.Click(web, page, "btnSave", F(("txtWeldCode", name), ("txtWeldName", name),
            ("drpWeldSpec", Admin.Option(page, "drpWeldSpec", spec)), ("ddlSteelType", Admin.Option(page, "ddlSteelType", "碳钢"))));
        Assert.Contains("保存成功", Admin.Script(saved));
        // The material name is given as both code and name, so it doubles as the key that the
        // pages and SQL search for.
        return (typeId, Id("SELECT WeldId FROM Weld_WeldInfo WHERE WeldName = @v", name), name);
    }

    [Fact]
    public async Task BaseDataIsAddedEditedAndDuplicatesRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (typeId, weldId, name) = await NewMaterial(web);
        // The type name is read back by id, so the duplicate check and the row searches below use
        // the exact stored text.
        string typeName = Id("SELECT WeldTypeName FROM Weld_WeldType WHERE WeldTypeId = @v", typeId);

        var page = await web.Open("WeldMat/BaseInfo/WeldType.aspx");
        // Saving the same type name, the same type and spec, and the same grade and spec a second
        // time must each be turned away with its own message.
        Assert.Contains("此焊材类型已存在", Admin.Script(await Admin.Click(web, page, "btnSave", F(("txtWeldTypeName", typeName)))));
        page = await web.Open("WeldMat/BaseInfo/Specifications.aspx");
        Assert.Contains("此规格已存在", Admin.Script(await Admin.Click(web, page, "btnSave", F(("drpWeldTypeId", typeId), ("txtSpecifications", "3.2")))));
        page = await web.Open("WeldMat/BaseInfo/WeldInfo.aspx");
        page = await web.PostBack(page, page.NameOf("drpWeldTypeId"), "", new[] { KeyValuePair.Create(page.NameOf("drpWeldTypeId"), typeId) });
        Assert.Contains("此焊材的牌号和规格已存在", Admin.Script(await Admin.Click(web, page, "btnSave",
            F(("txtWeldName", name), ("drpWeldSpec", Admin.Option(page, "drpWeldSpec", "3.2")), ("ddlSteelType", Admin.Option(page, "ddlSteelType", "碳钢"))))));

        // The warning amount typed is saved; opened again and saved unchanged, it stays.
        decimal? Warn() => Admin.Sql("SELECT WarnAmount FROM Weld_WeldInfo WHERE WeldId = @v", ("@v", weldId)) is decimal d ? d : null;
        // PageTo brings up the list page that holds the material, and RowIndexOf finds its row
        // there, so the edit postback selects the right row even when the list has several pages.
        page = await Admin.PageTo(web, await web.Open("WeldMat/BaseInfo/WeldInfo.aspx"), name);
        page = await web.PostBack(page, page.NameOf("btnMenuEdit"), "", new[] { Admin.Select(page, Admin.RowIndexOf(page, name)) });
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, page, "btnSave", F(("txtWarnAmount", "15")))));
        Assert.Equal(15m, Warn());
        page = await Admin.PageTo(web, await web.Open("WeldMat/BaseInfo/WeldInfo.aspx"), name);
        page = await web.PostBack(page, page.NameOf("btnMenuEdit"), "", new[] { Admin.Select(page, Admin.RowIndexOf(page, name)) });
        // Nothing is typed on this second save, so the 15 must come from the value the edit form
        // loaded, not from input.
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, page, "btnSave")));
        Assert.Equal(15m, Warn());

        // Edit the type from its row menu; a type that a material uses is not deleted.
        page = await Admin.PageTo(web, await web.Open("WeldMat/BaseInfo/WeldType.aspx"), typeName);
        // The row index is taken from the current page state, because the edit postback must
        // select the same row that the grid shows.
        int row = Admin.RowIndexOf(page, typeName);
        page = await web.PostBack(page, page.NameOf("btnMenuEdit"), "", new[] { Admin.Select(page, row) });
        Assert.Equal(typeName, page.Value("txtWeldTypeName"));
        // Saving with 改 appended renames the type; PageTo then searches by the new name, so the
        // row is found only if the rename was stored.
        page = await Admin.PageTo(web, await Admin.Click(web, page, "btnSave", F(("txtWeldTypeName", typeName + "改"))), typeName + "改");
        Assert.True(Admin.RowIndexOf(page, typeName + "改") >= 0, page.Text);
        // The renamed type is still used by the material, so the delete from its row menu must
        // leave the Weld_WeldType row in place, as checked next.
        page = await web.PostBack(page, page.NameOf("btnMenuDelete"), "", new[] { Admin.Select(page, Admin.RowIndexOf(page, typeName + "改")) });
        Assert.NotNull(Admin.Sql("SELECT WeldTypeId FROM Weld_WeldType WHERE WeldTypeId = @v", ("@v", typeId)));

        // The material goes, then its type can.
        page = await Admin.PageTo(web, await web.Open("WeldMat/BaseInfo/WeldInfo.aspx"), name);
        // Deleting the material first removes the only thing that uses the type, so the type's own
        // delete further down goes through.
        await web.PostBack(page, page.NameOf("btnMenuDelete"), "", new[] { Admin.Select(page, Admin.RowIndexOf(page, name)) });
        Assert.Null(Admin.Sql("SELECT WeldId FROM Weld_WeldInfo WHERE WeldId = @v", ("@v", weldId)));
        page = await Admin.PageTo(web, await web.Open("WeldMat/BaseInfo/WeldType.aspx"), typeName + "改");
        await web.PostBack(page, page.NameOf("btnMenuDelete"), "", new[] { Admin.Select(page, Admin.RowIndexOf(page, typeName + "改")) });
        Assert.Null(Admin.Sql("SELECT WeldTypeId FROM Weld_WeldType WHERE WeldTypeId = @v", ("@v", typeId)));
    }

    /// <summary>The postback argument of the row's link with the text (a LinkButtonField).</summary>
    static string Command(Page page, string grid, int row, string text) =>
        System.Text.RegularExpressions.Regex.Match(page.Document.QuerySelectorAll($"[id$='{grid}_t'] tr.f-row[data-index='{row}'] a")
            .First(a => a.TextContent.Trim() == text).OuterHtml, @"Command\$\d+\$\d+").Value;

    /// <summary>
    /// Stock left equals amount taken in, minus amount used, plus amount returned, with each null
    /// counted as 0; for example 100 in, 30 issued and 10 returned gives 100 - 30 + 10 = 80.
    /// </summary>
    static decimal Stock(string stockInId) => Convert.ToDecimal(Admin.Sql(
        "SELECT ISNULL(Amount,0) - ISNULL(UsingAmount,0) + ISNULL(RecycleAmount,0) FROM Weld_StockIn WHERE StockInId = @v", ("@v", stockInId)));

    /// <summary>A user of the construction unit with the role; returns a client logged in as the user and the user's id.</summary>
    static async Task<(WebClient Web, string UserId)> NewUser(WebClient admin, string roleId, string projectId)
    {
        // The phone is 1390000 plus four random digits, and the login password is the builder
        // unit's code followed by those four digits, taken with phone[^4..]; for phone 13900001234
        // that is the code plus 1234.
        string account = Admin.Unique("u"), phone = "1390000" + Random.Shared.Next(1000, 9999);
        await Admin.NewUser(admin, account, "用户" + account, roleId, Admin.Builder.Id, phone);
        string userId = Id("SELECT UserId FROM Sys_User WHERE Account = @v", account);
        // The Project_User row ties the new user to the project with the same role and unit, so
        // the project shows up in the user's project dropdowns.
        Admin.Sql("INSERT INTO Project_User (ProjectUserId, ProjectId, UserId, RoleId, UnitId) VALUES (NEWID(), @p, @u, @r, @unit)",
            ("@p", projectId), ("@u", userId), ("@r", roleId), ("@unit", Admin.Builder.Id));
        // Each user gets a client of its own, so the admin's session and this user's session run
        // side by side; the caller must dispose it.
        var web = new WebClient();
        await web.LogIn(account, Admin.Builder.Code + phone[^4..]);
        return (web, userId);
    }

    /// <summary>A project of the construction unit with a team group (一班) and a steel (their own pages are elsewhere), and a
    /// welder qualified for carbon steel on it.</summary>
    static async Task<((string Id, string Code) Project, string WelderCode, string WelderId, string Team, string Steel, string SteelCode)> PlanSite(WebClient admin)
    {
        var project = Admin.NewProject();
        // The team and steel ids are fresh GUID strings, because the plan form selects them by id;
        // the welder and steel codes are unique so that lookups by code find just these rows.
        string welderCode = Admin.Unique("H"), team = Guid.NewGuid().ToString(), steel = Guid.NewGuid().ToString(), steelCode = Admin.Unique("S");
        // Adds the builder unit to the project, which the plan page's using-unit dropdown then
        // lists.
        Admin.Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (NEWID(), @p, @u, '2')", ("@p", project.Id), ("@u", Admin.Builder.Id));
        Admin.Sql("INSERT INTO Base_TeamGroup (TeamGroupId, ProjectId, UnitId, TeamGroupCode, TeamGroupName) VALUES (@t, @p, @u, 'T1', '一班')",
            ("@t", team), ("@p", project.Id), ("@u", Admin.Builder.Id));
        Admin.Sql("INSERT INTO HJGL_BS_Steel (STE_ID, STE_Code, STE_Name) VALUES (@s, @c, '20#')", ("@s", steel), ("@c", steelCode));
        // The welder (identity card = code) is synced from the other system's records and given to the project; his
        // carbon steel item is added in Welder/QualifiedProject and analysed by choosing him in its tree.
        string welderId = HJGL.WeldingManageTests.SyncedWelder(welderCode, project.Id);
        var item = await admin.Open("Welder/QualifiedProjectEdit.aspx?WED_ID=" + welderId);
        // The qualification item runs for one year from today, so the welder is still qualified on
        // every day the test plans for.
        Assert.Contains("F.activeHide", Admin.Script(await Admin.Click(admin, item, "btnSave",
            F(("txtQualifiedProjectCode", "GTAW-FeI-6G-3/60"), ("txtLimitDate", DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"))))));
        // Clicking the welder's tree node (Command$ followed by the welder's id) starts the
        // analysis of his items; the test does not check the response.
        await admin.PostBack(await admin.Open("Welder/QualifiedProject.aspx"), "tvControlItem", "Command$" + welderId);
        return (project, welderCode, welderId, team, steel, steelCode);
    }

    [Fact]
    public async Task MaterialIsStockedPlannedIssuedAndReturned()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        var (typeId, weldId, name) = await NewMaterial(admin);

        var (project, welderCode, welderId, team, steel, _) = await PlanSite(admin);
        // The welder's code also serves as the identity card that the QR code carries later on.
        string card = welderCode;

        // A keeper of the unit (administrator role) takes 100 in into the unit's store and confirms the warranty book.
        var (keeper, _) = await NewUser(admin, Admin.AdminRoleId, project.Id);
        // Disposes the keeper's client at the end of the test, because NewUser leaves that to the
        // caller.
        using var _k = keeper;
        var edit = await keeper.Open("WeldMat/Stock/StockInEdit.aspx");
        // The warranty book number is unique, so it serves as the key for finding this stock-in
        // row in SQL and in the grids.
        string store = Admin.Option(edit, "drpUnitStore", "施工单位焊材库"), book = Admin.Unique("ZB");
        // hdWeldId is a hidden field set straight to the material's id instead of going through
        // the material picker; F.activeHide in the response shows that the edit window closed
        // after saving.
        var saved = await Admin.Click(keeper, edit, "btnSave", F(("hdWeldId", weldId), ("txtAmount", "100"), ("txtWarrantybook", book),
            ("drpUnitStore", store), ("txtInStockDate", DateTime.Today.ToString("yyyy-MM-dd"))));
        Assert.Contains("F.activeHide", Admin.Script(saved));
        string stockInId = Id("SELECT StockInId FROM Weld_StockIn WHERE Warrantybook = @v", book);
        Assert.Equal(100m, Stock(stockInId));
        var list = await keeper.Open("WeldMat/Stock/StockIn.aspx");
        // The confirm button acts on the grid row selected in the same postback, so the row is
        // picked by its warranty book number.
        list = await keeper.PostBack(list, list.NameOf("btnMenuSure"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, book)) });
        Assert.Contains("质保书自编号确认成功", Admin.Script(list));

        // The keeper plans 30 for the welder today.
        var plan = await keeper.Open("WeldMat/UsingPlan/UsingPlanEdit.aspx");
        // The project is posted back before the unit, because each postback reloads the fields
        // that depend on it, and the unit, team and steel values set below have to be valid for
        // the refreshed form.
        plan = await keeper.PostBack(plan, plan.NameOf("drpProjectId"), "", new[] { KeyValuePair.Create(plan.NameOf("drpProjectId"), project.Id) });
        plan = await keeper.PostBack(plan, plan.NameOf("drpUsingUnit"), "", new[] { KeyValuePair.Create(plan.NameOf("drpUsingUnit"), Admin.Builder.Id) });
        var planned = await Admin.Click(keeper, plan, "btnSubmit", F(("hdWeldId", weldId), ("hdUsingMan1", welderId), ("drpUsePosition", "管廊"),
            ("drpTeamGroup", team), ("drpSheet", steel), ("txtAmount", "30"), ("drpOrderTime", "上午")));
        Assert.Contains("提交成功", Admin.Script(planned));
        // The welder is new to this test, so there is one plan whose first using man is him.
        string planId = Id("SELECT UsingPlanId FROM Weld_UsingPlan WHERE UsingManOne = @v", welderId);

        // The storeman opens the welder's issuing page and takes the plan from the store.
        var (storeman, storemanUser) = await NewUser(admin, StoremanRole, project.Id);
        using var _s = storeman;
        var issue = await storeman.Open("WeldMat/UsingSentMat/UsingMat.aspx?welderCode=" + welderCode);
        // Grid2 lists the welder's plans; the 管廊 position typed into the plan marks its row.
        int planRow = Admin.RowIndexOf(issue, "管廊", "Grid2");
        Assert.True(planRow >= 0, issue.Text);
        // Clicking 领用 posts the grid's Command$ argument with the row selected; the response
        // script carries the URL of the window it opens, which is loaded next.
        var opened = await storeman.PostBack(issue, "Grid2", Command(issue, "Grid2", planRow, "领用"), new[] { Admin.Select(issue, planRow, "Grid2") });
        var show = await storeman.Open("WeldMat/UsingSentMat/" + Admin.WindowUrl(opened));
        int stockRow = Admin.RowIndexOf(show, book);
        Assert.True(stockRow >= 0, show.Text);
        // Collects the names of the editable inputs in the stock row (names holding $e$ and the
        // row index); the first takes the amount issued and the second is sent as 0, going by the
        // order in which they appear in the document.
        var editors = show.Document.QuerySelectorAll($"input[name*='$e${stockRow}$']").Select(e => e.GetAttribute("name")!).ToList();
        List<KeyValuePair<string, string>> Amounts(string one) => new()
            { Admin.Select(show, stockRow), new(editors[0], one), new(editors[1], "0") };

        // More than the stock holds is refused and the stock stays.
        var refused = await storeman.PostBack(show, show.NameOf("btnSure"), "", Amounts("150"));
        Assert.Contains("一次领用数量的库存不足", Admin.Script(refused));
        Assert.Equal(100m, Stock(stockInId));
        // 30 of 100 is taken, leaving 70, and the response then points on to UsingMatCheck.aspx.
        var taken = await storeman.PostBack(show, show.NameOf("btnSure"), "", Amounts("30"));
        Assert.Contains("UsingMatCheck.aspx", Admin.Script(taken));
        Assert.Equal(70m, Stock(stockInId));
        // The issue row is found through its plan, and the confirm and check pages are keyed by
        // its id.
        string usingMatId = Id("SELECT UsingMatId FROM Weld_UsingMat WHERE UsingPlanId = @v", planId);

        // The welder confirms with his code, the storeman with his account.
        var code = await storeman.Open($"WeldMat/UsingSentMat/CodeConfirm.aspx?keyId={usingMatId}&flag=1&grid=1");
        // flag=1 confirms with the welder's code and flag=2 with the storeman's account, as the
        // two posts show; grid=1 is passed to both pages unchanged.
        Assert.Contains("已确认领料", (await storeman.PostBack(code, code.NameOf("btnConfirm"), "", new[] { KeyValuePair.Create(code.NameOf("txtCode"), welderCode) })).Html);
        string account = Id("SELECT Account FROM Sys_User WHERE UserId = @v", storemanUser);
        code = await storeman.Open($"WeldMat/UsingSentMat/CodeConfirm.aspx?keyId={usingMatId}&flag=2&grid=1");
        Assert.Contains("已确认", (await storeman.PostBack(code, code.NameOf("btnConfirm"), "", new[] { KeyValuePair.Create(code.NameOf("txtCode"), account) })).Html);
        // Confirmed once: the check page's 焊工确认 says so.
        var check = await storeman.Open($"WeldMat/UsingSentMat/UsingMatCheck.aspx?keyId={usingMatId}&grid=1");
        // The button goes in as a form field holding its text, with no event target, the way a
        // plain submit button posts; the alert shows the welder's confirmation was stored.
        Assert.Contains("alert('焊工已确认！');", (await storeman.PostBack(check, "", "", new Dictionary<string, string> { [check.NameOf("btnWelder")] = "焊工确认" })).Html);

        // The welder comes back with his QR code (identity card and the time it was shown); the issue waits for its
        // return and 10 come back into the store.
        issue = await storeman.Open("WeldMat/UsingSentMat/UsingMat.aspx?welderQRCode=" + Uri.EscapeDataString(card + "$" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
        int matRow = Admin.RowIndexOf(issue, name);
        Assert.True(matRow >= 0, issue.Text);
        // The issue row in Grid1 is found by material name, and its 退料 link opens the return
        // window.
        opened = await storeman.PostBack(issue, "Grid1", Command(issue, "Grid1", matRow, "退料"), new[] { Admin.Select(issue, matRow) });
        var back = await storeman.Open("WeldMat/UsingSentMat/" + Admin.WindowUrl(opened));
        var returned = await Admin.Click(storeman, back, "btnSave", F(("txtRecycleAmount", "10"), ("txtRecycleDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm"))));
        Assert.Contains("F.activeHide", Admin.Script(returned));
        // 10 returned onto the 70 left brings Stock to 80.
        Assert.Equal(80m, Stock(stockInId));

        // The use statistics count the issue and the return.
        var stats = await keeper.Open("WeldMat/ReleaseRecovery/WeldMatStatistics.aspx");
        // Choosing the project node in the tree (Command$ followed by the project id) loads that
        // project's statistics into the grid.
        stats = await keeper.PostBack(stats, "tvControlItem", "Command$" + project.Id);
        Assert.True(Admin.RowIndexOf(stats, name) >= 0, stats.Text);
        var cells = stats.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").First(tr => tr.TextContent.Contains(name)).QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();
        // The cells are matched as text, so the usual decimal renderings of 30 and 10 are all
        // accepted.
        Assert.Contains(cells, c => c is "30" or "30.0000" or "30.00");
        Assert.Contains(cells, c => c is "10" or "10.0000" or "10.00");

        // The return edited down to 0 takes its 10 back out of the store.
        back = await storeman.Open("WeldMat/UsingSentMat/" + Admin.WindowUrl(opened));
        Assert.Contains("F.activeHide", Admin.Script(await Admin.Click(storeman, back, "btnSave", F(("txtRecycleAmount", "0")))));
        Assert.Equal(70m, Stock(stockInId));
    }

    [Fact]
    public async Task StockIsReviewedMovedAndBaked()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (_, weldId, name) = await NewMaterial(web);
        var edit = await web.Open("WeldMat/Stock/StockInEdit.aspx");
        // Two stores are taken from the same dropdown, so the move can go from one to the other
        // and back.
        string from = Admin.Option(edit, "drpUnitStore", "施工单位焊材库"), to = Admin.Option(edit, "drpUnitStore", "建设单位焊材库"), book = Admin.Unique("ZB");
        // Unlike the earlier stock-in, this one sets a re-inspection date, which is what puts it
        // on the Stock In Check list.
        Assert.Contains("F.activeHide", Admin.Script(await Admin.Click(web, edit, "btnSave", F(("hdWeldId", weldId), ("txtAmount", "40"),
            ("txtWarrantybook", book), ("drpUnitStore", from), ("txtReviewDate", DateTime.Today.ToString("yyyy-MM-dd"))))));
        string id = Id("SELECT StockInId FROM Weld_StockIn WHERE Warrantybook = @v", book);

        // A stock in with a re-inspection date waits in Stock In Check; the re-inspection finds it failed.
        var check = await web.Open("WeldMat/Stock/StockInCheck.aspx");
        Assert.True(Admin.RowIndexOf(check, book) >= 0, check.Text);
        var review = await web.Open("WeldMat/Stock/StockInCheckEdit.aspx?StockInId=" + id);
        await Admin.Click(web, review, "btnSave", F(("rblReviewResult", "0")));
        // A failed result is saved as the option value 0 that was posted.
        Assert.Equal("0", Admin.Sql("SELECT ReviewResult FROM Weld_StockIn WHERE StockInId = @v", ("@v", id)));

        // Part of the store (the row chosen) moves to the other store.
        var move = await web.Open("WeldMat/Stock/StockMove.aspx");
        // Choosing the source store with rdIsAll set to 0 posts back a list of that store's stock,
        // from which a single row is picked, not the whole store.
        move = await web.PostBack(move, move.NameOf("rdIsAll"), "", F((move.NameOf("drpUnitStoreOut"), from), (move.NameOf("rdIsAll"), "0")).ToList());
        Assert.Contains("成功移库1个", Admin.Script(await web.PostBack(move, move.NameOf("btnSave"), "",
            new[] { Admin.Select(move, Admin.RowIndexOf(move, book)), KeyValuePair.Create(move.NameOf("drpUnitStoreIn"), to) })));
        // The row's UnitStoreId must now equal the target store's option value.
        Assert.Equal(to, Admin.Sql("SELECT UnitStoreId FROM Weld_StockIn WHERE StockInId = @v", ("@v", id)));
        // Moved back with a move-in date typed: that date is saved.
        string day = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd");
        move = await web.Open("WeldMat/Stock/StockMove.aspx");
        move = await web.PostBack(move, move.NameOf("rdIsAll"), "", F((move.NameOf("drpUnitStoreOut"), to), (move.NameOf("rdIsAll"), "0")).ToList());
        Assert.Contains("成功移库1个", Admin.Script(await web.PostBack(move, move.NameOf("btnSave"), "", new[] { Admin.Select(move, Admin.RowIndexOf(move, book)),
            KeyValuePair.Create(move.NameOf("drpUnitStoreIn"), from), KeyValuePair.Create(move.NameOf("txtMoveInDate"), day) })));
        // The typed move-in date is compared as a date, so the time part and the format the
        // database returns do not matter.
        Assert.Equal(DateTime.Parse(day), Convert.ToDateTime(Admin.Sql("SELECT MoveInDate FROM Weld_StockIn WHERE StockInId = @v", ("@v", id))));

        // A baking record takes the stock chosen from its window, with the count typed in its row.
        var bake = await web.Open("WeldMat/MatBake/ElectrodeBakeRecordEdit.aspx");
        // Closing Window1 with the stock id in hdItemsString stands in for picking that stock in
        // the window; the grid is then reloaded with it as row 0.
        bake = await web.PostBack(bake, "Window1", "Close$", new[] { KeyValuePair.Create(bake.NameOf("hdItemsString"), id) });
        // The count editor is the row-0 input whose name starts with Grid1$e$0$ and ends with $6;
        // it gets 12 below.
        string code = Admin.Unique("HK"), count = bake.Fields.First(f => f.Key.StartsWith("Grid1$e$0$") && f.Key.EndsWith("$6")).Key;
        await Admin.Click(web, bake, "btnSave", F(("txtEletrodeCode", code), (count, "12")));
        // The baked item is found through its record's code and through CardCode, which holds the
        // material name.
        Assert.Equal(12, Convert.ToInt32(Admin.Sql("SELECT i.ElectrodeCount FROM HJGL_ElectrodeBakeItem i JOIN HJGL_ElectrodeBake b ON b.ElectrodeID = i.ElectrodeID WHERE b.ElectrodeCode = @v AND i.CardCode = @n",
            ("@v", code), ("@n", name))));
        var list = await web.Open("WeldMat/MatBake/ElectrodeBakeRecord.aspx");
        Assert.True(Admin.RowIndexOf(list, code) >= 0, list.Text);
        // Opened again and saved with only its code changed: the row stays.
        string bakeId = Id("SELECT ElectrodeID FROM HJGL_ElectrodeBake WHERE ElectrodeCode = @v", code);
        // Saving again with only the code changed must keep the item row and its count of 12.
        await Admin.Click(web, await web.Open("WeldMat/MatBake/ElectrodeBakeRecordEdit.aspx?ElectrodeID=" + bakeId), "btnSave", F(("txtEletrodeCode", code + "B")));
        Assert.Equal(12, Convert.ToInt32(Admin.Sql("SELECT ElectrodeCount FROM HJGL_ElectrodeBakeItem WHERE ElectrodeID = @v", ("@v", bakeId))));
    }

    [Fact]
    public async Task FingerprintButtonForAStoremanDeletedMeanwhileOpensNothing()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        // The storeman's client is disposed at once; only the user id is needed, to find the
        // Weld_Storeman row that his role gives him.
        var (storeman, userId) = await NewUser(admin, StoremanRole, Admin.NewProject().Id);
        storeman.Dispose();
        string name = Id("SELECT StoreName FROM Weld_Storeman WHERE UserId = @v", userId);
        // The list open twice: the storeman deleted from one, then 指纹登记 clicked for his row in the other.
        var page = await Admin.Click(admin, await admin.Open("WeldMat/BaseInfo/StoremanInfo.aspx"), "txtName", F(("txtName", name)));
        await admin.PostBack(page, page.NameOf("btnMenuDelete"), "", new[] { Admin.Select(page, 0) });
        Assert.Null(Admin.Sql("SELECT StoremanId FROM Weld_Storeman WHERE UserId = @v", ("@v", userId)));
        // The page object from before the delete is posted again, so the grid state still shows
        // the deleted row at index 0, much like a second list opened earlier.
        var clicked = await admin.PostBack(page, page.NameOf("lbWelderRead"), "", new[] { Admin.Select(page, 0) });
        // The request must come back as 200 with no OperationError in the markup or URL, and its
        // script must not start a fingerprint registration.
        Assert.True(clicked.Status == 200 && !clicked.Html.Contains("OperationError") && !clicked.Url.ToString().Contains("OperationError"), clicked.Text);
        Assert.DoesNotContain("RegisterFinger", Admin.Script(clicked));
    }

    [Fact]
    public async Task BakeRecordsChosenTogetherAreTheOnesDeleted()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("HD");
        // Three records are saved whose codes share one unique prefix and end in 1, 2 and 3.
        foreach (var n in new[] { "1", "2", "3" })
            await Admin.Click(web, await web.Open("WeldMat/MatBake/ElectrodeBakeRecordEdit.aspx"), "btnSave", F(("txtEletrodeCode", code + n)));
        var list = await Admin.Click(web, await web.Open("WeldMat/MatBake/ElectrodeBakeRecord.aspx"), "txtElectrodeCode", F(("txtElectrodeCode", code)));
        // Rows 1 and 2 are both selected in a single delete postback, so code3 must be the only
        // record left.
        await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, code + "1")), Admin.Select(list, Admin.RowIndexOf(list, code + "2")) });
        // The LIKE pattern is the prefix plus %, so only this test's three records are counted.
        Assert.Equal(1, Admin.Sql("SELECT COUNT(*) FROM HJGL_ElectrodeBake WHERE ElectrodeCode LIKE @v", ("@v", code + "%")));
        Assert.NotNull(Admin.Sql("SELECT ElectrodeID FROM HJGL_ElectrodeBake WHERE ElectrodeCode = @v", ("@v", code + "3")));
    }

    [Fact]
    public async Task PlanIsConfirmedFinishedWithAStoremansFingerprint()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        var (_, weldId, _) = await NewMaterial(admin);
        var (project, _, welderId, team, steel, _) = await PlanSite(admin);
        var plan = await admin.Open("WeldMat/UsingPlan/UsingPlanEdit.aspx");
        plan = await admin.PostBack(plan, plan.NameOf("drpProjectId"), "", new[] { KeyValuePair.Create(plan.NameOf("drpProjectId"), project.Id) });
        plan = await admin.PostBack(plan, plan.NameOf("drpUsingUnit"), "", new[] { KeyValuePair.Create(plan.NameOf("drpUsingUnit"), Admin.Builder.Id) });
        // The plan is submitted by the admin this time, for 5 of the new material.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(admin, plan, "btnSubmit", F(("hdWeldId", weldId), ("hdUsingMan1", welderId),
            ("drpUsePosition", "管廊"), ("drpTeamGroup", team), ("drpSheet", steel), ("txtAmount", "5"), ("drpOrderTime", "上午")))));
        string planId = Id("SELECT UsingPlanId FROM Weld_UsingPlan WHERE UsingManOne = @v", welderId);

        // A storeman's finger is registered (the reader posts its template); 确认完结 opens the reader's page, which posts it.
        var (storeman, userId) = await NewUser(admin, StoremanRole, project.Id);
        storeman.Dispose();
        string storemanId = Id("SELECT StoremanId FROM Weld_Storeman WHERE UserId = @v", userId), finger = Admin.Unique("TPL");
        // A page with empty markup at AddFinger.aspx lets the post carry only the fields listed,
        // the way the reader sends them: the storeman's id, flag 2 and the template.
        var add = new Page(new Uri(new Uri(WebClient.BaseUrl), "FingerMark/AddFinger.aspx"), 200, "<html></html>");
        Assert.Contains("指纹已成功保存到服务器", (await admin.PostBack(add, "", "", F(("userId", storemanId), ("flag", "2"), ("hiddenObj", finger), ("finghidden", "1")))).Text);
        // Choosing the project in the list's dropdown posts back, so the grid shows that project's
        // plans, and 管廊 picks out this plan's row.
        var list = await Admin.Click(admin, await admin.Open("WeldMat/UsingPlan/UsingPlan.aspx"), "drpProjectId", F(("drpProjectId", project.Id)));
        int row = Admin.RowIndexOf(list, "管廊");
        // 确认完结 opens the reader's page in a window, whose URL is taken from the response script.
        var opened = await admin.PostBack(list, "Grid1", Command(list, "Grid1", row, "确认完结"), new[] { Admin.Select(list, row) });
        var reader = await admin.Open("WeldMat/UsingPlan/" + Admin.WindowUrl(opened));
        // The reader's markup is posted to CheckConfirm.aspx beside it, with VerifyTemplate set to
        // the registered template, as the reader would post it.
        var done = await admin.PostBack(new Page(new Uri(reader.Url, "CheckConfirm.aspx"), 200, reader.Html), "", "", F(("VerifyTemplate", finger)));
        Assert.Contains("确认此计划完成", done.Text);
        // The plan must be marked finished, with FinishMan set to the storeman whose template
        // matched.
        Assert.Equal(storemanId, Admin.Sql("SELECT FinishMan FROM Weld_UsingPlan WHERE UsingPlanId = @v AND IsFinish = 1", ("@v", planId)));
    }

    /// <summary>The import window a list's button opens, and the template its 下载模板 sends (after its confirm).</summary>
    static async Task<(Page Page, byte[] Template)> ImportWindow(WebClient web, string list, string button)
    {
        var page = await web.Open(list);
        // The window URL is relative to the list's folder, so the part of the list path up to its
        // last slash is prefixed; for WeldMat/BaseInfo/WeldInfo.aspx that is WeldMat/BaseInfo/.
        page = await web.Open(list[..(list.LastIndexOf('/') + 1)] + Admin.WindowUrl(await Admin.Click(web, page, button)));
        // 下载模板 first answers with a confirm; posting Confirm_OK to PageManager1 then returns the
        // template file as bytes.
        Assert.Contains("Confirm_OK", Admin.Script(await Admin.Click(web, page, "btnDownLoad")));
        return (page, await web.PostBackForBytes(page, "PageManager1", "Confirm_OK"));
    }

    [Fact]
    public async Task WeldInfoInImportsMaterialsFromItsTemplate()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string type = Admin.Unique("焊条"), a = Admin.Unique("J"), b = Admin.Unique("J");
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, await web.Open("WeldMat/BaseInfo/WeldType.aspx"), "btnSave",
            F(("txtWeldTypeName", type), ("txtWeldUnit", "根")))));
        var (page, template) = await ImportWindow(web, "WeldMat/BaseInfo/WeldInfo.aspx", "btnIn");

        // 审核 refuses a row without its grade.
        var audited = await web.PostBackFile(page, page.NameOf("btnAudit"), "fuAttachUrl", "weld.xls",
            Xlsx.Fill(template, new object?[] { a, null, "3.2", type, "FeⅠ", 1.5, 100.0 }));
        Assert.Contains("第2行,焊材牌号,此项为必填项", Admin.Script(audited));

        audited = await web.PostBackFile(page, page.NameOf("btnAudit"), "fuAttachUrl", "weld.xls",
            Xlsx.Fill(template, new object?[] { a, a, "3.2", type, "FeⅠ", 1.5, 100.0 }, new object?[] { b, b, "4.0", type, "FeⅡ", 2.0, 50.0 }));
        Assert.Contains("审核完成", Admin.Script(audited));
        // 导入 is clicked on the audited page and 保存 on the page that comes back; the rows are saved
        // only after both.
        var saved = await Admin.Click(web, await Admin.Click(web, audited, "btnImport"), "btnSave");
        Assert.Contains("导入成功", Admin.Script(saved));
        foreach (var name in new[] { a, b })
        {
            var list = await Admin.Click(web, await web.Open("WeldMat/BaseInfo/WeldInfo.aspx"), "txtName", F(("txtName", name)));
            int row = Admin.RowIndexOf(list, name);
            // The material and its type must be on the same grid row, which shows that each
            // material was tied to the type named in its cell.
            Assert.True(row >= 0 && Admin.RowIndexOf(list, type) == row, list.Text);
        }
    }

    [Fact]
    public async Task UsingPlanImportAddsPlanRowsFromItsTemplate()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (_, weldId, name) = await NewMaterial(web);
        var (project, welderCode, _, _, _, steelCode) = await PlanSite(web);
        // The unit cell of each import row holds the builder unit's name as stored.
        string unit = Id("SELECT UnitName FROM Base_Unit WHERE UnitId = @v", Admin.Builder.Id);
        var (page, template) = await ImportWindow(web, "WeldMat/UsingPlan/UsingPlan.aspx", "btnImport");
        // Builds one sheet row in the template's column order, with a quantity of 5 and the steel
        // given by code; the team defaults to 一班.
        object?[] Row(string welder, string position, string team = "一班") =>
            new object?[] { project.Code, name, "3.2", unit, position, "否", team, welder, 5.0, "上午", steelCode };
        // The unit has a second team group: a row takes the team its cell names.
        string team2 = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Base_TeamGroup (TeamGroupId, ProjectId, UnitId, TeamGroupCode, TeamGroupName) VALUES (@t, @p, @u, 'T2', '二班')",
            ("@t", team2), ("@p", project.Id), ("@u", Admin.Builder.Id));

        // A welder and a team that do not exist must both be reported on row 2, and no plan may be
        // saved for the project.
        var refused = await web.PostBackFile(page, page.NameOf("btnImport"), "fuAttachUrl", "plan.xlsx", Xlsx.Fill(template, Row("无此焊工", "管廊", "无此班组")));
        Assert.Contains("2行, [领料人] 不存在", Admin.Script(refused));
        Assert.Contains("2行, [焊工班组] 不存在", Admin.Script(refused));
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM Weld_UsingPlan WHERE ProjectId = @v", ("@v", project.Id)));

        // The welder cell is written as 焊工 followed by the code, and the second row names 二班, so
        // the two rows map to different team groups.
        var imported = await web.PostBackFile(page, page.NameOf("btnImport"), "fuAttachUrl", "plan.xlsx",
            Xlsx.Fill(template, Row("焊工" + welderCode, "管廊"), Row("焊工" + welderCode, "塔区", "二班")));
        Assert.Contains("导入成功", Admin.Script(imported));
        var list = await Admin.Click(web, await web.Open("WeldMat/UsingPlan/UsingPlan.aspx"), "drpProjectId", F(("drpProjectId", project.Id)));
        Assert.True(Admin.RowIndexOf(list, "管廊") >= 0 && Admin.RowIndexOf(list, "塔区") >= 0, list.Text);
        // Exactly two plans for this material are expected, one per imported row.
        Assert.Equal(2, Admin.Sql("SELECT COUNT(*) FROM Weld_UsingPlan WHERE ProjectId = @v AND WeldId = @w", ("@v", project.Id), ("@w", weldId)));
        // The 塔区 row must carry the id of 二班, the team its cell named.
        Assert.Equal(team2, Admin.Sql("SELECT TeamGroupId FROM Weld_UsingPlan WHERE ProjectId = @v AND UsePosition = '塔区'", ("@v", project.Id)));
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // Paths are relative to WeldMat/, which is why the last entry climbs out with ../ to reach
        // Common.
        foreach (var url in new[]
        {
            "BaseInfo/Specifications.aspx", "BaseInfo/StoremanInfo.aspx", "BaseInfo/WeldInfo.aspx", "BaseInfo/WeldType.aspx",
            "MatBake/ElectrodeBakeRecord.aspx", "MatBake/ElectrodeBakeRecordEdit.aspx", "MatBake/ShowStock.aspx", "MatBake/MaterialMain.aspx",
            "Recycle/RecycleMat.aspx", "Recycle/RecycleMatTop.aspx", "ReleaseRecovery/ReleaseRecovery.aspx", "ReleaseRecovery/ReleaseRecoveryPrint.aspx",
            "ReleaseRecovery/TimeOutNoReturn.aspx", "ReleaseRecovery/WeldMatStatistics.aspx", "ReleaseRecovery/WeldUseAmount.aspx",
            "Stock/ShowWeldInfo.aspx", "Stock/StockIn.aspx", "Stock/StockInCheck.aspx", "Stock/StockInEdit.aspx", "Stock/StockInit.aspx",
            "Stock/StockInitEdit.aspx", "Stock/StockMove.aspx", "Stock/StockSelect.aspx", "Stock/StockSelectDetail.aspx",
            "UsingPlan/ShowPlanWeld.aspx", "UsingPlan/ShowUsingMan.aspx", "UsingPlan/UsingPlan.aspx", "UsingPlan/UsingPlanEdit.aspx",
            "UsingPlan/UsingPlanImport.aspx", "UsingSentMat/UsingMat.aspx", "UsingSentMat/UsingMatSelect.aspx", "UsingSentMat/WelderUsing.html",
            "../Common/BaseInfo/ProjectWeldMat.aspx",
        })
        {
            var page = await web.Open("WeldMat/" + url);
            // A page counts as opened when it returns 200 with no OperationError in its markup or
            // final URL; the failure message holds the path and page text.
            Assert.True(page.Status == 200 && !page.Html.Contains("OperationError") && !page.Url.ToString().Contains("OperationError"), url + "\n" + page.Text);
        }
    }
}
