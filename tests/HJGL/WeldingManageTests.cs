using Sggl.Tests.BaseInfo;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>Welding management of module 3 (src/HJGL/WeldingManage): every page opens; a pipeline with joints
/// (duplicate pipeline and joint numbers refused); a daily weld report that marks its joints welded and batches
/// them; points chosen from the closed batch and the testing request made from them; a welding procedure added
/// and found by the search; pipelines and joints imported from the templates of HJGL/DataIn (PipeLineIn, JointIn).</summary>
[Collection("WeldingProcessCardFlow")]
public class WeldingManageTests
{
    /// <summary>A project made by the project page (ProjectSave copies the default settings, among them the batching
    /// condition), with an installation, the construction unit, a welder synced from the other system and given to it, and the
    /// welding base data (HJGLServer's pages make those; here they are rows).</summary>
    internal sealed record Site(string ProjectId, string Code, string Inst, string Steel, string IsoClass, string Service,
        string Exec, string MatStd, string JointType, string Slope, string Method, string Rate, string Rt, string Welder);

    /// <summary>The user named as the projects' creator (the project page lists users, not the administrator).</summary>
    static readonly Lazy<string> Creator = new(() => Task.Run(async () =>
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string account = Admin.Unique("hj");
        await Admin.NewUser(web, account, "创建" + account, "0A0B5B3E-0000-4000-8000-000000000002", Admin.Owner.Id, "13700003333");
        return (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!;
    }).GetAwaiter().GetResult());

    internal static Site NewSite(string? checkUnit = null)
    {
        string code = Admin.Unique("P");
        string pid = Task.Run(async () =>
        {
            string creator = Creator.Value;
            using var web = new WebClient();
            await web.LogInAsAdmin();
            var form = await web.Open("Common/BaseInfo/ProjectSave.aspx?projectSoft=1");
            await Admin.Click(web, form, "btnSave", new Dictionary<string, string>
                { ["txtProjectCode"] = code, ["txtProjectName"] = "项目" + code, ["drpCreateMan"] = creator, ["drpCheckUnit"] = checkUnit ?? Admin.Owner.Id });
            return (string)Admin.Sql("SELECT ProjectId FROM Base_Project WHERE ProjectCode = @c", ("@c", code))!;
        }).GetAwaiter().GetResult();
        string Id() => Guid.NewGuid().ToString();
        // 介质 and 材质标准 come from the seed (db/99_seed_weld_data.sql).
        var s = new Site(pid, code, Id(), Id(), Id(), "3C7E9D20-0001-4B2A-8C11-000000000001", Id(), "3C7E9D20-0002-4B2A-8C11-000000000001", Id(), Id(), Id(), Id(), Id(), Id());
        void Sql(string sql, params (string, object)[] ps) => Admin.Sql(sql, ps);
        Sql("INSERT INTO Project_Installation (InstallationId, ProjectId, InstallationCode, InstallationName) VALUES (@i, @p, 'I1', '装置' + @c)",
            ("@i", s.Inst), ("@p", pid), ("@c", code));
        Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (@i, @p, @u, '4')", ("@i", Id()), ("@p", pid), ("@u", Admin.Builder.Id));
        Sql("INSERT INTO HJGL_BS_Steel (STE_ID, STE_Code, STE_Name, STE_SteelType) VALUES (@i, @c, @c, 'FeⅠ')", ("@i", s.Steel), ("@c", "S" + code));
        Sql("INSERT INTO HJGL_BS_IsoClass (ISC_ID, ISC_IsoCode, ISC_IsoName) VALUES (@i, @c, @c)", ("@i", s.IsoClass), ("@c", "C" + code));
        Sql("INSERT INTO HJGL_BS_ExecStandard (ExecStandardId, ExecStandardCode, ExecStandardName) VALUES (@i, @c, @c)", ("@i", s.Exec), ("@c", "E" + code));
        Sql("INSERT INTO HJGL_BS_JointType (JOTY_ID, JOTY_Name, JOTY_Group, ProjectSoft) VALUES (@i, @c, '1', '2')", ("@i", s.JointType), ("@c", "B" + code));
        Sql("INSERT INTO HJGL_BS_SlopeType (JST_ID, JST_Code, JST_Name) VALUES (@i, @c, @c)", ("@i", s.Slope), ("@c", "V" + code));
        Sql("INSERT INTO HJGL_BS_WeldMethod (WME_ID, WME_Code, WME_Name) VALUES (@i, @c, @c)", ("@i", s.Method), ("@c", "G" + code));
        Sql("INSERT INTO HJGL_BS_NDTRate (NDTR_ID, NDTR_Code, NDTR_Name, NDTR_Rate) VALUES (@i, @c, @c, 50)", ("@i", s.Rate), ("@c", "R" + code));
        Sql("INSERT INTO HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name) VALUES (@i, @c, @c)", ("@i", s.Rt), ("@c", "RT" + code));
        return s with { Welder = SyncedWelder("W" + code, pid) };
    }

    /// <summary>A welder of the other system's records (OAM_User, a row: that system stands outside), synced by
    /// Welder/WelderManage and given to the project through SelectWelder; returns its id.</summary>
    internal static string SyncedWelder(string code, string projectId)
    {
        Admin.Sql("INSERT INTO OAM_User (MID_ID, MID_Code, MID_Name, MID_Unit, MID_IdentityCard, MID_IfOnGuard) VALUES (@i, @c, '焊工' + @c, @u, @c, 1)",
            ("@i", Random.Shared.NextInt64(1000, 1L << 52)), ("@c", code), ("@u", Admin.Builder.Id));
        return Task.Run(async () =>
        {
            using var web = new WebClient();
            await web.LogInAsAdmin();
            return await Admin.GiveSyncedWelder(web, code, projectId);
        }).GetAwaiter().GetResult();
    }

