/*
 * Two tests drive the web pages through WebClient page loads and postbacks, then confirm the
 * outcome by reading the database directly with Admin.Sql. The first test reuses the HJGL site
 * builder from WeldingManageTests for a synced welder. It then switches to a WeldingProcessTests
 * site, whose pipeline, joint and report steps must run in order: pipeline, joint, tree pick, weld
 * report. The second test fills the import page's own template with three rows and follows them
 * through the temporary table into pipelines and joints. Each test builds its own project, so no
 * state is shared between them.
 */
using Sggl.Tests.BaseInfo;
using Sggl.Tests.HJGL;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.WeldingProcess;

/// <summary>Weld data from a fresh database through the pages only: a project of the check unit 检测单位 is numbered;
/// the other system's welder is synced and given to it, welds in HJGL and is offered by the web service and the
/// pressure-vessel weld report; the pipe welding process adds joints from JointInfo's tree, picks them in
/// WeldReportItemEdit's tree and checks the welders' qualified items (the seed's WQ01 passes, a new welder is refused);
/// weld data imported from the page's template and saved as pipelines and joints.</summary>
public class WeldDataChainTests
{
    /// <summary>
    /// The HJGL site of the first test is built for this unit id.
    /// </summary>
    const string CheckUnit = "26645a1f-3256-4962-9b27-d33d7dea087e";

