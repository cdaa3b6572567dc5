/*
 * Drives the welding web service with form posts, then checks what each submit wrote, both
 * straight from the database through Admin.Sql and through the pages that list it. Each test makes
 * a fresh site with WeldingManageTests.NewSite and logs in with Enter. It builds pipelines and
 * joints before calling the service, since every submit refers to joints, batch details or repair
 * records that must already exist. Call sends form fields and decodes the reply, and Submit wraps
 * rows into the single strJson argument most submits take. Outcomes are judged by message text in
 * the reply, not by status code.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>The field client's submits of the welding web service (WebService1.asmx) and the pages that then show
/// what they wrote: testing requests made, made again and cancelled for a batch's joints (TrustManageEdit); a repair
/// weld and its repair request (RepairItemRecord, RepairItemRecordTrust); a pre-weld record audited into a daily
/// report (PreWeldReportMain); one welder's welds on two projects, each in its project's daily report.</summary>
public class WebServiceTests
{
    /// <summary>
    /// Posts the fields to the named method under WebClient.BaseUrl and returns the body with HTML
    /// entities decoded, so reply text that comes back entity-escaped can still be found by
    /// Assert.Contains; the status code is never checked, so a failed call only shows as a missing
    /// message.
    /// </summary>
    static async Task<string> Call(string method, params (string Name, string Value)[] args)
    {
        // A new client per call carries none of the logged-in page session's cookies.
        using var http = new HttpClient();
        var res = await http.PostAsync(WebClient.BaseUrl + "WebService1.asmx/" + method,
            new FormUrlEncodedContent(args.Select(a => new KeyValuePair<string, string>(a.Name, a.Value))));
        return System.Net.WebUtility.HtmlDecode(await res.Content.ReadAsStringAsync());
    }

    /// <summary>A submit's one argument: {"strJson": [rows]}.</summary>
    static Task<string> Submit(string method, params Dictionary<string, string>[] rows) =>
        Call(method, ("strJson", System.Text.Json.JsonSerializer.Serialize(new { strJson = rows })));

    /// <summary>
    /// Id of the account 'gly', read again on each use and sent as currUser in every submit row.
    /// </summary>
    static string Gly => (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = 'gly'")!;

    /// <summary>
    /// A joint has a batch detail only once it is welded, so this is used only after WeldedPipeline
    /// or a daily report.
    /// </summary>
    static string Detail(string jotId) => (string)Admin.Sql("SELECT BatchDetailId FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jotId))!;

    [Fact]
    public async Task RequestsMadeMadeAgainAndCancelledForABatch()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string isoId = await WeldingManageTests.WeldedPipeline(web, s);
        string jot1 = WeldingManageTests.JotId(isoId, "1"), jot2 = WeldingManageTests.JotId(isoId, "2");
        // Builds one submit row; Detail and Gly are looked up each time a row is built.
        Dictionary<string, string> Row(string jot) => new() { ["batchDetailId"] = Detail(jot), ["ndtItem"] = s.Rt, ["currUser"] = Gly };

        // Checked first, while joint 2 has no request yet: asking to request it again is refused.
        Assert.Contains("还未生成委托单", await Submit("AgainGeneratingSubmit", Row(jot2)));
        Assert.Contains("成功生成委托单", await Submit("GeneratingOrderSubmit", Row(jot1)));
        // The same joint sent a second time is refused rather than given a second request.
        Assert.Contains("已生成委托单", await Submit("GeneratingOrderSubmit", Row(jot1)));
        // Making the request writes the chosen test onto the joint's batch detail.
        Assert.Equal(s.Rt, Admin.Sql("SELECT NDT FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot1)));
        string trust = (string)Admin.Sql("SELECT CH_TrustID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))!;
        // Clicking the tree node whose command carries the request id loads that request into the
        // edit page.
        var page = await web.PostBack(await web.Open("HJGL/TrustManage/TrustManageEdit.aspx"), "tvControlItem", "Command$" + trust);
        Assert.Contains((string)Admin.Sql("SELECT CH_TrustCode FROM HJGL_CH_Trust WHERE CH_TrustID = @t", ("@t", trust))!, page.Html);
        Assert.True(Admin.RowIndexOf(page, "ISO-" + s.Code) >= 0, page.Text);

        // Joint 2 requested again: a second request of the batch (flag 2); then cancelled, its point cleared.
        Assert.Contains("成功再委托", await Submit("AgainGeneratingSubmit", Row(jot2)));
        // Takes the highest flag over all requests joint 2 belongs to; 2 marks the repeat request.
        Assert.Equal(2, Convert.ToInt32(Admin.Sql("SELECT MAX(t.Flag) FROM HJGL_CH_Trust t JOIN HJGL_CH_TrustItem i ON i.CH_TrustID = t.CH_TrustID WHERE i.JOT_ID = @j", ("@j", jot2))));
        Assert.Contains("已取消焊口：2的委托", await Submit("CancelGeneratingSubmit", Row(jot2)));
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot2))));
        // The cast with as turns both a null and a database null into null, so either passes.
        Assert.Null(Admin.Sql("SELECT NDT FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot2)) as string);
    }

    [Fact]
    public async Task RequestMadeForABatchWhoseOtherJointHasNoTestSelected()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string isoId = await WeldingManageTests.WeldedPipeline(web, s);
        string jot1 = WeldingManageTests.JotId(isoId, "1"), jot2 = WeldingManageTests.JotId(isoId, "2");
        Dictionary<string, string> Row(string jot, string ndt) => new() { ["batchDetailId"] = Detail(jot), ["ndtItem"] = ndt, ["currUser"] = Gly };

        // Two rows in one submit, joint 2 with an empty test; the reply still reports success.
        Assert.Contains("成功生成委托单", await Submit("GeneratingOrderSubmit", Row(jot1, s.Rt), Row(jot2, "")));
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))));
        // The row with no test selected gets no request item.
        Assert.Equal(0, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot2))));
    }

    [Fact]
    public async Task RepairWeldAndItsRequestSubmitted()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        // Only the third value, the first joint, is needed here.
        var (_, _, jot1) = await WeldingManageTests.RequestFromPoints(web, s);
        string record = await WeldingManageTests.RepairRecord(web, s, jot1);
        string day = DateTime.Today.ToString("yyyy-MM-dd");
        // A plain repair weld: not heat treated, welded today by the site's welder.
        var weld = new Dictionary<string, string> { ["repairItemRecordId"] = record, ["isHotHandle"] = "false", ["optWelder"] = s.Welder, ["weldDate"] = day, ["currUser"] = Gly };
        Assert.Contains("返修记录提交成功", await Submit("RepairRecordSubmit", weld));
        // Compared against a boxed true, so the column must come back as a bool.
        Assert.Equal(true, Admin.Sql("SELECT IsWeld FROM HJGL_CH_RepairItemRecord WHERE RepairItemRecordId = @r", ("@r", record)));
        var list = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecord.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        int row = Admin.RowIndexOf(list, "R1");
        Assert.True(row >= 0, list.Text);
        // The checkbox in column cb10 whose value is the row index must be checked for the repair
        // record's row R1.
        Assert.NotNull(list.Document.QuerySelector($"input[name='Grid1$cb10'][value='{row}'][checked]"));

        var trust = new Dictionary<string, string> { ["repairItemRecordId"] = record, ["isRepairTrust"] = "true", ["currUser"] = Gly };
        // The repair request is made only after the repair weld is recorded.
        Assert.Contains("成功生成返修委托单", await Submit("RepairRecordTrustSubmit", trust));
        string no = (string)Admin.Sql("SELECT r.CH_RepairNo FROM HJGL_CH_Repair r JOIN HJGL_CH_RepairItem i ON i.CH_RepairID = r.CH_RepairID WHERE i.RepairItemRecordId = @r", ("@r", record))!;
        var page = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecordTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // The new repair request number must appear in the project's list.
        Assert.True(Admin.RowIndexOf(page, no) >= 0, page.Text);
    }

    [Fact]
    public async Task WeldsOfOneWelderOnTwoProjectsGoIntoEachProjectsReport()
    {
        var x = WeldingManageTests.NewSite();
        var y = WeldingManageTests.NewSite();
        // Both sites use site x's welder, so the second pass shows the same welder reporting on
        // another project.
        foreach (var s in new[] { x, y })
        {
            using var web = await WeldingManageTests.Enter(s);
            // On site y, x's welder is synced into y's project under its code and must come back
            // with the same welder id.
            if (s == y) Assert.Equal(x.Welder, await Admin.GiveSyncedWelder(web, "W" + x.Code, y.ProjectId));
            string jot = WeldingManageTests.JotId(await WeldingManageTests.PipelineWithJoints(web, s, "ISO-" + s.Code), "1");
            var weld = new Dictionary<string, string> { ["jotId"] = jot, ["jot_FloorWelderID"] = x.Welder, ["jot_CellWelderID"] = x.Welder,
                ["jot_WeldDate"] = DateTime.Today.ToString("yyyy-MM-dd"), ["wlo_CodeID"] = "S", ["jot_DoneDin"] = "", ["jot_JointAttribute"] = "活动",
                ["jot_Location"] = "", ["jot_Sch"] = "6", ["wme_ID"] = s.Method, ["jot_WeldMat"] = "", ["jot_WeldSilk"] = "", ["currUser"] = Gly };
            // Unlike Submit, this sends one flat object as strJson, with no rows array.
            Assert.Contains("焊接日报提交成功", await Call("WeldReportSubmit", ("strJson", System.Text.Json.JsonSerializer.Serialize(weld))));
            // The joint's daily report must belong to the project the joint is on, not the
            // welder's first project.
            Assert.Equal(s.ProjectId, Admin.Sql("SELECT r.ProjectId FROM HJGL_BO_WeldReportMain r JOIN HJGL_PW_JointInfo j ON j.DReportID = r.DReportID WHERE j.JOT_ID = @j", ("@j", jot)));
        }
    }

    [Fact]
    public async Task PreWeldRecordAuditedIntoADailyReport()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string isoId = await WeldingManageTests.PipelineWithJoints(web, s, "ISO-" + s.Code);
        string jot1 = WeldingManageTests.JotId(isoId, "1"), jot2 = WeldingManageTests.JotId(isoId, "2");
        // This call takes the joint id as a plain field and records only the joint.
        Assert.Contains("日报预提交成功", await Call("InsertPreWeldReportMain", ("jotId", jot1)));
        Assert.Contains("日报预提交成功", await Call("InsertPreWeldReportMain", ("jotId", jot2)));
        // The field client's record of the weld (its welders and data; InsertPreWeldReportMain records only the joint).
        Admin.Sql("UPDATE HJGL_BO_PreWeldReportMain SET JOT_CellWelderID = @w, JOT_FloorWelderID = @w, WLO_CodeID = 'S', JOT_Sch = 6, WME_ID = @m WHERE JOT_ID IN (@j, @k)",
            ("@w", s.Welder), ("@m", s.Method), ("@j", jot1), ("@k", jot2));
        // Joint 2's cell welder is another welder: the joint goes into that welder's own daily report.
        string welder2 = WeldingManageTests.SyncedWelder("W2" + s.Code, s.ProjectId);
        // Only joint 2's cell welder is changed; its floor welder stays the site's welder.
        Admin.Sql("UPDATE HJGL_BO_PreWeldReportMain SET JOT_CellWelderID = @w WHERE JOT_ID = @j", ("@w", welder2), ("@j", jot2));

        var page = await web.Open("HJGL/WeldingManage/PreWeldReportMain.aspx");
        // Selecting the pipeline in the tree lists its pre-weld records, one row per joint number.
        page = await web.PostBack(page, "tvControlItem", "Command$" + isoId);
        int row = Admin.RowIndexOf(page, "1");
        Assert.True(row >= 0, page.Text);
        // Both records audited together: each is marked audited.
        var done = await web.PostBack(page, page.NameOf("btnAudit"), "", new List<KeyValuePair<string, string>> { Admin.Select(page, row), Admin.Select(page, Admin.RowIndexOf(page, "2")) });
        Assert.Contains("已生成日报", Admin.Script(done));
        Assert.NotNull(Admin.Sql("SELECT AuditDate FROM HJGL_BO_PreWeldReportMain WHERE JOT_ID = @j", ("@j", jot1)));
        // The as cast makes a database null fail the check.
        Assert.NotNull(Admin.Sql("SELECT AuditDate FROM HJGL_BO_PreWeldReportMain WHERE JOT_ID = @j", ("@j", jot2)) as DateTime?);
        // Joint 1 lands in a daily report under the welder its record named.
        Assert.Equal(s.Welder, Admin.Sql("SELECT j.JOT_CellWelder FROM HJGL_PW_JointInfo j JOIN HJGL_BO_WeldReportMain r ON r.DReportID = j.DReportID WHERE j.JOT_ID = @j", ("@j", jot1)));
        Assert.NotNull(Admin.Sql("SELECT BatchDetailId FROM HJGL_BO_BatchDetail WHERE JOT_ID = @j", ("@j", jot1)));
        // Joint 2's report number starts with the site code and the second welder's code, which
        // shows it went into that welder's own daily report.
        Assert.StartsWith(s.Code + "-W2" + s.Code + "-", (string)Admin.Sql("SELECT r.JOT_DailyReportNo FROM HJGL_PW_JointInfo j JOIN HJGL_BO_WeldReportMain r ON r.DReportID = j.DReportID WHERE j.JOT_ID = @j", ("@j", jot2))!);
    }
}
