using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.PublicInfo;

/// <summary>Public information (src/PublicInfo): welding base lists, standards and laws registers, welding statistics.</summary>
public class PublicInfoTests
{
    static readonly string[] Pages =
    {
        "BaseInfo/Components.aspx", "BaseInfo/Control.aspx", "BaseInfo/Defect.aspx", "BaseInfo/Detection.aspx",
        "BaseInfo/Groove.aspx", "BaseInfo/PipingClass.aspx", "BaseInfo/TestStandard.aspx", "BaseInfo/TestStandardEdit.aspx",
        "BaseInfo/WelderViolationType.aspx", "BaseInfo/WelderViolationTypeEdit.aspx", "BaseInfo/WeldingMethod.aspx",
        "FileControl/CompanyStandards.aspx", "FileControl/CompanyStandardsEdit.aspx", "FileControl/CompanyStandardsView.aspx",
        "FileControl/DomesticLawsRegulations.aspx", "FileControl/DomesticLawsRegulationsEdit.aspx", "FileControl/DomesticLawsRegulationsView.aspx",
        "FileControl/DomesticStandards.aspx", "FileControl/DomesticStandardsEdit.aspx", "FileControl/DomesticStandardsView.aspx",
        "FileControl/ForeignStandards.aspx", "FileControl/ForeignStandardsEdit.aspx", "FileControl/ForeignStandardsView.aspx",
        "ProcessControl/StatisticsByMonthly.aspx", "ProcessControl/StatisticsByUnit.aspx", "ProcessControl/WelderRank.aspx",
    };

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        foreach (var url in Pages)
        {
            var page = await web.Open("PublicInfo/" + url);
            Assert.True(page.Status == 200 && !page.Url.AbsolutePath.Contains("OperationError") && page.Document.QuerySelector("form") != null,
                url + ": " + page.Text);
        }
    }
}

public class PublicInfoBaseListTests
{
    static async Task<Page> OpenWindow(WebClient web, Page page, string folder) =>
        await web.Open("PublicInfo/" + folder + "/" + Admin.WindowUrl(page));

    static KeyValuePair<string, string> Field(Page page, string id, string value) => new(page.NameOf(id), value);

    [Fact]
    public async Task PipingClassGetsADetailRow()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string id = Guid.NewGuid().ToString(), code = Admin.Unique("PC");
        Admin.Sql("INSERT INTO Base_PipingClass (PipingClassId, PipingClassCode, PipingClassName) VALUES (@id, @code, N'碳钢')", ("@id", id), ("@code", code));