    [Fact]
    public async Task SyncedWelderWeldsAndQualifiedItemsAreChecked()
    {
        var s = WeldingManageTests.NewSite(CheckUnit);
        using var web = await WeldingManageTests.Enter(s);
        var number = await web.Open("Common/BaseInfo/TestEngineering.aspx?projectId=" + s.ProjectId);
        // The numbering page puts the two-digit current year into the number, so this check
        // depends on the clock at run time.
        Assert.Contains("YA" + DateTime.Now.ToString("yy") + "-GD", number.Html);

        // The with-expression copies the site and replaces only its welder, so the pipeline below
        // is welded by the synced welder.
        var hj = s with { Welder = await Admin.GiveSyncedWelder(web) };
        string isoId = await WeldingManageTests.WeldedPipeline(web, hj);
        // Both joints of the welded pipeline must carry the synced welder as their cell welder.
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_PW_JointInfo WHERE ISO_ID = @i AND JOT_CellWelder = @w", ("@i", isoId), ("@w", hj.Welder))));
        // A fresh HttpClient carries none of the logged-in client's cookies, so the web service's
        // welder list is read without that session.
        using (var http = new HttpClient())
            Assert.Contains("OA001", await http.GetStringAsync(WebClient.BaseUrl + "WebService1.asmx/welderList?projectId=" + s.ProjectId));
        var vessel = await web.Open($"YLRQ/ConstructionManagement/WeldReportItemEdit.aspx?strList={s.ProjectId}|{Admin.Builder.Id}|&jotIds=&jointList=");
        // The vessel report's cell welder dropdown must offer the synced welder under its display
        // name.
        Assert.Equal(hj.Welder, Admin.Option(vessel, "drpCellWelder", "外部焊工甲"));

        // Pipe welding process: a welder of the unit with no qualified item, made on its page.
        var w = WeldingProcessTests.NewSite();
        using var pw = await WeldingProcessTests.Enter(w);
        // A project type is made first so that the welder form can pick it from drpPojectType by
        // its unique name.
        var typeEdit = await pw.Open("Common/BaseInfo/ProjectTypeEdit.aspx");
        await Admin.Click(pw, typeEdit, "btnSave", new Dictionary<string, string> { ["txtProjectTypeName"] = "类型" + w.Code });
        var welderEdit = await pw.Open("Common/WelderManage/WelderManageEdit.aspx");
        welderEdit = await Admin.Click(pw, welderEdit, "btnSave", new Dictionary<string, string> { ["txtWelderCode"] = "N" + w.Code, ["txtWelderName"] = "新焊工",
            ["drpUnit"] = Admin.Builder.Id, ["drpPojectType"] = Admin.Option(welderEdit, "drpPojectType", "类型" + w.Code) });
        // The new welder's id is read back by its code, because the page does not return it.
        string unqualified = (string)Admin.Sql("SELECT WelderId FROM Welder_Welder WHERE WelderCode = @c", ("@c", "N" + w.Code))!;

        await WeldingProcessTests.SavePipeline(pw, w, "L-" + w.Code);
        string pipelineId = WeldingProcessTests.PipelineId(w, "L-" + w.Code)!;
        var joints = await pw.Open("WeldingProcess/WeldingManage/JointInfo.aspx");
        // The work area node must be expanded before its pipeline node appears in the tree, so
        // that its Command$ can be posted.
        joints = await pw.PostBack(joints, "tvControlItem", "Expand$" + w.WorkArea);
        joints = await pw.PostBack(joints, "tvControlItem", "Command$" + pipelineId);
        // Clicking new must open the joint edit window for the chosen pipeline.
        Assert.Contains("JointInfoEdit.aspx?PipelineId=" + pipelineId, Admin.Script(await Admin.Click(pw, joints, "btnNew")));
        await WeldingProcessTests.SaveJoint(pw, w, pipelineId, "J1");

        var pick = await pw.Open($"WeldingProcess/WeldingManage/WeldReportItemEdit.aspx?strList={w.Inst}|{Admin.Builder.Id}|");
        pick = await pw.PostBack(pick, "tvControlItem", "Expand$" + w.WorkArea);
        pick = await pw.PostBack(pick, "tvControlItem", "Command$" + pipelineId);
        // The pick page must list J1 under the chosen pipeline; on failure the page text is shown.
        int row = Admin.RowIndexOf(pick, "J1");
        Assert.True(row >= 0, pick.Text);
        string jointId = (string)Admin.Sql("SELECT WeldJointId FROM Pipeline_WeldJoint WHERE PipelineId = @p", ("@p", pipelineId))!;
        // Each call posts back from the same tree page, so the second choice starts from the
        // unpicked state and not from the first attempt.
        async Task<string> Picked(string welder)
        {
            var p = await pw.PostBack(pick, pick.NameOf("drpCoverWelderId"), "", new Dictionary<string, string> { [pick.NameOf("drpCoverWelderId")] = welder });
            var done = await pw.PostBack(p, p.NameOf("btnAccept"), "", new List<KeyValuePair<string, string>> { Admin.Select(p, Admin.RowIndexOf(p, "J1")) });
            // The expected items string is the joint id, the welder twice, then six null fields;
            // it is returned so that Report can post it as the hidden field.
            string items = $"{jointId}|{welder}|{welder}|null|null|null|null|null|null";
            Assert.Contains(items, Admin.Script(done));
            return items;
        }
        // A fresh report page is opened on each call, so the refused first save leaves nothing
        // behind for the second.
        async Task<Page> Report(string items)
        {
            var report = await pw.Open("WeldingProcess/WeldingManage/WeldReportEdit.aspx");
            var fields = new Dictionary<string, string> { [report.NameOf("drpUnit")] = Admin.Builder.Id, [report.NameOf("drpInstallation")] = w.Inst, [report.NameOf("hdItemsString")] = items };
            // Closing Window1 with hdItemsString set loads the picked joints into the report
            // before the save.
            report = await pw.PostBack(report, report.NameOf("Window1"), "Close", fields);
            return await Admin.Click(pw, report, "btnSave", new Dictionary<string, string> { ["drpUnit"] = Admin.Builder.Id, ["drpInstallation"] = w.Inst, ["txtWeldingDailyCode"] = "D-" + w.Code });
        }
        // The welder without a qualified item is refused with the page's message.
        Assert.Contains("焊工没有资质", Admin.Script(await Report(await Picked(unqualified))));
        // Being refused, the report sets no weld daily on the joint.
        Assert.Null(Admin.Sql("SELECT WeldingDailyId FROM Pipeline_WeldJoint WHERE WeldJointId = @j", ("@j", jointId)) as string);
        // The site's seeded welder has a qualified item, so this save links the joint to the daily
        // with that welder as cover welder.
        await Report(await Picked(w.Welder));
        Assert.NotNull(Admin.Sql("SELECT WeldingDailyId FROM Pipeline_WeldJoint WHERE WeldJointId = @j AND CoverWelderId = @w", ("@j", jointId), ("@w", w.Welder)) as string);
    }

