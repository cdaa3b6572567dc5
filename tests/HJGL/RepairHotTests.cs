/*
 * Integration tests that drive module 3's repair, hardness and heat treatment pages the way a
 * browser would, by posting form fields and control events through a logged-in WebClient, then
 * check the outcome with Admin.Sql. Each postback is built from the page returned by the step
 * before, so the steps in a test only work in the order written. States that other pages normally
 * make, such as a weld report id, a rejected check item or a repair record, are written straight
 * into the database first. HeatTreatmentTrust builds a pipeline and a heat treatment trust through
 * the pages, and HardnessRequest builds a hardness request on top of it. Both hand their WebClient
 * to the caller, which disposes it. WrittenBack reads the value a picker window returns to its
 * opener.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>Repairs, hardness tests and heat treatment of module 3 (src/HJGL/RepairManage, HotHardManage,
/// HotProessManage): every page opens; a repair request for a rejected joint and its result; a heat treatment request,
/// its record and result; the hardness request made of it, its values, result and report.</summary>
public class RepairHotTests
{
    /// <summary>
    /// Opens every .aspx page in the three folders and collects every failure, so one run reports
    /// all broken pages at once.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        // The pages show the project the user entered module 3 with.
        using var web = await WeldingManageTests.Enter(WeldingManageTests.NewSite());
        // Each entry is the page name, its HTTP status and the first line of its text, which is
        // enough to tell which page failed and how.
        var failed = new List<string>();
        // The folders are read from the source tree, four levels above the test binaries, so a
        // newly added page is checked without listing it here.
        foreach (var folder in new[] { "RepairManage", "HotHardManage", "HotProessManage" })
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL", folder), "*.aspx"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // The page is requested as a plain GET, so only its first load runs.
                var page = await web.Open($"HJGL/{folder}/{name}.aspx");
                // A page fails if its status is not 200, if it has no form1 element (it did not
                // render as a normal page), or if its HTML contains OperationError.
                if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                    failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
            }
        // The message joins all failures, one per line.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>The value a window writes back to its opener (F.writeBack).</summary>
    internal static string WrittenBack(Page page)
    {
        // The first match is either ["value"] or ("value"). Group 1 captures the bracket form and
        // group 2 the parenthesis form. For F.writeBack(["abc"]), the scan reaches the bracket,
        // group 1 matches and "abc" is returned.
        var m = System.Text.RegularExpressions.Regex.Match(Admin.Script(page), "\\[\"([^\"]*)\"\\]|\\(\"([^\"]*)\"\\)");
        // Group 1 wins when it matched with text. Otherwise group 2's value is used, which is an
        // empty string when it did not match, so a script with neither form yields "".
        return m.Groups[1].Success && m.Groups[1].Value != "" ? m.Groups[1].Value : m.Groups[2].Value;
    }

    /// <summary>A pipeline whose joint 1 is welded and needs stress relief (its heat treatment types, "4"), put into a
    /// heat treatment trust through HotProessTrustEdit and its joint window; returns the site, pipeline, joint and trust.</summary>
    internal static async Task<(WeldingManageTests.Site S, WebClient Web, string IsoId, string Jot, string TrustId)> HeatTreatmentTrust()
    {
        // Each call makes its own site, so codes and ids in the queries below belong to this run
        // only.
        var s = WeldingManageTests.NewSite();
        var web = await WeldingManageTests.Enter(s);
        string isoId = await WeldingManageTests.PipelineWithJoints(web, s, "ISO-" + s.Code);
        // JotId looks up joint number "1" of the new pipeline.
        string jot = WeldingManageTests.JotId(isoId, "1");
        // A DReportID marks joint 1 as welded, and ProessTypes '4' is the stress relief type.
        // Without these the joint picker would have nothing to offer. 'R' + @c is SQL string
        // concatenation.
        Admin.Sql("UPDATE HJGL_PW_JointInfo SET ProessTypes = '4', DReportID = 'R' + @c WHERE JOT_ID = @j", ("@c", s.Code), ("@j", jot));

        // The tree's Command event on the project node selects the project, which btnNew needs
        // before it will open the edit window.
        var list = await web.PostBack(await web.Open("HJGL/HotProessManage/HotProessTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // WindowUrl takes the URL the returned script opens, relative to the page's folder.
        var edit = await web.Open("HJGL/HotProessManage/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")));
        // The unit is keyed by its full posted name and is sent with every postback below, so the
        // selection survives each round trip.
        var unit = new Dictionary<string, string> { [edit.NameOf("drpUnit")] = Admin.Builder.Id };
        // Posting ckSelect with a unit opens the joint picker window for that unit.
        var pick = await web.Open("HJGL/HotProessManage/" + Admin.WindowUrl(await web.PostBack(edit, edit.NameOf("ckSelect"), "", unit.ToList())));
        // Row "1" is joint number 1. Select checks that grid row before btnAccept is posted.
        pick = await web.PostBack(pick, pick.NameOf("btnAccept"), "", new[] { Admin.Select(pick, Admin.RowIndexOf(pick, "1")) }.ToList());
        // The picker returns the joint id alone, because this joint has no repair. Compare
        // RepairHeatTreatmentTrustTakesTheRepairedJoint.
        Assert.Equal(jot, WrittenBack(pick));
        // This stands in for the browser closing the picker: Window1's Close event is posted with
        // hdItemsString set to the written-back value, which is how the edit page learns the
        // chosen joints.
        edit = await web.PostBack(edit, edit.NameOf("Window1"), "Close", new Dictionary<string, string>(unit) { [edit.NameOf("hdItemsString")] = jot }.ToList());
        // The stress relief checkbox is found by its value among the cblProessTypes boxes. First
        // throws if the list has no such entry.
        var box = edit.Document.QuerySelectorAll("input[type=checkbox]").First(i => (i.GetAttribute("name") ?? "").Contains("cblProessTypes") && i.GetAttribute("value") == "消应力热处理");
        // Only the unit and the checkbox are posted. The test relies on the trust code and other
        // fields being filled by the page itself.
        var saved = await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string>(unit) { [box.GetAttribute("name")!] = "消应力热处理" }.ToList());
        Assert.Contains("提交成功", Admin.Script(saved));
        // Finding the trust through an item with type '4' also proves that the chosen type reached
        // the joint's item.
        string trustId = (string)Admin.Sql("SELECT HotProessTrustId FROM HJGL_CH_HotProessTrustItem WHERE JOT_ID = @j AND ProessTypes = '4'", ("@j", jot))!;
        // The WebClient is not disposed here, because the caller goes on using the same session.
        return (s, web, isoId, jot, trustId);
    }

    [Fact]
    public async Task HeatTreatmentRequestRecordAndResult()
    {
        // The pipeline id and the trust's own discards are not needed. Only the project, joint and
        // trust id are used.
        var (s, web, _, jot, trustId) = await HeatTreatmentTrust();
        // Disposes the client that HeatTreatmentTrust created.
        using var _w = web;
        var list = await web.Open("HJGL/HotProessManage/HotProessTrust.aspx");
        // The trust node only exists under the expanded project node, so Expand must come before
        // Command.
        list = await web.PostBack(list, "tvControlItem", "Expand$" + s.ProjectId);
        list = await web.PostBack(list, "tvControlItem", "Command$" + trustId);
        // The trust's grid shows its item with the stress relief type.
        Assert.True(Admin.RowIndexOf(list, "消应力热处理") >= 0, list.Text);
        // A second trust under the same code is refused.
        var again = await web.Open($"HJGL/HotProessManage/HotProessTrustEdit.aspx?HotProessTrustId=&ProjectId={s.ProjectId}");
        // The code is read from the database, because the edit page generated it.
        string code = (string)Admin.Sql("SELECT HotProessTrustCode FROM HJGL_CH_HotProessTrust WHERE HotProessTrustId = @t", ("@t", trustId))!;
        // Saving a blank trust under the existing code must be refused.
        Assert.Contains("委托单号已存在", Admin.Script(await Admin.Click(web, again, "btnSave", new Dictionary<string, string> { ["txtHotProessTrustCode"] = code })));

        // The record: the joint's points (column 7), date (12) and curve number (13) entered in the project's heat treatment rows.
        var record = await web.PostBack(await web.Open("HJGL/HotProessManage/HotProessManageEdit.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // Grid editors post as Grid1$e$row$column, so the pipeline's row index gives the field
        // names below.
        int row = Admin.RowIndexOf(record, "ISO-" + s.Code);
        Assert.True(row >= 0, record.Text);
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, record, "btnSave", new Dictionary<string, string>
            { [$"Grid1$e${row}$7"] = "4", [$"Grid1$e${row}$12"] = DateTime.Today.ToString("yyyy-MM-dd"), [$"Grid1$e${row}$13"] = "QX-" + s.Code })));
        // The curve number is stored on the joint's stress relief item.
        Assert.Equal("QX-" + s.Code, Admin.Sql("SELECT RecordChartNo FROM HJGL_HotProessItem WHERE JOT_ID = @j AND ProessTypes = '4'", ("@j", jot)));
        // Saving the record creates the joint's result row with IsNeedHardTest set. Assert.Equal
        // compares the boxed value, so a missing row (null) fails.
        Assert.Equal(true, Admin.Sql("SELECT IsNeedHardTest FROM HJGL_CH_HotProessResult WHERE JOT_ID = @j", ("@j", jot)));

        // The result: passed.
        var result = await web.Open("HJGL/HotProessManage/HotProessResult.aspx");
        row = Admin.RowIndexOf(result, "ISO-" + s.Code);
        Assert.True(row >= 0, result.Text);
        // Picks the row's cbIsOK box by position. This assumes the grid renders one such box per
        // row, in row order.
        var ok = result.Document.QuerySelectorAll("input[type=checkbox]").Where(i => (i.GetAttribute("name") ?? "").EndsWith("cbIsOK")).ElementAt(row);
        var need = result.Document.QuerySelectorAll("input[type=checkbox]").Where(i => (i.GetAttribute("name") ?? "").EndsWith("cbIsNeedHardTest")).ElementAt(row);
        // Posting "on" for both boxes marks the joint passed and still needing a hardness test.
        var saved = await Admin.Click(web, result, "btnSave", new Dictionary<string, string> { [ok.GetAttribute("name")!] = "on", [need.GetAttribute("name")!] = "on" });
        Assert.Contains("提交成功", Admin.Script(saved));
        Assert.Equal(true, Admin.Sql("SELECT IsOK FROM HJGL_CH_HotProessResult WHERE JOT_ID = @j", ("@j", jot)));
        // The pass is copied onto the joint itself, not only onto the result row.
        Assert.Equal(true, Admin.Sql("SELECT HotProessResultOK FROM HJGL_PW_JointInfo WHERE JOT_ID = @j", ("@j", jot)));
    }

    /// <summary>The heat treated joint's hardness request (its weld and heat affected zone) made by HotHardSet; returns
    /// the site, client, joint and request.</summary>
    internal static async Task<(WeldingManageTests.Site S, WebClient Web, string Jot, string RequestId)> HardnessRequest()
    {
        // Reuses the trust fixture. The pipeline and trust ids are not needed here.
        var (s, web, _, jot, _) = await HeatTreatmentTrust();
        // The stress relief recorded (its curve number: HeatTreatmentRequestRecordAndResult enters it through the page).
        Admin.Sql("UPDATE HJGL_HotProessItem SET RecordChartNo = 'QX' WHERE JOT_ID = @j", ("@j", jot));
        // HotHardSet lists the project's heat treated joints once its tree node is chosen.
        var set = await web.PostBack(await web.Open("HJGL/HotHardManage/HotHardSet.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // The selected pipeline row becomes the only posted field, and btnGenerating makes the
        // request from it.
        var made = await Admin.Click(web, set, "btnGenerating", new Dictionary<string, string>(new[] { Admin.Select(set, Admin.RowIndexOf(set, "ISO-" + s.Code)) }));
        Assert.Contains("成功生成硬度检测记录", Admin.Script(made));
        // The request is found as the project's FileType 'T' row. This relies on the fresh site's
        // project having no other.
        return (s, web, jot, (string)Admin.Sql("SELECT HardTestReportId FROM HJGL_CH_HardTestReport WHERE ProjectId = @p AND FileType = 'T'", ("@p", s.ProjectId))!);
    }

    [Fact]
    public async Task HardnessRequestAddedByHand()
    {
        // The site supplies the steel used as the material.
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        var requests = await web.Open("HJGL/HotHardManage/HotHardManageEdit.aspx");
        // btnNew's window is the request's edit page.
        var edit = await web.Open("HJGL/HotHardManage/" + Admin.WindowUrl(await Admin.Click(web, requests, "btnNew")));
        var fields = new Dictionary<string, string> { ["txtHotHardCode"] = "YD-" + s.Code, ["txtMaterialStandard"] = "HB≤200", ["txtTestStandard"] = "GB/T17394.1-2014" };
        // The same fields without a material must be refused.
        Assert.Contains("请选择材质", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        // The material chosen (it fills the standard from the steel's), then the standard entered.
        edit = await web.PostBack(edit, edit.NameOf("ddlSTE"), "", new Dictionary<string, string> { [edit.NameOf("ddlSTE")] = s.Steel }.ToList());
        // The material's postback has already filled the standard, and the posted fields then set
        // the code and standards.
        var saved = await Admin.Click(web, edit, "btnSave", fields);
        Assert.Contains("提交成功", Admin.Script(saved));
        // The saved window writes the new request id back to its opener.
        string id = WrittenBack(saved);
        // The window closed: the list shows the new request; it is listed under its project.
        requests = await web.PostBack(requests, requests.NameOf("Window1"), "Close$", new Dictionary<string, string> { [requests.NameOf("hdHardTestReportId")] = id }.ToList());
        // Closing Window1 with hdHardTestReportId set, as the client would, makes the list show
        // the new request.
        Assert.Contains("YD-" + s.Code, requests.Text);
        // One query checks steel, project and standard together. A mismatch in any of them returns
        // null, which fails the comparison.
        Assert.Equal(s.Steel, Admin.Sql("SELECT STE_ID FROM HJGL_CH_HardTestReport WHERE HardTestReportId = @r AND ProjectId = @p AND TestStandard = 'GB/T17394.1-2014'",
            ("@r", id), ("@p", s.ProjectId)));
        // The tree lists only the project chosen in drpProjectId, so the project is chosen before
        // its node is expanded.
        requests = await web.PostBack(requests, requests.NameOf("drpProjectId"), "", new Dictionary<string, string> { [requests.NameOf("drpProjectId")] = s.ProjectId }.ToList());
        requests = await web.PostBack(requests, "tvControlItem", "Expand$" + s.ProjectId);
        // The request's node is found by its code text, and its id is the request id.
        Assert.Equal(id, Admin.NodeId(requests, "tvControlItem", "YD-" + s.Code));
    }

    [Fact]
    public async Task HardnessRequestWithResultsShowsInItsReport()
    {
        // The request was generated from the heat treated joint by HardnessRequest.
        var (s, web, jot, requestId) = await HardnessRequest();
        using var _w = web;
        var requests = await web.Open("HJGL/HotHardManage/HotHardManageEdit.aspx");
        requests = await web.PostBack(requests, requests.NameOf("drpProjectId"), "", new Dictionary<string, string> { [requests.NameOf("drpProjectId")] = s.ProjectId }.ToList());
        requests = await web.PostBack(requests, "tvControlItem", "Expand$" + s.ProjectId);
        requests = await web.PostBack(requests, "tvControlItem", "Command$" + requestId);
        // The generated request includes a heat affected zone part.
        Assert.True(Admin.RowIndexOf(requests, "热影响区") >= 0, requests.Text);

        // Its values (columns 9 to 11 of each part) and its result: passed. Saved first with the second part's values
        // still empty: all six rows and the stored test rate stay.
        Admin.Sql("UPDATE HJGL_CH_HardTestReport SET TestRate = '100%' WHERE HardTestReportId = @r", ("@r", requestId));
        // The values are entered on the request's own report edit page.
        var values = await web.Open($"HJGL/HotHardManage/HardTestReportEdit.aspx?HardTestReportId={requestId}");
        // The material and standard are posted with every save.
        var fields = new Dictionary<string, string> { ["ddlSTE"] = s.Steel, ["txtMaterialStandard"] = "HB≤200" };
        // Row 0 gets 159, 160 and 161 in columns 9, 10 and 11.
        for (int col = 9; col <= 11; col++)
            fields[$"Grid1$e$0${col}"] = (150 + col).ToString();
        values = await Admin.Click(web, values, "btnSave", fields);
        Assert.Contains("提交成功", Admin.Script(values));
        // A partial save must not lose rows: the request still has six item rows.
        Assert.Equal(6, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_CH_HardTestReportItem WHERE HardTestReportId = @r", ("@r", requestId))));
        // The test rate set by SQL above survives a save that never posts it.
        Assert.Equal("100%", Admin.Sql("SELECT TestRate FROM HJGL_CH_HardTestReport WHERE HardTestReportId = @r", ("@r", requestId)));
        // Now rows 0 and 1 both get the three values.
        for (int row = 0; row < 2; row++)
            for (int col = 9; col <= 11; col++)
                fields[$"Grid1$e${row}${col}"] = (150 + col).ToString();
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, values, "btnSave", fields)));
        // Two grid rows times three columns account for all six item rows having a hardness value.
        Assert.Equal(6, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_CH_HardTestReportItem WHERE HardTestReportId = @r AND HardNessValue IS NOT NULL", ("@r", requestId))));
        // A request with values is kept.
        Assert.Contains("已录入数据，无法删除", Admin.Script(await Admin.Click(web, requests, "btnDelete")));

        // The hardness result page lists requests under tvHardTestTrust, a different tree name
        // from the other pages.
        var result = await web.Open("HJGL/HotHardManage/HardTestResult.aspx");
        result = await web.PostBack(result, result.NameOf("drpProjectId"), "", new Dictionary<string, string> { [result.NameOf("drpProjectId")] = s.ProjectId }.ToList());
        result = await web.PostBack(result, "tvHardTestTrust", "Expand$" + s.ProjectId);
        result = await web.PostBack(result, "tvHardTestTrust", "Command$" + requestId);
        // Row "1" is joint number 1.
        int r = Admin.RowIndexOf(result, "1");
        Assert.True(r >= 0, result.Text);
        // cb4 is a checkbox column posted as the row indexes shown and the row indexes checked.
        // Posting r in both marks that row passed.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, result, "btnSave", new Dictionary<string, string> { ["Grid1$cb4$shown"] = r.ToString(), ["Grid1$cb4"] = r.ToString() })));
        Assert.Equal(true, Admin.Sql("SELECT IsOK FROM HJGL_CH_HardTestResult WHERE HardTestReportId = @r AND JOT_ID = @j", ("@r", requestId), ("@j", jot)));
        // The pass is copied onto the joint.
        Assert.Equal(true, Admin.Sql("SELECT HardTestResultOK FROM HJGL_PW_JointInfo WHERE JOT_ID = @j", ("@j", jot)));

        // The report made of the joint's rows lists it with its values.
        var report = await web.PostBack(await web.Open("HJGL/HotHardManage/HardReportSet.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // The report is made from the weld row ("焊缝").
        int weld = Admin.RowIndexOf(report, "焊缝");
        // The selected weld row is posted with values 171, 172 and 173 in columns 4, 5 and 6.
        var pick = new Dictionary<string, string>(new[] { Admin.Select(report, weld) })
            { [$"Grid1$e${weld}$4"] = "171", [$"Grid1$e${weld}$5"] = "172", [$"Grid1$e${weld}$6"] = "173" };
        Assert.Contains("成功生成硬度检测报告", Admin.Script(await Admin.Click(web, report, "btnGenerating", pick)));
        // The generated report is the project's FileType 'R' row, distinct from the request's 'T'.
        string reportId = (string)Admin.Sql("SELECT HardTestReportId FROM HJGL_CH_HardTestReport WHERE ProjectId = @p AND FileType = 'R'", ("@p", s.ProjectId))!;
        var reports = await web.Open("HJGL/HotHardManage/HardTestReport.aspx");
        reports = await web.PostBack(reports, reports.NameOf("drpProjectId"), "", new Dictionary<string, string> { [reports.NameOf("drpProjectId")] = s.ProjectId }.ToList());
        reports = await web.PostBack(reports, "tvControlItem", "Command$" + reportId);
        int line = Admin.RowIndexOf(reports, "焊缝");
        // RowIndexOf gives the first row containing the text, so requiring 172 on the weld row's
        // index ties the value to that row.
        Assert.True(line >= 0 && Admin.RowIndexOf(reports, "172") == line, reports.Text);
    }

    [Fact]
    public async Task RepairOfRejectedJointRequestedAndItsResultEntered()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        // RequestFromPoints returns the pipeline, batch and joint of a check request.
        var (isoId, batchId, jot) = await WeldingManageTests.RequestFromPoints(web, s);
        // The check item of the joint links the repair record to its request.
        string itemId = (string)Admin.Sql("SELECT CH_TrustItemID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot))!;
        // The joint rejected and its repair record, as CheckManage and its RepairNotice make them (CheckTests); the
        // project's check unit (type 8).
        Admin.Sql("UPDATE HJGL_CH_TrustItem SET States = '4' WHERE CH_TrustItemID = @i", ("@i", itemId));
        // The first repair record, R1, with a crack as its defect, under the site's radiographic
        // method.
        Admin.Sql("INSERT INTO HJGL_CH_RepairItemRecord (RepairItemRecordId, ProjectId, ISO_ID, JOT_ID, FilmNum, TrustItemID, BatchId, NDT_ID, RepairMark, DefectNature) " +
            "VALUES (@r, @p, @iso, @j, '1', @i, @b, @n, 'R1', '裂纹')", ("@r", Guid.NewGuid().ToString()), ("@p", s.ProjectId), ("@iso", isoId), ("@j", jot), ("@i", itemId), ("@b", batchId), ("@n", s.Rt));
        // The owner unit is registered as the project's check unit, so the repair's check unit
        // list has something to choose.
        Admin.Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (@i, @p, @u, '8')", ("@i", Guid.NewGuid().ToString()), ("@p", s.ProjectId), ("@u", Admin.Owner.Id));

        // The repair request of the record (welding management's RepairItemRecordTrust), listed by 返修委托.
        var records = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecordTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // Checking the R1 row in column 11 and saving creates the repair.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, records, "btnSave", new Dictionary<string, string> { ["Grid1$cb11"] = Admin.RowIndexOf(records, "R1").ToString() })));
        string repairId = (string)Admin.Sql("SELECT CH_RepairID FROM HJGL_CH_Repair WHERE JOT_ID = @j", ("@j", jot))!;
        // The repair node in RepairManageEdit's tree lists the record's defect.
        var list = await web.PostBack(await web.Open("HJGL/RepairManage/RepairManageEdit.aspx"), "tvControlItem", "Command$" + repairId);
        Assert.True(Admin.RowIndexOf(list, "裂纹") >= 0, list.Text);
        var edit = await web.Open("HJGL/RepairManage/" + Admin.WindowUrl(await Admin.Click(web, list, "btnEdit")));
        // A save with only the acceptance grade must be refused.
        Assert.Contains("请选择检测单位", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpCH_AcceptGrade"] = "Ⅱ" })));
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpCH_AcceptGrade"] = "Ⅱ", ["drpCH_CheckUnit"] = Admin.Owner.Id })));
        // The chosen check unit is stored on the repair.
        Assert.Equal(Admin.Owner.Id, Admin.Sql("SELECT CH_CheckUnit FROM HJGL_CH_Repair WHERE CH_RepairID = @r", ("@r", repairId)));

        // The repaired film rated again (column 17 pass, 20 crack): failed, so its submit makes the second repair's notice,
        // which prints.
        var rating = await web.Open($"HJGL/RepairManage/QualityRating.aspx?repairItemId={Admin.Sql("SELECT CH_RepairItemId FROM HJGL_CH_RepairItem WHERE CH_RepairID = @r", ("@r", repairId))}");
        // Row "1" is the film number of the record.
        Assert.True(Admin.RowIndexOf(rating, "1") >= 0, rating.Text);
        // Marked for remake (column 18) without its remake record: refused, and nothing of the row is saved.
        Assert.Contains("重拍口需先编辑重拍记录", Admin.Script(await Admin.Click(web, rating, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$17"] = "不合格", ["Grid1$cb18$shown"] = "0", ["Grid1$cb18"] = "0" })));
        // The as string cast yields null for a missing row or a non-string value, so this holds
        // only when no IsPass text was stored.
        Assert.Null(Admin.Sql("SELECT IsPass FROM HJGL_BO_QualityRatingRepair WHERE CH_RepairItemId = (SELECT CH_RepairItemId FROM HJGL_CH_RepairItem WHERE CH_RepairID = @r)", ("@r", repairId)) as string);
        // Column 17 is set to not passed, and column 20, crack, is checked for row 0.
        rating = await Admin.Click(web, rating, "btnSave", new Dictionary<string, string> { ["Grid1$e$0$17"] = "不合格", ["Grid1$cb20$shown"] = "0", ["Grid1$cb20"] = "0" });
        Assert.Contains("提交成功", Admin.Script(rating));
        // Submitting a failed rating creates the next repair record.
        rating = await Admin.Click(web, rating, "btnSubmit");
        // The new record has mark R2.
        string notice = (string)Admin.Sql("SELECT RepairItemRecordId FROM HJGL_CH_RepairItemRecord WHERE JOT_ID = @j AND RepairMark = 'R2'", ("@j", jot))!;
        // The defect is carried over to the new record.
        Assert.Equal("裂纹", Admin.Sql("SELECT DefectNature FROM HJGL_CH_RepairItemRecord WHERE RepairItemRecordId = @r", ("@r", notice)));
        var print = await web.Open($"HJGL/RepairManage/RepairNoticePrint.aspx?repairItemRecordId={notice}");
        // The printed notice shows its mark.
        Assert.Contains("R2", print.Text);

        // Its result: the repaired joint passed; the rejected check item passes with it.
        var result = await web.PostBack(await web.Open("HJGL/RepairManage/RepairResultManage.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        Assert.True(Admin.RowIndexOf(result, "裂纹") >= 0, result.Text);
        // The pass choice is the cblCheckState radio button whose value is "2".
        var passed = result.Document.QuerySelectorAll("input[type=radio]").First(i => (i.GetAttribute("name") ?? "").EndsWith("cblCheckState") && i.GetAttribute("value") == "2");
        await web.PostBack(result, result.NameOf("btnSave"), "", new Dictionary<string, string> { [passed.GetAttribute("name")!] = "2" }.ToList());
        // Value "2" is stored on the repair item and on the original check item.
        Assert.Equal("2", Admin.Sql("SELECT States FROM HJGL_CH_RepairItem WHERE CH_RepairID = @r", ("@r", repairId)));
        Assert.Equal("2", Admin.Sql("SELECT States FROM HJGL_CH_TrustItem WHERE CH_TrustItemID = @i", ("@i", itemId)));
        // The as DateTime? cast is non-null only when a date was stored, so this proves that
        // saving the result set a feedback date.
        Assert.NotNull(Admin.Sql("SELECT FeedbackDate FROM HJGL_CH_RepairItem WHERE CH_RepairID = @r", ("@r", repairId)) as DateTime?);
    }

    [Fact]
    public async Task NonRtRepairListOpensTheRatingWindowOfItsBatchPipelineAndMethod()
    {
        // This test covers the repair rating list for methods other than radiography.
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        var (isoId, batchId, jot) = await WeldingManageTests.RequestFromPoints(web, s);
        // ut is the id of a new ultrasonic method made for this test.
        string itemId = (string)Admin.Sql("SELECT CH_TrustItemID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot))!, ut = Guid.NewGuid().ToString();
        // An ultrasonic repair record (as RepairNotice makes them) requested through RepairItemRecordTrust.
        Admin.Sql("INSERT INTO HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name) VALUES (@i, @c, @c)", ("@i", ut), ("@c", "UT" + s.Code));
        // The repair record uses the ultrasonic method instead of s.Rt, so the non-radiographic
        // list takes it.
        Admin.Sql("INSERT INTO HJGL_CH_RepairItemRecord (RepairItemRecordId, ProjectId, ISO_ID, JOT_ID, FilmNum, TrustItemID, BatchId, NDT_ID, RepairMark, DefectNature) " +
            "VALUES (@r, @p, @iso, @j, '1', @i, @b, @n, 'R1', '裂纹')", ("@r", Guid.NewGuid().ToString()), ("@p", s.ProjectId), ("@iso", isoId), ("@j", jot), ("@i", itemId), ("@b", batchId), ("@n", ut));
        var records = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecordTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // Requesting the record makes it visible to NonRTQualityRating.
        await Admin.Click(web, records, "btnSave", new Dictionary<string, string> { ["Grid1$cb11"] = Admin.RowIndexOf(records, "R1").ToString() });

        var list = await web.PostBack(await web.Open("HJGL/RepairManage/NonRTQualityRating.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        // The list row is found by the method's code.
        int row = Admin.RowIndexOf(list, "UT" + s.Code);
        Assert.True(row >= 0, list.Text);
        Assert.DoesNotContain("btnSave", list.Text); // its designer has no 保存: the handler reads another grid's rows
        // btnEdit with the selected row returns the rating window's URL.
        string window = Admin.WindowUrl(await Admin.Click(web, list, "btnEdit", new Dictionary<string, string>(new[] { Admin.Select(list, row) })));
        // The URL in the script is HTML-decoded before comparing, so any entities, such as those
        // between query parameters, become plain characters. It must carry the batch, the pipeline
        // and the method.
        Assert.Equal($"QualityRating.aspx?BatchId={batchId}&ISO_ID={isoId}&NDT={ut}", System.Net.WebUtility.HtmlDecode(window));
        var rating = await web.Open("HJGL/RepairManage/" + System.Net.WebUtility.HtmlDecode(window));
        // The window opened from that URL lists film number 1.
        Assert.True(Admin.RowIndexOf(rating, "1") >= 0, rating.Text);
    }

    [Fact]
    public async Task RepairHeatTreatmentTrustTakesTheRepairedJoint()
    {
        // Unlike the other heat treatment tests, this one uses RepairHotProessTrust.
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        string isoId = await WeldingManageTests.PipelineWithJoints(web, s, "ISO-" + s.Code);
        // record is the repair record id, which is chosen up front so the written-back value can
        // be predicted.
        string jot = WeldingManageTests.JotId(isoId, "1"), record = Guid.NewGuid().ToString();
        // Joint 1 is marked welded and as needing stress relief, as in HeatTreatmentTrust.
        Admin.Sql("UPDATE HJGL_PW_JointInfo SET ProessTypes = '4', DReportID = 'R' + @c WHERE JOT_ID = @j", ("@c", s.Code), ("@j", jot));
        // The joint's first repair (the record CheckManage's RepairNotice makes).
        Admin.Sql("INSERT INTO HJGL_CH_RepairItemRecord (RepairItemRecordId, ProjectId, ISO_ID, JOT_ID, RepairMark) VALUES (@r, @p, @i, @j, 'R1')",
            ("@r", record), ("@p", s.ProjectId), ("@i", isoId), ("@j", jot));

        // Choosing the project enables btnNew.
        var list = await web.PostBack(await web.Open("HJGL/HotProessManage/RepairHotProessTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
        var edit = await web.Open("HJGL/HotProessManage/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")));
        var unit = new Dictionary<string, string> { [edit.NameOf("drpUnit")] = Admin.Builder.Id };
        var pick = await web.Open("HJGL/HotProessManage/" + Admin.WindowUrl(await web.PostBack(edit, edit.NameOf("ckSelect"), "", unit.ToList())));
        // The repaired joint appears in the picker as its joint number followed by the repair
        // mark: "1" and "R1" give "1R1".
        pick = await web.PostBack(pick, pick.NameOf("btnAccept"), "", new[] { Admin.Select(pick, Admin.RowIndexOf(pick, "1R1")) }.ToList());
        // For a repaired joint the picker writes back the joint id and the repair record id,
        // joined by a comma.
        Assert.Equal(jot + "," + record, WrittenBack(pick));
        // The comma pair is passed on unchanged as the edit page's item string.
        edit = await web.PostBack(edit, edit.NameOf("Window1"), "Close", new Dictionary<string, string>(unit) { [edit.NameOf("hdItemsString")] = jot + "," + record }.ToList());
        var box = edit.Document.QuerySelectorAll("input[type=checkbox]").First(i => (i.GetAttribute("name") ?? "").Contains("cblProessTypes") && i.GetAttribute("value") == "消应力热处理");
        var saved = await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string>(unit) { [box.GetAttribute("name")!] = "消应力热处理" }.ToList());
        Assert.Contains("提交成功", Admin.Script(saved));
        // The item points at the repair record through TrustItemID, and its trust has TrustType
        // "2".
        Assert.Equal("2", Admin.Sql("SELECT t.TrustType FROM HJGL_CH_HotProessTrust t JOIN HJGL_CH_HotProessTrustItem i ON i.HotProessTrustId = t.HotProessTrustId WHERE i.TrustItemID = @r AND i.ProessTypes = '4'", ("@r", record)));
    }
}
