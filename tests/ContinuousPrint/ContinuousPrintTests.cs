using System.IO.Compression;
using Sggl.Tests.HJGL;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.ContinuousPrint;

/// <summary>Continuous printing of welding records (src/ContinuousPrint): every page opens and asks for a choice before
/// printing; the testing request print and its testing record, the pipe welding work record and the inspection record hold the joints
/// entered through the welding management pages; the repair and hardness requests print as their pages made them.</summary>
public class ContinuousPrintTests
{
    static readonly string[] Pages = { "CommissionRepairPrint", "HardnessCheckOrderPrint", "HardnessTestOrderPrint", "PipingSingleDiagramPrint",
        "TestOrderPrint", "TestRecordtPrint", "WeldingJointInspection", "WeldingRecordPrint" };

    [Fact]
    public async Task EveryPageOpensAndNothingChosenGivesTheMessage()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open($"ContinuousPrint/{name}.aspx");
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
            else if (name != "PipingSingleDiagramPrint" && !Admin.Script(await Admin.Click(web, page, name.StartsWith("Welding") ? "btnWeldingRecord" : "btnPrint")).Contains("最少选中一行"))
                failed.Add(name + ": no message");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>Opens a print page and chooses the site's project: its rows are listed.</summary>
    static async Task<Page> Choose(WebClient web, WeldingManageTests.Site s, string name, string listed)
    {
        string code = (string)Admin.Sql("SELECT ProjectCode FROM Base_Project WHERE ProjectId = @p", ("@p", s.ProjectId))!;
        var page = await Admin.Click(web, await web.Open($"ContinuousPrint/{name}.aspx"), "btnSubmit", new Dictionary<string, string> { ["txtProjectCode"] = code });
        page = await web.PostBack(page, "Grid1", $"RowClick${Admin.RowIndexOf(page, code)}");
        Assert.True(Admin.RowIndexOf(page, listed, "Grid2") >= 0, page.Text);
        return page;
    }

    /// <summary>Prints all the rows of the site's project on a print page; returns the workbook's strings.</summary>
    static async Task<string> Print(WebClient web, WeldingManageTests.Site s, string name, string button, string listed)
    {
        var page = await Choose(web, s, name, listed);
        using var book = new ZipArchive(new MemoryStream(await web.PostBackForBytes(page, page.NameOf(button), "")));
        return new StreamReader(book.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
    }

    [Fact]
    public async Task RequestAndItsTestingRecordPrintTheRequestedJoint()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        var (_, _, jot1) = await WeldingManageTests.RequestFromPoints(web, s);
        string trust = (string)Admin.Sql("SELECT CH_TrustID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))!;
        string trustCode = (string)Admin.Sql("SELECT CH_TrustCode FROM HJGL_CH_Trust WHERE CH_TrustID = @t", ("@t", trust))!;

        string strings = await Print(web, s, "TestOrderPrint", "btnPrint", trustCode);
        Assert.Contains(trustCode, strings);
        Assert.Contains("ISO-" + s.Code, strings);
        Assert.Contains("W" + s.Code, strings);
        Assert.NotNull(Admin.Sql("SELECT CH_PrintDate FROM HJGL_CH_Trust WHERE CH_TrustID = @t", ("@t", trust)) as DateTime?);
        // Printed requests are listed under "printed", no longer under "not printed".
        var page = await Choose(web, s, "TestOrderPrint", trustCode);
        Task<Page> Printed(string v) => web.PostBack(page, page.NameOf("drpIsPrint"), "", new Dictionary<string, string> { [page.NameOf("drpIsPrint")] = v }.ToList());
        Assert.True(Admin.RowIndexOf(await Printed("True"), trustCode, "Grid2") >= 0);
        Assert.True(Admin.RowIndexOf(await Printed("False"), trustCode, "Grid2") < 0);

        // Each print writes into a folder named by the second: the next one comes a second later.
        await Task.Delay(1100);
        // The testing record prints a radiography request by the seeded method's code (RT).
        Admin.Sql("UPDATE HJGL_CH_Trust SET CH_NDTMethod = '20d2cbca-8b3d-434b-b1c1-181796986fa5' WHERE CH_TrustID = @t", ("@t", trust));
        strings = await Print(web, s, "TestRecordtPrint", "btnPrint", trustCode);
        Assert.Contains("射 线 检 测 记 录", strings);
        Assert.Contains(trustCode, strings);
        Assert.Equal("系统管理员", Admin.Sql("SELECT Record_Printer FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1)));
    }

    /// <summary>A penetrant testing record (PT) prints the request date, the specification and the welder each under its title
    /// (in the first cell of its merged cells, the one a merged range shows).</summary>
    [Fact]
    public async Task PenetrantTestingRecordPrintsEachValueUnderItsTitle()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        var (_, _, jot1) = await WeldingManageTests.RequestFromPoints(web, s);
        string trust = (string)Admin.Sql("SELECT CH_TrustID FROM HJGL_CH_TrustItem WHERE JOT_ID = @j", ("@j", jot1))!;
        const string Pt = "5e0c2a71-0000-4000-8000-00000000e5a1";
        if (Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_BS_NDTType WHERE NDT_ID = @i", ("@i", Pt))) == 0)
            Admin.Sql("INSERT INTO HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name, SysType, ProjectSoft) VALUES (@i, 'PT', '渗透检测', '渗透检测', '1')", ("@i", Pt));
        Admin.Sql("UPDATE HJGL_CH_Trust SET CH_NDTMethod = @m WHERE CH_TrustID = @t", ("@m", Pt), ("@t", trust));
        await Task.Delay(1100);
        var page = await Choose(web, s, "TestRecordtPrint", (string)Admin.Sql("SELECT CH_TrustCode FROM HJGL_CH_Trust WHERE CH_TrustID = @t", ("@t", trust))!);
        var sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(new MemoryStream(await web.PostBackForBytes(page, page.NameOf("btnPrint"), ""))).GetSheetAt(0);
        Assert.Equal("委托日期", sheet.GetRow(4).GetCell(7).ToString());
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), sheet.GetRow(4).GetCell(8).ToString());
        Assert.Equal("焊工号", sheet.GetRow(17).GetCell(4).ToString());
        Assert.Equal("W" + s.Code, sheet.GetRow(18).GetCell(4).ToString());
    }

    [Fact]
    public async Task WeldingRecordAndInspectionRecordPrintTheWeldedJoints()
    {
        var s = WeldingManageTests.NewSite();
        using var web = await WeldingManageTests.Enter(s);
        await WeldingManageTests.RequestFromPoints(web, s);
        string strings = await Print(web, s, "WeldingRecordPrint", "btnWeldingRecord", "ISO-" + s.Code);
        Assert.Contains("管道焊接工作记录", strings);
        Assert.Contains("ISO-" + s.Code, strings);
        Assert.Contains("W" + s.Code, strings);
        Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), strings);

