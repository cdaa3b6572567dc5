/*
 * The tests walk the pipe welding chain in order, and each helper builds on the one before it.
 * NewSite inserts the base rows by SQL, and Enter logs in as admin and opens module 3 for that
 * project. SavePipeline and SaveJoint then fill the edit pages, and Welded posts a weld report for
 * two joints. Trusted closes the resulting point batch and generates a trust, which the check
 * tests consume. Results are confirmed both in the page's script or HTML and by counts read from
 * the database. NewUser, ChooseColumns and Headers cover per-user column choices, which belong to
 * the user that logs in.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.WeldingProcess;

/// <summary>The pipe welding process of module 3 (src/WeldingProcess): every page opens; a pipeline with joints
/// (duplicate pipeline and joint numbers refused) and a weld report that puts its joints into point batches;
/// a trust made from the chosen points, listed from the trust tree and one of its joints cancelled; a test result that changes the RT
/// rejected rate report, and test results imported from the 检测单导入 template; the joint comprehensive report lists the joints entered.</summary>
public class WeldingProcessTests
{
    /// <summary>A project with an installation, a work area of the construction unit and the welding base data
    /// (PublicInfo's pages make those; here they are rows); the piping class asks RT at 10 %. The qualified welder
    /// (WQ01), materials, media and positions come from the seed (db/99_seed_weld_data.sql).</summary>
    internal sealed record Site(string ProjectId, string Code, string Inst, string WorkArea, string Welder, string WeldType,
        string Method, string Location, string Material, string Rt, string Rate, string PipingClass, string Medium);

    internal static Site NewSite()
    {
        // Admin.NewProject gives the project id and a unique code; every code below carries that
        // code, so repeated runs do not collide.
        var (pid, code) = Admin.NewProject();
        string Id() => Guid.NewGuid().ToString();
        // The record is positional, so the argument order must follow the declaration; the welder,
        // location, material and medium ids are fixed seed ids, and the others are new GUIDs whose
        // rows are inserted next.
        var s = new Site(pid, code, Id(), Id(), "3C7E9D20-0006-4B2A-8C11-000000000001", Id(), Id(), "3C7E9D20-0005-4B2A-8C11-000000000003",
            "3C7E9D20-0003-4B2A-8C11-000000000001", Id(), Id(), Id(), "3C7E9D20-0004-4B2A-8C11-000000000001");
        // The local Sql discards Admin.Sql's result, since these inserts are needed only for their
        // effect.
        void Sql(string sql, params (string, object)[] ps) => Admin.Sql(sql, ps);
        Sql("INSERT INTO Project_Installation (InstallationId, ProjectId, InstallationCode, InstallationName) VALUES (@i, @p, 'I1', '装置' + @c)",
            ("@i", s.Inst), ("@p", pid), ("@c", code));
        // The work area belongs to the installation and to Admin.Builder, so the builder's users
        // see its data in the trees.
        Sql("INSERT INTO Project_WorkArea (WorkAreaId, ProjectId, InstallationId, WorkAreaCode, UnitId) VALUES (@i, @p, @n, 'WA1', @u)",
            ("@i", s.WorkArea), ("@p", pid), ("@n", s.Inst), ("@u", Admin.Builder.Id));
        Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (@i, @p, @u, '5')", ("@i", Id()), ("@p", pid), ("@u", Admin.Builder.Id));
        Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (@i, @p, @u, '5')", ("@i", Id()), ("@p", pid), ("@u", Admin.Builder.Id));
        Sql("INSERT INTO Base_WeldType (WeldTypeId, WeldTypeCode, WeldTypeName, WeldTypeGroup) VALUES (@i, @c, '对接', 'B')", ("@i", s.WeldType), ("@c", "BW" + code));
        Sql("INSERT INTO Base_WeldingMethod (WeldingMethodId, WeldingMethodCode) VALUES (@i, 'GTAW')", ("@i", s.Method));
        Sql("INSERT INTO Base_DetectionType (DetectionTypeId, DetectionTypeCode, DetectionTypeName, SysType) VALUES (@i, 'RT', '射线', 'RT')", ("@i", s.Rt));
        Sql("INSERT INTO Base_DetectionRate (DetectionRateId, DetectionRateCode, DetectionRateValue) VALUES (@i, @c, 10)", ("@i", s.Rate), ("@c", "10%" + code));
        Sql("INSERT INTO Base_PipingClass (PipingClassId, PipingClassCode, PipingClassName) VALUES (@i, @c, @c)", ("@i", s.PipingClass), ("@c", "A1" + code));
        // The detail ties the piping class to the butt weld type with RT at the 10 rate; choosing
        // the class on a pipeline copies this row, which is why such a pipeline has one detection
        // type.
        Sql("INSERT INTO Base_PipingClassDetail (PipingClassDetailId, PipingClassId, WeldTypeId, DetectionTypeId, DetectionRateId) VALUES (@i, @c, @w, @t, @r)",
            ("@i", Id()), ("@c", s.PipingClass), ("@w", s.WeldType), ("@t", s.Rt), ("@r", s.Rate));
        return s;
    }

    /// <summary>
    /// The caller owns the returned client and disposes it.
    /// </summary>
    internal static async Task<WebClient> Enter(Site s)
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        // Opening default.aspx with menuModule=3 and the projectId, after the login, sets the
        // module and project that the later pages read.
        await web.Open($"default.aspx?menuModule=3&projectId={s.ProjectId}");
        return web;
    }

    /// <summary>
    /// Messages may come out either through the FineUI script or in the markup, so both are joined
    /// for the assertions.
    /// </summary>
    static string Script(Page page) => Admin.Script(page) + page.Html;

    /// <summary>A pipeline of the work area with its piping class (which adds the class's detection types).</summary>
    internal static async Task<Page> SavePipeline(WebClient web, Site s, string code)
    {
        var edit = await web.Open($"WeldingProcess/WeldingManage/PipelineManageEdit.aspx?workAreaId={s.WorkArea}");
        // Choosing the piping class saves the pipeline and gives it the class's detection types.
        edit = await web.PostBack(edit, edit.NameOf("drpPipingClass"), "", new Dictionary<string, string>
        {
            [edit.NameOf("txtPipelineCode")] = code, [edit.NameOf("drpPipingClass")] = s.PipingClass,
            [edit.NameOf("drpMainMaterial")] = s.Material, [edit.NameOf("drpMedium")] = s.Medium, [edit.NameOf("drpIfPickling")] = "False",
        });
        return edit;
    }

    /// <summary>
    /// Returns null when the project has no pipeline of that code, because a missing result is not
    /// a string.
    /// </summary>
    internal static string? PipelineId(Site s, string code) =>
        Admin.Sql("SELECT PipelineId FROM Pipeline_Pipeline WHERE ProjectId = @p AND PipelineCode = @c", ("@p", s.ProjectId), ("@c", code)) as string;

    /// <summary>
    /// The joint is saved with the site's weld type, class, material, method and location; size 2,
    /// diameter 60 and thickness 5 are enough for a complete joint.
    /// </summary>
    internal static async Task<Page> SaveJoint(WebClient web, Site s, string pipelineId, string code)
    {
        var edit = await web.Open($"WeldingProcess/WeldingManage/JointInfoEdit.aspx?PipelineId={pipelineId}");
        return await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string>
        {
            [edit.NameOf("txtWeldJointCode")] = code, [edit.NameOf("drpWeldType")] = s.WeldType,
            [edit.NameOf("drpPipingClass")] = s.PipingClass, [edit.NameOf("drpJointAttribute")] = "固定",
            [edit.NameOf("drpMaterial1")] = s.Material, [edit.NameOf("drpWeldingMethod")] = s.Method,
            [edit.NameOf("drpWeldingLocation")] = s.Location, [edit.NameOf("txtSize")] = "2",
            [edit.NameOf("txtDia")] = "60", [edit.NameOf("txtThickness")] = "5",
        });
    }

    [Fact]
    public async Task PipelineDetectionTypeAddedAndEdited()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await SavePipeline(web, s, "L-" + s.Code);
        string pipelineId = PipelineId(s, "L-" + s.Code)!;
        var edit = await web.Open($"WeldingProcess/WeldingManage/PipelineManageEdit.aspx?PipelineId={pipelineId}");
        // The new button answers with a window URL relative to the WeldingManage folder, which is
        // then opened as a page.
        var window = await web.Open("WeldingProcess/WeldingManage/" + Admin.WindowUrl(await Admin.Click(web, edit, "btnNew")));
        Assert.Contains("F.activeHide('postback'", Script(await Admin.Click(web, window, "btnSave", new Dictionary<string, string>
            { ["drpWeldType"] = s.WeldType, ["drpDetectionType"] = s.Rt, ["drpDetectionRate"] = s.Rate, ["drpAcceptLevel"] = "Ⅱ", ["txtMinDia"] = "50" })));
        // The piping class gave the pipeline one detection type and the window added a second, so
        // there are 2 rows.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_PipelineDetectionType WHERE PipelineId = @p", ("@p", pipelineId))));
        // A row of the pipeline's list opens on its values; saved, it keeps its id.
        edit = await web.Open($"WeldingProcess/WeldingManage/PipelineManageEdit.aspx?PipelineId={pipelineId}");
        // Admin.Select(edit, 0) selects the grid's first row for the edit menu, and the window URL
        // names that row's id in its query.
        string url = Admin.WindowUrl(await web.PostBack(edit, edit.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(edit, 0) }));
        window = await web.Open("WeldingProcess/WeldingManage/" + url);
        Assert.Equal(s.Rt, window.Value("drpDetectionType"));
        Assert.Contains("F.activeHide('postback'", Script(await Admin.Click(web, window, "btnSave", new Dictionary<string, string> { ["txtMaxDia"] = "200" })));
        // The id is the text after the URL's '=', and the saved MaxDia of 200 must be stored on
        // that same row.
        Assert.Equal(200m, Convert.ToDecimal(Admin.Sql("SELECT MaxDia FROM Pipeline_PipelineDetectionType WHERE PipelineDetectionTypeId = @i", ("@i", url.Split('=')[1]))));
        // The count is still 2, so saving the edit window updated the row and added none.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_PipelineDetectionType WHERE PipelineId = @p", ("@p", pipelineId))));
    }

    [Fact]
    public async Task JointsOfAWorkAreaExported()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await SavePipeline(web, s, "L-" + s.Code);
        string pipelineId = PipelineId(s, "L-" + s.Code)!;
        await SaveJoint(web, s, pipelineId, "J1");
        await SaveJoint(web, s, pipelineId, "J2");
        // Commanding the work area node lists the joints of every pipeline in it before the
        // export.
        var list = await web.PostBack(await web.Open("WeldingProcess/WeldingManage/JointInfo.aspx"), "tvControlItem", "Command$" + s.WorkArea);
        string url = Admin.WindowUrl(await Admin.Click(web, list, "btnOut"));
        Assert.Contains("JointInfoOut.aspx?WorkAreaId=" + s.WorkArea, url);
        var sheets = await HJGL.WeldingManageTests.Workbook(web, "WeldingProcess/WeldingManage/" + url);
        Assert.Contains("L-" + s.Code, sheets[0]);
        // Two joints were saved, and the second sheet has three rows, one more than the joints.
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(sheets[1], "<row ").Count);
    }

    /// <summary>A pipeline with two joints, welded on one weld report by the site's welder.</summary>
    static async Task<(string Pipeline, string Daily)> Welded(WebClient web, Site s)
    {
        await SavePipeline(web, s, "L-" + s.Code);
        var pipelineId = PipelineId(s, "L-" + s.Code)!;
        await SaveJoint(web, s, pipelineId, "J1");
        await SaveJoint(web, s, pipelineId, "J2");
        // The ids are read in J1, J2 order by their codes, since the save pages do not return
        // them.
        var joints = new[] { "J1", "J2" }.Select(c => (string)Admin.Sql("SELECT WeldJointId FROM Pipeline_WeldJoint WHERE PipelineId = @p AND WeldJointCode = @c", ("@p", pipelineId), ("@c", c))!).ToList();
        var report = await web.Open("WeldingProcess/WeldingManage/WeldReportEdit.aspx");
        // Each joint becomes the joint id, the welder twice and six nulls, and joints are joined
        // with '@'; the first test builds the same string for one joint.
        var picks = string.Join("@", joints.Select(j => $"{j}|{s.Welder}|{s.Welder}|null|null|null|null|null|null"));
        var unit = new Dictionary<string, string> { [report.NameOf("drpUnit")] = Admin.Builder.Id, [report.NameOf("drpInstallation")] = s.Inst, [report.NameOf("hdItemsString")] = picks };
        // Closing Window1 with the hidden items posts them as if the pick window had closed, which
        // loads the joints into the report before the save.
        report = await web.PostBack(report, report.NameOf("Window1"), "Close", unit);
        report = await web.PostBack(report, report.NameOf("btnSave"), "", new Dictionary<string, string>
        {
            [report.NameOf("drpUnit")] = Admin.Builder.Id, [report.NameOf("drpInstallation")] = s.Inst,
            [report.NameOf("txtWeldingDailyCode")] = "D-" + s.Code,
        });
        // The daily is looked up by its code; if it is missing, the assertion shows the report
        // page's messages.
        var daily = Admin.Sql("SELECT WeldingDailyId FROM Pipeline_WeldingDaily WHERE WeldingDailyCode = @c", ("@c", "D-" + s.Code)) as string;
        Assert.True(daily != null, Script(report));
        return (pipelineId, daily!);
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        var s = NewSite();
        using var web = await Enter(s);
        // The source folder is found four levels above the test output directory, and every .aspx
        // below it is opened.
        foreach (var page in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/WeldingProcess"), "*.aspx", SearchOption.AllDirectories))
        {
            // The page's path relative to that folder becomes its URL, with backslashes turned
            // into slashes.
            var url = "WeldingProcess/" + Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "../../../../src/WeldingProcess"), page).Replace('\\', '/');
            var p = await web.Open(url);
            // A page passes only with status 200, no OperationError text and no redirect to an
            // OperationError URL.
            Assert.True(p.Status == 200 && !p.Html.Contains("OperationError") && !p.Url.AbsolutePath.Contains("OperationError"), url + "\n" + p.Text);
        }
    }

    /// <summary>The visible header texts of a page's Grid1.</summary>
    internal static string[] Headers(Page page) =>
        page.Document.QuerySelectorAll("[id$='Grid1_t'] th").Select(th => th.TextContent.Trim()).Where(t => t != "").ToArray();

    /// <summary>Logs in as a new user of the unit, the owner unless named (its column choices are its own).</summary>
    internal static async Task<WebClient> NewUser((string Id, string Code)? of = null)
    {
        // A unique account name keeps repeated runs apart.
        string account = Admin.Unique("c");
        // With no unit given, the user belongs to Admin.Owner.
        var unit = of ?? Admin.Owner;
        // A separate admin client creates the user and is disposed before the new user logs in.
        using (var admin = new WebClient())
        {
            await admin.LogInAsAdmin();
            await Admin.NewUser(admin, account, "用户" + account, Admin.AdminRoleId, unit.Id, "13700004444");
        }
        var web = new WebClient();
        // The login uses the unit's code followed by 4444, the same four digits that end the phone
        // number given above.
        await web.LogIn(account, unit.Code + "4444");
        return web;
    }

    /// <summary>Ticks the column choice window's boxes of these values and saves.</summary>
    internal static async Task ChooseColumns(WebClient web, string url, params string[] values)
    {
        var choice = await web.Open(url);
        // Only the cblColumn checkboxes whose value is listed are posted, and an unposted checkbox
        // counts as unticked, so every other column is cleared.
        await web.PostBack(choice, choice.NameOf("btnSave"), "", choice.Document.QuerySelectorAll("input[type=checkbox]")
            .Where(i => (i.GetAttribute("name") ?? "").Contains("cblColumn") && values.Contains(i.GetAttribute("value")))
            .Select(i => new KeyValuePair<string, string>(i.GetAttribute("name")!, i.GetAttribute("value")!)).ToList());
    }

    [Fact]
    public async Task JointColumnChoiceAppliedToTheJointList()
    {
        // A new user is used because the column choice is stored per user and must not leak into
        // other tests.
        using var web = await NewUser();
        // 焊口号 (1) and 管道等级 (3) chosen.
        await ChooseColumns(web, "WeldingProcess/WeldingManage/JointShowColumn.aspx", "1", "3");
        var headers = Headers(await web.Open("WeldingProcess/WeldingManage/JointInfo.aspx"));
        // The chosen columns come first in the list's header, in the order of their values.
        Assert.Equal(new[] { "焊口号", "管道等级" }, headers.Take(2));
        Assert.DoesNotContain("是否焊接", headers);
    }

    [Fact]
    public async Task PipelineWithJointsAndWeldReport()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var (pipelineId, daily) = await Welded(web, s);
        // The piping class gave the pipeline exactly one detection type.
        Assert.Equal(1L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_PipelineDetectionType WHERE PipelineId = @p", ("@p", pipelineId))));
        // Both joints of the report carry its daily and the site's welder as cover welder.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_WeldJoint WHERE WeldingDailyId = @d AND CoverWelderId = @w", ("@d", daily), ("@w", s.Welder))));
        // Each welded joint goes into the welder's RT point batch.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Batch_PointBatchItem AS i INNER JOIN Batch_PointBatch AS b ON b.PointBatchId = i.PointBatchId WHERE b.ProjectId = @p AND b.WelderId = @w",
            ("@p", s.ProjectId), ("@w", s.Welder))));
        // Duplicate pipeline and joint numbers are refused.
        var edit = await web.Open($"WeldingProcess/WeldingManage/PipelineManageEdit.aspx?workAreaId={s.WorkArea}");
        // Only the taken code is posted, which is enough for the duplicate check to refuse the
        // save.
        edit = await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string> { [edit.NameOf("txtPipelineCode")] = "L-" + s.Code });
        Assert.Contains("该管线号已存在", Script(edit));
        Assert.Equal(1L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_Pipeline WHERE ProjectId = @p", ("@p", s.ProjectId))));
        // J1 is saved a second time and must be refused.
        await SaveJoint(web, s, pipelineId, "J1");
        // A joint without its material, weld type and sizes is refused as incomplete.
        edit = await web.Open($"WeldingProcess/WeldingManage/JointInfoEdit.aspx?PipelineId={pipelineId}");
        Assert.Contains("焊口信息不完整", Script(await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string> { [edit.NameOf("txtWeldJointCode")] = "J3" })));
        // The count stays at 2 for J1 and J2, so neither the duplicate J1 nor the incomplete J3
        // was stored.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_WeldJoint WHERE PipelineId = @p", ("@p", pipelineId))));
    }

    /// <summary>A new pipeline whose number the work area holds already is refused when its piping class is chosen, as at 保存.</summary>
    [Fact]
    public async Task PipelineWithATakenNumberIsNotAddedByChoosingItsPipingClass()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await SavePipeline(web, s, "L-" + s.Code);
        // The second SavePipeline posts the same code through the piping class change and gets the
        // refusal message back.
        Assert.Contains("该管线号已存在", Script(await SavePipeline(web, s, "L-" + s.Code)));
        Assert.Equal(1L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Pipeline_Pipeline WHERE ProjectId = @p", ("@p", s.ProjectId))));
    }

    [Fact]
    public async Task JointRangeOfThreeStoresThreeJoints()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await SavePipeline(web, s, "R-" + s.Code);
        var pipelineId = PipelineId(s, "R-" + s.Code)!;
        var edit = await web.Open($"WeldingProcess/WeldingManage/JointInfoBatchEdit.aspx?PipelineId={pipelineId}");
        // A prefix B with the range 1 to 3 asks for three joints sharing the same specification
        // and material.
        edit = await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string>
        {
            [edit.NameOf("txtWeldJointCode")] = "B", [edit.NameOf("txtWeldJointCode1")] = "1", [edit.NameOf("txtWeldJointCode2")] = "3",
            [edit.NameOf("txtSpecification")] = "Φ60×5", [edit.NameOf("drpMaterial1")] = s.Material, [edit.NameOf("drpWeldType")] = s.WeldType,
            [edit.NameOf("drpJointAttribute")] = "固定", [edit.NameOf("drpWeldingMethod")] = s.Method,
            [edit.NameOf("txtSize")] = "2", [edit.NameOf("txtDia")] = "60", [edit.NameOf("txtThickness")] = "5",
        });
        // The codes are read one at a time, ordered by code with OFFSET i, and joined with commas
        // for a single comparison.
        var codes = string.Join(",", Enumerable.Range(0, 3).Select(i => Admin.Sql("SELECT WeldJointCode FROM Pipeline_WeldJoint WHERE PipelineId = @p ORDER BY WeldJointCode OFFSET @i ROWS FETCH NEXT 1 ROWS ONLY", ("@p", pipelineId), ("@i", i))));
        // The numbers are padded to two digits, so 1 to 3 under B gives B01, B02 and B03.
        Assert.True(codes == "B01,B02,B03", codes + Script(edit));
    }

    /// <summary>A joint saved with no welding location chosen keeps none.</summary>
    [Fact]
    public async Task JointSavedWithoutALocationKeepsNone()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await SavePipeline(web, s, "L-" + s.Code);
        string pipelineId = PipelineId(s, "L-" + s.Code)!;
        var edit = await web.Open($"WeldingProcess/WeldingManage/JointInfoEdit.aspx?PipelineId={pipelineId}");
        // SaveJoint's fields are posted without drpWeldingLocation.
        await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string>
        {
            [edit.NameOf("txtWeldJointCode")] = "J1", [edit.NameOf("drpWeldType")] = s.WeldType,
            [edit.NameOf("drpPipingClass")] = s.PipingClass, [edit.NameOf("drpJointAttribute")] = "固定",
            [edit.NameOf("drpMaterial1")] = s.Material, [edit.NameOf("drpWeldingMethod")] = s.Method,
            [edit.NameOf("txtSize")] = "2", [edit.NameOf("txtDia")] = "60", [edit.NameOf("txtThickness")] = "5",
        });
        // The column holds a database NULL, returned as DBNull.Value rather than null or an empty
        // id.
        Assert.Equal(DBNull.Value, Admin.Sql("SELECT WeldingLocationId FROM Pipeline_WeldJoint WHERE PipelineId = @p AND WeldJointCode = 'J1'", ("@p", pipelineId)));
    }

    [Fact]
    public async Task JointComprehensiveListsTheJoints()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await Welded(web, s);
        var report = await web.Open("WeldingProcess/WeldingReport/JointComprehensive.aspx");
        // The analysis is filtered by the pipeline code; the report must then list both joints and
        // the weld daily code.
        report = await web.PostBack(report, report.NameOf("BtnAnalyse"), "", new Dictionary<string, string> { [report.NameOf("txtPipelineCode")] = "L-" + s.Code });
        Assert.True(Admin.RowIndexOf(report, "J1") >= 0 && Admin.RowIndexOf(report, "J2") >= 0, report.Text);
        Assert.True(Admin.RowIndexOf(report, "D-" + s.Code) >= 0, report.Text);
    }

    [Fact]
    public async Task PointTreeExpandsToTheBatchAndFilters()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await Welded(web, s);
        // Welded made one batch for the project, whose tree node id is this batch id.
        var batch = (string)Admin.Sql("SELECT PointBatchId FROM Batch_PointBatch WHERE ProjectId = @p", ("@p", s.ProjectId))!;
        // The tree shows a construction unit's batches to its own users.
        using var builder = await NewUser(Admin.Builder);
        await builder.Open($"default.aspx?menuModule=3&projectId={s.ProjectId}");
        // Node ids nest as installation|unit, then detection type|installation|unit, then
        // rate|type|installation|unit.
        string inst = s.Inst + "|" + Admin.Builder.Id, rate = s.Rate + "|" + s.Rt + "|" + inst;
        async Task<Page> Down(Page p)
        {
            // Each level appears only after its parent is expanded, so the levels are expanded in
            // order, and a node that is missing is skipped.
            foreach (var node in new[] { inst, s.Rt + "|" + inst, rate })
                if (p.Html.Contains("Expand$" + node)) p = await builder.PostBack(p, "tvControlItem", "Expand$" + node);
            return p;
        }
        var points = await Down(await builder.Open("WeldingProcess/TrustManage/PointManage.aspx"));
        Assert.Contains("Command$" + batch, points.Html);
        points = await builder.PostBack(points, "tvControlItem", "Command$" + batch);
        Assert.True(Admin.RowIndexOf(points, "J1") >= 0 && Admin.RowIndexOf(points, "J2") >= 0, points.Text);
        // 已关闭批: the open batch is left out; so is every batch of last month.
        points = await Down(await builder.PostBack(points, points.NameOf("drpState"), "", new Dictionary<string, string> { [points.NameOf("drpState")] = "3" }));
        // The rate node must remain while the open batch's node is gone.
        Assert.True(points.Html.Contains($"data-id=\"{rate}\"") && !points.Html.Contains("Command$" + batch), points.Html);
        points = await Down(await builder.PostBack(points, points.NameOf("txtJotDate"), "", new Dictionary<string, string>
            { [points.NameOf("drpState")] = "1", [points.NameOf("txtJotDate")] = DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd") }));
        // With last month's date, only the installation node remains and no detection type node
        // appears under it.
        Assert.True(points.Html.Contains($"data-id=\"{inst}\"") && !points.Html.Contains($"data-id=\"{s.Rt}|{inst}\""), points.Html);
    }

    /// <summary>The site's welded joints chosen as points (the batch closed by hand) and the trust made from them.</summary>
    static async Task<string> Trusted(WebClient web, Site s)
    {
        await Welded(web, s);
        // Welded made exactly one batch for the project.
        var batch = (string)Admin.Sql("SELECT PointBatchId FROM Batch_PointBatch WHERE ProjectId = @p", ("@p", s.ProjectId))!;
        var close = await web.Open($"WeldingProcess/TrustManage/ShowPointClose.aspx?PointBatchId={batch}");
        // Rows 0 and 1 of the close window are selected and accepted, which chooses both welded
        // joints as points.
        await web.PostBack(close, close.NameOf("btnAccept"), "", new[] { Admin.Select(close, 0), Admin.Select(close, 1) });
        // Both items of the batch now have point state '1'.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Batch_PointBatchItem WHERE PointBatchId = @b AND PointState = '1'", ("@b", batch))));
        var points = await web.Open("WeldingProcess/TrustManage/PointManage.aspx");
        // Generating from the point page makes a trust from the chosen points.
        points = await web.PostBack(points, points.NameOf("btnGenerate"));
        var trust = Admin.Sql("SELECT TrustBatchId FROM Batch_BatchTrust WHERE ProjectId = @p", ("@p", s.ProjectId)) as string;
        Assert.True(trust != null, Script(points));
        return trust!;
    }

    [Fact]
    public async Task TrustBatchWithChosenPointsCancelled()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var trust = await Trusted(web, s);
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Batch_BatchTrustItem WHERE TrustBatchId = @t", ("@t", trust))));
        // The trust is listed under its detection type, whose node loads the month's trusts when expanded.
        var batches = await web.Open("WeldingProcess/TrustManage/TrustBatchManage.aspx");
        // The first Expand$ argument in the page, cut at '&' or a quote, is the detection type
        // node to expand.
        var expand = System.Text.RegularExpressions.Regex.Match(batches.Html, @"Expand\$[^&""]+").Value;
        batches = await web.PostBack(batches, "tvControlItem", expand);
        batches = await web.PostBack(batches, "tvControlItem", "Command$" + trust);
        Assert.True(Admin.RowIndexOf(batches, "J1") >= 0 && Admin.RowIndexOf(batches, "J2") >= 0, batches.Text);
        // Double-clicking row 0 answers with the cancel window URL, whose query value after '=' is
        // the trust item id.
        var url = Admin.WindowUrl(await web.PostBack(batches, "Grid1", "RowDoubleClick$0"));
        string item = url.Split('=')[1];
        var cancel = await web.Open("WeldingProcess/TrustManage/" + url);
        await web.PostBack(cancel, cancel.NameOf("btnSave"), "", new Dictionary<string, string>
        {
            [cancel.NameOf("ckbCancelTrust")] = "on", [cancel.NameOf("txtCancelReason")] = "管线改线",
        });
        // The checkbox's "on" with a reason is saved as IsCancelTrust true on that item.
        Assert.Equal(true, Admin.Sql("SELECT IsCancelTrust FROM Batch_BatchTrustItem WHERE TrustBatchItemId = @i", ("@i", item)));
        // A second trust from the same points is refused: all of them are in a trust already.
        var points = await web.Open("WeldingProcess/TrustManage/PointManage.aspx");
        // Both points are already in the trust, so generating again makes nothing and reports it.
        points = await web.PostBack(points, points.NameOf("btnGenerate"));
        Assert.Contains("已全部生成委托单", Script(points));
    }

    /// <summary>检测单导入: the template from 模板下载 filled with both joints of a trust; 审核 then 导入 store them as the trust's
    /// check (shown in CheckManageEdit); a row of an unknown trust is refused at 审核 and 导入 stops.</summary>
    [Fact]
    public async Task CheckResultsImportedFromTheTemplate()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var trust = await Trusted(web, s);
        // The trust's code is read back because the import rows name the trust by code.
        var code = (string)Admin.Sql("SELECT TrustBatchCode FROM Batch_BatchTrust WHERE TrustBatchId = @t", ("@t", trust))!;
        var page = await web.Open("WeldingProcess/CheckManage/CheckManageIn.aspx");
        // Confirming the template prompt through PageManager1 returns the template's bytes.
        var template = await web.PostBackForBytes(page, "PageManager1", "Confirm_OK");
        // Each row has the trust code, the joint and 4 films with the given passed count; every
        // other column is fixed.
        object?[] Row(string trustCode, string joint, double pass) =>
            new object?[] { trustCode, DateTime.Today, "检测单位", "L-" + s.Code, joint, DateTime.Today, DateTime.Today, 4d, pass, "Ⅱ", null, "R1", "导入" };
        // Run audits the filled file and then clicks import on the audited page, joining both
        // pages' messages so that either outcome can be checked.
        async Task<string> Run(params object?[][] rows)
        {
            var audited = await web.PostBackFile(page, page.NameOf("btnAudit"), "fuAttachUrl", "check.xls", BaseInfo.Xlsx.Fill(template, rows));
            return Script(audited) + Script(await Admin.Click(web, audited, "btnImport"));
        }
        var refused = await Run(Row(code, "J1", 4), Row("X-" + s.Code, "J2", 3));
        // The unknown trust code on the second data row is reported as row 3, and the import asks
        // for the errors to be corrected first.
        Assert.True(refused.Contains($"第3行,委托单号,[X-{s.Code}]错误！") && refused.Contains("请先将错误数据修正"), refused);
        // The refused run stored no check for the trust.
        Assert.Null(Admin.Sql("SELECT NDEID FROM Batch_NDE WHERE TrustBatchId = @t", ("@t", trust)));
        // With both rows naming the real trust, the import succeeds.
        Assert.Contains("导入成功", await Run(Row(code, "J1", 4), Row(code, "J2", 3)));
        var nde = (string)Admin.Sql("SELECT NDEID FROM Batch_NDE WHERE TrustBatchId = @t", ("@t", trust))!;
        var edit = await web.Open("WeldingProcess/CheckManage/CheckManageEdit.aspx?NDEID=" + nde);
        foreach (var (joint, pass) in new[] { ("J1", "4"), ("J2", "3") })
        {
            // The row's cells, an editable cell by its input's value.
            var cells = edit.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Select(r => r.QuerySelectorAll("td")
                .Select(td => td.QuerySelector("input.f-celledit")?.GetAttribute("value") ?? td.TextContent.Trim()).ToList()).First(c => c.Contains(joint));
            // The cells from index 9 on must hold 4 films and the passed count, with R1, the
            // remark text, and a result text that depends on whether all 4 films passed.
            Assert.True(cells.Skip(9).Take(2).SequenceEqual(new[] { "4", pass }) && cells.Contains("R1") && cells.Contains("导入")
                && cells.Contains(pass == "4" ? "合格" : "不合格"), string.Join("|", cells));
        }
    }

    [Fact]
    public async Task CheckResultChangesTheRtRejectedRate()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var trust = await Trusted(web, s);
        var today = DateTime.Today.ToString("yyyy-MM-dd");
        var check = await web.Open("WeldingProcess/CheckManage/CheckManageEdit.aspx");
        var choose = new Dictionary<string, string>
        {
            [check.NameOf("drpUnit")] = Admin.Builder.Id, [check.NameOf("drpInstallation")] = s.Inst, [check.NameOf("drpDetectionType")] = s.Rt,
        };
        // The unit, installation and detection type are posted first, and changing the type loads
        // the trust list.
        check = await web.PostBack(check, check.NameOf("drpDetectionType"), "", choose);
        // The same dictionary carries the earlier choices on each postback, with the trust added
        // to it.
        choose[check.NameOf("drpBatchTrust")] = trust;
        check = await web.PostBack(check, check.NameOf("drpBatchTrust"), "", choose);
        // Both joints checked: 4 films each, 3 and 4 passed (one rejected film of eight).
        var fields = new List<KeyValuePair<string, string>>(choose)
        {
            new("Grid1$rows", "0,1"), new("Grid1$cb0$shown", "0"), new("Grid1$cb0$shown", "1"), new("Grid1$cb0", "0"), new("Grid1$cb0", "1"),
            new(check.NameOf("txtNDEDate"), today),
        };
        // Row 0 passes 3 of 4 films and row 1 passes 4 of 4.
        foreach (var (row, pass) in new[] { (0, "3"), (1, "4") })
        {
            // Grid columns 7 to 10 take the date, the film count, the passed count and the result
            // text.
            fields.Add(new($"Grid1$e${row}$7", today));
            fields.Add(new($"Grid1$e${row}$8", "4"));
            fields.Add(new($"Grid1$e${row}$9", pass));
            fields.Add(new($"Grid1$e${row}$10", pass == "4" ? "合格" : "不合格"));
        }
        check = await web.PostBack(check, check.NameOf("btnSave"), "", fields);
        // Both trust items now have a check result.
        Assert.Equal(2L, Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM Batch_NDEItem AS n INNER JOIN Batch_BatchTrustItem AS t ON t.TrustBatchItemId = n.TrustBatchItemId WHERE t.TrustBatchId = @t AND n.CheckResult IS NOT NULL", ("@t", trust))));
        var report = await web.Open("WeldingProcess/WeldingReport/RTRejectedRateReport.aspx");
        report = await web.PostBack(report, report.NameOf("btnSure"), "", new Dictionary<string, string> { [report.NameOf("drpUnitId")] = Admin.Builder.Id });
        // 8 films with 7 passed leave 1 rejected, and 1/8 = 12.5 %, which the report shows as
        // 12.50.
        Assert.Contains("12.50", report.Text);
    }
}