        // The list's 条件设置 link opens the class's detail list; its 新增 opens the detail editor.
        var list = await web.Open("PublicInfo/BaseInfo/PipingClass.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtPipingClassCode"] = code });
        int row = Admin.RowIndexOf(list, code);
        string uid = list.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        var link = list.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{row}'] a.f-link").Single();
        string arg = System.Text.RegularExpressions.Regex.Match(link.GetAttribute("onclick")!, "Command\\$\\d+\\$\\d+").Value;
        var details = await OpenWindow(web, await web.PostBack(list, uid, arg), "BaseInfo");
        Assert.Contains(code, details.Text);
        var edit = await OpenWindow(web, await Admin.Click(web, details, "btnNew"), "BaseInfo");
        var fields = new Dictionary<string, string>
        {
            ["drpWeldTypeId"] = Admin.Option(edit, "drpWeldTypeId", "B"), ["drpDetectionTypeId"] = Admin.Option(edit, "drpDetectionTypeId", "RT"),
            ["drpDetectionRateId"] = Admin.Option(edit, "drpDetectionRateId", "20%"), ["drpAcceptLevel"] = "Ⅱ",
            ["txtSizeMin"] = "50", ["txtSizeMax"] = "20", ["txtThicknessMin"] = "3", ["txtThicknessMax"] = "12",
        };
        // A size range whose minimum is above its maximum is refused.
        Assert.Contains("管径校验", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        fields["txtSizeMax"] = "300";
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        details = await web.Open("PublicInfo/BaseInfo/PipingClassDetail.aspx?PipingClassId=" + id);
        int d = Admin.RowIndexOf(details, "RT");
        Assert.True(d >= 0, details.Text);
        var cells = details.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{d}'] td").Select(td => td.TextContent.Trim()).ToList();
        Assert.Contains("B", cells);
        Assert.Contains("20%", cells);
        Assert.Contains("Ⅱ", cells);

        // A class whose pipelines use it is not deleted.
        Admin.Sql("INSERT INTO Pipeline_Pipeline (PipelineId, PipelineCode, PipingClassId) VALUES (@p, 'L1', @id)", ("@p", Guid.NewGuid().ToString()), ("@id", id));
        list = await Admin.Click(web, list, "btnMenuDelete", new Dictionary<string, string> { [uid + "$sel"] = row.ToString() });
        Assert.Contains("已在【管线信息】中使用", Admin.Script(list));
    }

    [Fact]
    public async Task TestStandardAddedEditedAndDuplicateOrEmptyRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string name = Admin.Unique("GB/T 3323-");
        var edit = await web.Open("PublicInfo/BaseInfo/TestStandardEdit.aspx");
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name })));
        Assert.Contains("检测标准已存在", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name })));
        var empty = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = "" });
        Assert.Contains("检测标准: this field is required", empty.Html);

        // Edit from the list: the window opens the record, a new name is saved; then it is deleted.
        var list = await web.Open("PublicInfo/BaseInfo/TestStandard.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtTestStandardName"] = name });
        var sel = Admin.Select(list, Admin.RowIndexOf(list, name));
        edit = await OpenWindow(web, await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { sel }), "BaseInfo");
        Assert.Equal(name, edit.Value("txtTestStandardName"));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name + "A" })));
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtTestStandardName"] = name + "A" });
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, name + "A")) });
        Assert.Contains("删除成功", Admin.Script(list));
        Assert.Equal(-1, Admin.RowIndexOf(list, name + "A"));
    }

    [Fact]
    public async Task WelderViolationTypeAddedEditedFromTheListAndDuplicateRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string name = Admin.Unique("未戴面罩");
        var edit = await web.Open("PublicInfo/BaseInfo/WelderViolationTypeEdit.aspx");
        var fields = new Dictionary<string, string> { ["txtWelderViolationType"] = name, ["drpFlag"] = "2", ["txtRemark"] = "现场" };
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        edit = await web.Open("PublicInfo/BaseInfo/WelderViolationTypeEdit.aspx");
        Assert.Contains("违章类型已存在", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));

        var list = await web.Open("PublicInfo/BaseInfo/WelderViolationType.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["drpFlag"] = "2" });
        int row = Admin.RowIndexOf(list, name);
        Assert.Contains("严重违章", list.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{row}'] td").Select(td => td.TextContent).ToList());
        edit = await OpenWindow(web, await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) }), "BaseInfo");
        Assert.Equal(name, edit.Value("txtWelderViolationType"));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpFlag"] = "3" })));
        Assert.Equal("3", Admin.Sql("SELECT Flag FROM Base_WelderViolationType WHERE WelderViolationType = @n", ("@n", name)));
    }

    [Fact]
    public async Task BaseListsFindAndDeleteTheirRowsAndKeepThoseInUse()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string used = Admin.Unique("G"), free = Admin.Unique("G");
        foreach (var code in new[] { used, free })
            Admin.Sql("INSERT INTO Base_GrooveType (GrooveTypeId, GrooveTypeCode, GrooveTypeName) VALUES (@id, @code, N'V型')", ("@id", code), ("@code", code));
        Admin.Sql("INSERT INTO Pipeline_WeldJoint (WeldJointId, WeldJointCode, GrooveTypeId) VALUES (@id, 'W1', @g)", ("@id", Guid.NewGuid().ToString()), ("@g", used));

        var list = await web.Open("PublicInfo/BaseInfo/Groove.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtGrooveTypeCode"] = used });
        Assert.Equal(-1, Admin.RowIndexOf(list, free));
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, used)) });
        Assert.Contains("已在【焊口信息】中使用", Admin.Script(list));
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtGrooveTypeCode"] = free });
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, free)) });
        Assert.Contains("删除成功", Admin.Script(list));
        Assert.Equal(-1, Admin.RowIndexOf(list, free));
    }
}