    [Fact]
    public async Task WeldDataImportedAndSaved()
    {
        var w = WeldingProcessTests.NewSite();
        // The groove type code carries the project code, so the rows that name it match only this
        // run's type.
        Admin.Sql("INSERT INTO Base_GrooveType (GrooveTypeId, GrooveTypeCode, GrooveTypeName) VALUES (@i, @c, 'V形')", ("@i", Guid.NewGuid().ToString()), ("@c", "V" + w.Code));
        using var web = await WeldingProcessTests.Enter(w);
        string line = "L-" + w.Code;
        // Each row follows the template's column order; only the joint code and groove type vary,
        // and J3 is given no groove type.
        object?[] Row(string joint, string? groove) => new object?[] { Admin.Builder.Code, "WA1", line, joint, "20#", null, "A1" + w.Code, "W", "Φ60×5", "S-01",
            "WP1", "SYS1", "SUB1", 2.0, "1", "A", "120", "2.4", "1.6", "BW" + w.Code, 2.0, 60.0, 5.0, "GTAW", null, null, groove, "F", null, null, null, null, "否", "否", "5G", "导入" };
        var page = await web.Open("WeldingProcess/DataIn/DataIn.aspx");
        // The instructions link returns a file whose UTF-8 text must contain its title.
        Assert.Contains("焊接数据导入说明", System.Text.Encoding.UTF8.GetString(await web.PostBackForBytes(page, page.NameOf("lkAchievements"), "")));
        // The template comes from the upload button's download, so the rows fit the page's own
        // columns.
        var sheet = Xlsx.Fill(await web.PostBackForBytes(page, page.NameOf("imgbtnUpload"), ""), Row("J1", "V" + w.Code), Row("J2", "V" + w.Code), Row("J3", null));
        // A .csv name is refused even with the same bytes, so the check is made on the file name.
        Assert.Contains("请选择EXCEL格式文件", (await web.PostBackFile(page, page.NameOf("imgbtnImport"), "FileExcel", "data.csv", sheet)).Html);
        // The .xls name is accepted and the rows go to the temporary table.
        page = await web.PostBackFile(page, page.NameOf("imgbtnImport"), "FileExcel", "data.xls", sheet);
        Assert.Contains("数据已导入临时表", Admin.Script(page));
        // The save needs an installation chosen; it submits only the two complete rows.
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string> { ["drpInstallation"] = w.Inst });
        Assert.Contains("成功提交 2 条记录", Admin.Script(page));
        // The row without its bevel type stays, marked.
        Assert.Contains("坡口类型不能为空", page.Text);

        // Commanding the work area node lists its pipelines, and the imported line must be among
        // them.
        var pipelines = await web.PostBack(await web.Open("WeldingProcess/WeldingManage/PipelineManage.aspx"), "tvControlItem", "Command$" + w.WorkArea);
        Assert.True(Admin.RowIndexOf(pipelines, line) >= 0, pipelines.Text);
        var joints = await web.Open("WeldingProcess/WeldingManage/JointInfo.aspx");
        joints = await web.PostBack(joints, "tvControlItem", "Expand$" + w.WorkArea);
        joints = await web.PostBack(joints, "tvControlItem", "Command$" + WeldingProcessTests.PipelineId(w, line));
        // J1 and J2 became joints of the imported line; J3, refused for its missing groove type,
        // did not.
        Assert.True(Admin.RowIndexOf(joints, "J1") >= 0 && Admin.RowIndexOf(joints, "J2") >= 0 && Admin.RowIndexOf(joints, "J3") < 0, joints.Text);
    }
}
