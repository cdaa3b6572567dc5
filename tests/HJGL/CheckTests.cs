using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>Testing of module 3 (src/HJGL/CheckManage, TrustManage, TestPackageManage): every page opens; the
/// request made from chosen points, its check result entered, a rejected joint's remake reason and repair notice; the
/// check results summary, the report and the record prints count what was entered; a test package audited and a
/// batch's required completion date.</summary>
public class CheckTests
{
    [Fact]
    public async Task EveryPageOpens()
    {
        // With the project of a request entered (module 3).
        var (_, web, _, _, _, _) = await Request();
        using var _w = web;
        var failed = new List<string>();
        foreach (var folder in new[] { "CheckManage", "TrustManage", "TestPackageManage" })
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL", folder), "*.aspx"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var page = await web.Open($"HJGL/{folder}/{name}.aspx");
                if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                    failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
            }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>The request made from joint 1 of a pipeline (welding management's path), for radiography.</summary>
    static async Task<(WeldingManageTests.Site S, WebClient Web, string IsoId, string Jot1, string TrustId, string ItemId)> Request()
    {
        var s = WeldingManageTests.NewSite();
        var web = await WeldingManageTests.Enter(s);
        var (isoId, _, jot1) = await WeldingManageTests.RequestFromPoints(web, s);
        string itemId = (string)Admin.Sql("SELECT CH_TrustItemID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))!;
        string trustId = (string)Admin.Sql("SELECT CH_TrustID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))!;
        // The check pages know radiography by the seeded method's id; the site's RT row is another.
        Admin.Sql("UPDATE HJGL_CH_Trust SET CH_NDTMethod = '20d2cbca-8b3d-434b-b1c1-181796986fa5' WHERE CH_TrustID = @t", ("@t", trustId));
        return (s, web, isoId, jot1, trustId, itemId);
    }

    [Fact]
    public async Task RequestCheckedRejectedJointGetsRepairNoticeAndIsSummed()
    {
        var (s, web, isoId, jot1, trustId, itemId) = await Request();
        using var _ = web;
        // The request lists its joint; its check unit is chosen in the request's window: none refused, then the project's
        // testing unit (role 8, 无损检测单位, given in ProjectUnit's 选择单位) with a remark on the joint.
        var trust = await web.Open("HJGL/TrustManage/TrustManageEdit.aspx");
        // Print with the project's node selected, no request clicked: asked to choose one.
        string tree = trust.Document.QuerySelector("[id$='tvControlItem_sel']")!.GetAttribute("name")!;
        Assert.Contains("请选择委托单", Admin.Script(await web.PostBack(trust, trust.NameOf("btnPrint"), "", new Dictionary<string, string> { [tree] = s.ProjectId })));
        trust = await web.PostBack(trust, "tvControlItem", "Command$" + trustId);
        Assert.True(Admin.RowIndexOf(trust, "ISO-" + s.Code) >= 0, trust.Text);
        var item = await web.Open($"HJGL/TrustManage/TrustManageItemEdit.aspx?TrustID={trustId}");
        Assert.Contains("请选择检测单位", Admin.Script(await Admin.Click(web, item, "btnSave")));
        var units = await web.PostBack(await web.Open("Common/ProjectSet/ProjectUnit.aspx"), "tvProject", "Command$" + s.ProjectId);
        var select = await web.Open("Common/ProjectSet/" + Admin.WindowUrl(await Admin.Click(web, units, "btnSelectUnit")));
        await web.PostBack(select, select.NameOf("btnSave"), "", new List<KeyValuePair<string, string>>
            { Admin.Select(select, Admin.RowIndexOf(select, "U04")), new(select.NameOf("drpUnitType"), "8") });
        item = await web.Open($"HJGL/TrustManage/TrustManageItemEdit.aspx?TrustID={trustId}");
        string tester = Admin.Option(item, "drpCH_CheckUnit", "检测单位");
        var saved = await Admin.Click(web, item, "btnSave", new Dictionary<string, string> { ["drpCH_CheckUnit"] = tester, ["Grid1$e$0$10"] = "加急" });
        Assert.Contains("提交成功", Admin.Script(saved));
        Assert.Equal(tester, Admin.Sql("SELECT CH_CheckUnit FROM HJGL_CH_Trust WHERE CH_TrustID = @t", ("@t", trustId)));
        Assert.Equal("加急", Admin.Sql("SELECT CH_Remark FROM HJGL_CH_TrustItem WHERE CH_TrustItemID = @i", ("@i", itemId)));

        // The check result: joint 1 failed.
        var check = await web.Open("HJGL/CheckManage/CheckManage.aspx");
        check = await web.PostBack(check, "tvControlItem", "Command$" + s.ProjectId);
        var failed = check.Document.QuerySelectorAll("input[type=radio]")
            .FirstOrDefault(i => (i.GetAttribute("name") ?? "").EndsWith("cblCheckState") && i.GetAttribute("value") == "4");
        Assert.True(failed != null, check.Html);
        check = await web.PostBack(check, check.NameOf("btnSave"), "", new Dictionary<string, string> { [failed.GetAttribute("name")!] = "4" }.ToList());
        Assert.Equal("4", Admin.Sql("SELECT States FROM HJGL_CH_TrustItem WHERE CH_TrustItemID = @i", ("@i", itemId)));
        Assert.NotNull(Admin.Sql("SELECT FeedbackDate FROM HJGL_CH_TrustItem WHERE CH_TrustItemID = @i", ("@i", itemId)) as DateTime?);
        Assert.Equal("4", Admin.Sql("SELECT RT_States FROM HJGL_PW_JointInfo WHERE JOT_ID = @j", ("@j", jot1)));

        // Its film rated IV, failed, with a crack in the rating window of the RT rating list; the repair notice records the
        // repair of the joint.
        var list = await web.PostBack(await web.Open("HJGL/CheckManage/RTQualityRating.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        var sel = Admin.Select(list, Admin.RowIndexOf(list, "ISO-" + s.Code));
        var win = await Admin.Click(web, list, "btnEdit", new Dictionary<string, string> { [sel.Key] = sel.Value });
        var rate = await web.Open("HJGL/CheckManage/" + Admin.WindowUrl(win));
        Assert.True(Admin.RowIndexOf(rate, "1") == 0, rate.Text);
        rate = await Admin.Click(web, rate, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$11"] = "True", ["Grid1$e$0$31"] = "IV", ["Grid1$e$0$32"] = "不合格" });
        Assert.Contains("提交成功", Admin.Script(rate));
        string rating = (string)Admin.Sql("SELECT QualityRatingId FROM HJGL_BO_QualityRating WHERE CH_TrustItemID = @i AND FilmNum = 'A' AND IsPass = '不合格' AND Cack = 1", ("@i", itemId))!;
        // The film is shot again for back scattering: its remake reason, and the request's re-check record lists the joint.
        var remake = await web.Open($"HJGL/CheckManage/RemakeReasonEdit.aspx?qualityRatingId={rating}&shootMan=shooter");
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, remake, "btnSave", new Dictionary<string, string> { ["cbkBackScattering"] = "on" })));
        Assert.Equal(true, Admin.Sql("SELECT BackScattering FROM HJGL_BO_RemakeReason WHERE QualityRatingId = @q", ("@q", rating)));
        var recheck = await web.PostBack(await web.Open("HJGL/CheckManage/ReCheckRecordPrint.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        Assert.True(Admin.RowIndexOf(recheck, "ISO-" + s.Code) >= 0, recheck.Text);
        var notice = await web.Open($"HJGL/CheckManage/RepairNotice.aspx?trustItemID={itemId}");
        Assert.Equal("裂纹", Admin.Sql("SELECT DefectNature FROM HJGL_CH_RepairItemRecord WHERE TrustItemID = @i AND RepairMark = 'R1'", ("@i", itemId)));
        Assert.True(Admin.RowIndexOf(notice, "1") >= 0, notice.Text);
        Assert.Contains("保存成功", Admin.Script(await Admin.Click(web, notice, "btnSave")));
        Assert.NotNull(Admin.Sql("SELECT ReportNoticeDate FROM HJGL_CH_TrustItem WHERE CH_TrustItemID = @i", ("@i", itemId)));

        // The summary of the pipe class counts the failed joint and its failed film, and lists it.
        var sum = await web.Open("HJGL/CheckManage/CheckResultsSummary.aspx");
        sum = await web.PostBack(sum, "tvControlItem", "Expand$" + s.ProjectId);
        string pipe = sum.Document.QuerySelectorAll("li.f-node").Select(li => li.GetAttribute("data-id") ?? "").First(id => id.EndsWith("|" + s.ProjectId));
        sum = await web.PostBack(sum, "tvControlItem", "Command$" + pipe);
        Assert.Contains("1/1", sum.Html);
        Assert.True(Admin.RowIndexOf(sum, "不合格") >= 0, sum.Text);

        // The check quantity statistics of the joint's installation: the pipeline with its failed joint (last column).
        var stat = await web.PostBack(await web.Open("HJGL/CheckManage/CheckQuantityStatistics.aspx"), "tvControlItem", "Expand$" + s.ProjectId);
        stat = await web.PostBack(stat, "tvControlItem", "Command$" + Admin.Sql("SELECT InstallationId FROM HJGL_PW_JointInfo WHERE JOT_ID = @j", ("@j", jot1)));
        var line = stat.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Select(tr => tr.TextContent).ToList();
        Assert.True(line.Count == 1 && line[0].StartsWith("ISO-" + s.Code) && line[0].EndsWith("1"), stat.Text);

        // The radiographic report of the project and its check record print list the pipeline.
        var rt = await web.PostBack(await web.Open("HJGL/CheckManage/RTReport.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        int row = Admin.RowIndexOf(rt, "ISO-" + s.Code);
        Assert.True(row >= 0, rt.Text);
        var print = await web.PostBack(await web.Open("HJGL/CheckManage/CheckRecordPrint.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        Assert.True(Admin.RowIndexOf(print, "ISO-" + s.Code) >= 0, print.Text);
    }

    /// <summary>The repair notice of a joint whose passing film shows one defect and whose failing film another records
    /// the failing film's defect only; the administrator's reset of the check removes the rating repairs of each of the
    /// record's repair items.</summary>
    [Fact]
    public async Task RepairNoticeTakesTheFailingFilmsDefectAndResetRemovesEveryRepairRating()
    {
        var (s, web, isoId, jot1, _, itemId) = await Request();
        using var _w = web;
        foreach (var (film, pass, notFusion, crack) in new[] { ("A", "合格", 1, 0), ("B", "不合格", 0, 1) })
            Admin.Sql("INSERT INTO HJGL_BO_QualityRating (QualityRatingId, CH_TrustItemID, JOT_ID, ISO_ID, FilmNum, IsPass, NotFusion, Cack) VALUES (@q, @i, @j, @iso, @f, @p, @n, @c)",
                ("@q", Guid.NewGuid().ToString()), ("@i", itemId), ("@j", jot1), ("@iso", isoId), ("@f", film), ("@p", pass), ("@n", notFusion), ("@c", crack));
        await web.Open($"HJGL/CheckManage/RepairNotice.aspx?trustItemID={itemId}");
        Assert.Equal("裂纹", Admin.Sql("SELECT DefectNature FROM HJGL_CH_RepairItemRecord WHERE TrustItemID = @i AND FilmNum = 'B'", ("@i", itemId)));

        // The record repaired twice (two repair items, each with its film's rating), then the check reset to pending.
        string record = (string)Admin.Sql("SELECT RepairItemRecordId FROM HJGL_CH_RepairItemRecord WHERE TrustItemID = @i", ("@i", itemId))!;
        foreach (var repairItem in new[] { Guid.NewGuid().ToString(), Guid.NewGuid().ToString() })
        {
            Admin.Sql("INSERT INTO HJGL_CH_RepairItem (CH_RepairItemId, JOT_ID, RepairItemRecordId) VALUES (@i, @j, @r)", ("@i", repairItem), ("@j", jot1), ("@r", record));
            Admin.Sql("INSERT INTO HJGL_BO_QualityRatingRepair (QualityRatingRepairId, CH_RepairItemId, JOT_ID, ISO_ID, FilmNum) VALUES (@q, @i, @j, @iso, 'B')",
                ("@q", Guid.NewGuid().ToString()), ("@i", repairItem), ("@j", jot1), ("@iso", isoId));
        }
        var check = await web.PostBack(await web.Open("HJGL/CheckManage/CheckManage.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        var sel = Admin.Select(check, 0);
        Assert.Contains("已修改为待检测状态", Admin.Script(await Admin.Click(web, check, "btnModify", new Dictionary<string, string> { [sel.Key] = sel.Value })));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_BO_QualityRatingRepair WHERE JOT_ID = @j", ("@j", jot1))));
    }

    /// <summary>The radiographic, ultrasonic, magnetic and penetrant report windows (their list is not in the repository;
    /// opened by the address it builds: pipeline|specification|method|batch|joints, steels and welding method) of a trust
    /// of that method: prefilled from the trust, list the joint's rating (RT also its repair's), save the report under the
    /// method's code.</summary>
    [Fact]
    public async Task RtUtMtPtReportsOfTrustsOfTheirMethod()
    {
        var (s, web, isoId, jot1, trustId, itemId) = await Request();
        using var _ = web;
        string batchId = (string)Admin.Sql("SELECT BatchId FROM HJGL_CH_Trust WHERE CH_TrustID = @t", ("@t", trustId))!;
        string desc = (string)Admin.Sql("SELECT JOT_JointDesc FROM HJGL_PW_JointInfo WHERE JOT_ID = @j", ("@j", jot1))!;
        Admin.Sql("UPDATE HJGL_PW_JointInfo SET WME_ID = @m WHERE JOT_ID = @j", ("@m", s.Method), ("@j", jot1));
        var rate = await web.Open($"HJGL/CheckManage/QualityRating.aspx?BatchId={batchId}&ISO_ID={isoId}&NDT=20d2cbca-8b3d-434b-b1c1-181796986fa5");
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, rate, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$22"] = "气孔" })));
        // The joint's repair (as RepairManage makes it, RepairHotTests), its film rated with slag.
        string record = Guid.NewGuid().ToString(), repair = Guid.NewGuid().ToString(), repairItem = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO HJGL_CH_RepairItemRecord (RepairItemRecordId, JOT_ID, RepairMark) VALUES (@r, @j, 'R1')", ("@r", record), ("@j", jot1));
        Admin.Sql("INSERT INTO HJGL_CH_Repair (CH_RepairID, BatchId, JOT_ID) VALUES (@r, @b, @j)", ("@r", repair), ("@b", batchId), ("@j", jot1));
        Admin.Sql("INSERT INTO HJGL_CH_RepairItem (CH_RepairItemId, CH_RepairID, JOT_ID, RepairItemRecordId) VALUES (@i, @r, @j, @c)", ("@i", repairItem), ("@r", repair), ("@j", jot1), ("@c", record));
        Admin.Sql("INSERT INTO HJGL_BO_QualityRatingRepair (QualityRatingRepairId, CH_RepairItemId, JOT_ID, ISO_ID, FilmNum, DefectNature) VALUES (@q, @i, @j, @iso, 'A', '夹渣')",
            ("@q", Guid.NewGuid().ToString()), ("@i", repairItem), ("@j", jot1), ("@iso", isoId));
        // The joint entered without its type (the joint page leaves it optional): every window still opens.
        Admin.Sql("UPDATE HJGL_PW_JointInfo SET JOTY_ID = NULL WHERE JOT_ID = @j", ("@j", jot1));
        foreach (var code in new[] { "RT", "UT", "MT", "PT" })
        {
            string ndt = Guid.NewGuid().ToString();
            Admin.Sql("INSERT INTO HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name) VALUES (@i, @c, @c)", ("@i", ndt), ("@c", code));
            Admin.Sql("UPDATE HJGL_CH_Trust SET CH_NDTMethod = @n WHERE CH_TrustID = @t", ("@n", ndt), ("@t", trustId));
            Admin.Sql("UPDATE HJGL_CH_Repair SET NDT_ID = @n WHERE CH_RepairID = @r", ("@n", ndt), ("@r", repair));
            string id = Uri.EscapeDataString($"{isoId}|{desc}|{ndt}|{batchId}|1");
            var report = await web.Open($"HJGL/CheckManage/{(code == "RT" ? "WeldingManageItem" : code + "Report")}Edit.aspx?reportPrintId={id}&STE_ID={s.Steel}&STE_ID2=&WME_ID={s.Method}");
            Assert.Equal("ISO-" + s.Code, report.Document.QuerySelector($"[name='{report.NameOf("txtIsoNo")}']")?.GetAttribute("value"));
            Assert.True(Admin.RowIndexOf(report, "气孔") >= 0, code + report.Text);
            Assert.Equal(code == "RT", Admin.RowIndexOf(report, "AR1") >= 0);
            Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, report, "btnSave")));
            // Saved under the method's code with the windows' defaults (tested after welding, stress relieved).
            Assert.Equal(code + "|焊后|消应力", Admin.Sql("SELECT Type + '|' + TestingTime + '|' + HotProessState FROM HJGL_CH_TestingReportPrint WHERE NDT_ID = @n AND BatchId = @b AND ISO_ID = @i",
                ("@n", ndt), ("@b", batchId), ("@i", isoId)));
        }
    }

    [Fact]
    public async Task TestPackageAudited()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string no = "TP-" + s.Code;
        // The pipelines' test package number (the pipeline's field; set here).
        Admin.Sql("INSERT INTO HJGL_PW_IsoInfo (ISO_ID, ProjectId, ISO_IsoNo, PressureTestPackageNo) VALUES (@i, @p, @n, @t)",
            ("@i", Guid.NewGuid().ToString()), ("@p", s.ProjectId), ("@n", "ISO-" + s.Code), ("@t", no));
        var audit = await web.Open("HJGL/TestPackageManage/TestPackageManageAudit.aspx");
        audit = await web.PostBack(audit, "tvControlItem", "Command$" + no);
        Assert.True(Admin.RowIndexOf(audit, "ISO-" + s.Code) >= 0, audit.Text);
        var saved = await Admin.Click(web, audit, "btnSave", new Dictionary<string, string> { ["txtPTP_TestPackageName"] = "试压包" + s.Code });
        Assert.Contains("提交成功", Admin.Script(saved));
        Assert.Equal("试压包" + s.Code, Admin.Sql("SELECT PTP_TestPackageName FROM HJGL_TP_TestPackage WHERE PTP_TestPackageNo = @n", ("@n", no)));

        // A batch's required completion date.
        string batch = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO HJGL_BO_Batch (BatchId, ProjectId, BatchCode) VALUES (@b, @p, @c)", ("@b", batch), ("@p", s.ProjectId), ("@c", "B-" + s.Code));
        var date = await web.Open($"HJGL/TestPackageManage/CompleteDateEdit.aspx?batchId={batch}");
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, date, "btnSave", new Dictionary<string, string> { ["txtAskCompleteDate"] = "2026-12-31" })));
        Assert.Equal(new DateTime(2026, 12, 31), Admin.Sql("SELECT AskCompleteDate FROM HJGL_BO_Batch WHERE BatchId = @b", ("@b", batch)));

        // A package of another project of the tree lists that project's pipelines.
        var (other, _) = Admin.NewProject();
        Admin.Sql("INSERT INTO HJGL_PW_IsoInfo (ISO_ID, ProjectId, ISO_IsoNo, PressureTestPackageNo) VALUES (@i, @p, @n, @t)",
            ("@i", Guid.NewGuid().ToString()), ("@p", other), ("@n", "ISO2-" + s.Code), ("@t", "TQ-" + s.Code));
        audit = await web.PostBack(await web.Open("HJGL/TestPackageManage/TestPackageManageAudit.aspx"), "tvControlItem", "Command$TQ-" + s.Code);
        Assert.True(Admin.RowIndexOf(audit, "ISO2-" + s.Code) >= 0, audit.Text);
    }

    /// <summary>A package with no record yet, chosen after one saved with its NDT box ticked, is saved as a record of its
    /// own, unticked; the first keeps its record.</summary>
    [Fact]
    public async Task TestPackageWithoutRecordSavedAsItsOwn()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        foreach (var no in new[] { "TA-" + s.Code, "TB-" + s.Code })
            Admin.Sql("INSERT INTO HJGL_PW_IsoInfo (ISO_ID, ProjectId, ISO_IsoNo, PressureTestPackageNo) VALUES (@i, @p, @n, @t)",
                ("@i", Guid.NewGuid().ToString()), ("@p", s.ProjectId), ("@n", "ISO-" + no), ("@t", no));
        var audit = await web.PostBack(await web.Open("HJGL/TestPackageManage/TestPackageManageAudit.aspx"), "tvControlItem", "Command$TA-" + s.Code);
        audit = await Admin.Click(web, audit, "btnSave", new Dictionary<string, string> { ["cbNDTConform"] = "on" });
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, await web.PostBack(audit, "tvControlItem", "Command$TB-" + s.Code), "btnSave")));
        Assert.Equal("1", Admin.Sql("SELECT NDTConform FROM HJGL_TP_TestPackage WHERE PTP_TestPackageNo = @n", ("@n", "TA-" + s.Code)));
        Assert.Equal(DBNull.Value, Admin.Sql("SELECT NDTConform FROM HJGL_TP_TestPackage WHERE PTP_TestPackageNo = @n", ("@n", "TB-" + s.Code)));
    }
}