    /// <summary>Logs in and enters module 3 with the site's project.</summary>
    internal static async Task<WebClient> Enter(Site s)
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        await web.Open($"default.aspx?menuModule=3&projectId={s.ProjectId}");
        return web;
    }

    static string Script(Page page) => Admin.Script(page) + page.Html;

    /// <summary>Saves a pipeline through PipelineManageEdit; returns the page that comes back.</summary>
    static async Task<Page> SavePipeline(WebClient web, Site s, string isoNo, string area = "null")
    {
        var edit = await web.Open("HJGL/WeldingManage/PipelineManageEdit.aspx");
        // Choosing the class, standard and medium posts back and fills the rates and levels of the weld control (none
        // here); choosing the unit, its work areas.
        edit = await web.PostBack(edit, edit.NameOf("drpSER"), "", new Dictionary<string, string>
        {
            [edit.NameOf("drpExecStandard")] = s.Exec, [edit.NameOf("drpIDName")] = s.IsoClass, [edit.NameOf("drpSER")] = s.Service,
            [edit.NameOf("drpBUS_ID")] = Admin.Builder.Id,
        }.ToList());
        return await Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
        {
            ["txtISO_IsoNo"] = isoNo, ["drpBUS_ID"] = Admin.Builder.Id, ["drpWorkAreaId"] = area, ["drpSTEName"] = s.Steel, ["txtISO_Paint"] = "A", ["txtISO_Insulator"] = "B",
            ["txtISO_DesignPress"] = "1.6", ["txtISO_DesignTemperature"] = "120", ["txtISO_TestPress"] = "2.4",
            ["drpMaterialStandardId"] = s.MatStd, ["txtOperatingPressure"] = "1.0", ["txtOperatingTemperature"] = "80",
            ["drpPipeLineClass"] = "GC2", ["txtLeakageTest"] = "否", ["txtPipeLineLength"] = "12", ["txtTestCategoryNum"] = "1", ["txtDia"] = "114", ["txtSch"] = "6", ["drpIsHot"] = "0",
            ["drpJoty_B_Rate"] = s.Rate, ["drpJoty_Level"] = "Ⅱ", ["drpJoty_C_Rate"] = s.Rate, ["drpJoty_C_Level"] = "Ⅱ",
            ["drpJoty_D_Rate"] = s.Rate, ["drpJoty_D_Level"] = "Ⅱ",
        });
    }

    /// <summary>Saves a joint of the pipeline through JointInfoEdit; returns the page that comes back.</summary>
    static async Task<Page> SaveJoint(WebClient web, Site s, string isoId, string jointNo, string? weldL = null)
    {
        var edit = await web.Open($"HJGL/WeldingManage/JointInfoEdit.aspx?ISO_ID={isoId}");
        var fields = new Dictionary<string, string>
        {
            ["txtJointNo"] = jointNo, ["ddlSTE1"] = s.Steel, ["ddlJOTY_ID"] = s.JointType, ["ddlJST_ID"] = s.Slope,
            ["ddlJointAttribute"] = "活动", ["ddlWME_ID"] = s.Method, ["txtDial"] = "114", ["txtSch"] = "6", ["txtSize"] = "4",
            ["ddlWLO_CODE"] = "S", ["drpIS_Proess"] = "0", ["drpInstallationId"] = s.Inst, ["drpNDTR_ID"] = s.Rate,
            ["drpJOT_QualifiedLevel"] = "Ⅱ", ["drpIsSpecial"] = "0",
        };
        if (weldL != null) fields["txtWeldL"] = weldL;
        return await Admin.Click(web, edit, "btnSave", fields);
    }

    internal static string IsoId(Site s, string isoNo) =>
        (string)Admin.Sql("SELECT ISO_ID FROM HJGL_PW_IsoInfo WHERE ProjectId = @p AND ISO_IsoNo = @n", ("@p", s.ProjectId), ("@n", isoNo))!;

    internal static string JotId(string isoId, string jointNo) =>
        (string)Admin.Sql("SELECT JOT_ID FROM HJGL_PW_JointInfo WHERE ISO_ID = @i AND JOT_JointNo = @n", ("@i", isoId), ("@n", jointNo))!;

    /// <summary>A pipeline with two joints; returns the pipeline's id.</summary>
    internal static async Task<string> PipelineWithJoints(WebClient web, Site s, string isoNo)
    {
        Assert.Contains("F.activeHide", Script(await SavePipeline(web, s, isoNo)));
        string isoId = IsoId(s, isoNo);
        foreach (var no in new[] { "1", "2" })
            Assert.Contains("提交成功", Script(await SaveJoint(web, s, isoId, no)));
        return isoId;
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        var s = NewSite();
        using var web = await Enter(s);
        // Pages that need a record or a configured audit flow to open are opened from their lists below.
        var skip = new[] { "RepairItemRecordTrustExtend", "WeldingProcessCard", "WeldingProcessCardEdit", "PipelineManageOut", "PipelineManageOut2" };
        var failed = new List<string>();
        foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL/WeldingManage"), "*.aspx"))
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (skip.Contains(name)) continue;
            var page = await web.Open($"HJGL/WeldingManage/{name}.aspx");
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    [Fact]
    public async Task PipelineWithJointsAndDuplicatesRefused()
    {
        var s = NewSite();
        using var web = await Enter(s);
        string isoNo = "ISO-" + s.Code;
        string isoId = await PipelineWithJoints(web, s, isoNo);

        var list = await web.Open("HJGL/WeldingManage/PipelineManage.aspx");
        Assert.True(Admin.RowIndexOf(list, isoNo) >= 0, list.Text);
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE ISO_ID = @i", ("@i", isoId))));

        Assert.Contains("该单线图号已存在", Script(await SavePipeline(web, s, isoNo)));
        Assert.Contains("该管线焊口号已存在", Script(await SaveJoint(web, s, isoId, "1")));
        // A weld length that is not a whole number is refused with a message, the joint not saved.
        Assert.Contains("焊缝长度请输入整数", Script(await SaveJoint(web, s, isoId, "3", "12.5")));
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE ISO_ID = @i", ("@i", isoId))));
    }

    [Fact]
    public async Task PipelinesAndJointsExported()
    {
        var s = NewSite();
        using var web = await Enter(s);
        string isoNo = "ISO-" + s.Code;
        await PipelineWithJoints(web, s, isoNo);
        var list = await web.Open("HJGL/WeldingManage/PipelineManage.aspx");
        Assert.Contains("请选择要导出的表", Script(await Admin.Click(web, list, "btnOut")));
        // Both choices of drpOut open a window that sends the workbook: a sheet of the pipelines, one of their joints.
        foreach (var choice in new[] { "1", "2" })
        {
            string url = Admin.WindowUrl(await Admin.Click(web, list, "btnOut", new Dictionary<string, string> { ["drpOut"] = choice }));
            var sheets = await Workbook(web, "HJGL/WeldingManage/" + url);
            Assert.Contains(isoNo, sheets[0]);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(sheets[1], "<row ").Count);
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(sheets[2], "<row ").Count);
        }
    }

    /// <summary>The workbook a window's page sends (as the browser's GET): its shared strings, then each sheet's XML.</summary>
    internal static async Task<List<string>> Workbook(WebClient web, string url)
    {
        var bytes = await web.PostBackForBytes(new Page(new Uri(new Uri(WebClient.BaseUrl), url), 200, ""), "", "");
        using var zip = new System.IO.Compression.ZipArchive(new MemoryStream(bytes));
        return new[] { "xl/sharedStrings.xml" }.Concat(zip.Entries.Select(e => e.FullName).Where(n => n.StartsWith("xl/worksheets/sheet")).Order())
            .Select(n => new StreamReader(zip.GetEntry(n)!.Open()).ReadToEnd()).ToList();
    }

    /// <summary>A daily report of the two joints by the site's welder; returns the report page after saving.</summary>
    static async Task<Page> WeldReport(WebClient web, Site s, string isoId)
    {
        string items = string.Join("#", new[] { "1", "2" }.Select(n => $"{JotId(isoId, n)}|{s.Welder}|{s.Welder}")) + "#";
        var edit = await web.Open("HJGL/WeldingManage/WeldReportEdit.aspx");
        // The joint window (WeldReportItemEdit) writes the chosen joints and welders back into hdItemsString and closes.
        edit = await web.PostBack(edit, edit.NameOf("Window1"), "Close", new Dictionary<string, string>
            { [edit.NameOf("hdItemsString")] = items, [edit.NameOf("drpUnit")] = Admin.Builder.Id }.ToList());
        Assert.True(Admin.RowIndexOf(edit, "1") >= 0, edit.Text);
        var saved = await Admin.Click(web, edit, "btnSave");
        // The welder has no qualification records: the page asks, and going on saves the report.
        Assert.Contains("焊工资质不符合", Script(saved));
        return await web.PostBack(saved, "PageManager1", "Confirm_OK");
    }

    [Fact]
    public async Task CadDrawingIsSavedToItsPipelineAndReadBack()
    {
        var s = NewSite();
        using var web = await Enter(s);
        await SavePipeline(web, s, "CAD-" + s.Code);
        string isoId = IsoId(s, "CAD-" + s.Code), name = s.Code + ".dwg";
        // The form the CAD control would post to SaveCAD in the user's session: editCAD's fields and the drawing.
        var cad = await web.Open("FileManage/editCAD.aspx?url=" + isoId);
        MultipartFormDataContent Form(string file)
        {
            var form = new MultipartFormDataContent();
            foreach (var kv in cad.Fields.Where(f => f.Key.StartsWith("txt")))
                form.Add(new StringContent(kv.Value), kv.Key);
            form.Add(new StringContent(file), "filename");
            form.Add(new ByteArrayContent(System.Text.Encoding.ASCII.GetBytes("AC1015 drawing")), "ntkofile", file);
            return form;
        }
        // Nothing is saved without a login, nor a file other than a drawing.
        using var http = new HttpClient { BaseAddress = new Uri(WebClient.BaseUrl) };
        object? before = Admin.Sql("SELECT FileName FROM HJGL_PW_IsoInfo WHERE ISO_ID = @i", ("@i", isoId));
        await http.PostAsync("FileManage/SaveCAD.aspx", Form(name));
        Assert.DoesNotContain("成功", (await web.Post("FileManage/SaveCAD.aspx", Form(s.Code + ".txt"))).Html);
        Assert.Equal(before, Admin.Sql("SELECT FileName FROM HJGL_PW_IsoInfo WHERE ISO_ID = @i", ("@i", isoId)));
        Assert.Contains("成功", (await web.Post("FileManage/SaveCAD.aspx", Form(name))).Html);
        Assert.Equal(name, Admin.Sql("SELECT FileName FROM HJGL_PW_IsoInfo WHERE ISO_ID = @i", ("@i", isoId)));
        Assert.Equal("AC1015 drawing", await http.GetStringAsync("FileManage/uploadCADFile/" + name));
    }

    [Fact]
    public async Task PipelinesOfTwoWorkAreasListedUnderThemGetComponentsAndDrawingNames()
    {
        var s = NewSite();
        using var web = await Enter(s);
        // The pipelines' trees (PipeMaterial, IsoInfoFrame) list the project's units of role 3 with their work areas.
        Admin.Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (NEWID(), @p, @u, '3')", ("@p", s.ProjectId), ("@u", Admin.Builder.Id));
        foreach (var a in new[] { "A1", "A2" })
        {
            var area = await web.Open($"Common/ProjectSet/WorkAreaEdit.aspx?projectId={s.ProjectId}");
            Assert.Contains("提交成功", Script(await Admin.Click(web, area, "btnSave", new Dictionary<string, string>
                { ["txtWorkAreaCode"] = a, ["txtWorkAreaName"] = "区" + a, ["drpInstallation"] = s.Inst, ["drpUnit"] = Admin.Builder.Id })));
            Assert.Contains("F.activeHide", Script(await SavePipeline(web, s, a + "-" + s.Code,
                (string)Admin.Sql("SELECT WorkAreaId FROM Project_WorkArea WHERE ProjectId = @p AND WorkAreaCode = @a", ("@p", s.ProjectId), ("@a", a))!)));
        }
        string isoId = IsoId(s, "A1-" + s.Code);
        var shown = await web.Open($"HJGL/WeldingManage/PipelineManageEdit.aspx?ISO_ID={isoId}");
        Assert.Equal(Admin.Option(shown, "drpWorkAreaId", "A1"), shown.Fields.First(f => f.Key == shown.NameOf("drpWorkAreaId")).Value);

        // PipeMaterial: each area holds its pipeline; A1's gets a component (a material of the project).
        var list = await web.Open("HJGL/Match/PipeMaterial.aspx");
        foreach (var a in new[] { "A1", "A2" })
        {
            list = await web.PostBack(list, "tvControlItem", "Expand$" + Admin.NodeId(list, "tvControlItem", a + "【1管线】"));
            var node = list.Document.QuerySelector($"li.f-node[data-id='{Admin.NodeId(list, "tvControlItem", a + "【1管线】")}'] li.f-node");
            Assert.StartsWith(a + "-" + s.Code, node?.TextContent.Trim());
        }
        await Admin.Click(web, await web.Open("HJGL/Match/MaterialSetEdit.aspx"), "btnSave", new Dictionary<string, string> { ["txtCode"] = "C" + s.Code, ["txtName"] = "弯头" + s.Code });
        list = await web.PostBack(list, "tvControlItem", "Command$" + isoId);
        var edit = await web.Open("HJGL/Match/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")));
        await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpMaterial"] = Admin.Option(edit, "drpMaterial", "C" + s.Code), ["txtNeedCount"] = "3" });
        // A2's pipeline gets it too: A1's node lists A1's only, the search text A2's only.
        edit = await web.Open($"HJGL/Match/PipeMaterialEdit.aspx?ISO_ID={IsoId(s, "A2-" + s.Code)}");
        await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpMaterial"] = Admin.Option(edit, "drpMaterial", "C" + s.Code), ["txtNeedCount"] = "2" });
        list = await web.PostBack(list, "tvControlItem", "Command$" + isoId);
        Assert.Contains("C" + s.Code, list.Document.QuerySelectorAll("tr.f-row")[Admin.RowIndexOf(list, "A1-" + s.Code)].TextContent);
        Assert.Equal(-1, Admin.RowIndexOf(list, "A2-" + s.Code));
        list = await web.PostBack(list, list.NameOf("txtIsono"), "", new Dictionary<string, string> { [list.NameOf("txtIsono")] = "A2-" + s.Code });
        Assert.True(Admin.RowIndexOf(list, "A2-" + s.Code) >= 0 && Admin.RowIndexOf(list, "A1-" + s.Code) < 0, list.Text);

        // editCAD gives SaveCAD the area and pipeline, which name a drawing saved without a name.
        var cad = await web.Open("FileManage/editCAD.aspx?url=" + isoId);
        using var form = new MultipartFormDataContent();
        foreach (var kv in cad.Fields.Where(f => f.Key.StartsWith("txt")))
            form.Add(new StringContent(kv.Value), kv.Key);
        form.Add(new ByteArrayContent(System.Text.Encoding.ASCII.GetBytes("AC1015")), "ntkofile", "x.dwg");
        await web.Post("FileManage/SaveCAD.aspx", form);
        Assert.Equal($"(A1)A1-{s.Code}.dwg", Admin.Sql("SELECT FileName FROM HJGL_PW_IsoInfo WHERE ISO_ID = @i", ("@i", isoId)));
    }

    [Fact]
    public async Task WeldReportMarksItsJointsWelded()
    {
        var s = NewSite();
        using var web = await Enter(s);
        string isoId = await PipelineWithJoints(web, s, "ISO-" + s.Code);
        var done = await WeldReport(web, s, isoId);
        Assert.Contains("提交成功", Script(done));

        string? report = Admin.Sql("SELECT DReportID FROM HJGL_BO_WeldReportMain WHERE ProjectId = @p", ("@p", s.ProjectId)) as string;
        Assert.NotNull(report);
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE DReportID = @r AND JOT_CellWelder = @w",
            ("@r", report!), ("@w", s.Welder))));
        // Both joints went into one batch of the pipeline.
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_BO_BatchDetail d JOIN HJGL_BO_Batch b ON b.BatchId = d.BatchId WHERE b.ProjectId = @p AND b.ISO_ID = @i",
            ("@p", s.ProjectId), ("@i", isoId))));
        var list = await web.Open($"HJGL/WeldingManage/WeldReport.aspx");
        Assert.Equal(200, list.Status);
    }

    [Fact]
    public async Task PointsChosenFromABatchMakeATestingRequest()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var (isoId, batchId, jot1) = await RequestFromPoints(web, s);
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_CH_TrustItem t JOIN HJGL_CH_Trust h ON h.CH_TrustID = t.CH_TrustID WHERE t.JOT_ID = @j AND h.BatchId = @b",
            ("@j", jot1), ("@b", batchId))));

        // Once joint 1 is checked (its request item past state 1), unticking it and 取消 keeps its request and its points.
        Admin.Sql("UPDATE HJGL_CH_TrustItem SET States = '2' WHERE JOT_ID = @j", ("@j", jot1));
        var page = await web.Open("HJGL/WeldingManage/PointManage.aspx");
        page = await web.PostBack(page, page.NameOf("drpProjectId"), "", new Dictionary<string, string> { [page.NameOf("drpProjectId")] = s.ProjectId }.ToList());
        page = await web.PostBack(page, "tvControlItem", "Expand$" + DateTime.Now.ToString("yyyy-MM") + "|" + s.ProjectId);
        page = await web.PostBack(page, "tvControlItem", "Command$" + batchId);
        page.Fields.RemoveAll(f => f.Key.StartsWith($"Grid1_r{Admin.RowIndexOf(page, "1")}$cblNDT$"));
        Assert.Contains("取消委托成功", Script(await Admin.Click(web, page, "btnCancel")));
        Assert.Equal(s.Rt, Admin.Sql("SELECT NDT FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot1)));
    }

    /// <summary>A pipeline whose two joints a daily report records welded (and batches); returns the pipeline.</summary>
    internal static async Task<string> WeldedPipeline(WebClient web, Site s)
    {
        string isoId = await PipelineWithJoints(web, s, "ISO-" + s.Code);
        Assert.Contains("提交成功", Script(await WeldReport(web, s, isoId)));
        return isoId;
    }

    /// <summary>A pipeline's two joints reported welded, their batch closed, joint 1 pointed for radiography and the
    /// testing request made from it (PointManage); returns the pipeline, the batch and joint 1.</summary>
    internal static async Task<(string IsoId, string BatchId, string Jot1)> RequestFromPoints(WebClient web, Site s)
    {
        string isoId = await WeldedPipeline(web, s);
        string batchId = (string)Admin.Sql("SELECT BatchId FROM HJGL_BO_Batch WHERE ProjectId = @p", ("@p", s.ProjectId))!;

        var page = await web.Open("HJGL/WeldingManage/PointManage.aspx");
        page = await web.PostBack(page, page.NameOf("drpProjectId"), "", new Dictionary<string, string> { [page.NameOf("drpProjectId")] = s.ProjectId }.ToList());
        // Project, then month (its batches load on expanding), then the batch.
        page = await web.PostBack(page, "tvControlItem", "Expand$" + DateTime.Now.ToString("yyyy-MM") + "|" + s.ProjectId);
        page = await web.PostBack(page, "tvControlItem", "Command$" + batchId);
        Assert.Contains("ISO-" + s.Code, page.Text);

        // Points are chosen only from a closed batch.
        Assert.Contains("批未关闭", Script(await Admin.Click(web, page, "btnNDTPoint")));
        page = await Admin.Click(web, page, "btnSystemClose");
        Assert.Contains("批关闭成功", Script(page));

        // Joint 1 is pointed for radiography: half the batch, the rate of its joints; the one welder is covered.
        int row = Admin.RowIndexOf(page, "1");
        var box = page.Document.QuerySelectorAll("input[type=checkbox]")
            .First(i => (i.GetAttribute("name") ?? "").StartsWith($"Grid1_r{row}$cblNDT$") && i.GetAttribute("value") == s.Rt);
        page = await web.PostBack(page, page.NameOf("btnNDTPoint"), "", new Dictionary<string, string> { [box.GetAttribute("name")!] = s.Rt }.ToList());
        Assert.Contains("点口成功", Script(page));
        string jot1 = JotId(isoId, "1");
        Assert.Equal("1", Admin.Sql("SELECT PointType FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot1)));
        Assert.Null(Admin.Sql("SELECT PointType FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", JotId(isoId, "2"))) as string);

        // The testing request of the pointed joint; the batch shown again gives its date on joint 1.
        page = await web.PostBack(await Admin.Click(web, page, "btnGeneratingOrder"), "tvControlItem", "Command$" + batchId);
        Assert.Contains(DateTime.Today.ToString("yyyy-MM-dd"), page.Document.QuerySelectorAll("[id*='lblTrustDate']").Select(l => l.TextContent));
        return (isoId, batchId, jot1);
    }

    [Fact]
    public async Task WeldingProcedureAddedIsFoundBySearch()
    {
        var s = NewSite();
        using var web = await Enter(s);
        string code = "WPS-" + s.Code;
        // The ledger's editor is HJGLServer's (the ledger opens it for a row).
        var edit = await web.Open("HJGLServer/WeldingManage/WeldingProcedureEdit.aspx");
        var saved = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
            { ["txtWeldingProcedureCode"] = code, ["drpSteel1"] = s.Steel, ["txtSpecifications"] = "114*6" });
        Assert.Contains("提交成功", Script(saved));
        var list = await Admin.PageTo(web, await web.Open("HJGL/WeldingManage/WeldingProcedure.aspx"), code);
        Assert.True(Admin.RowIndexOf(list, code) >= 0, list.Text);

        var search = await web.Open("HJGL/WeldingManage/WeldingProcedureSearch.aspx");
        string box = search.NameOf("txtWeldingProcedureCode");
        var found = await web.PostBack(search, box, "", new Dictionary<string, string> { [box] = code }.ToList());
        Assert.True(Admin.RowIndexOf(found, code) >= 0, found.Text);
        found = await web.PostBack(search, box, "", new Dictionary<string, string> { [box] = "none" + code }.ToList());
        Assert.True(Admin.RowIndexOf(found, code) < 0);
    }

    [Fact]
    public async Task WeldingProcedureSavedWithItsSteelsMaterialType()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("WPT"), steel = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO HJGL_BS_Steel (STE_ID, STE_Code, STE_Name, MaterialType, MaterialGroup) VALUES (@i, @c, @c, @t, @g)",
            ("@i", steel), ("@c", "S" + code), ("@t", "T" + code), ("@g", "G" + code));
        // Choosing the steel shows its material type and group; they are stored with the procedure.
        var edit = await web.Open("HJGL/WeldingManage/WeldingProcedureEdit.aspx");
        edit = await web.PostBack(edit, edit.NameOf("drpSte_Name"), "", new Dictionary<string, string> { [edit.NameOf("drpSte_Name")] = steel }.ToList());
        Assert.Contains("提交成功", Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtWeldingProcedureCode"] = code })));
        Assert.Equal("T" + code, Admin.Sql("SELECT MaterialType FROM HJGL_PW_WeldingProcedure WHERE WeldingProcedureCode = @c", ("@c", code)));
    }
    [Fact]
    public async Task UnmatchedMaterialMatchedCardShownAndFinalCardFileOpened()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var procedure = await web.Open("HJGLServer/WeldingManage/WeldingProcedureEdit.aspx");
        await Admin.Click(web, procedure, "btnSave", new Dictionary<string, string> { ["txtWeldingProcedureCode"] = "WPS-" + s.Code, ["drpSteel1"] = s.Steel });
        // The materials to match come from the field client: no page makes them.
        string id = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO HJGL_WeldingProcedure_MatchedProcedureMaterial (MatchedProcedureMaterialId, ProjectId, STE_ID1, Specifications) VALUES (@i, @p, @s, '114*6')",
            ("@i", id), ("@p", s.ProjectId), ("@s", s.Steel));
        var list = await web.Open("HJGL/WeldingManage/MatchedProcedureMaterial.aspx");
        int row = Admin.RowIndexOf(list, "S" + s.Code);
        Assert.True(row >= 0, list.Text);
        var pick = await Admin.PageTo(web, await web.Open("HJGL/WeldingManage/" + Admin.WindowUrl(await web.PostBack(list, "Grid1", "RowDoubleClick$" + row))), "WPS-" + s.Code);
        pick = await Admin.Click(web, pick, "btnMenuSelect", new Dictionary<string, string>(new[] { Admin.Select(pick, Admin.RowIndexOf(pick, "WPS-" + s.Code)) }));
        Assert.Contains("匹配成功", Admin.Script(pick));
        list = await web.PostBack(list, list.NameOf("rbState"), "", new Dictionary<string, string> { [list.NameOf("rbState")] = "1" }.ToList());
        Assert.True(Admin.RowIndexOf(list, "WPS-" + s.Code) >= 0, list.Text);

        // Its welding process card (its menu's approval flow set first, if none): 保存 and 提交 stand in the card's toolbar.
        const string cardMenu = "F9F110BD-C417-4B4C-B61B-14046644521F";
        if (Convert.ToInt64(Admin.Sql("SELECT COUNT(*) FROM AudiFlow WHERE FlowModule = @m", ("@m", cardMenu))) == 0)
        {
            var set = await web.PostBack(await web.Open("Common/BaseInfo/AudiFlowSet.aspx"), "tvAudiFlow", "Command$" + cardMenu);
            foreach (var (name, end) in new[] { ("编制", false), ("审批完成", true) })
            {
                var step = await web.Open("Common/BaseInfo/" + Admin.WindowUrl(await Admin.Click(web, set, "btnNew")));
                var fields = new Dictionary<string, string> { ["txtAuditFlowName"] = name, ["DropDownBox1$value"] = Admin.AdminRoleId };
                if (end) fields["IsFlowEnd"] = "on";
                await Admin.Click(web, step, "btnSave", fields);
            }
        }
        var card = await web.Open($"HJGL/WeldingManage/WeldingProcessCardEdit.aspx?MatchedProcedureMaterialId={id}");
        Assert.Equal(new[] { "保存", "提交" }, card.Document.QuerySelectorAll(".f-toolbar [id$='btnSave'], .f-toolbar [id$='btnSubmit']").Select(b => b.TextContent.Trim()));

        // 保存 stores the new card on its first step (to be submitted); only 提交 moves it on.
        await Admin.Click(web, card, "btnSave");
        Assert.Equal("1", Admin.Sql("SELECT c.State FROM HJGL_WeldingProcedure_WeldingProcessCard c JOIN HJGL_WeldingProcedure_MatchedProcedureMaterial m ON m.WeldingProcessCardId = c.WeldingProcessCardId WHERE m.MatchedProcedureMaterialId = @i", ("@i", id)));

        // A final card filed (归档) is listed with its file: 定稿文件 (column 15) opens it.
        await Admin.Click(web, await web.Open("HJGL/WeldingManage/WeldingProcessCardFinalFile.aspx"), "btnSave", new Dictionary<string, string> { ["drpSTE_ID1"] = s.Steel, ["txtSpecifications"] = "F-" + s.Code });
        var cards = await web.Open("HJGL/WeldingManage/WeldingProcessCard.aspx");
        cards = await web.PostBack(cards, cards.NameOf("txtSTE_Name1"), "", new Dictionary<string, string> { [cards.NameOf("txtSTE_Name1")] = "S" + s.Code }.ToList());
        row = Admin.RowIndexOf(cards, "F-" + s.Code);
        Assert.True(row >= 0, cards.Text);
        string final = (string)Admin.Sql("SELECT MatchedProcedureMaterialId FROM HJGL_WeldingProcedure_MatchedProcedureMaterial WHERE Specifications = @f", ("@f", "F-" + s.Code))!;
        Assert.Contains("webuploader.aspx?toKeyId=" + final, Admin.WindowUrl(await web.PostBack(cards, "Grid1", $"Command${row}$15")));
    }

    /// <summary>Joint 1's request checked 不合格 (CheckManage), its film rated with a crack and the repair notice
    /// opened: the repair record (R1) the repair pages list; returns it.</summary>
    internal static async Task<string> RepairRecord(WebClient web, Site s, string jot1)
    {
        string itemId = (string)Admin.Sql("SELECT CH_TrustItemID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))!;
        Admin.Sql("UPDATE HJGL_CH_Trust SET CH_NDTMethod = '20d2cbca-8b3d-434b-b1c1-181796986fa5' WHERE CH_TrustID = (SELECT CH_TrustID FROM HJGL_CH_TrustItem WHERE CH_TrustItemID = @i)", ("@i", itemId));
        var check = await web.PostBack(await web.Open("HJGL/CheckManage/CheckManage.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        var failed = check.Document.QuerySelectorAll("input[type=radio]")
            .First(i => (i.GetAttribute("name") ?? "").EndsWith("cblCheckState") && i.GetAttribute("value") == "4");
        await web.PostBack(check, check.NameOf("btnSave"), "", new Dictionary<string, string> { [failed.GetAttribute("name")!] = "4" }.ToList());
        Admin.Sql("INSERT INTO HJGL_BO_QualityRating (QualityRatingId, CH_TrustItemID, ISO_ID, JOT_ID, FilmNum, IsPass, Cack) VALUES (@q, @i, (SELECT ISO_ID FROM HJGL_PW_JointInfo WHERE JOT_ID = @j), @j, 'A', '不合格', 1)",
            ("@q", Guid.NewGuid().ToString()), ("@i", itemId), ("@j", jot1));
        await web.Open($"HJGL/CheckManage/RepairNotice.aspx?trustItemID={itemId}");
        return (string)Admin.Sql("SELECT RepairItemRecordId FROM HJGL_CH_RepairItemRecord WHERE TrustItemID = @i", ("@i", itemId))!;
    }

    [Fact]
    public async Task RepairRecordWeldedTrustedAndExtended()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var (isoId, batchId, jot1) = await RequestFromPoints(web, s);
        string record = await RepairRecord(web, s, jot1);

        // The repair list of the project: ticking 是否焊接 records the repair weld with the joint's welder.
        var list = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecord.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        int row = Admin.RowIndexOf(list, "R1");
        Assert.True(row >= 0, list.Text);
        list = await web.PostBack(list, "Grid1", $"Command${row}$10", new Dictionary<string, string> { ["Grid1$cb10"] = row.ToString() }.ToList());
        Assert.Equal(true, Admin.Sql("SELECT IsWeld FROM HJGL_CH_RepairItemRecord WHERE RepairItemRecordId = @r", ("@r", record)));
        Assert.Equal(s.Welder, Admin.Sql("SELECT JOT_CellWelder FROM HJGL_CH_RepairItemRecord WHERE RepairItemRecordId = @r", ("@r", record)));
        Assert.Contains("检测中/不合格", list.Text);

        // The repair trust: 是否委托 ticked and 委托 makes the repair request (RT-R-…) with its item.
        var trust = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecordTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        row = Admin.RowIndexOf(trust, "R1");
        Assert.True(row >= 0, trust.Text);
        trust = await web.PostBack(trust, trust.NameOf("btnSave"), "", new Dictionary<string, string>
            { ["Grid1$cb11"] = row.ToString(), [$"Grid1$e${row}$22"] = "焊缝", [$"Grid1$e${row}$27"] = "检测员" }.ToList());
        Assert.Contains("提交成功", Script(trust));
        string no = (string)Admin.Sql("SELECT r.CH_RepairNo FROM HJGL_CH_Repair r JOIN HJGL_CH_RepairItem i ON i.CH_RepairID = r.CH_RepairID WHERE i.RepairItemRecordId = @r", ("@r", record))!;
        Assert.StartsWith("RT-R-", no);
        Assert.Equal("检测员", Admin.Sql("SELECT CheckPerson FROM HJGL_CH_RepairItem WHERE RepairItemRecordId = @r", ("@r", record)));
        Assert.True(Admin.RowIndexOf(trust, no) >= 0, trust.Text);

        // 扩拍 of the first repair: joint 2 of the batch (same welders) is trusted as an extended shot, then cancelled.
        var ext = await web.PostBack(trust, trust.NameOf("btnMenuExtend"), "", new List<KeyValuePair<string, string>> { Admin.Select(trust, row) });
        var win = await web.Open("HJGL/WeldingManage/" + Admin.WindowUrl(ext));
        int r2 = Admin.RowIndexOf(win, "2");
        Assert.True(r2 >= 0, win.Text);
        var done = await web.PostBack(win, win.NameOf("btnSave"), "", new Dictionary<string, string>
            { ["Grid1$cb6"] = r2.ToString(), [$"Grid1$e${r2}$10"] = DateTime.Today.ToString("yyyy-MM-dd") }.ToList());
        Assert.Contains("提交成功", Script(done));
        string jot2 = JotId(isoId, "2");
        Assert.Equal(record, Admin.Sql("SELECT ToRepairId FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot2)));
        Assert.StartsWith("RT-K-", (string)Admin.Sql("SELECT t.CH_TrustCode FROM HJGL_CH_Trust t JOIN HJGL_CH_TrustItem i ON i.CH_TrustID = t.CH_TrustID WHERE i.JOT_ID = @j", ("@j", jot2))!);
        win = await web.Open("HJGL/WeldingManage/" + Admin.WindowUrl(ext));
        done = await web.PostBack(win, win.NameOf("btnCancel"), "", new Dictionary<string, string> { ["Grid1$cb6"] = "-1" }.ToList());
        Assert.Contains("取消委托成功", Script(done));
        Assert.Null(Admin.Sql("SELECT ToRepairId FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot2)) as string);
    }
    [Fact]
    public async Task PointMovedIntoANewBatch()
    {
        var s = NewSite();
        using var web = await Enter(s);
        string isoId = await WeldedPipeline(web, s);
        string batchId = (string)Admin.Sql("SELECT BatchId FROM HJGL_BO_Batch WHERE ProjectId = @p", ("@p", s.ProjectId))!;
        var page = await web.Open("HJGL/WeldingManage/PointManageMove.aspx");
        page = await web.PostBack(page, page.NameOf("drpLeftBatchId"), "", new Dictionary<string, string> { [page.NameOf("drpLeftBatchId")] = batchId }.ToList());
        var row = page.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").First(tr => tr.TextContent.Contains("ISO-" + s.Code) && tr.QuerySelectorAll("td").Any(td => td.TextContent.Trim() == "2"));
        // 确认移动 posts the ticked rows of the left batch; no batch chosen on the right: a new batch takes them.
        page = await web.PostBack(page, "PageManager1", "CheckSelectedClick$[{\"id\":\"" + row.GetAttribute("data-rowid") + "\"}]");
        Assert.Contains("移动成功", Script(page));
        string jot2 = JotId(isoId, "2");
        Assert.NotEqual(batchId, Admin.Sql("SELECT BatchId FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot2)));
        Assert.Equal(batchId, Admin.Sql("SELECT BatchId FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", JotId(isoId, "1"))));
    }

    /// <summary>Fills the template that an import page of HJGL/DataIn sends (模板下载) with rows and posts it as file with 导入.</summary>
    static async Task<Page> Import(WebClient web, string page, string file, params object?[][] rows)
    {
        var form = await web.Open("HJGL/DataIn/" + page);
        var template = await web.PostBackForBytes(form, form.NameOf("imgbtnUpload"), "");
        return await web.PostBackFile(form, form.NameOf("imgbtnImport"), "FileExcel", file, Xlsx.Fill(template, rows));
    }

    /// <summary>A row of the pipeline template (单位 … 备注) of the site's base data.</summary>
    static object?[] PipeRow(Site s, string isoNo, string steel) =>
        new object?[] { "施工单位", s.Code, isoNo, "C" + s.Code, "E" + s.Code, steel, "GB/T 8163", "水", "TP-1", "GC2", "A", "B",
            1.0, 80.0, "否", 1.6, 120.0, 2.4, 114.0, 6.0, 12.0, "1", "导入" };

    /// <summary>The daily report's joint window for the site's project and the construction unit: the unit's pipelines.</summary>
    static Task<Page> UnitPipelines(WebClient web, Site s) =>
        web.Open($"HJGL/WeldingManage/WeldReportItemEdit.aspx?strList={s.ProjectId}|{Admin.Builder.Id}|{Guid.NewGuid()}");

    [Fact]
    public async Task PipelinesImportedFromTheTemplateAreListedUnderTheirUnit()
    {
        var s = NewSite();
        using var web = await Enter(s);
        var done = await Import(web, "PipeLineIn.aspx", "p.xls", PipeRow(s, "IN1-" + s.Code, "S" + s.Code), PipeRow(s, "IN2-" + s.Code, "S" + s.Code));
        Assert.Contains("数据导入成功", Script(done));
        Assert.True(Admin.RowIndexOf(done, "IN2-" + s.Code) >= 0, done.Text);
        var list = await web.Open("HJGL/WeldingManage/PipelineManage.aspx");
        Assert.True(Admin.RowIndexOf(list, "IN1-" + s.Code) >= 0 && Admin.RowIndexOf(list, "IN2-" + s.Code) >= 0, list.Text);
        var unit = await UnitPipelines(web, s);
        Assert.Equal(IsoId(s, "IN1-" + s.Code), Admin.NodeId(unit, "tvControlItem", "IN1-" + s.Code));

        Assert.Contains("第2行,该材质不存在", Script(await Import(web, "PipeLineIn.aspx", "p.xls", PipeRow(s, "IN3-" + s.Code, "X" + s.Code))));
        // Imported again on the page of the first import: the pipelines saved before stay listed.
        var again = await web.PostBackFile(done, done.NameOf("imgbtnImport"), "FileExcel", "p.xls",
            Xlsx.Fill(await web.PostBackForBytes(done, done.NameOf("imgbtnUpload"), ""), PipeRow(s, "IN3-" + s.Code, "X" + s.Code)));
        Assert.True(Admin.RowIndexOf(again, "IN1-" + s.Code) >= 0 && Admin.RowIndexOf(again, "IN2-" + s.Code) >= 0, again.Text);
        Assert.Contains("只可以选择Excel文件", Script(await Import(web, "PipeLineIn.aspx", "p.xlsx", PipeRow(s, "IN3-" + s.Code, "S" + s.Code))));
        Assert.Null(Admin.Sql("SELECT ISO_ID FROM HJGL_PW_IsoInfo WHERE ISO_IsoNo = @n", ("@n", "IN3-" + s.Code)));
    }

    [Fact]
    public async Task JointsImportedFromTheTemplateAreListedUnderTheirPipeline()
    {
        var s = NewSite();
        using var web = await Enter(s);
        string isoNo = "IN-" + s.Code;
        Assert.Contains("数据导入成功", Script(await Import(web, "PipeLineIn.aspx", "p.xls", PipeRow(s, isoNo, "S" + s.Code))));
        // 项目号 管线号 焊口号 装置 材质一 材质二 焊缝类型 坡口类型 焊口属性 焊接方法 外径 壁厚 寸径 焊接区域 … 是否热处理 热处理类型 是否特殊 探伤类型 检测比例 合格等级 …
        object?[] Row(string no, object? sch) => new object?[] { s.Code, isoNo, no, "装置" + s.Code, "S" + s.Code, null, "B" + s.Code, "V" + s.Code, "活动", "G" + s.Code,
            114.0, sch, 4.0, "预制", null, null, null, null, null, null, null, null, null, "否", null, "否", null, "R" + s.Code, "Ⅱ", null, "导入" };
        var done = await Import(web, "JointIn.aspx", "j.xls", Row("1", 6.0), Row("2", 6.0));
        Assert.Contains("数据导入成功", Script(done));

        var unit = await UnitPipelines(web, s);
        var joints = await web.PostBack(unit, "tvControlItem", "Command$" + IsoId(s, isoNo));
        Assert.True(Admin.RowIndexOf(joints, "1") >= 0 && Admin.RowIndexOf(joints, "2") >= 0, joints.Text);

        Assert.Contains("第2行,壁厚不能为空", Script(await Import(web, "JointIn.aspx", "j.xls", Row("3", null))));
        // Imported again on the page of the first import: the joints saved before stay listed.
        var again = await web.PostBackFile(done, done.NameOf("imgbtnImport"), "FileExcel", "j.xls",
            Xlsx.Fill(await web.PostBackForBytes(done, done.NameOf("imgbtnUpload"), ""), Row("3", null)));
        Assert.Contains("第2行,壁厚不能为空", Script(again));
        Assert.True(Admin.RowIndexOf(again, "1") >= 0 && Admin.RowIndexOf(again, "2") >= 0, again.Text);
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE ISO_ID = @i", ("@i", IsoId(s, isoNo)))));
    }
}
