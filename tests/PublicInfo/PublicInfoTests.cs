/*
 * Integration tests that drive the public-information pages over HTTP with a logged-in WebClient,
 * then check the rendered pages, the scripts the server returns and the rows left in the database.
 * Admin.Sql seeds rows directly wherever the UI path that would create them is not the thing under
 * test. A save that succeeds is recognised by the returned script containing
 * F.activeHide('postback'. A refusal is recognised by its message text in that script, or in the
 * page HTML for required-field errors. The window-based pages are reached by reading the window
 * URL out of a postback response and opening it as a separate request.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.PublicInfo;

/// <summary>Public information (src/PublicInfo): welding base lists, standards and laws registers, welding statistics.</summary>
public class PublicInfoTests
{
    /// <summary>
    /// Paths relative to PublicInfo/ for every page that must render for an administrator, grouped
    /// by folder: base lists, file registers and process statistics.
    /// </summary>
    static readonly string[] Pages =
    {
        "BaseInfo/Components.aspx", "BaseInfo/Control.aspx", "BaseInfo/Defect.aspx", "BaseInfo/Detection.aspx",
        "BaseInfo/Groove.aspx", "BaseInfo/PipingClass.aspx", "BaseInfo/TestStandard.aspx", "BaseInfo/TestStandardEdit.aspx",
        "BaseInfo/WelderViolationType.aspx", "BaseInfo/WelderViolationTypeEdit.aspx", "BaseInfo/WeldingMethod.aspx",
        "BaseInfo/ComponentsEdit.aspx", "BaseInfo/ComponentsView.aspx", "BaseInfo/ControlEdit.aspx", "BaseInfo/ControlView.aspx",
        "BaseInfo/DefectEdit.aspx", "BaseInfo/DefectView.aspx", "BaseInfo/DetectionEdit.aspx", "BaseInfo/DetectionView.aspx",
        "BaseInfo/GrooveEdit.aspx", "BaseInfo/GrooveView.aspx", "BaseInfo/PipingClassEdit.aspx", "BaseInfo/PipingClassView.aspx",
        "BaseInfo/TestStandardView.aspx", "BaseInfo/WeldingMethodEdit.aspx", "BaseInfo/WeldingMethodView.aspx",
        "FileControl/CompanyStandards.aspx", "FileControl/CompanyStandardsEdit.aspx", "FileControl/CompanyStandardsView.aspx",
        "FileControl/DomesticLawsRegulations.aspx", "FileControl/DomesticLawsRegulationsEdit.aspx", "FileControl/DomesticLawsRegulationsView.aspx",
        "FileControl/DomesticStandards.aspx", "FileControl/DomesticStandardsEdit.aspx", "FileControl/DomesticStandardsView.aspx",
        "FileControl/ForeignStandards.aspx", "FileControl/ForeignStandardsEdit.aspx", "FileControl/ForeignStandardsView.aspx",
        "ProcessControl/StatisticsByMonthly.aspx", "ProcessControl/StatisticsByUnit.aspx", "ProcessControl/WelderRank.aspx",
    };

    /// <summary>
    /// A page counts as opened when it answers 200, its final URL does not contain OperationError
    /// and it renders a form element. The failure message carries the path and the page text.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        // One login serves the whole loop, because the same client is reused for every page.
        await web.LogInAsAdmin();
        foreach (var url in Pages)
        {
            var page = await web.Open("PublicInfo/" + url);
            // The check uses page.Url rather than the requested path, so an error page reached by
            // redirect still fails the assertion.
            Assert.True(page.Status == 200 && !page.Url.AbsolutePath.Contains("OperationError") && page.Document.QuerySelector("form") != null,
                url + ": " + page.Text);
        }
    }
}

/// <summary>
/// Add, edit, view, delete, import and in-use checks for the base-information lists. Each one runs
/// against rows the test creates itself.
/// </summary>
public class PublicInfoBaseListTests
{
    /// <summary>
    /// Admin.WindowUrl takes the window address out of a postback response. That address is
    /// resolved under PublicInfo/&lt;folder&gt;/, for example PublicInfo/BaseInfo/ followed by the
    /// window's page.
    /// </summary>
    static async Task<Page> OpenWindow(WebClient web, Page page, string folder) =>
        await web.Open("PublicInfo/" + folder + "/" + Admin.WindowUrl(page));

    /// <summary>
    /// Builds a form pair keyed by the control's posted name, as page.NameOf reports it, rather
    /// than by its short id.
    /// </summary>
    static KeyValuePair<string, string> Field(Page page, string id, string value) => new(page.NameOf(id), value);

    [Fact]
    public async Task PipingClassGetsADetailRow()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string id = Guid.NewGuid().ToString(), code = Admin.Unique("PC");
        // The class is inserted with a fresh GUID and code, so the detail URLs below can address
        // it by id.
        Admin.Sql("INSERT INTO Base_PipingClass (PipingClassId, PipingClassCode, PipingClassName) VALUES (@id, @code, N'碳钢')", ("@id", id), ("@code", code));

        // The list's 条件设置 link opens the class's detail list; its 新增 opens the detail editor.
        var list = await web.Open("PublicInfo/BaseInfo/PipingClass.aspx");
        // Filtering by the unique code leaves the seeded class findable in the grid.
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtPipingClassCode"] = code });
        int row = Admin.RowIndexOf(list, code);
        // The grid's data-uid is the postback target for commands raised from its rows.
        string uid = list.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        // Single makes the test fail if the row has no link, or more than one.
        var link = list.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{row}'] a.f-link").Single();
        // The link's onclick embeds a token of the form Command$<number>$<number>. That token is
        // posted back unchanged as the event argument.
        string arg = System.Text.RegularExpressions.Regex.Match(link.GetAttribute("onclick")!, "Command\\$\\d+\\$\\d+").Value;
        // Posting the row command returns a response that opens the class's detail window.
        var details = await OpenWindow(web, await web.PostBack(list, uid, arg), "BaseInfo");
        Assert.Contains(code, details.Text);
        var edit = await OpenWindow(web, await Admin.Click(web, details, "btnNew"), "BaseInfo");
        // Size minimum 50 with maximum 20 is deliberately inverted, so the first save must be
        // refused.
        var fields = new Dictionary<string, string>
        {
            ["drpWeldTypeId"] = Admin.Option(edit, "drpWeldTypeId", "B"), ["drpDetectionTypeId"] = Admin.Option(edit, "drpDetectionTypeId", "RT"),
            ["drpDetectionRateId"] = Admin.Option(edit, "drpDetectionRateId", "20%"), ["drpAcceptLevel"] = "Ⅱ",
            ["txtSizeMin"] = "50", ["txtSizeMax"] = "20", ["txtThicknessMin"] = "3", ["txtThicknessMax"] = "12",
        };
        // A size range whose minimum is above its maximum is refused.
        Assert.Contains("管径校验", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        // Raising the maximum to 300 gives the valid range 50–300, so the same fields now save.
        fields["txtSizeMax"] = "300";
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        // The detail list is opened directly by class id, so the new row is read from a fresh
        // page.
        details = await web.Open("PublicInfo/BaseInfo/PipingClassDetail.aspx?PipingClassId=" + id);
        int d = Admin.RowIndexOf(details, "RT");
        Assert.True(d >= 0, details.Text);
        // The matched row's cells are compared as trimmed text, so weld type, rate and level are
        // each checked as whole cell values.
        var cells = details.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{d}'] td").Select(td => td.TextContent.Trim()).ToList();
        Assert.Contains("B", cells);
        Assert.Contains("20%", cells);
        Assert.Contains("Ⅱ", cells);

        // The import template downloads; an imported sheet replaces the class's details.
        Assert.StartsWith("PK", (await Admin.Click(web, details, "btnDownLoad")).Html);
        // The imported row uses F, UT, 100% and Ⅰ, all different from the RT row saved above, so
        // the effect of the import can be told apart.
        var sheet = BaseInfo.Xlsx.Sheet(
            new[] { "PipingClassCode", "WeldTypeCode", "DetectionTypeCode", "DetectionRateCode", "DiaMin", "DiaMax", "ThicknessMin", "ThicknessMax", "AcceptLevel" },
            new[] { code, "F", "UT", "100%", "10", "100", "2", "8", "Ⅰ" });
        // The sheet is posted through the file field fuAttachUrl, with btnImport as the triggering
        // button.
        var imported = await BaseInfo.BaseInfoCrud.PostWithFile("PublicInfo/BaseInfo/PipingClassDetail.aspx?PipingClassId=" + id, "fuAttachUrl", "pc.xlsx", sheet, "btnImport");
        Assert.Contains("导入成功", imported);
        details = await web.Open("PublicInfo/BaseInfo/PipingClassDetail.aspx?PipingClassId=" + id);
        // UT present and RT gone together show that the import replaced the class's details
        // instead of adding to them.
        Assert.True(Admin.RowIndexOf(details, "UT") >= 0 && Admin.RowIndexOf(details, "RT") < 0, details.Text);

        // A class whose pipelines use it is not deleted.
        Admin.Sql("INSERT INTO Pipeline_Pipeline (PipelineId, PipelineCode, PipingClassId) VALUES (@p, 'L1', @id)", ("@p", Guid.NewGuid().ToString()), ("@id", id));
        // The grid row is selected by posting its index under the grid's uid with the suffix $sel,
        // on the list page that was queried earlier.
        list = await Admin.Click(web, list, "btnMenuDelete", new Dictionary<string, string> { [uid + "$sel"] = row.ToString() });
        Assert.Contains("已在【管线信息】中使用", Admin.Script(list));
    }

    [Fact]
    public async Task TestStandardAddedEditedAndDuplicateOrEmptyRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // The name is not filled in again after the first save, so this flow also covers a
        // duplicate name.
        string name = Admin.Unique("GB/T 3323-");
        var edit = await web.Open("PublicInfo/BaseInfo/TestStandardEdit.aspx");
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name })));
        // The same name a second time is refused with an exists message.
        Assert.Contains("检测标准已存在", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name })));
        var empty = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = "" });
        // An empty name is caught by required-field validation, which appears in the page HTML
        // rather than in a returned script.
        Assert.Contains("检测标准: this field is required", empty.Html);

        // Edit from the list: the window opens the record, a new name is saved; then it is deleted.
        var list = await web.Open("PublicInfo/BaseInfo/TestStandard.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtTestStandardName"] = name });
        // Admin.Select gives the form pair that selects the given grid row. Here it is posted
        // together with the edit button.
        var sel = Admin.Select(list, Admin.RowIndexOf(list, name));
        edit = await OpenWindow(web, await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { sel }), "BaseInfo");
        // The edit window loads the selected record, so its name field holds the saved name.
        Assert.Equal(name, edit.Value("txtTestStandardName"));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name + "A" })));
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtTestStandardName"] = name + "A" });
        // The list is queried for the renamed record first, so the delete finds the row by its new
        // name.
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, name + "A")) });
        Assert.Contains("删除成功", Admin.Script(list));
        // A RowIndexOf of -1 means the code no longer appears in the grid.
        Assert.Equal(-1, Admin.RowIndexOf(list, name + "A"));
    }

    [Fact]
    public async Task TestStandardEditSavesWithTheListsAddOrModifyRightOnly()
    {
        // A user holding the list's 增加 only: a new standard is saved, an existing one is not changed.
        using var web = new WebClient();
        // The new user holds only the 增加 button on the menu with this id. They log in with the
        // shared password.
        await web.LogIn(Admin.NewUserWithButtons(("E89298B1-10C7-4265-94E5-BE814B5C324F", "增加")).Account, WebClient.AdminPassword);
        string name = Admin.Unique("GB/T 9443-");
        var edit = await web.Open("PublicInfo/BaseInfo/TestStandardEdit.aspx");
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name })));
        // The id is read from the database, so the existing record can be opened for editing.
        string id = (string)Admin.Sql("SELECT TestStandardId FROM Base_TestStandard WHERE TestStandardName = @n", ("@n", name))!;
        edit = await web.Open("PublicInfo/BaseInfo/TestStandardEdit.aspx?testStandardId=" + id);
        // Saving an existing record needs a right the user lacks, so the save is refused.
        Assert.Contains("您没有这个权限", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtTestStandardName"] = name + "A" })));
        // The stored name is unchanged, so the refusal did not write anything.
        Assert.Equal(name, Admin.Sql("SELECT TestStandardName FROM Base_TestStandard WHERE TestStandardId = @id", ("@id", id)));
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
        // A fresh editor with no id is a new record, so saving the same name is a second insert,
        // and that insert is refused.
        edit = await web.Open("PublicInfo/BaseInfo/WelderViolationTypeEdit.aspx");
        Assert.Contains("违章类型已存在", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));

        var list = await web.Open("PublicInfo/BaseInfo/WelderViolationType.aspx");
        // The list is filtered by flag 2, the flag the record was saved with.
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["drpFlag"] = "2" });
        int row = Admin.RowIndexOf(list, name);
        // Flag value 2 is shown in the grid as the text 严重违章.
        Assert.Contains("严重违章", list.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{row}'] td").Select(td => td.TextContent).ToList());
        edit = await OpenWindow(web, await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) }), "BaseInfo");
        Assert.Equal(name, edit.Value("txtWelderViolationType"));
        // Only the flag is posted as changed. The name field keeps its loaded value, which is why
        // the later lookup by name still finds the row.
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["drpFlag"] = "3" })));
        Assert.Equal("3", Admin.Sql("SELECT Flag FROM Base_WelderViolationType WHERE WelderViolationType = @n", ("@n", name)));
    }

    [Fact]
    public async Task GrooveAddedEditedViewedAndDeletedAndDuplicateOrEmptyRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("V");
        var list = await web.Open("PublicInfo/BaseInfo/Groove.aspx");
        // The list's 新增 opens the empty editor window.
        var edit = await OpenWindow(web, await Admin.Click(web, list, "btnNew"), "BaseInfo");
        var fields = new Dictionary<string, string> { ["txtGrooveTypeCode"] = code, ["txtGrooveTypeName"] = "V型坡口" };
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        // A fresh blank editor is opened, so the duplicate check runs on another insert.
        edit = await web.Open("PublicInfo/BaseInfo/GrooveEdit.aspx");
        Assert.Contains("坡口代号已存在", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));
        // With the code already taken, a blank name is refused by required-field validation, shown
        // in the HTML.
        fields["txtGrooveTypeName"] = "";
        Assert.Contains("坡口名称: this field is required", (await Admin.Click(web, edit, "btnSave", fields)).Html);

        // The list's 编辑 opens the row in the window; a new name is saved and 查看 shows it.
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtGrooveTypeCode"] = code });
        // One selection serves the edit, view and delete postbacks below, since the list page is
        // not re-queried between them.
        var sel = new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, code)) };
        edit = await OpenWindow(web, await web.PostBack(list, list.NameOf("btnMenuEdit"), "", sel), "BaseInfo");
        Assert.Equal("V型坡口", edit.Value("txtGrooveTypeName"));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtGrooveTypeName"] = "U型坡口" })));
        // The view opens from the same list page after the edit, and it shows the renamed value.
        var view = await OpenWindow(web, await web.PostBack(list, list.NameOf("btnView"), "", sel), "BaseInfo");
        Assert.Equal("U型坡口", view.Value("txtGrooveTypeName"));
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", sel);
        Assert.Contains("删除成功", Admin.Script(list));
        Assert.Equal(-1, Admin.RowIndexOf(list, code));
    }

    [Fact]
    public async Task BaseListsFindAndDeleteTheirRowsAndKeepThoseInUse()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // Two distinct codes: one will be referenced by a weld joint and one left free.
        string used = Admin.Unique("G"), free = Admin.Unique("G");
        foreach (var code in new[] { used, free })
            Admin.Sql("INSERT INTO Base_GrooveType (GrooveTypeId, GrooveTypeCode, GrooveTypeName) VALUES (@id, @code, N'V型')", ("@id", code), ("@code", code));
        Admin.Sql("INSERT INTO Pipeline_WeldJoint (WeldJointId, WeldJointCode, GrooveTypeId) VALUES (@id, 'W1', @g)", ("@id", Guid.NewGuid().ToString()), ("@g", used));

        var list = await web.Open("PublicInfo/BaseInfo/Groove.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtGrooveTypeCode"] = used });
        // Querying by the used code leaves the free row out of the grid.
        Assert.Equal(-1, Admin.RowIndexOf(list, free));
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, used)) });
        // The referenced groove is kept, and the message names the weld-joint data that uses it.
        Assert.Contains("已在【焊口信息】中使用", Admin.Script(list));
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtGrooveTypeCode"] = free });
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, free)) });
        Assert.Contains("删除成功", Admin.Script(list));
        Assert.Equal(-1, Admin.RowIndexOf(list, free));

        // A defect that an inspection item lists among its defects is kept as well.
        string defect = Admin.Unique("D");
        // The defect's id and name are the same unique value.
        Admin.Sql("INSERT INTO Base_Defect (DefectId, DefectName) VALUES (@id, @id)", ("@id", defect));
        // CheckDefects holds a comma-separated list with the defect second. The in-use check must
        // therefore find a defect inside the list, not only as the whole value.
        Admin.Sql("INSERT INTO Batch_NDEItem (NDEItemID, CheckDefects) VALUES (@id, @d)", ("@id", Guid.NewGuid().ToString()), ("@d", "x," + defect));
        list = await Admin.Click(web, await web.Open("PublicInfo/BaseInfo/Defect.aspx"), "btnQuery", new Dictionary<string, string> { ["txtDefectName"] = defect });
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, defect)) });
        Assert.Contains("已在【检测信息】中使用", Admin.Script(list));
    }
}

/// <summary>
/// Tests for the standards and laws registers: saving records, uploading and downloading
/// attachments, refusing duplicates and listing records.
/// </summary>
public class PublicInfoDocumentTests
{
    /// <summary>
    /// Window URLs from the file pages are relative. This strips leading slashes and every "../",
    /// so "/../AttachFile/x.aspx" becomes "AttachFile/x.aspx", which is then opened from the site
    /// root.
    /// </summary>
    static string Local(string url) => url.TrimStart('/').Replace("../", "");

    [Fact]
    public async Task StandardDocumentWithItsFileUploadedViewedDownloadedAndDeleted()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("QB-"), name = "焊接工艺规程" + code;
        var fields = new Dictionary<string, string> { ["txtCompanyStandardsCode"] = code, ["txtCompanyStandardsName"] = name, ["txtAbstract"] = "管道焊接" };

        // 附件 saves the new record first and opens the upload window on it; a file is sent and saved there.
        var edit = await web.Open("PublicInfo/FileControl/CompanyStandardsEdit.aspx");
        // Clicking 附件 posts the filled fields and returns a page that opens the upload window.
        var win = await Admin.Click(web, edit, "btnAttachUrl", fields);
        var upload = await web.Open(Local(Admin.WindowUrl(win)));
        // The upload page's script carries a fileupload.ashx?param=… address. The capture takes
        // everything up to the closing quote.
        string param = System.Text.RegularExpressions.Regex.Match(upload.Html, "fileupload\\.ashx\\?param=([^']+)'").Groups[1].Value;
        var content = System.Text.Encoding.UTF8.GetBytes("GB 50236 welding procedure " + code);
        // The file is posted straight to the upload handler as a multipart field named "file".
        await web.PostFile("AttachFile/fileupload.ashx?param=" + param, "file", "wps.txt", content);
        // An empty target with the argument RebindGrid refreshes the upload grid, so the new file
        // shows up in it.
        upload = await web.PostBack(upload, "", "RebindGrid");
        Assert.True(Admin.RowIndexOf(upload, "wps.txt") >= 0, upload.Text);
        Assert.Contains("成功", Admin.Script(await Admin.Click(web, upload, "btnSave")));
        // The record is saved from the page returned by the 附件 click, with the same fields.
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, win, "btnSave", fields)));

        // A second record with the same code is refused.
        edit = await web.Open("PublicInfo/FileControl/CompanyStandardsEdit.aspx");
        // The same code on a new record is refused.
        Assert.Contains("公司标准编号已存在", Admin.Script(await Admin.Click(web, edit, "btnSave", fields)));

        // The list finds it; its view window shows it, and the file downloads from its attachment window.
        var list = await web.Open("PublicInfo/FileControl/CompanyStandards.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { ["txtCompanyStandardsCode"] = code });
        int row = Admin.RowIndexOf(list, code);
        Assert.True(row >= 0, list.Text);
        // The view window opens from the list's btnView postback, with the found row selected.
        var view = await web.Open("PublicInfo/FileControl/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnView"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) })));
        Assert.Equal(name, view.Value("txtCompanyStandardsName"));
        var files = await web.Open(Local(Admin.WindowUrl(await Admin.Click(web, view, "btnAttachUrl"))));
        int f = Admin.RowIndexOf(files, "wps.txt");
        // Among the row's links, the one whose text is 下载 is the download command.
        var link = files.Document.QuerySelectorAll($"[id$='Grid1_t'] tr.f-row[data-index='{f}'] a.f-link").First(a => a.TextContent.Trim() == "下载");
        string arg = System.Text.RegularExpressions.Regex.Match(link.GetAttribute("onclick")!, "Command\\$\\d+\\$\\d+").Value;
        var download = await web.PostBack(files, files.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!, arg);
        // The response body equals the uploaded text, so the stored file came back unchanged.
        Assert.Equal("GB 50236 welding procedure " + code, download.Html);

        // Deleted from the list.
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) });
        Assert.Contains("删除成功", Admin.Script(list));
        Assert.Equal(-1, Admin.RowIndexOf(list, code));
    }

    /// <summary>
    /// The three registers share one naming pattern. For ForeignStandards, for example, the test
    /// uses ForeignStandardsEdit.aspx, txtForeignStandardsCode and txtForeignStandardsName.
    /// </summary>
    [Theory]
    [InlineData("DomesticLawsRegulations")]
    [InlineData("DomesticStandards")]
    [InlineData("ForeignStandards")]
    public async Task OtherRegistersAddAndListARecord(string register)
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("D-");
        var edit = await web.Open($"PublicInfo/FileControl/{register}Edit.aspx");
        var saved = await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { [$"txt{register}Code"] = code, [$"txt{register}Name"] = "名称" + code });
        Assert.Contains("F.activeHide('postback'", Admin.Script(saved));
        var list = await web.Open($"PublicInfo/FileControl/{register}.aspx");
        list = await Admin.Click(web, list, "btnQuery", new Dictionary<string, string> { [$"txt{register}Code"] = code });
        Assert.True(Admin.RowIndexOf(list, code) >= 0, list.Text);
    }
}

/// <summary>
/// Checks of the monthly, per-unit and welder-rank statistics, before and after welding data is
/// seeded.
/// </summary>
public class PublicInfoStatisticsTests
{
    /// <summary>
    /// Rows whose data-index is -1 are left out. Numeric cells are divided by 1 with 33 decimal
    /// places, which strips trailing zeros: "75.00" becomes "75" and "10.0" becomes "10". Other
    /// cells stay as trimmed text.
    /// </summary>
    static List<string[]> Rows(Page page) =>
        page.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Where(tr => tr.GetAttribute("data-index") != "-1")
            .Select(tr => tr.QuerySelectorAll("td").Select(td => td.TextContent.Trim())
                .Select(v => decimal.TryParse(v, out var d) ? (d / 1.000000000000000000000000000000000m).ToString() : v).ToArray()).ToList();

    /// <summary>
    /// Opens a statistics page and runs BtnAnalyse with the given filters. It fails unless the
    /// answer is 200 and a grid was rendered.
    /// </summary>
    static async Task<Page> Analyse(WebClient web, string page, Dictionary<string, string> fields)
    {
        var p = await web.Open("PublicInfo/ProcessControl/" + page);
        p = await Admin.Click(web, p, "BtnAnalyse", fields);
        Assert.True(p.Status == 200 && p.Document.QuerySelector("[id$='Grid1_t']") != null, page + ": " + p.Html);
        return p;
    }

    [Fact]
    public async Task StatisticsAreEmptyWithoutWeldingDataAndCountJointsAndFilms()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string type = Admin.Unique("T");
        // A new project type is created, so the per-unit and rank filters see only the project
        // assigned to it below.
        Admin.Sql("INSERT INTO Base_ProjectType (ProjectTypeId, ProjectTypeName) VALUES (@id, @id)", ("@id", type));
        // Next has an exclusive upper bound, so the year falls between 2100 and 2899. The
        // empty-case assertions expect no welding data in that year.
        string y = Random.Shared.Next(2100, 2900).ToString();
        var year = new Dictionary<string, string> { ["txtYear"] = y };
        // The span covers the whole chosen year, January 1 to December 31.
        var span = new Dictionary<string, string> { ["txtStartDate"] = y + "-01-01", ["txtEndDate"] = y + "-12-31" };
        Assert.Empty(Rows(await Analyse(web, "StatisticsByMonthly.aspx", year)));
        Assert.Empty(Rows(await Analyse(web, "StatisticsByUnit.aspx", new(span) { ["drpProjectTypeId"] = type })));
        Assert.Empty(Rows(await Analyse(web, "WelderRank.aspx", new(span) { ["drpProjectTypeId"] = type })));

        // One joint of 10 dyne welded in March of that year by a welder of the unit, 4 films inspected, 3 passed.
        var project = Admin.NewProject();
        var unit = Admin.Builder;
        string welder = Admin.Unique("H"), daily = Guid.NewGuid().ToString(), joint = Guid.NewGuid().ToString(), trust = Guid.NewGuid().ToString();
        // The new project is given the new type, so the type filter includes it.
        Admin.Sql("UPDATE Base_Project SET ProjectTypeId = @t WHERE ProjectId = @p", ("@t", type), ("@p", project.Id));
        Admin.Sql("INSERT INTO Welder_Welder (WelderId, WelderCode, WelderName) VALUES (@id, @id, N'张三')", ("@id", welder));
        // The welding daily record dates the joint to March 5 of the chosen year and ties it to
        // the unit.
        Admin.Sql("INSERT INTO Pipeline_WeldingDaily (WeldingDailyId, WeldingDate, UnitId) VALUES (@id, @date, @u)", ("@id", daily), ("@date", y + "-03-05"), ("@u", unit.Id));
        // The joint records size 10 and the welder as its backing welder. That is the link the
        // rank report shows.
        Admin.Sql("INSERT INTO Pipeline_WeldJoint (WeldJointId, ProjectId, WeldJointCode, Size, WeldingDailyId, BackingWelderId) VALUES (@id, @p, 'W1', 10, @d, @w)",
            ("@id", joint), ("@p", project.Id), ("@d", daily), ("@w", welder));
        Admin.Sql("INSERT INTO Batch_BatchTrustItem (TrustBatchItemId, WeldJointId) VALUES (@id, @j)", ("@id", trust), ("@j", joint));
        // The inspection links to the joint through the trust item. It records 4 films, 3 of them
        // passed, and 3 of 4 gives the 75 in every report.
        Admin.Sql("INSERT INTO Batch_NDEItem (NDEItemID, TrustBatchItemId, TotalFilm, PassFilm) VALUES (@id, @t, 4, 3)", ("@id", Guid.NewGuid().ToString()), ("@t", trust));

        var monthly = await Analyse(web, "StatisticsByMonthly.aspx", year);
        // The first cell is empty, hence the leading "|". The month shows as y-03, and 1 joint,
        // size 10, 4 films and 3 passed give 75.
        Assert.Equal($"|1|{project.Code}|项目{project.Code}|{y}-03|1|10|4|3|75", string.Join("|", Rows(monthly).Single()));
        // The export reuses the year filter and returns an HTML table, with a 焊接 header spanning
        // two columns and the month cell.
        var xls = await Admin.Click(web, monthly, "btnOut", year);
        Assert.Contains("<th colspan=\"2\" style=\"text-align:center;\">焊接</th>", xls.Html);
        Assert.Contains($"<td>{y}-03</td>", xls.Html);
        var byUnit = Rows(await Analyse(web, "StatisticsByUnit.aspx", new(span) { ["drpProjectTypeId"] = type })).Single();
        // The per-unit row shows the builder unit's name, the size 10 and the pass rate 75.
        Assert.Equal("|1|施工单位|0|10|0|75", string.Join("|", byUnit));
        var rank = Rows(await Analyse(web, "WelderRank.aspx", new(span) { ["drpProjectTypeId"] = type })).Single();
        // The rank row lists the welder by code and name, with the same joint, size, film and pass
        // figures.
        Assert.Equal($"|1|{welder}|张三|1|10|4|3|75", string.Join("|", rank));
    }
}