        // Closing the batch checked its joints visually: the inspection record of that check ticks them passed.
        await Task.Delay(1100);
        strings = await Print(web, s, "WeldingJointInspection", "btnWeldingRecord", "对接焊缝");
        Assert.Contains("ISO-" + s.Code, strings);
        Assert.Contains("W" + s.Code, strings);
        Assert.Contains("√", strings);
    }

    [Fact]
    public async Task RepairAndHardnessRequestsMadeThroughTheirPagesPrint()
    {
        // The rejected joint's repair request, made by welding management's RepairItemRecordTrust.
        var s = WeldingManageTests.NewSite();
        using (var web = await WeldingManageTests.Enter(s))
        {
            var (_, _, jot1) = await WeldingManageTests.RequestFromPoints(web, s);
            await WeldingManageTests.RepairRecord(web, s, jot1);
            var records = await web.PostBack(await web.Open("HJGL/WeldingManage/RepairItemRecordTrust.aspx"), "tvControlItem", "Command$" + s.ProjectId);
            Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, records, "btnSave", new Dictionary<string, string> { ["Grid1$cb11"] = Admin.RowIndexOf(records, "R1").ToString() })));
            string no = (string)Admin.Sql("SELECT CH_RepairNo FROM HJGL_CH_Repair WHERE JOT_ID = @j", ("@j", jot1))!;
            string strings = await Print(web, s, "CommissionRepairPrint", "btnPrint", no);
            Assert.Contains(no, strings);
            Assert.Contains("ISO-" + s.Code, strings);
            Assert.Contains("W" + s.Code, strings);
        }

        // The heat treated joint's hardness request, made by HotHardSet: its request and its check order.
        var (h, web2, _, requestId) = await RepairHotTests.HardnessRequest();
        using var _w = web2;
        string code = (string)Admin.Sql("SELECT HotHardCode FROM HJGL_CH_HardTestReport WHERE HardTestReportId = @r", ("@r", requestId))!;
        foreach (var name in new[] { "HardnessTestOrderPrint", "HardnessCheckOrderPrint" })
        {
            string strings = await Print(web2, h, name, "btnPrint", "里氏硬度");
            Assert.Contains(code, strings);
            Assert.Contains("ISO-" + h.Code, strings);
            await Task.Delay(1100);
        }
    }
}
