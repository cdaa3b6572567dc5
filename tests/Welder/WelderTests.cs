/*
 * Drives the welder pages of the web application through a logged-in WebClient: it posts forms as
 * a browser would, then checks the scripts the server answers with and the database rows behind
 * them. NewWelder is the shared setup: most tests first add a welder through the list's
 * new-window, then work with its id or code. Each test opens its own client and logs in as admin.
 * Where no page makes a row, the test writes it straight into a table with Admin.Sql. The QR, face
 * and fingerprint tests encode or decode JPEGs, or post plain forms to the device pages.
 */
using BitMiracle.LibJpeg.Classic;
using Xunit;
using Sggl.Tests.BaseInfo;
using Sggl.Tests.SysManage;

namespace Sggl.Tests.Welder;

/// <summary>Welders: records with their checks, QR codes, qualified projects, fingerprints, and every welder page.</summary>
public class WelderTests
{
    /// <summary>
    /// Path of the welder list, relative to the client's base address; NewWelder, the
    /// add/edit/delete test and EveryPageOpens all open it.
    /// </summary>
    const string List = "Common/WelderManage/WelderManage.aspx";

    /// <summary>Adds a welder through 焊工信息's "增加" window; returns its id.</summary>
    static async Task<(string Id, string Code)> NewWelder(WebClient web, string unitId, string card)
    {
        // The list is loaded first because the new button is clicked on it; the click's answer
        // holds the window URL that Admin.WindowUrl takes out, relative to the WelderManage
        // folder.
        var list = await web.Open(List);
        var form = await web.Open("Common/WelderManage/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")));
        // The code is kept because the save's answer is only checked for a message; the new id is
        // read back from HJGL_BS_Welder by this code afterwards.
        string code = Admin.Unique("W");
        var saved = await Admin.Click(web, form, "btnSave", new Dictionary<string, string>
            { ["drpUnit"] = unitId, ["txtCode"] = code, ["txtName"] = "焊工" + code, ["txtIdentityCard"] = card });
        // A refused save fails here, before the id lookup runs.
        Assert.Contains("提交成功", Admin.Script(saved));
        // The tuple gives both values because later tests open pages by id and search lists by
        // code.
        return ((string)Admin.Sql("SELECT WED_ID FROM HJGL_BS_Welder WHERE WED_Code = @c", ("@c", code))!, code);
    }

    /// <summary>
    /// Takes a welder through WelderSave end to end: found in the list by code, bad input refused
    /// by the required-field and duplicate checks, edited with its code kept, then deleted from the
    /// row menu in both the grid and the table.
    /// </summary>
    [Fact]
    public async Task WelderIsAddedEditedAndDeletedWithItsChecks()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // Admin.Builder's Id fills the drpUnit field here and in every welder this class adds
        // through a form.
        var unit = Admin.Builder;
        // The card is kept so the duplicate-card check below can reuse it under a different code.
        string card = Admin.Unique("ID");
        var (id, code) = await NewWelder(web, unit.Id, card);
        // The list goes through Admin.PageTo with the code before the search; RowIndexOf gives -1
        // for text in no row, which is why checks compare with 0 and -1.
        var list = await Admin.PageTo(web, await web.Open(List), code);
        Assert.True(Admin.RowIndexOf(list, code) >= 0, list.Text);

        // Empty fields and a second welder with the same code or identity card are refused.
        var form = await web.Open("Common/WelderManage/WelderSave.aspx?WED_ID=");
        // An empty WED_ID opens the form for a new welder; posting only a name leaves the other
        // fields blank, and the answer script must hold 不能为空.
        Assert.Contains("不能为空", Admin.Script(await Admin.Click(web, form, "btnSave", new Dictionary<string, string> { ["txtName"] = "某" })));
        // Same unit and code as the first welder but a new card, so only the code can cause the
        // refusal.
        var dup = new Dictionary<string, string> { ["drpUnit"] = unit.Id, ["txtCode"] = code, ["txtName"] = "重复", ["txtIdentityCard"] = Admin.Unique("ID") };
        Assert.Contains("此焊工代号已存在", Admin.Script(await Admin.Click(web, form, "btnSave", dup)));
        // The dictionary is changed in place: now the code is new and only the card repeats.
        dup["txtCode"] = Admin.Unique("W"); dup["txtIdentityCard"] = card;
        Assert.Contains("此身份证号已存在", Admin.Script(await Admin.Click(web, form, "btnSave", dup)));

        // Edit: the welder keeps its own code and takes the new name.
        form = await web.Open("Common/WelderManage/WelderSave.aspx?WED_ID=" + id);
        // Opening with the id loads the stored welder, so txtCode must show the code it was made
        // with.
        Assert.Equal(code, form.Value("txtCode"));
        // Only txtName is overridden; the rest of the post comes from the loaded form.
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, form, "btnSave", new Dictionary<string, string> { ["txtName"] = "改名" + code })));
        // The list is opened again rather than reused, so the grid shows the new name.
        list = await Admin.PageTo(web, await web.Open(List), code);
        Assert.True(Admin.RowIndexOf(list, "改名" + code) >= 0, list.Text);

        // Delete from the row menu.
        var deleted = await web.PostBack(list, list.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, Admin.RowIndexOf(list, code)) });
        Assert.Equal(-1, Admin.RowIndexOf(deleted, code));
        // The query shows the row is gone from HJGL_BS_Welder, not only from the grid.
        Assert.Null(Admin.Sql("SELECT WED_ID FROM HJGL_BS_Welder WHERE WED_ID = @id", ("@id", id)));
    }

    /// <summary>特种设备焊工焊绩记录导入: the template 模板下载 sends, filled with a record of each of two welders, is 导入ed; the
    /// records are listed and 查询 by 焊工代号 finds each one. A row whose welder is not in the welder table is not stored.</summary>
    [Fact]
    public async Task WeldRecordsImportedFromTheTemplateAreFoundByWelderCode()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // Two welders, so the search loop can show that each 查询 picks out only its own record.
        var (_, a) = await NewWelder(web, Admin.Builder.Id, Admin.Unique("ID"));
        var (_, b) = await NewWelder(web, Admin.Builder.Id, Admin.Unique("ID"));
        // unknown is a code given to no welder, for the row the import must reject; one project
        // code ties the three rows together.
        string unknown = Admin.Unique("W"), project = Admin.Unique("P");
        var page = await web.Open("Welder/WeldRecordIn.aspx");
        // The template is downloaded from the page itself, so the filled sheet has the layout the
        // importer reads; Xlsx.Fill writes each object array as one row.
        byte[] template = await web.PostBackForBytes(page, page.NameOf("imgbtnUpload"), "");
        var sheet = Xlsx.Fill(template,
            new object?[] { a, "GTAW", "GTAW-FeII-6G-3/60", new DateTime(2024, 3, 5), project, "J1" },
            new object?[] { b, "SMAW", "SMAW-FeIII-2G-12/76", new DateTime(2024, 5, 6), project, "J2" },
            new object?[] { unknown, "SAW", "SAW-1G", new DateTime(2024, 5, 7), project, "J3" });
        // The sheet is uploaded as r.xls through the FileExcel field, with imgbtnImport as the
        // postback target; the returned page is reused for the searches.
        page = await web.PostBackFile(page, page.NameOf("imgbtnImport"), "FileExcel", "r.xls", sheet);
        // The third record is reported as 第4行: one heading row plus three records puts it on row
        // 4.
        Assert.Contains("第4行,该焊工不存在于焊工表", Admin.Script(page));

        // The unknown welder is left out of the loop, as its row was not stored.
        foreach (var (code, method, joint) in new[] { (a, "GTAW", "J1"), (b, "SMAW", "J2") })
        {
            var found = await Admin.Click(web, page, "btnFind", new Dictionary<string, string> { ["txtWelderCode"] = code });
            int row = Admin.RowIndexOf(found, code);
            // Method and joint must be in the same row as the code, so a match spread over
            // different rows does not pass.
            Assert.True(row >= 0 && Admin.RowIndexOf(found, method) == row && Admin.RowIndexOf(found, joint) == row, found.Text);
            // Exactly one f-row in the grid table whose id ends in Grid1_t shows the search did
            // not also return the other welder's record.
            Assert.Equal(1, found.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        }
        // The count is limited to this run's project code, so J3 rows from other runs cannot
        // change it.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM WeldRecordIn WHERE ProjectCode = @p AND WeldJoint = 'J3'", ("@p", project)));
    }

    /// <summary>
    /// Has the form make a QR image for a saved welder, downloads the JPEG the view page shows,
    /// decodes it to grey pixels with LibJpeg and reads it with ZXing; the text must equal the
    /// welder's code.
    /// </summary>
    [Fact]
    public async Task QrCodeOfAWelderDecodesToItsCode()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (id, code) = await NewWelder(web, Admin.Builder.Id, Admin.Unique("ID"));
        var form = await web.Open("Common/WelderManage/WelderSave.aspx?WED_ID=" + id);
        var made = await Admin.Click(web, form, "btnQR");
        var see = await web.Open("Common/WelderManage/" + Admin.WindowUrl(made));
        // The view page's first img is taken as the QR picture; its src can start with a slash or
        // use backslashes, so both are normalised before the request.
        string src = see.Document.QuerySelector("img")!.GetAttribute("src")!;
        // A separate HttpClient with the same base address fetches the image bytes.
        using var http = new HttpClient { BaseAddress = new Uri(WebClient.BaseUrl) };
        var bytes = await http.GetByteArrayAsync(src.TrimStart('/').Replace('\\', '/'));

        var jpeg = new jpeg_decompress_struct();
        jpeg.jpeg_stdio_src(new MemoryStream(bytes));
        jpeg.jpeg_read_header(true);
        // Set after the header is read and before decompression starts, so each output scanline
        // has one byte per pixel, the layout the Gray8 source below expects.
        jpeg.Out_color_space = J_COLOR_SPACE.JCS_GRAYSCALE;
        jpeg.jpeg_start_decompress();
        int w = jpeg.Output_width, h = jpeg.Output_height;
        // One byte per pixel in row order: a 100x100 image gives 10000 bytes, and row y starts at
        // y*100.
        var luminance = new byte[w * h];
        var row = new[] { new byte[w] };
        while (jpeg.Output_scanline < h)
        {
            // The scanline index is read before jpeg_read_scanlines advances it, so y is the row
            // just decoded.
            int y = jpeg.Output_scanline;
            jpeg.jpeg_read_scanlines(row, 1);
            Buffer.BlockCopy(row[0], 0, luminance, y * w, w);
        }
        var source = new ZXing.RGBLuminanceSource(luminance, w, h, ZXing.RGBLuminanceSource.BitmapFormat.Gray8);
        // HybridBinarizer turns grey values into black and white before QRCodeReader decodes;
        // result?.Text stops a null result from throwing, so a failed read shows up as an unequal
        // value.
        var result = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source)));
        Assert.Equal(code, result?.Text);
    }

    /// <summary>A grey picture of random dots (as the camera would post one), its own among the trained faces.</summary>
    static byte[] Face()
    {
        var ms = new MemoryStream();
        // A 32x32 single-component grey image; size and colour space are set before
        // jpeg_set_defaults, which reads them.
        var c = new jpeg_compress_struct(new jpeg_error_mgr()) { Image_width = 32, Image_height = 32, Input_components = 1, In_color_space = J_COLOR_SPACE.JCS_GRAYSCALE };
        c.jpeg_stdio_dest(ms);
        c.jpeg_set_defaults();
        c.jpeg_start_compress(true);
        var row = new[] { new byte[32] };
        // The one-row buffer gets new random bytes for each of the 32 rows, so two calls give
        // different pictures.
        while (c.Next_scanline < 32) { Random.Shared.NextBytes(row[0]); c.jpeg_write_scanlines(row, 1); }
        // Finishing writes the rest of the JPEG into ms; ToArray returns the whole stream whatever
        // its position.
        c.jpeg_finish_compress();
        return ms.ToArray();
    }

    /// <summary>Posts the picture to the camera's address (with the form fields given), as the camera pages' forms do; the answer.</summary>
    static async Task<string> PostPicture(WebClient web, string url, byte[] picture, string fields = "") =>
        (await web.PostBackFile(new Page(new Uri(new Uri(WebClient.BaseUrl), url), 200, $"<form>{fields}<input type='file' id='file' name='file'/></form>"),
            "", "file", "face.jpg", picture)).Html;

    /// <summary>
    /// Uploads a joint image and a welder photo through their edit pages, then goes through the
    /// face pages for the welder's card, and tries the same confirmation again without a login.
    /// </summary>
    [Fact]
    public async Task FaceTrainsChecksAndConfirmsAfterAJointImageAndAWelderPhotoWereUploaded()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string card = Admin.Unique("ID");
        var (id, _) = await NewWelder(web, Admin.Builder.Id, card);
        var image = await web.Open("HJGL/WeldingManage/ProcedureImageEdit.aspx?ImageId=");
        // The joint picture goes through fuAttachUrl with btnUpFile as target; only the success
        // script is checked.
        Assert.Contains("文件上传成功", Admin.Script(await web.PostBackFile(image, image.NameOf("btnUpFile"), "fuAttachUrl", "joint.jpg", Face())));
        var edit = await web.Open("Common/WelderManage/WelderManageEdit.aspx?welderId=" + id);
        // The photo's stored path is looked for in the returned HTML; backslashes become slashes
        // first, so either separator matches.
        Assert.Contains("FileUpload/Welder/", (await web.PostBackFile(edit, edit.NameOf("filePhoto"), "filePhoto", "photo.jpg", Face())).Html.Replace('\\', '/'));

        // 人脸采集 (WelderSave) opens the training form for the welder's card; the picture trains, is recognised, confirms.
        Assert.Contains("RLSB/WelderTrain.aspx?identityCard=" + card, Admin.Script(await Admin.Click(web, await web.Open("Common/WelderManage/WelderSave.aspx?WED_ID=" + id), "btnWelderFaceRead")));
        // One picture is used for both training and checking, so the check should answer with the
        // card it was trained under.
        byte[] face = Face();
        // The label field carries the identity card that the picture is filed under.
        Assert.Contains("人脸采集成功", await PostPicture(web, "RNSB/UploadImageTrain.aspx", face, $"<input name='label' value='{card}'/>"));
        // The check answer starts with the recognised label and then #, so the prefix card + "#"
        // rules out a welder whose card only begins the same way.
        Assert.StartsWith(card + "#", await PostPicture(web, "RNSB/UploadImageCheck.aspx", face));
        Assert.Contains("焊工已确认", (await web.Open($"RLSB/CheckConfirm.aspx?keyId=&flag=1&grid=1&identityCard={card}")).Html);
        // Without a login the confirmation goes to the login page, as the fingerprint's does.
        using var stranger = new WebClient();
        // A second WebClient that never logged in; the test checks only that the confirmation text
        // is absent.
        Assert.DoesNotContain("焊工已确认", (await stranger.Open($"RLSB/CheckConfirm.aspx?keyId=&flag=1&grid=1&identityCard={card}")).Html);
    }

    /// <summary>
    /// Adds, edits and deletes a welder's qualified project on the QualifiedProject tree page; the
    /// edit window closes by script, and the test then refreshes the grid as the browser would.
    /// </summary>
    [Fact]
    public async Task QualifiedProjectAddedToAWelderShowsInItsList()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (id, code) = await NewWelder(web, Admin.Builder.Id, Admin.Unique("ID"));
        // IsOAM is set straight in the table before the page is opened; the welder is then picked
        // there by its id.
        Admin.Sql("UPDATE HJGL_BS_Welder SET IsOAM = 1 WHERE WED_ID = @id", ("@id", id));

        var page = await web.Open("Welder/QualifiedProject.aspx");
        // The tree node's Command$ postback selects the welder; the add window opened next shows
        // its code.
        page = await web.PostBack(page, "tvControlItem", "Command$" + id);
        var form = await web.Open("Welder/" + Admin.WindowUrl(await Admin.Click(web, page, "btnAdd")));
        Assert.Contains(code, form.Text);
        var saved = await Admin.Click(web, form, "btnSave", new Dictionary<string, string>
            { ["txtQualifiedProjectCode"] = "GTAW-FeII-6G-3/60", ["txtLimitDate"] = DateTime.Today.AddYears(2).ToString("yyyy-MM-dd") });
        // Success is the script that hides the window and asks for a postback, not a message.
        Assert.Contains("F.activeHide('postback'", Admin.Script(saved));
        // Closing Window1 by postback refreshes the grid behind it, which the row checks need.
        page = await web.PostBack(page, "Window1", "Close$");
        Assert.True(Admin.RowIndexOf(page, "GTAW-FeII-6G-3/60") >= 0, page.Text);

        // Edit the item from the row menu, then delete it.
        var edit = await web.PostBack(page, page.NameOf("btnMenuEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(page, Admin.RowIndexOf(page, "GTAW-FeII-6G-3/60")) });
        form = await web.Open("Welder/" + Admin.WindowUrl(edit));
        Assert.Equal("GTAW-FeII-6G-3/60", form.Value("txtQualifiedProjectCode"));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, form, "btnSave", new Dictionary<string, string> { ["txtQualifiedProjectCode"] = "SMAW-FeIII-2G-12/76" })));
        page = await web.PostBack(page, "Window1", "Close$");
        // The row is looked up again after the refresh, because the grid now shows the edited
        // code.
        int row = Admin.RowIndexOf(page, "SMAW-FeIII-2G-12/76");
        Assert.True(row >= 0, page.Text);
        page = await web.PostBack(page, page.NameOf("btnMenuDelete"), "", new List<KeyValuePair<string, string>> { Admin.Select(page, row) });
        Assert.Equal(-1, Admin.RowIndexOf(page, "SMAW-FeIII-2G-12/76"));
    }

    /// <summary>
    /// Runs the sync from the other welder page, then checks that welder OA002 is listed with both
    /// of its items and that its source row is marked synced.
    /// </summary>
    [Fact]
    public async Task SyncTakesOverWeldersAndTheirQualifiedItems()
    {
        // The other system's records are seed rows standing in for it (db/99_seed_weld_data.sql): OA002 holds two items.
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var page = await web.Open("Welder/WelderManage.aspx");
        Assert.Contains("插入焊工记录", Admin.Script(await Admin.Click(web, page, "btnSync")));
        // The page is opened again after the sync, then narrowed to the Builder unit through its
        // tree node.
        page = await web.Open("Welder/WelderManage.aspx");
        page = await web.PostBack(page, "tvControlItem", "Command$" + Admin.Builder.Id);
        Assert.True(Admin.RowIndexOf(page, "OA002") >= 0, page.Text);
        // The count goes through the join because the items hold the welder's id, not its code.
        Assert.Equal(2, Admin.Sql("SELECT COUNT(*) FROM HJGL_BS_WelderQualifiedProject q JOIN HJGL_BS_Welder w ON q.WED_ID = w.WED_ID WHERE w.WED_Code = 'OA002'"));
        Assert.Equal(true, Admin.Sql("SELECT IsSync FROM OAM_UesrQualified WHERE MIDWelder_ID = 2"));
    }

    /// <summary>
    /// Records a violation against a welder inserted straight into Welder_Welder, then saves which
    /// pipeline grid columns the user keeps.
    /// </summary>
    [Fact]
    public async Task ViolationIsRecordedAndPipelineColumnsAreKept()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string type = Guid.NewGuid().ToString(), welder = Guid.NewGuid().ToString();
        // The type is inserted with Flag '1', the same value chosen in drpViolationFlag before the
        // save.
        Admin.Sql("INSERT INTO Base_WelderViolationType (WelderViolationTypeId, WelderViolationType, Flag) VALUES (@i, @n, '1')", ("@i", type), ("@n", Admin.Unique("未戴面罩")));
        Admin.Sql("INSERT INTO Welder_Welder (WelderId, WelderCode, WelderName) VALUES (@i, @c, '老王')", ("@i", welder), ("@c", Admin.Unique("A")));

        var form = await web.Open("Common/WelderManage/WelderViolationEdit.aspx?welderId=" + welder);
        // A save with no type chosen is refused first.
        Assert.Contains("违章类型不能为空", Admin.Script(await Admin.Click(web, form, "btnSave")));
        // The flag drop-down posts back when changed, so its value goes under its full control
        // name before the type is chosen.
        form = await web.PostBack(form, form.NameOf("drpViolationFlag"), "", new Dictionary<string, string> { [form.NameOf("drpViolationFlag")] = "1" });
        var saved = await Admin.Click(web, form, "btnSave", new Dictionary<string, string> { ["drpViolationType"] = type, ["drpResults"] = "罚款" });
        Assert.Contains("保存成功", Admin.Script(saved));
        // The row is found by both welder and type, so only this save's record can match.
        Assert.Equal("罚款", Admin.Sql("SELECT Results FROM Welder_Violation WHERE WelderId = @w AND WelderViolationTypeId = @t", ("@w", welder), ("@t", type)));

        // The pipeline grid's columns: the ticked ones are kept for the user and ticked again next time.
        var columns = await web.Open("WeldingManage/PipelineShowColumn.aspx");
        // Two values under one cblColumn name tick boxes 1 and 3; a list of pairs allows the
        // repeated key, which a dictionary would not.
        await web.PostBack(columns, columns.NameOf("btnSave"), "", new List<KeyValuePair<string, string>> { new(columns.NameOf("cblColumn"), "1"), new(columns.NameOf("cblColumn"), "3") });
        columns = await web.Open("WeldingManage/PipelineShowColumn.aspx");
        // Only checked boxes named as cblColumn are counted, so other checked inputs on the page
        // cannot change the 2.
        Assert.Equal(2, columns.Document.QuerySelectorAll("input[type=checkbox][checked]").Count(i => i.GetAttribute("name") == columns.NameOf("cblColumn")));
    }

    /// <summary>
    /// Registers a fingerprint template for a welder twice, then confirms a material-use row, first
    /// with a wrong template and then with the right one.
    /// </summary>
    [Fact]
    public async Task FingerprintRegisteredThenConfirmsTheMaterialRecord()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (id, _) = await NewWelder(web, Admin.Builder.Id, Admin.Unique("ID"));
        string usingMat = Guid.NewGuid().ToString();
        // UsingMan holds the new welder's id, the same id the fingerprint is registered under.
        Admin.Sql("INSERT INTO Weld_UsingMat (UsingMatId, UsingMan) VALUES (@id, @w)", ("@id", usingMat), ("@w", id));
        // The reader's pages post plain forms (no view state) to the address they name.
        async Task<string> Post(string url, Dictionary<string, string> fields) =>
            (await web.PostBack(new Page(new Uri(new Uri(WebClient.BaseUrl), url), 200, "<html></html>"), "", "", fields)).Text;

        var register = await web.Open("FingerMark/RegisterFinger.aspx?userId=" + id + "&flag=1");
        Assert.Contains("焊工", register.Html);
        // hiddenObj carries the template text that the confirmation later compares; the same
        // dictionary is posted twice to reach the duplicate answer.
        var add = new Dictionary<string, string> { ["userId"] = id, ["flag"] = "1", ["hiddenObj"] = "TPL-A1", ["finghidden"] = "2" };
        Assert.Contains("指纹已成功保存到服务器", await Post("FingerMark/AddFinger.aspx", add));
        Assert.Contains("该用户名的该指纹已经存在", await Post("FingerMark/AddFinger.aspx", add));

        // A different finger does not match; the registered one confirms the welder in the material record (grid 1).
        var confirm = await web.Open("FingerMark/FingerConfirm.aspx?keyId=" + usingMat + "&flag=1&grid=1");
        // The confirm page is opened only to see that it names the material row.
        Assert.Contains(usingMat, confirm.Html);
        var check = new Dictionary<string, string> { ["keyId"] = usingMat, ["flag"] = "1", ["grid"] = "1", ["VerifyTemplate"] = "OTHER" };
        // OTHER differs from the stored TPL-A1, so the confirmation must refuse.
        Assert.Contains("指纹不匹配", await Post("FingerMark/CheckConfirm.aspx", check));
        check["VerifyTemplate"] = "TPL-A1";
        Assert.Contains("焊工已确认", await Post("FingerMark/CheckConfirm.aspx", check));
        // The confirmation must be stored on the material row itself, not only shown in the
        // answer.
        Assert.Equal(true, Admin.Sql("SELECT IsWelderConfirm FROM Weld_UsingMat WHERE UsingMatId = @id", ("@id", usingMat)));
    }

    /// <summary>二维码生成 on a new welder's form saves him first; the form then goes on with him, so 提交 saves him, not a second one.</summary>
    [Fact]
    public async Task QrCodeOfANewWelderSavesHimAndTheFormKeepsHim()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string code = Admin.Unique("W");
        var fields = new Dictionary<string, string> { ["drpUnit"] = Admin.Builder.Id, ["txtCode"] = code, ["txtName"] = "焊工" + code, ["txtIdentityCard"] = Admin.Unique("ID") };
        // btnQR is pressed on the blank form with the fields filled and no save made yet.
        var form = await Admin.Click(web, await web.Open("Common/WelderManage/WelderSave.aspx?WED_ID="), "btnQR", fields);
        // The answer opens SeeQRImage with a WelderId, so the welder now has an id.
        Assert.Contains("SeeQRImage.aspx?WelderId=", Admin.Script(form));
        Assert.Contains("提交成功", Admin.Script(await Admin.Click(web, form, "btnSave", fields)));
        // The COUNT comes back as an object, so Convert.ToInt32 is needed; exactly 1 shows the
        // second click updated the welder rather than adding one.
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM HJGL_BS_Welder WHERE WED_Code = @c", ("@c", code))));
    }

    /// <summary>A welder (焊工管理's edit window) whose identity card another welder holds is not saved, and no success is told.</summary>
    [Fact]
    public async Task WelderWithAnotherWeldersIdentityCardIsRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string type = Admin.Unique("类型"), card = Admin.Unique("ID");
        // A new project type is saved first so drpPojectType has an option with this text;
        // Admin.Option then gives the value to post.
        await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectTypeEdit.aspx"), "btnSave", new Dictionary<string, string> { ["txtProjectTypeName"] = type });
        // Each call opens a fresh edit window and saves a welder with the given code and the
        // shared card, returning the answer script.
        async Task<string> Save(string code)
        {
            var edit = await web.Open("Common/WelderManage/WelderManageEdit.aspx");
            return Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtWelderCode"] = code, ["txtWelderName"] = "焊工" + code,
                ["drpUnit"] = Admin.Builder.Id, ["drpPojectType"] = Admin.Option(edit, "drpPojectType", type), ["txtIdentityCard"] = card }));
        }
        Assert.Contains("保存成功", await Save(Admin.Unique("N")));
        // The second welder gets a new code, so only the card repeats.
        string refused = await Save(Admin.Unique("N"));
        Assert.Contains("身份证号已存在", refused);
        Assert.DoesNotContain("保存成功", refused);
    }

    /// <summary>The welder card prints for a welder whose identity card is not recorded, without a photo.</summary>
    [Fact]
    public async Task CardOfAWelderWithoutIdentityCardPrints()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        string id = Guid.NewGuid().ToString(), code = Admin.Unique("W");
        // Only id, code, name and unit are given, so the card and photo columns are left unset.
        Admin.Sql("INSERT INTO HJGL_BS_Welder (WED_ID, WED_Code, WED_Name, WED_Unit) VALUES (@i, @c, @n, @u)", ("@i", id), ("@c", code), ("@n", "焊工" + code), ("@u", Admin.Builder.Id));
        foreach (var url in new[] { "Welder/WelderCardPrint1.aspx?WED_ID=" + id, "Welder/WelderCardPrint2.aspx?WED_ID=" + id })
        {
            var page = await web.Open(url);
            // Status 200 alone is not enough: an error page shows as OperationError in the HTML,
            // and the code must be printed on the card.
            Assert.True(page.Status == 200 && !page.Html.Contains("OperationError") && page.Html.Contains(code), url + "\n" + page.Text);
        }
    }

    /// <summary>
    /// Opens each welder page once, giving this welder's id to those that take one, and fails on a
    /// non-200 status or an OperationError page.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var (id, _) = await NewWelder(web, Admin.Builder.Id, Admin.Unique("ID"));
        foreach (var url in new[]
        {
            List, "Common/WelderManage/WelderManageEdit.aspx", "Common/WelderManage/WelderViolationEdit.aspx?welderId=" + id,
            "Common/WelderManage/WelderPrint.aspx?WelderId=" + id, "Common/WelderManage/SeeQRImage.aspx?WelderId=" + id,
            "Welder/WelderManage.aspx", "Welder/QualifiedProject.aspx", "Welder/QualifiedProjectEdit.aspx?WED_ID=" + id,
            "Welder/FilmInfoQuery.aspx", "Welder/PerformanceInquiry.aspx", "Welder/QualificationAnalysis.aspx",
            "Welder/WelderOKRateStatisticsEdit.aspx", "Welder/WelderCardPrint1.aspx?WED_ID=" + id, "Welder/WelderCardPrint2.aspx?WED_ID=" + id,
            "WeldingManage/PipelineShowColumn.aspx", "FingerMark/UsingCheck.aspx", "RLSB/FaceConfirm.aspx?keyId=1&flag=1&grid=1",
            "RLSB/WelderRead.aspx", "RLSB/WelderTrain.aspx?identityCard=1", "RNSB/UploadImageTrain.aspx",
        })
        {
            var page = await web.Open(url);
            // The URL and page text go into the failure message, so a failing page is named.
            Assert.True(page.Status == 200 && !page.Html.Contains("OperationError"), url + "\n" + page.Text);
        }
    }
}
