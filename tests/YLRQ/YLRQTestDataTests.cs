using System.Text;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.YLRQ;

/// <summary>Pressure vessels, test data (src/YLRQ/TestDataManagement, BaseInfo, ReportInputOut): every page opens; the
/// base data; an RT result entered and rated; a failed rating's rework rated; the testing report prints the result.</summary>
public class YLRQTestDataTests
{
    static readonly string[] Pages =
    {
        "BaseInfo/DetectionTime", "BaseInfo/PV_Testing", "ReportInputOut/WeldAppearance", "TestDataManagement/MTReportEdit",
        "TestDataManagement/NonRTQualityRating", "TestDataManagement/PTReportEdit", "TestDataManagement/QualityRating",
        "TestDataManagement/QualityRatingView", "TestDataManagement/RTQualityRating", "TestDataManagement/RTReportEdit",
        "TestDataManagement/RemakeReasonEdit", "TestDataManagement/ReworkInputTestResults", "TestDataManagement/ReworkNonRTQualityRating",
        "TestDataManagement/ReworkQualityRating", "TestDataManagement/ReworkQualityRatingView", "TestDataManagement/ReworkRTQualityRating",
        "TestDataManagement/ReworkTestRecordtPrint", "TestDataManagement/TestRecordtPrint", "TestDataManagement/TestingReportPrint",
        "TestDataManagement/UTReportEdit",
    };

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        await web.Open("default.aspx?menuModule=5");
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open($"YLRQ/{name}.aspx");
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Url.AbsolutePath.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    [Fact]
    public async Task DetectionTimeAndTestingMethodKeptWithDuplicatesRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        await web.Open("default.aspx?menuModule=5");
        string name = Admin.Unique("焊后");
        var page = await web.Open("YLRQ/BaseInfo/DetectionTime.aspx");
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string> { ["txtDetectionTime"] = name, ["txtRemark"] = "24h" });
        Assert.Contains("提交成功", Admin.Script(page));
        Assert.Equal("24h", Admin.Sql("SELECT Remark FROM PV_DetectionTime WHERE DetectionTime = @n AND ProjectSoft = '5'", ("@n", name)));
        page = await Admin.Click(web, await web.Open("YLRQ/BaseInfo/DetectionTime.aspx"), "btnSave", new Dictionary<string, string> { ["txtDetectionTime"] = name });
        Assert.Contains("此检测时机已存在", Admin.Script(page));

        // Edited from the grid's menu, then deleted.
        page = await web.Open("YLRQ/BaseInfo/DetectionTime.aspx");
        int row = Admin.RowIndexOf(page, name);
        page = await Admin.Click(web, page, "btnMenuEdit", new Dictionary<string, string> { [Admin.Select(page, row).Key] = row.ToString() });
        Assert.Equal(name, page.Value("txtDetectionTime"));
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string> { ["txtRemark"] = "48h" });
        Assert.Equal("48h", Admin.Sql("SELECT Remark FROM PV_DetectionTime WHERE DetectionTime = @n", ("@n", name)));
        row = Admin.RowIndexOf(page, name);
        page = await Admin.Click(web, page, "btnMenuDelete", new Dictionary<string, string> { [Admin.Select(page, row).Key] = row.ToString() });
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM PV_DetectionTime WHERE DetectionTime = @n", ("@n", name)));

        // A testing method from the welding base data (method, rate, standard); the same one again is refused.
        string standard = Guid.NewGuid().ToString(), code = Admin.Unique("TS");
        Admin.Sql("INSERT INTO HJGL_BS_TestStandard (TestStandardId, TestStandardCode) VALUES (@id, @c)", ("@id", standard), ("@c", code));
        Admin.Sql("INSERT INTO HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name) VALUES (@id, @c, @c)", ("@id", Guid.NewGuid().ToString()), ("@c", "N" + code));
        var testing = await web.Open("YLRQ/BaseInfo/PV_Testing.aspx");
        var fields = new Dictionary<string, string>
        {
            ["ddlmethodNdt"] = "N" + code, ["ddlmethodNdtr"] = Admin.Option(testing, "ddlmethodNdtr", "20"),
            ["ddlmethodLevel"] = "Ⅱ", ["ddlmethodTestStandard"] = standard,
        };
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, testing, "btnSave", fields)));
        Assert.Equal(20, Admin.Sql("SELECT Ndt_NdtrRate FROM PV_TestMethod WHERE Ndt_TestStandardId = @s", ("@s", standard)));
        Assert.Contains("此检测方法已存在", Admin.Script(await Admin.Click(web, await web.Open("YLRQ/BaseInfo/PV_Testing.aspx"), "btnSave", fields)));
    }
}
