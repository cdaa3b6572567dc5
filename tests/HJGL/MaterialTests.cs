using System.Net.Http;
using System.Text;
using Sggl.Tests.BaseInfo;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>HJGL materials and matching, weld material records, welder scores, import pages, weld inspection reports
/// and the welding web service (src/HJGL/Match, MaterialManage, PersonManage, DataIn, FileControl, WeldingReport,
/// WebService1.asmx): every page opens; a material receipt (a draft stocks nothing) and a pipeline's component; a
/// baking record and a store climate record keep their rows; a recovery record's afternoon time; weld data
/// imported in both layouts (staged, a row corrected in DataInEdit, saved as pipelines and joints); the
/// statistics sample table lists the entered joints; the web service's welder list and a weld report submitted
/// through it, shown on the weld report page.</summary>
public class MaterialTests
{
    static readonly string[] Folders = { "Match", "MaterialManage", "PersonManage", "DataIn", "FileControl", "WeldingReport" };

    static async Task<WebClient> Enter(string projectId)
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        await web.Open($"default.aspx?menuModule=3&projectId={projectId}");
        return web;
    }

    static string Script(Page page) => Admin.Script(page) + page.Html;

    [Fact]
    public async Task EveryPageOpens()
    {
        var (pid, _) = Admin.NewProject();
        using var web = await Enter(pid);
        // The import pages read Excel through OleDb only when a file is imported; opening them is safe.
        var failed = new List<string>();
        foreach (var folder in Folders)
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL", folder), "*.aspx"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var page = await web.Open($"HJGL/{folder}/{name}.aspx");
                if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                    failed.Add($"{folder}/{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
            }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>The unique id of a grid (its editors post as id$e$row$column, its rows as id$rows).</summary>
    static string GridUid(Page page, string grid = "Grid1") =>
        page.Document.QuerySelector($"[id$='{grid}_t']")!.GetAttribute("data-uid")!;

    [Fact]
    public async Task MaterialReceiptAndPipelineComponent()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string code = "C" + s.Code;
        var saved = await Admin.Click(web, await web.Open("HJGL/Match/MaterialSetEdit.aspx"), "btnSave", new Dictionary<string, string>
            { ["txtCode"] = code, ["txtName"] = "弯头" + s.Code, ["txtStandard"] = "DN100", ["txtSteelName"] = "20#", ["txtUNIT"] = "个" });
        Assert.Contains("F.activeHide", Script(saved));
        Assert.True(Admin.RowIndexOf(await web.Open("HJGL/Match/MaterialSet.aspx"), code) >= 0);
        // A second component with the same code is refused.
        saved = await Admin.Click(web, await web.Open("HJGL/Match/MaterialSetEdit.aspx"), "btnSave", new Dictionary<string, string>
            { ["txtCode"] = code, ["txtName"] = "三通" + s.Code });
        Assert.Contains("该组件代码已存在", Script(saved));
        string materialId = (string)Admin.Sql("SELECT MaterialId FROM HJGL_Match_Material WHERE Code = @c", ("@c", code))!;

        // A receipt of five, typed into a new row of the receipt's grid, stocks five.
        var receipt = await web.Open("HJGL/Match/InStorageEdit.aspx");
        string g = GridUid(receipt);
        saved = await Admin.Click(web, receipt, "btnSubmit", new Dictionary<string, string>
            { ["txtInStorageCode"] = "IN-" + s.Code, [g + "$rows"] = "n0s", [g + "$e$n0s$0"] = code, [g + "$e$n0s$5"] = "5" });
        Assert.Contains("F.activeHide", Script(saved));
        var receipts = await web.Open("HJGL/Match/InStorage.aspx");
        // Submitted, it opens read-only (InStorageView) with its components.
        var view = await web.Open("HJGL/Match/" + Admin.WindowUrl(await web.PostBack(receipts, receipts.NameOf("btnMenuEdit"), "",
            new List<KeyValuePair<string, string>> { Admin.Select(receipts, Admin.RowIndexOf(receipts, "IN-" + s.Code)) })));
        Assert.Contains("InStorageView.aspx", view.Url.AbsolutePath);
        Assert.Contains("IN-" + s.Code, view.Text);
        Assert.True(Admin.RowIndexOf(view, code) >= 0, view.Text);
        Assert.Equal(5m, Convert.ToDecimal(Admin.Sql("SELECT InCount FROM HJGL_Match_Storage WHERE MaterialId = @m", ("@m", materialId))));
        // A receipt only saved (保存) is a draft: it stocks nothing yet.
        receipt = await web.Open("HJGL/Match/InStorageEdit.aspx");
        await Admin.Click(web, receipt, "btnSave", new Dictionary<string, string>
            { ["txtInStorageCode"] = "IN2-" + s.Code, [g + "$rows"] = "n0s", [g + "$e$n0s$0"] = code, [g + "$e$n0s$5"] = "3" });
        Assert.Equal("0", Admin.Sql("SELECT State FROM HJGL_Match_InStorage WHERE InStorageCode = @c", ("@c", "IN2-" + s.Code)));
        Assert.Equal(5m, Convert.ToDecimal(Admin.Sql("SELECT InCount FROM HJGL_Match_Storage WHERE MaterialId = @m", ("@m", materialId))));

        // A component is added to a pipeline chosen in the tree; without one the page asks for it.
        string isoId = await WeldingManageTests.PipelineWithJoints(web, s, "ISO-" + s.Code);
        var list = await web.Open("HJGL/Match/PipeMaterial.aspx");
        Assert.Contains("请先选择管线", Script(await Admin.Click(web, list, "btnNew")));
        saved = await Admin.Click(web, await web.Open($"HJGL/Match/PipeMaterialEdit.aspx?ISO_ID={isoId}"), "btnSave", new Dictionary<string, string>
            { ["drpMaterial"] = materialId, ["txtNeedCount"] = "3" });
        list = await web.PostBack(await web.Open("HJGL/Match/PipeMaterial.aspx"), "tvControlItem", "Command$0");
        Assert.Contains("F.activeHide", Script(saved));
        int row = Admin.RowIndexOf(list, "ISO-" + s.Code);
        Assert.True(row >= 0, list.Text);
        Assert.Contains(code, list.Document.QuerySelectorAll("tr.f-row")[row].TextContent);
    }

    [Fact]
    public async Task BakingRecordWithItsRows()
    {
        var (pid, code) = Admin.NewProject();
        using var web = await Enter(pid);
        var edit = await web.Open("HJGL/MaterialManage/ElectrodeBakeRecordEdit.aspx");
        string g = GridUid(edit);
        var saved = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
        {
            ["txtEletrodeCode"] = "HK-" + code, ["txtElectrodeDate"] = DateTime.Now.ToString("yyyy-MM-dd"),
            [g + "$rows"] = "n0s", [g + "$e$n0s$0"] = "E4315", [g + "$e$n0s$5"] = "20", [g + "$e$n0s$8"] = "350",
        });
        Assert.DoesNotContain("OperationError", saved.Html);
        var list = await web.Open("HJGL/MaterialManage/ElectrodeBakeRecord.aspx");
        Assert.True(Admin.RowIndexOf(list, "HK-" + code) >= 0, list.Text);
        string id = (string)Admin.Sql("SELECT ElectrodeID FROM HJGL_ElectrodeBake WHERE ElectrodeCode = @c", ("@c", "HK-" + code))!;
        Assert.Equal(350, Convert.ToInt32(Admin.Sql("SELECT OvenElectricTemperature FROM HJGL_ElectrodeBakeItem WHERE ElectrodeID = @i AND ElectrodeModel = 'E4315'", ("@i", id))));
        // Opened again and saved with only its code changed: the row stays.
        edit = await web.Open($"HJGL/MaterialManage/ElectrodeBakeRecordEdit.aspx?ElectrodeID={id}");
        await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtEletrodeCode"] = "HK2-" + code });
        Assert.Equal(350, Convert.ToInt32(Admin.Sql("SELECT OvenElectricTemperature FROM HJGL_ElectrodeBakeItem WHERE ElectrodeID = @i AND ElectrodeModel = 'E4315'", ("@i", id))));
        Assert.True(Admin.RowIndexOf(await web.Open("HJGL/MaterialManage/ElectrodeBakeRecord.aspx"), "HK2-" + code) >= 0);
        // Three more records; the two of them chosen together are the ones deleted.
        foreach (var n in new[] { "HK3-", "HK4-", "HK5-" })
            await Admin.Click(web, await web.Open("HJGL/MaterialManage/ElectrodeBakeRecordEdit.aspx"), "btnSave", new Dictionary<string, string> { ["txtEletrodeCode"] = n + code });
        list = await web.Open("HJGL/MaterialManage/ElectrodeBakeRecord.aspx");
        await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, "HK3-" + code)), Admin.Select(list, Admin.RowIndexOf(list, "HK4-" + code)) });
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_ElectrodeBake WHERE ElectrodeCode IN (@a, @b)", ("@a", "HK3-" + code), ("@b", "HK4-" + code))));
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_ElectrodeBake WHERE ElectrodeCode = @c", ("@c", "HK5-" + code))));
    }

    [Fact]
    public async Task StoreClimateRecordKeepsItsRows()
    {
        var (pid, code) = Admin.NewProject();
        using var web = await Enter(pid);
        var edit = await web.Open("HJGL/MaterialManage/EWeldRHRecordEdit.aspx");
        string g = GridUid(edit);
        // A new record with a row (month, day, humidity in columns 0, 1 and 4).
        await Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
            { ["txtEletrodeCode"] = "WS-" + code, [g + "$rows"] = "n0s", [g + "$e$n0s$0"] = "5", [g + "$e$n0s$1"] = "6", [g + "$e$n0s$4"] = "55" });
        string id = (string)Admin.Sql("SELECT EWeldRHRecordId FROM HJGL_EWeldRHRecord WHERE EWeldRHRecordCode = @c", ("@c", "WS-" + code))!;
        object? Humidity() => Admin.Sql("SELECT Humidity FROM HJGL_EWeldRHRecordItem WHERE EWeldRHRecordId = @i", ("@i", id));
        Assert.Equal(55m, Convert.ToDecimal(Humidity()));
        // Saved again with only its code changed, the row stays; with the row's humidity changed, it is saved changed.
        edit = await web.Open($"HJGL/MaterialManage/EWeldRHRecordEdit.aspx?EWeldRHRecordId={id}");
        await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtEletrodeCode"] = "WS2-" + code });
        Assert.Equal(55m, Convert.ToDecimal(Humidity()));
        edit = await web.Open($"HJGL/MaterialManage/EWeldRHRecordEdit.aspx?EWeldRHRecordId={id}");
        await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { [g + "$e$0$4"] = "60" });
        Assert.Equal(60m, Convert.ToDecimal(Humidity()));
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_EWeldRHRecordItem WHERE EWeldRHRecordId = @i", ("@i", id))));
    }

    [Fact]
    public async Task RecoveryRecordShowsItsAfternoonTime()
    {
        var (pid, code) = Admin.NewProject();
        using var web = await Enter(pid);
        await Admin.Click(web, await web.Open("HJGL/MaterialManage/ElectrodeRecoveryEdit.aspx"), "btnSave",
            new Dictionary<string, string> { ["txtEletrodeCode"] = "HS-" + code, ["txtElectrodeRecoveryDate"] = "2024-05-06 14:30:00" });
        string id = (string)Admin.Sql("SELECT ElectrodeRecoveryId FROM HJGL_ElectrodeRecovery WHERE ElectrodeRecoveryCode = @c", ("@c", "HS-" + code))!;
        // Its view shows 14:30, not 02:30.
        var view = await web.Open($"HJGL/MaterialManage/ElectrodeRecoveryView.aspx?ElectrodeRecoveryId={id}");
        Assert.Contains("2024-05-06 14:30:00", view.Text);
    }

    [Fact]
    public async Task IssueRecordKeepsItsDeliveryMan()
    {
        var (pid, code) = Admin.NewProject();
        using var web = await Enter(pid);
        await Admin.Click(web, await web.Open("HJGL/MaterialManage/EMaterialRegistEdit.aspx"), "btnSave",
            new Dictionary<string, string> { ["txtEMaterialRegistCode"] = "FF-" + code, ["txtDeliveryMan"] = "发放人" + code });
        var list = await web.Open("HJGL/MaterialManage/EMaterialRegist.aspx");
        Assert.Contains("发放人" + code, list.Document.QuerySelectorAll("tr.f-row")[Admin.RowIndexOf(list, "FF-" + code)].TextContent);
    }

    [Fact]
    public async Task WeldDataImportedInBothLayouts()
    {
        var s = WeldingManageTests.NewSite();
        Admin.Sql("UPDATE HJGL_BS_JointType SET JOTY_Code = @c WHERE JOTY_ID = @i", ("@c", "B" + s.Code), ("@i", s.JointType));
        using var web = await WeldingManageTests.Enter(s);
        string iso = "ISO-" + s.Code, bad = "X" + s.Code;
        object?[] Row(string unit, string joint) => new object?[] { unit, "I1", iso, joint, "S" + s.Code, null, null, "B" + s.Code, "预制", "活动", 4.0,
            "Φ114×6", 6.0, "G" + s.Code, 2.4, null, null, "W", null, 1.6, 120.0, "V" + s.Code, "C" + s.Code, null, null, null, null, null, null, "否", "1G", 114.0 };
        var list = await web.Open("HJGL/DataIn/DataIn.aspx");
        var sheet = Xlsx.Fill(await web.PostBackForBytes(list, list.NameOf("imgbtnUpload"), ""), Row(Admin.Builder.Code, "1"), Row(Admin.Builder.Code, "2"), Row(bad, "3"));
        Assert.Contains("只可以选择Excel文件", (await web.PostBackFile(list, list.NameOf("imgbtnImport"), "FileExcel", "data.xlsx", sheet)).Html);
        list = await web.PostBackFile(list, list.NameOf("imgbtnImport"), "FileExcel", "data.xls", sheet);
        Assert.Contains("数据已导入临时表", Script(list));
        list = await Admin.Click(web, list, "btnSave");
        Assert.Contains("成功提交2条数据", Script(list));
        // The row of the unknown unit stays, with its error; corrected in DataInEdit, the next 保存 takes it.
        Assert.Contains("单位代码[" + bad + "]不存在", list.Text);
        var edit = await web.Open("HJGL/DataIn/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnMenuEdit"), "",
            new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, bad)) })));
        Assert.Contains("F.activeHide", Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtValue1"] = Admin.Builder.Code })));
        Assert.Contains("成功提交1条数据", Script(await Admin.Click(web, await web.Open("HJGL/DataIn/DataIn.aspx"), "btnSave")));
        var pipelines = await web.Open("HJGL/WeldingManage/PipelineManage.aspx");
        Assert.True(Admin.RowIndexOf(pipelines, iso) >= 0, pipelines.Text);
        Assert.Equal(3, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE ISO_ID = @i", ("@i", WeldingManageTests.IsoId(s, iso)))));

        // The PDMS layout (project setting 4, which no page sets): its own template; a nominal diameter not in the table is refused.
        Admin.Sql("INSERT INTO Project_Sys_Set (SetId, SetName, IsAuto, ProjectId) VALUES (4, 'PDMS导入', 1, @p)", ("@p", s.ProjectId));
        list = await web.Open("HJGL/DataIn/DataIn.aspx");
        string pdms = "PDMS-" + s.Code;
        object?[] Pdms(string joint, string? dn) => new object?[] { Admin.Builder.Code, "I1", pdms, joint, "S" + s.Code, null, 1.6, 2.4, 120.0, "C" + s.Code, dn, 6.0, "W", null, null, null, "B" + s.Code };
        sheet = Xlsx.Fill(await web.PostBackForBytes(list, list.NameOf("imgbtnUpload"), ""), Pdms("1", null), Pdms("2", null), Pdms("3", "999"));
        list = await Admin.Click(web, await web.PostBackFile(list, list.NameOf("imgbtnImport"), "FileExcel", "pdms.xls", sheet), "btnSave");
        Assert.Contains("成功提交2条数据", Script(list));
        Assert.Contains("公称直径[999]基础表中不存在", list.Text);
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE ISO_ID = @i AND JOT_Location = '1G'", ("@i", WeldingManageTests.IsoId(s, pdms)))));
    }

    static async Task<string> Call(string method, params (string Name, string Value)[] args)
    {
        using var http = new HttpClient();
        var res = await http.PostAsync(WebClient.BaseUrl + "WebService1.asmx/" + method,
            new FormUrlEncodedContent(args.Select(a => new KeyValuePair<string, string>(a.Name, a.Value))));
        return System.Net.WebUtility.HtmlDecode(await res.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task WebServiceWeldReportShowsOnTheReportPageAndInTheStatistics()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string isoNo = "ISO-" + s.Code;
        string isoId = await WeldingManageTests.PipelineWithJoints(web, s, isoNo);

        // The statistics sample table lists both entered joints, none welded yet.
        var stats = await web.Open("HJGL/WeldingReport/StatisticsSampleTable.aspx");
        var all = new Dictionary<string, string> { ["drpProject"] = s.ProjectId, ["drpWelded"] = "null" };
        stats = await Admin.Click(web, stats, "BtnAnalyse", all);
        Assert.Equal(2, stats.Document.QuerySelectorAll("tr.f-row").Count(r => r.TextContent.Contains(isoNo)));

        // The field client's welder list of the project, and a weld report of joint 1 submitted through the service.
        Assert.Contains("W" + s.Code + "焊工W" + s.Code, await Call("welderList", ("projectId", s.ProjectId)));
        string json = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string>
        {
            ["jotId"] = WeldingManageTests.JotId(isoId, "1"), ["jot_FloorWelderID"] = s.Welder, ["jot_CellWelderID"] = s.Welder,
            ["jot_WeldDate"] = DateTime.Now.ToString("yyyy-MM-dd"), ["wlo_CodeID"] = "S", ["jot_DoneDin"] = "", ["jot_JointAttribute"] = "活动",
            ["jot_Location"] = "", ["jot_Sch"] = "6", ["wme_ID"] = s.Method, ["jot_WeldMat"] = "", ["jot_WeldSilk"] = "", ["currUser"] = "",
        });
        Assert.Contains("焊接日报提交成功", await Call("WeldReportSubmit", ("strJson", json)));
        Assert.Contains("请选择焊工", await Call("WeldReportSubmit", ("strJson", json.Replace(s.Welder, ""))));

        // The weld report page: the day, then its report, lists the joint.
        var report = await web.Open("HJGL/WeldingManage/WeldReport.aspx");
        report = await web.PostBack(report, "tvControlItem", "Expand$" + Admin.NodeId(report, "tvControlItem", DateTime.Now.ToString("yyyy-MM-dd")));
        string reportId = (string)Admin.Sql("SELECT DReportID FROM HJGL_PW_JointInfo WHERE JOT_ID = @j", ("@j", WeldingManageTests.JotId(isoId, "1")))!;
        report = await web.PostBack(report, "tvControlItem", "Command$" + reportId);
        Assert.True(Admin.RowIndexOf(report, isoNo) >= 0, report.Text);

        // Welded joints only: the one reported.
        stats = await Admin.Click(web, stats, "BtnAnalyse", new Dictionary<string, string> { ["drpProject"] = s.ProjectId, ["drpWelded"] = "1" });
        Assert.Equal(1, stats.Document.QuerySelectorAll("tr.f-row").Count(r => r.TextContent.Contains(isoNo)));
    }

    /// <summary>A user without the 提交 right who saves a welder's qualified item is warned, and the window stays open.</summary>
    [Fact]
    public async Task QualifiedItemSavedWithoutTheRightWarnsAndStaysOpen()
    {
        using var web = new WebClient();
        await web.LogIn(Admin.NewUserWithButtons().Account, WebClient.AdminPassword);
        var saved = await Admin.Click(web, await web.Open("HJGL/PersonManage/PersonQualifiedProjectEdit.aspx?WED_ID=" + Guid.NewGuid()), "btnSave",
            new Dictionary<string, string> { ["txtQualifiedProjectCode"] = "GTAW-FeⅠ" });
        Assert.Contains("您没有这个权限", Admin.Script(saved));
        Assert.DoesNotContain("F.activeHide", Admin.Script(saved));
    }
}
