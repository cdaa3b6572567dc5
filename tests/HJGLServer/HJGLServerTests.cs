/*
 * Integration tests that drive the welding base-data pages of the HJGLServer module over HTTP with
 * a logged-in WebClient and check what the server returns. Pages, postbacks and file uploads go
 * through the WebClient, while helpers on Admin pull values out of the responses: the script it
 * returned, a grid row's index, an option's value or a window's URL. Each test makes its own
 * records under a code from Admin.Unique, so reruns and other tests do not collide. Some checks
 * read the database directly through Admin.Sql.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGLServer;

/// <summary>Welding base data of module 2 (src/HJGLServer): every page opens; a material class and group with a
/// material in it; a welding procedure added, edited and deleted; duplicates and empty fields refused.</summary>
public class HJGLServerTests
{
    /// <summary>
    /// Page paths relative to HJGLServer/, each opened by EveryPageOpens with ".aspx" added.
    /// </summary>
    static readonly string[] Pages =
    {
        "BaseInfo/Groove", "BaseInfo/HotProcessCard", "BaseInfo/HotProcessCardEdit", "BaseInfo/JointImage",
        "BaseInfo/JointImageEdit", "BaseInfo/JointImageItem", "BaseInfo/Material", "BaseInfo/MaterialClass",
        "BaseInfo/MaterialCompare", "BaseInfo/MaterialGroup", "BaseInfo/Standard", "BaseInfo/TestStandard",
        "BaseInfo/Testing", "BaseInfo/Weld", "BaseInfo/WeldControl", "BaseInfo/WeldingMethod",
        "WeldingManage/TestingParameters", "WeldingManage/TestingParametersEdit",
        "WeldingManage/WeldingProcedure", "WeldingManage/WeldingProcedureEdit", "WeldingManage/WeldingProcedureIn",
    };

    /// <summary>
    /// Opens every page and collects the failures instead of stopping at the first one, so a single
    /// run reports all broken pages.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open($"HJGLServer/{name}.aspx");
            // A page counts as broken when its status is not 200 or it has no #form1 element. The
            // failure line keeps only the first line of the response text, to keep the report
            // short.
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // The joined failure list is the assertion message, so the report names every failing page
        // with its status.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>Saves the inline edit form of a base data page; returns the page that comes back.</summary>
    static Task<Page> Save(WebClient web, Page page, Dictionary<string, string> fields) => Admin.Click(web, page, "btnSave", fields);

    /// <summary>
    /// Builds the chain class, then group, then material under one unique code, then checks that
    /// the class cannot be deleted while it is in use.
    /// </summary>
    [Fact]
    public async Task MaterialClassAndGroupHoldAMaterial()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // The same code serves as class code, group code and material code. They live on separate
        // pages, so reusing it only collides when a page is deliberately saved twice.
        string code = Admin.Unique("C");

        var classes = await web.Open("HJGLServer/BaseInfo/MaterialClass.aspx");
        // The group and material pages look the class up by the name "类别"+code, so that name must
        // be unique too.
        classes = await Save(web, classes, new() { ["txtMaterialClassCode"] = code, ["txtMaterialClass"] = "类别" + code });
        Assert.Contains("提交成功", Admin.Script(classes));
        Assert.True(Admin.RowIndexOf(classes, code) >= 0, classes.Text);
        // Saving the same class code again, even with another name, must come back with the
        // duplicate-code message.
        Assert.Contains("此类别编号已存在", Admin.Script(await Save(web, classes, new() { ["txtMaterialClassCode"] = code, ["txtMaterialClass"] = "x" })));

        var groups = await web.Open("HJGLServer/BaseInfo/MaterialGroup.aspx");
        groups = await Save(web, groups, new()
        {
            ["txtMaterialGroupCode"] = code, ["txtMaterialGroup"] = "组别" + code,
            ["drpMaterialClassId"] = Admin.Option(groups, "drpMaterialClassId", "类别" + code),
        });
        Assert.Contains("提交成功", Admin.Script(groups));
        // The group grid shows the class name rather than its code, so the row is looked up by
        // "类别"+code.
        Assert.True(Admin.RowIndexOf(groups, "类别" + code) >= 0, groups.Text);

        // The material: choosing the class narrows the groups to that class's.
        var steels = await web.Open("HJGLServer/BaseInfo/Material.aspx");
        // Posts back with drpMaterialClass as the event target and the new class selected, the way
        // the dropdown's change event would. The reply carries the narrowed group list.
        steels = await web.PostBack(steels, steels.NameOf("drpMaterialClass"), "", new Dictionary<string, string>
            { [steels.NameOf("drpMaterialClass")] = Admin.Option(steels, "drpMaterialClass", "类别" + code) });
        // Exactly two options are expected. The fresh class has only one group, so any group of
        // another class appearing in the list would raise the count.
        Assert.Equal(2, steels.Document.QuerySelectorAll($"select[name='{steels.NameOf("drpMaterialGroup")}'] option").Length);
        // Options are read from the page returned by the class postback, because the page opened
        // before it does not list the new group.
        steels = await Save(web, steels, new()
        {
            ["txtSte_Code"] = code, ["txtSte_Name"] = "Q235" + code, ["ddlSteType"] = "FeⅠ",
            ["drpMaterialClass"] = Admin.Option(steels, "drpMaterialClass", "类别" + code),
            ["drpMaterialGroup"] = Admin.Option(steels, "drpMaterialGroup", "组别" + code),
        });
        Assert.Contains("提交成功", Admin.Script(steels));
        // The material grid is searched by the group name, which also checks that the group was
        // saved on the material.
        Assert.True(Admin.RowIndexOf(steels, "组别" + code) >= 0, steels.Text);
        // A second material with the same Ste_Code is refused with the duplicate message.
        Assert.Contains("此材质代号已存在", Admin.Script(await Save(web, steels, new() { ["txtSte_Code"] = code, ["txtSte_Name"] = "x" })));

        // A class in use is not deleted.
        classes = await web.Open("HJGLServer/BaseInfo/MaterialClass.aspx");
        // Selects the class row and posts the context menu's delete, as a right-click delete
        // would.
        var menu = await web.PostBack(classes, classes.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>>
            { Admin.Select(classes, Admin.RowIndexOf(classes, code)) });
        // The row is still in the grid that comes back, because the class has a group and a
        // material under it.
        Assert.True(Admin.RowIndexOf(menu, code) >= 0, menu.Text);
    }

    /// <summary>
    /// Walks a welding procedure through the list's window: refused without a material, then added,
    /// edited through the context menu, and finally deleted.
    /// </summary>
    [Fact]
    public async Task WeldingProcedureIsAddedEditedAndDeleted()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("WPS");
        var steels = await web.Open("HJGLServer/BaseInfo/Material.aspx");
        // A material named "钢"+code is created first, so that drpSteel1 in the edit window has an
        // option to pick.
        await Save(web, steels, new() { ["txtSte_Code"] = code, ["txtSte_Name"] = "钢" + code });

        var list = await web.Open("HJGLServer/WeldingManage/WeldingProcedure.aspx");
        // btnNew answers with a script that opens the edit window. Admin.WindowUrl takes the
        // window's relative URL from that script, and the URL is resolved under WeldingManage/.
        var edit = await web.Open("HJGLServer/WeldingManage/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")));
        // Saving with only the code, and no first material, is refused with the "材质1不能为空" message.
        Assert.Contains("材质1不能为空", Admin.Script(await Save(web, edit, new() { ["txtWeldingProcedureCode"] = code })));
        var done = await Save(web, edit, new()
        {
            ["txtWeldingProcedureCode"] = code, ["drpSteel1"] = Admin.Option(edit, "drpSteel1", "钢" + code),
            ["txtMinImpactDia"] = "57", ["cbkIsHotTreatment"] = "on",
        });
        // A reply script with F.activeHide('postback' means the window saved, closed itself and
        // asked its parent to post back.
        Assert.Contains("F.activeHide('postback'", Admin.Script(done));
        // Posting Close$ to Window1 does what the browser would do after that close: the list
        // refreshes, and the new row can then be found.
        list = await web.PostBack(list, "Window1", "Close$");
        int row = Admin.RowIndexOf(list, code);
        Assert.True(row >= 0, list.Text);

        // Edit through the context menu: the window opens on the record.
        var open = await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) });
        edit = await web.Open("HJGLServer/WeldingManage/" + Admin.WindowUrl(open));
        Assert.Equal(code, edit.Value("txtWeldingProcedureCode"));
        // Only the start "57" is checked, since the field may come back formatted with decimals.
        Assert.StartsWith("57", edit.Value("txtMinImpactDia"));
        // The code is renamed to code+"E", so the searches that follow can tell the edited record
        // from the original.
        done = await Save(web, edit, new() { ["txtWeldingProcedureCode"] = code + "E", ["txtRemark"] = "改" });
        Assert.Contains("F.activeHide('postback'", Admin.Script(done));
        list = await web.PostBack(list, "Window1", "Close$");
        row = Admin.RowIndexOf(list, code + "E");
        Assert.True(row >= 0, list.Text);

        // The delete reply is the refreshed list, so the row's absence can be checked on it
        // directly.
        list = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) });
        Assert.True(Admin.RowIndexOf(list, code + "E") < 0, list.Text);
    }

    [Fact]
    public async Task TestingParametersAreAddedWithTheListsAddRightOnly()
    {
        // A unique specification keeps the row count at zero until this test adds a row.
        string spec = Admin.Unique("Φ");
        // Counts the parameter rows with this specification directly in the database; the helper
        // is called again after each save.
        string Count() => Admin.Sql("SELECT COUNT(*) FROM HJGL_WeldingManage_TestingParameters WHERE WeldSpecification = @s", ("@s", spec))!.ToString()!;
        using var web = new WebClient();
        // The user comes from Admin.NewUserWithButtons and logs in with the administrator's
        // password.
        await web.LogIn(Admin.NewUserWithButtons().Account, WebClient.AdminPassword);
        var edit = await web.Open("HJGLServer/WeldingManage/TestingParametersEdit.aspx");
        // This user's save is refused with the "您没有这个权限" message, and the count that follows shows
        // nothing was written.
        Assert.Contains("您没有这个权限", Admin.Script(await Save(web, edit, new() { ["txtWeldSpecification"] = spec })));
        Assert.Equal("0", Count());

        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        edit = await admin.Open("HJGLServer/WeldingManage/TestingParametersEdit.aspx");
        // The administrator's save of the same specification closes the window with a postback,
        // and the count becomes 1.
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Save(admin, edit, new() { ["txtWeldSpecification"] = spec })));
        Assert.Equal("1", Count());
    }

    /// <summary>
    /// Imports a spreadsheet of two procedures, one valid and one whose material is unknown. Only
    /// the valid row must reach the list.
    /// </summary>
    [Fact]
    public async Task WeldingProceduresAreImported()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("WPI");
        // The material must exist before the import, since rows are matched to materials by name.
        await Save(web, await web.Open("HJGLServer/BaseInfo/Material.aspx"), new() { ["txtSte_Code"] = code, ["txtSte_Name"] = "钢" + code });
        var list = await web.Open("HJGLServer/WeldingManage/WeldingProcedure.aspx");
        var import = await web.Open("HJGLServer/WeldingManage/" + Admin.WindowUrl(await Admin.Click(web, list, "btnImport")));
        // The sheet has the list's columns (序号, 焊评编号, 编制日期, 材质1 ...); a row of a 材质 not known is left out and told.
        var sheet = BaseInfo.Xlsx.Sheet(new[] { "序号", "焊评编号", "编制日期", "材质1" },
            new[] { "1", code, "2024-05-06", "钢" + code }, new[] { "2", code + "X", "", "无此钢" + code });
        // Posts the workbook through the FileExcel field, as a click on imgbtnImport would.
        var done = await web.PostBackFile(import, import.NameOf("imgbtnImport"), "FileExcel", "wps.xlsx", sheet);
        // One row imported ("导入1条"), and the reply also names row 3 and the material it could not
        // find.
        Assert.Contains("导入1条", Admin.Script(done));
        Assert.Contains("第3行：材质1[无此钢" + code + "]不存在", Admin.Script(done));
        list = await web.Open("HJGLServer/WeldingManage/WeldingProcedure.aspx");
        Assert.True(Admin.RowIndexOf(list, code) >= 0, list.Text);
        // The imported procedure shows its material by name in the list.
        Assert.True(Admin.RowIndexOf(list, "钢" + code) >= 0, list.Text);
        // The rejected row's code+"X" must not appear in the list.
        Assert.True(Admin.RowIndexOf(list, code + "X") < 0, list.Text);
    }

    /// <summary>
    /// Clicking upload on a sketch that was never saved must save it, and a later 保存 must update
    /// that same record rather than insert a second one.
    /// </summary>
    [Fact]
    public async Task NewJointImageUploadedThenSavedIsOneRecord()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string name = Admin.Unique("接头");
        // 上传简图 on a new sketch saves it and opens the uploader on its key; 保存 afterwards updates that record.
        var edit = await web.Open("HJGLServer/BaseInfo/JointImageEdit.aspx");
        // UploadAttach is clicked with only the name filled in; the reply opens the attachment
        // window.
        edit = await Admin.Click(web, edit, "UploadAttach", new Dictionary<string, string> { ["txtJointImageName"] = name });
        string sql = "SELECT JointImageId FROM HJGL_WeldingProcedure_JointImage WHERE JointImageName = @n";
        // The window URL carries toKeyId= with the id of the record just created, followed by "&".
        // So the uploader is bound to the row that the upload click saved.
        Assert.Contains("toKeyId=" + Admin.Sql(sql, ("@n", name)) + "&", Admin.WindowUrl(edit));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Save(web, edit, new() { ["txtJointImageName"] = name, ["txtRemark"] = "改" })));
        // Replacing the selected column with COUNT(*) reuses the lookup by name. A count of 1
        // means the later save updated the record instead of adding a copy.
        Assert.Equal(1L, Convert.ToInt64(Admin.Sql(sql.Replace("JointImageId", "COUNT(*)"), ("@n", name))));
    }

    /// <summary>
    /// Creates a sketch, uploads an image into its attachment window, and checks that the list's
    /// read-only view shows the file.
    /// </summary>
    [Fact]
    public async Task JointImageIsUploadedAndShown()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string name = Admin.Unique("接头");
        var list = await web.Open("HJGLServer/BaseInfo/JointImage.aspx");
        var edit = await web.Open("HJGLServer/BaseInfo/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Save(web, edit, new() { ["txtJointImageName"] = name })));
        list = await web.PostBack(list, "Window1", "Close$");
        // The row index is taken from the list refreshed after the window closed, and it is used
        // for the edit and view postbacks that follow.
        int row = Admin.RowIndexOf(list, name);

        // The sketch is uploaded from its edit window into the attachment window (AttachFile/webuploader).
        edit = await web.Open("HJGLServer/BaseInfo/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnMenuEdit"), "",
            new List<KeyValuePair<string, string>> { Admin.Select(list, row) })));
        // The edit window's UploadAttach opens the attachment window; its URL is resolved under
        // BaseInfo/.
        var uploader = await web.Open("HJGLServer/BaseInfo/" + Admin.WindowUrl(await Admin.Click(web, edit, "UploadAttach")));
        // The uploader page holds the handler's address in a single-quoted string,
        // fileupload.ashx?param=...; the regex captures it with its parameters.
        string handler = System.Text.RegularExpressions.Regex.Match(uploader.Html, @"'(fileupload\.ashx\?param=[^']+)'").Groups[1].Value;
        // The bytes of the image posted as sketch.png.
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
        // The handler path is resolved against the uploader page's URL, and the file is posted as
        // field "file". The upload must return status 200.
        Assert.Equal(200, await web.PostFile(new Uri(uploader.Url, handler).ToString(), "file", "sketch.png", png));
        // A RebindGrid postback refreshes the uploader's grid so it lists the uploaded file before
        // it is saved.
        uploader = await web.PostBack(uploader, "", "RebindGrid");
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, uploader, "btnSave")));

        // The list's link shows it (read-only window) and the file downloads.
        var rowLink = list.Document.QuerySelectorAll($"tr[data-index='{row}'] a").First(a => a.TextContent.Trim() == "查看");
        // The postback target is read from __doPostBack in the link's onclick, or from its href
        // when there is no onclick.
        string target = System.Text.RegularExpressions.Regex.Match(rowLink.GetAttribute("onclick") ?? rowLink.GetAttribute("href")!, "__doPostBack\\(['\"]([^'\"]+)").Groups[1].Value;
        var view = await web.PostBack(list, target, "", new List<KeyValuePair<string, string>> { Admin.Select(list, row) });
        var shown = await web.Open("HJGLServer/BaseInfo/" + Admin.WindowUrl(view));
        // The read-only window lists the uploaded file by its name.
        Assert.True(Admin.RowIndexOf(shown, "sketch.png") >= 0, shown.Text);
    }
}
