/*
 * End-to-end tests that drive the SES pages and the upload window through a logged-in WebClient,
 * then check the outcome in the database, in mails written as .eml files, or in the HTML returned.
 * Each test builds its own rows (contractors, FO contracts, users, departments, clauses, mail
 * templates) with direct SQL, using unique keys so tests don't see each other's data. Most tests
 * take the same path: open a page, post back through Admin.Click or web.PostBack, follow any
 * window address with Admin.WindowUrl, then assert. The Upload helpers handle the file-window step
 * that several tests share.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.SES;

/// <summary>SES: the FC list, one-time and CT sales contracts, standard templates, SSR, contractor punishments,
/// and the upload window AttachFile/webuploader3.</summary>
public class SesTests
{
    /// <summary>
    /// Folder the tests read sent mails from, as .eml files. It comes from SGGL_MAIL and otherwise
    /// falls back to a path relative to the working directory.
    /// </summary>
    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    /// <summary>
    /// Page names only; EveryPageOpens turns each into "SES/&lt;name&gt;.aspx".
    /// </summary>
    static readonly string[] Pages =
    {
        "FCList", "FCListEdit", "ContractorQualificationEdit", "ContractorQueCopy", "OneTimeContracts", "OneTimeContractsEdit",
        "OneTimeContractManagement", "OneTimeSignedContracts", "CTSalesContracts", "CTSalesContractsEdit", "CTSalesContractManagement",
        "CTSalesSignedContracts", "StandardTemplate", "StandardTemplateEdit", "SSR", "SSREdit", "CQualityPunish", "CQualityPunishEdit",
        "CSafePunish", "CSafePunishEdit",
    };

    /// <summary>
    /// Each call gets a fresh client logged in as administrator. The caller owns it and disposes it
    /// with using.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>
    /// Opens every page in one pass and collects every failure, so one report shows all broken
    /// pages instead of stopping at the first.
    /// </summary>
    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = await LogIn();
        var failed = new List<string>();
        // The upload window is added as an extra address with its query string, because it lives
        // under AttachFile and not under SES.
        foreach (var name in Pages.Select(p => "SES/" + p + ".aspx").Append("AttachFile/webuploader3.aspx?type=add&toKeyId=x&path=FileUpload/SES/StandardTemplate&menuId=E59D41DB-1509-4236-9CC8-DA56E9E3E5D1"))
        {
            var page = await web.Open(name);
            // A page counts as failed if the status isn't 200, if its HTML points to
            // OperationError.aspx, or if it has no form element. The message keeps only the first
            // line of the page text.
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>
    /// Builds the form-field dictionary that Admin.Click posts. A key given twice makes
    /// ToDictionary throw.
    /// </summary>
    static Dictionary<string, string> F(params (string Key, string Value)[] kv) => kv.ToDictionary(x => x.Key, x => x.Value);

    /// <summary>A contractor, a framework contract (FC_SESRelatedData, written by the SES related data pages) of it; returns the ID.</summary>
    static int NewFc(string fo, string contractorId)
    {
        // The ID is supplied here, not generated by the database. Random.Shared.Next excludes its
        // upper bound, so the value lies in 100000..int.MaxValue-1.
        int id = Random.Shared.Next(100000, int.MaxValue);
        // The contractor's name and Contractor columns both get "Contractor " plus the FO number,
        // so rows can be told apart by FO.
        Admin.Sql("INSERT INTO Base_Contractor (ContractorId, ContractorName, Contractor) VALUES (@c, @n, @n)", ("@c", contractorId), ("@n", "Contractor " + fo));
        // The contract title "Title " plus the FO number is what FcContractIsFoundByFoNumber...
        // later expects in the edit form.
        Admin.Sql("INSERT INTO FC_SESRelatedData (ID, FO_NO, Contractor, Contract_Title, FC_Status) VALUES (@id, @fo, @c, @t, 'Valid')",
            ("@id", id), ("@fo", fo), ("@c", contractorId), ("@t", "Title " + fo));
        return id;
    }

    static string NewUser(string email)
    {
        // Creates a posted user with the administrator role and a unique account and name. The
        // returned GUID is the value tests pick in requisitioner, inspector and leader dropdowns.
        string id = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, ChineseName, Email, IsPost, RoleId) VALUES (@id, @a, @n, @n, @e, 1, @r)",
            ("@id", id), ("@a", Admin.Unique("s")), ("@n", Admin.Unique("SES User ")), ("@e", email), ("@r", Admin.AdminRoleId));
        return id;
    }

    /// <summary>Uploads one file through the webuploader3 window at url (relative to the site) and saves it.</summary>
    internal static async Task<Page> Upload(WebClient web, string url, string fileName, string text) => await Upload(web, await web.Open(url), fileName, text);

    /// <summary>
    /// Posts the file, rebinds the window's grid, then clicks btnSave. It returns the page the save
    /// produced, whose script holds the success or error message.
    /// </summary>
    internal static async Task<Page> Upload(WebClient web, Page page, string fileName, string text)
    {
        // Reads the upload target from the window's own script, the first argument of
        // xhr.open('POST', ...), and HTML-decodes it because the value sits in markup. With no
        // match, Groups[1].Value is empty and the post goes to "AttachFile/" alone.
        string upload = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(page.Html, "xhr\\.open\\('POST', '([^']+)'").Groups[1].Value);
        // The file text is sent as UTF-8 bytes under the form field "file". A non-200 status fails
        // the test here, before the save is tried.
        Assert.Equal(200, await web.PostFile("AttachFile/" + upload, "file", fileName, System.Text.Encoding.UTF8.GetBytes(text)));
        // The RebindGrid postback gives the page state after the upload, and that state is what
        // the save click then submits.
        page = await web.PostBack(page, "", "RebindGrid");
        return await Admin.Click(web, page, "btnSave");
    }

    [Fact]
    public async Task FcContractIsFoundByFoNumberItsListEntrySavedAndQualificationsCopied()
    {
        // Two contracts are created so that the FO search can be shown to filter: one must appear
        // and the other must not.
        using var web = await LogIn();
        string fo = Admin.Unique("FO"), other = Admin.Unique("FO");
        int id = NewFc(fo, Guid.NewGuid().ToString()), otherId = NewFc(other, Guid.NewGuid().ToString());
        var list = await web.Open("SES/FCList.aspx");
        // Clicking the FO text box with a value triggers its postback, which runs the search.
        list = await Admin.Click(web, list, "txtFoNo", F(("txtFoNo", fo)));
        // RowIndexOf returns -1 when the text is in no row, so the check below needs row >= 0 and
        // a negative index for the other FO.
        int row = Admin.RowIndexOf(list, fo);
        Assert.True(row >= 0 && Admin.RowIndexOf(list, other) < 0, list.Text);

        // The FC list entry of the contract: added on the first save, edited on the next.
        var edit = await web.Open("SES/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnEdit"), "", new[] { Admin.Select(list, row) })));
        // The edit window is filled from FC_SESRelatedData, so the title shows the value NewFc
        // wrote.
        Assert.Equal("Title " + fo, edit.Value("txtContract_Title"));
        // This first save adds the FC_List entry of the contract.
        await Admin.Click(web, edit, "btnSave", F(("txtNo", "N-1"), ("txtFirst_Meeting", "2026-03-05")));
        // The page is reopened by ID so the assertions read the values back from storage, not from
        // the posted form.
        edit = await web.Open($"SES/FCListEdit.aspx?ID={id}");
        Assert.Equal("N-1", edit.Value("txtNo"));
        Assert.Equal("2026-03-05", edit.Value("txtFirst_Meeting"));
        await Admin.Click(web, edit, "btnSave", F(("txtNo", "N-2")));
        // One row after two saves shows that the second save updated the entry instead of adding
        // another.
        Assert.Equal(1, Admin.Sql("SELECT COUNT(*) FROM FC_List WHERE FO_No = @fo", ("@fo", fo)));
        Assert.Equal("N-2", Admin.Sql("SELECT No FROM FC_List WHERE FO_No = @fo", ("@fo", fo)));

        // A qualification of the contractor, copied to the other contract; an unknown FO number is refused.
        var que = await web.Open($"SES/ContractorQualificationEdit.aspx?foId={id}&quetype=1");
        // quetype=1 is passed as given. The qualification is tied to the first contract through
        // foId.
        await Admin.Click(web, que, "btnSave", F(("txtQueName", "Welding licence"), ("txtLimitEndDate", "2027-01-31")));
        var copy = await web.Open($"SES/ContractorQueCopy.aspx?Id={otherId}");
        // A FO number that matches no contract makes the copy page answer with a script containing
        // "FoNO Error".
        Assert.Contains("FoNO Error", Admin.Script(await Admin.Click(web, copy, "btnSave", F(("txtFoNo", "no such FO")))));
        await Admin.Click(web, copy, "btnSave", F(("txtFoNo", fo)));
        // After a valid copy, the qualification appears under the other contract's FoId.
        Assert.Equal("Welding licence", Admin.Sql("SELECT QueName FROM EMC_Contractor_Qualification WHERE FoId = @id", ("@id", otherId)));
    }

    [Fact]
    public async Task OneTimeContractIsAddedEditedSignedAndExported()
    {
        using var web = await LogIn();
        // The item number is unique and is the only key the test uses to find the new contract's
        // row and ID.
        string item = Admin.Unique("OT");
        var edit = await web.Open("SES/OneTimeContractsEdit.aspx");
        await Admin.Click(web, edit, "btnSave", F(("txtItemNo", item), ("txtItemName", "Pump overhaul"), ("txtTotalBudget", "1200")));
        // The save doesn't return the new ID, so it is read back by item number. The cast fails if
        // no row was written.
        string id = (string)Admin.Sql("SELECT OneTimeContractsId FROM EMC_OneTimeContracts WHERE ItemNumber = @i", ("@i", item))!;
        // Reopening with the ID puts the page in edit mode, so this second save changes the
        // existing row.
        edit = await web.Open($"SES/OneTimeContractsEdit.aspx?oneTimeContractsId={id}");
        Assert.Equal("Pump overhaul", edit.Value("txtItemName"));
        await Admin.Click(web, edit, "btnSave", F(("txtItemName", "Pump overhaul, phase 2")));
        Assert.Equal("Pump overhaul, phase 2", Admin.Sql("SELECT ItemName FROM EMC_OneTimeContracts WHERE OneTimeContractsId = @id", ("@id", id)));

        // Signed: the signed contract uploaded from the list's signed-contracts tab, then listed there.
        var list = await web.Open("SES/OneTimeContracts.aspx");
        // Typing in the item-number box posts back and filters the list to this contract.
        list = await Admin.Click(web, list, "txtItemNumber", F(("txtItemNumber", item)));
        int row = Admin.RowIndexOf(list, item);
        Assert.True(row >= 0, list.Text);
        // The button posts with the row selected and the file-type dropdown set to "1". The line
        // after it checks that same "1" in FileType.
        var opened = await web.PostBack(list, list.NameOf("btnAddFile2"), "", new[] { Admin.Select(list, row), new(list.NameOf("drpFileType2Select"), "1") });
        // The upload window's save answers with a script holding a success text.
        Assert.Contains("保存成功", Admin.Script(await Upload(web, "SES/" + Admin.WindowUrl(opened), "contract.pdf", "signed")));
        Assert.Equal("1", Admin.Sql("SELECT FileType FROM EMC_OneTimeSignedContracts WHERE OneTimeContractsId = @id AND FileName = 'contract.pdf'", ("@id", id)));
        // Selecting the row in Grid1 loads that contract's signed files into Grid2.
        list = await web.PostBack(list, "Grid1", $"RowSelect${row}");
        Assert.True(Admin.RowIndexOf(list, "contract.pdf", "Grid2") >= 0, list.Text);
        // An export reply starting with "PK" is a ZIP signature, as an xlsx workbook has.
        Assert.StartsWith("PK", (await Admin.Click(web, list, "btnExport")).Html);

        // The signed file replaced through the same window (its old file removed first), then the contract deleted with its files.
        var window = await web.Open("SES/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnMenuEdit2"), "", new[] { Admin.Select(list, 0, "Grid2") })));
        // The command in column 5 of row 0 of the window's grid is posted first, and then the new
        // file is uploaded.
        await Upload(web, await web.PostBack(window, "Grid1", "Command$0$5"), "contract-v2.pdf", "signed again");
        // Only contract-v2.pdf remains for the contract, so the old file row is gone.
        Assert.Equal("contract-v2.pdf", Admin.Sql("SELECT FileName FROM EMC_OneTimeSignedContracts WHERE OneTimeContractsId = @id", ("@id", id)));
        // Deleting the selected contract also removes its signed-file rows, as the count below
        // shows.
        list = await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, row) });
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM EMC_OneTimeSignedContracts WHERE OneTimeContractsId = @id", ("@id", id)));
        Assert.Equal(-1, Admin.RowIndexOf(list, item));
    }

    [Fact]
    public async Task CtSalesContractIsAddedAndItsContractManagementFileUploaded()
    {
        using var web = await LogIn();
        string number = Admin.Unique("CT");
        var edit = await web.Open("SES/CTSalesContractsEdit.aspx");
        // The term fields carry start and end dates. The list later shows them joined with "~".
        await Admin.Click(web, edit, "btnSave", F(("txtContractNumber", number), ("txtCustomer", "Harbour Co."), ("txtContracrTermStart", "2026-01-01"), ("txtContracrTermEnd", "2026-12-31")));
        // The contract's ID is read back by its unique number so the uploaded file can be checked
        // against it.
        string id = (string)Admin.Sql("SELECT CTSalesContractsId FROM EMC_CTSalesContracts WHERE ContractNumber = @n", ("@n", number))!;
        string fileType = Guid.NewGuid().ToString();
        // The file type is inserted before the list is opened, so the list's file-type dropdown
        // can offer it.
        Admin.Sql("INSERT INTO Base_FileType (FileTypeId, FileType) VALUES (@id, @t)", ("@id", fileType), ("@t", Admin.Unique("Invoice ")));
        var list = await web.Open("SES/CTSalesContracts.aspx");
        list = await Admin.Click(web, list, "txtContractNumber", F(("txtContractNumber", number)));
        int row = Admin.RowIndexOf(list, number);
        // The term column must be on the same row as the contract number, which shows how start
        // and end are joined.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "2026-01-01~2026-12-31") == row, list.Text);
        // The new file-type ID is posted as the dropdown value, and it must reach FileTypeId in
        // EMC_CTSalesContractManagement.
        var opened = await web.PostBack(list, list.NameOf("btnAddFile3"), "", new[] { Admin.Select(list, row), new(list.NameOf("drpFileType3Select"), fileType) });
        await Upload(web, "SES/" + Admin.WindowUrl(opened), "invoice.pdf", "paid");
        Assert.Equal(fileType, Admin.Sql("SELECT FileTypeId FROM EMC_CTSalesContractManagement WHERE CTSalesContractsId = @id", ("@id", id)));
        Assert.StartsWith("PK", (await Admin.Click(web, list, "btnExport")).Html);
    }

    [Fact]
    public async Task StandardTemplateIsUploadedListedAndDownloaded()
    {
        using var web = await LogIn();
        string type = Guid.NewGuid().ToString(), name = Admin.Unique("Template type ");
        // A fresh template type gives the tree a node that only this test uses.
        Admin.Sql("INSERT INTO Base_TemplateType (TemplateTypeId, TemplateType) VALUES (@id, @t)", ("@id", type), ("@t", name));
        var page = await web.Open("SES/StandardTemplate.aspx");
        // Posting the tree's Command event with the node's ID selects that type before New is
        // clicked.
        page = await web.PostBack(page, "tvStandardTemp", "Command$" + Admin.NodeId(page, "tvStandardTemp", name));
        // A freshly opened page has no node selected, so New answers with a "Please Select" script
        // instead of opening the window.
        Assert.Contains("Please Select", Admin.Script(await Admin.Click(web, await web.Open("SES/StandardTemplate.aspx"), "btnNew")));
        await Upload(web, "SES/" + Admin.WindowUrl(await Admin.Click(web, page, "btnNew")), "permit.docx", "permit form");
        string id = (string)Admin.Sql("SELECT TemplateId FROM StandardTemplate WHERE TemplateTypeId = @t", ("@t", type))!;
        // After the upload, the type node is selected again so the grid lists its templates.
        page = await web.PostBack(page, "tvStandardTemp", "Command$" + type);
        int row = Admin.RowIndexOf(page, name);
        Assert.True(row >= 0, page.Text);
        // Batch download of the selected row returns a ZIP. Entry names are stored as plain text
        // in it, which is why the file name can be found in the HTML.
        var zip = await web.PostBack(page, page.NameOf("btnBatchDownload"), "", new[] { Admin.Select(page, row) });
        Assert.StartsWith("PK", zip.Html);
        Assert.Contains("permit.docx", zip.Html);
        Assert.NotNull(id);
    }

    [Fact]
    public async Task SsrIsAddedRefusedTwiceReturnedAndDeleted()
    {
        using var web = await LogIn();
        string ses = Admin.Unique("S");
        // The same field set is posted by both saves, so the second one repeats the first SES
        // number exactly.
        var fields = F(("txtSES_No", ses), ("txtWorkOrder", "4711"), ("txtOp", "10"));
        // The SES number is typed first: its lookup (FC_SESReport) fills or clears the fields below it.
        async Task<Page> Save() => await Admin.Click(web, await Admin.Click(web, await web.Open("SES/SSREdit.aspx"), "txtSES_No", F(("txtSES_No", ses))), "btnSave", fields);
        // The first save stores the SSR. The second is refused with "Already exists", and the
        // count stays at 1.
        await Save();
        Assert.Contains("Already exists", Admin.Script(await Save()));
        Assert.Equal(1, Admin.Sql("SELECT COUNT(*) FROM SSR WHERE SES_No = @s", ("@s", ses)));
        var list = await web.Open("SES/SSR.aspx");
        list = await Admin.Click(web, list, "txtSES_NO", F(("txtSES_NO", ses)));
        int row = Admin.RowIndexOf(list, ses);
        // The list joins work order and operation as "4711-10" on the same row as the SES number.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "4711-10") == row, list.Text);
        // Returning the selected row sets ReturnStatus to "Returned".
        list = await web.PostBack(list, list.NameOf("btnReturn"), "", new[] { Admin.Select(list, row) });
        Assert.Equal("Returned", Admin.Sql("SELECT ReturnStatus FROM SSR WHERE SES_No = @s", ("@s", ses)));
        // Filtering on "Not Returned" must hide the returned row, which shows that the status
        // filter works.
        list = await Admin.Click(web, list, "drpStatus", F(("txtSES_NO", ses), ("drpStatus", "Not Returned")));
        Assert.Equal(-1, Admin.RowIndexOf(list, ses));
        list = await Admin.Click(web, list, "drpStatus", F(("txtSES_NO", ses), ("drpStatus", "Returned")));
        Assert.StartsWith("PK", (await Admin.Click(web, list, "btnExport")).Html);
        // The row index is looked up again because the list was refiltered since the row was first
        // found.
        list = await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, ses)) });
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM SSR WHERE SES_No = @s", ("@s", ses)));
    }

    /// <summary>
    /// Reads every .eml in the folder and keeps those whose full text holds the address. Mails pile
    /// up across runs, so tests use unique addresses to keep Assert.Single exact. A missing folder
    /// gives an empty array.
    /// </summary>
    static string[] MailsTo(string address) => Directory.Exists(MailDir)
        ? Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray()
        : Array.Empty<string>();

    [Fact]
    public async Task SafetyPunishmentIsRecordedAndItsNoticeReachesTheDepartmentLeader()
    {
        using var web = await LogIn();
        string fo = Admin.Unique("FO"), contractor = Guid.NewGuid().ToString(), depart = Guid.NewGuid().ToString();
        // The FO contract belongs to the contractor chosen in the form below.
        NewFc(fo, contractor);
        string leaderMail = Admin.Unique("lead") + "@example.test", leader = NewUser(leaderMail);
        // The department's leader is the user whose address the SES-fill mail must reach once the
        // department is picked as BYC_RU.
        Admin.Sql("INSERT INTO Base_Depart (DepartId, DepartCode, DepartName, DepartLeader) VALUES (@d, @c, @c, @l)", ("@d", depart), ("@c", Admin.Unique("D")), ("@l", leader));
        // The template body contains "ContractNo: Violation Description", which the assertion
        // below expects to become the FO number, a colon and the description.
        Template("承包商EHSS违规关联SES号的填写通知", "Fill in the SES of ContractNo: Violation Description");
        var page = await web.Open("SES/CSafePunishEdit.aspx");
        // The contractor postback comes before the save, so the save is posted from a page built
        // for that contractor.
        page = await Admin.Click(web, page, "drpContractor", F(("drpContractor", contractor)));
        string description = Admin.Unique("No harness ");
        page = await Admin.Click(web, page, "btnSave", F(("drpContractor", contractor), ("drpFO_No", fo), ("txtPunishDate", "2026-02-03"), ("txtPunishTime", "09:30"),
            ("txtDescription", description), ("txtCompany", "500"), ("drpBYC_RU", depart), ("drpViolationInspector", leader)));
        Assert.Contains("Save successfully", Admin.Script(page));
        // Flag '1' marks the safety record, while the quality tests use '2'. RelatedSesMailIsSend
        // becomes true once the notice has gone.
        Assert.Equal(true, Admin.Sql("SELECT RelatedSesMailIsSend FROM EMC_Punishment WHERE Description = @d AND Flag = '1'", ("@d", description)));
        // Only one mail must reach the leader's unique address, and its decoded body must hold the
        // FO number and description.
        Assert.Contains(fo + ": " + description, BodyOf(Assert.Single(MailsTo(leaderMail))));
        var list = await web.Open("SES/CSafePunish.aspx");
        list = await Admin.Click(web, list, "btnSearch", F(("txtFO_NO", fo)));
        Assert.True(Admin.RowIndexOf(list, description) >= 0, list.Text);
        // The FO filter is posted again with the export so the export runs on the filtered list.
        Assert.StartsWith("PK", (await Admin.Click(web, list, "btnExport", F(("txtFO_NO", fo)))).Html);

        // The deduction notice (违规扣款通知) of the punishments not yet mailed goes to the template's receivers.
        string financeMail = Admin.Unique("fin") + "@example.test";
        Template("违规扣款通知", "Deduction notice");
        // Adds a receiver with type '0' to each template titled with the deduction-notice name,
        // whether this test created that template or one already existed.
        Admin.Sql("INSERT INTO Email_ToPeople (EmID, EmtempID, EMPeopleType, EmuaerEmailAddress) SELECT @id, EmailId, '0', @m FROM Email_SendTemplate WHERE EmailTitle = N'违规扣款通知'",
            ("@id", Guid.NewGuid().ToString()), ("@m", financeMail));
        // The email button sends the deduction notice for the punishments not mailed yet.
        Assert.Contains("Email sent successfully", Admin.Script(await Admin.Click(web, list, "btnEmail")));
        Assert.Contains("Deduction notice", BodyOf(Assert.Single(MailsTo(financeMail))));
        // EmailIsSend set to true shows that the punishment counts as mailed.
        Assert.Equal(true, Admin.Sql("SELECT EmailIsSend FROM EMC_Punishment WHERE Description = @d", ("@d", description)));
    }

    /// <summary>
    /// Adds a mail template only when no existing title contains the name, so existing templates
    /// are kept along with their own content. COUNT(*) comes back as a boxed int, which is what "is
    /// 0" matches.
    /// </summary>
    static void Template(string name, string content)
    {
        if (Admin.Sql("SELECT COUNT(*) FROM Email_SendTemplate WHERE EmailTitle LIKE @n", ("@n", "%" + name + "%")) is 0)
            Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EmailContext, EmailUserYN) VALUES (@id, 'SES', @n, @c, 0)",
                ("@id", Guid.NewGuid().ToString()), ("@n", name), ("@c", content));
    }

    /// <summary>
    /// Takes everything after the first blank line (CRLF CRLF), the header/body boundary. If
    /// "base64" appears anywhere in the mail, the body is decoded as UTF-8;
    /// Convert.FromBase64String skips the line breaks inside it. Without a blank line, IndexOf
    /// gives -1 and the slice starts at index 3.
    /// </summary>
    static string BodyOf(string mail)
    {
        string body = mail[(mail.IndexOf("\r\n\r\n") + 4)..].Trim();
        return mail.Contains("base64") ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body)) : body;
    }

    [Fact]
    public async Task QualityPunishmentIsRecordedAuditedWithItsMailsAndListedAsAnIncident()
    {
        using var web = await LogIn();
        string top = Guid.NewGuid().ToString(), clause = Guid.NewGuid().ToString(), fo = Admin.Unique("Q");
        // A parent clause has SupViolationClause '0'. The child clause below hangs under it and is
        // the one the form selects.
        Admin.Sql("INSERT INTO EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, SortIndex) VALUES (@t, '0', N'Quality', 1)", ("@t", top));
        // The child clause sets company deduction 300 and individual deduction 100. The check on
        // txtBackcharge expects a value starting with 400, which is 300 plus 100.
        Admin.Sql("INSERT INTO EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, DeductionComPany1, DeductionIndividual1, DeductionComPany2, DeductionComPany3, SortIndex) " +
                  "VALUES (@c, @t, @d, 300, 100, 0, 0, 2)", ("@c", clause), ("@t", top), ("@d", Admin.Unique("Bad weld ")));
        Template("承包商质量违规审核通知", "Please audit ItemNo: Violation Description");
        Template("承包商质量违规审核通过", "Passed: ItemNo");
        string requisitionerMail = Admin.Unique("rq") + "@example.test", requisitioner = NewUser(requisitionerMail);
        string inspectorMail = Admin.Unique("in") + "@example.test", inspector = NewUser(inspectorMail);
        var page = await web.Open("SES/CQualityPunishEdit.aspx");
        page = await Admin.Click(web, page, "txtFO_No", F(("txtFO_No", fo)));
        // For an FO number with no punishments yet, the item number the page fills in is expected
        // to be "001".
        Assert.Equal("001", page.Value("txtItemNo"));
        // Choosing the clause posts back and recalculates the back-charge from that clause's
        // deductions.
        page = await Admin.Click(web, page, "drpViolationClause", F(("txtFO_No", fo), ("drpViolationClause", clause)));
        Assert.StartsWith("400", page.Value("txtBackcharge"));
        string description = Admin.Unique("Porosity ");
        var fields = F(("txtFO_No", fo), ("txtPunishDate", "2026-02-04"), ("txtPunishTime", "10:00"), ("txtContractor", "Subcontractor A"),
            ("txtDescription", description), ("drpViolationClause", clause), ("drpRequisitioner", requisitioner), ("drpViolationInspector", inspector));
        // A copy of the fields with the clause set to "null" is refused with a message naming the
        // violation clause. The copy leaves the original fields intact for the real save.
        Assert.Contains("Violation Clause", Admin.Script(await Admin.Click(web, page, "btnSave", new Dictionary<string, string>(fields) { ["drpViolationClause"] = "null" })));
        await Admin.Click(web, page, "btnSave", fields);
        // Flag '2' marks the quality record, and the item number "001" is stored with it.
        Assert.Equal(clause, Admin.Sql("SELECT ViolationClauseId FROM EMC_Punishment WHERE Description = @d AND Flag = '2' AND ItemNo = '001'", ("@d", description)));
        // The audit-request mail replaces ItemNo with the FO number and item number joined by "-",
        // giving fo-001, followed by a colon and the description.
        Assert.Contains(fo + "-001: " + description, BodyOf(Assert.Single(MailsTo(requisitionerMail))));

        // The audit step (the administrator may audit any): passed, with its mail to the inspector.
        var list = await Admin.Click(web, await web.Open("SES/CQualityPunish.aspx"), "btnSearch", F(("txtFO_NO", fo)));
        int row = Admin.RowIndexOf(list, description);
        Assert.True(row >= 0, list.Text);
        // The audit button opens the edit window in audit mode for the selected row.
        var audit = await web.Open("SES/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnAudit"), "", new[] { Admin.Select(list, row) })));
        await Admin.Click(web, audit, "btnSave", F(("rbIsPass", "1"), ("txtAuditResult", "Agreed")));
        Assert.Equal(true, Admin.Sql("SELECT IsPass FROM EMC_Punishment WHERE Description = @d", ("@d", description)));
        // Passing the audit mails the inspector with the "Passed:" template, again with fo-001.
        Assert.Contains("Passed: " + fo + "-001", BodyOf(Assert.Single(MailsTo(inspectorMail))));
        // After passing, the punishment must also show up on the contractor-quality incident list.
        var incidents = await web.Open("ContractorQuality/IncidentInvestigation.aspx");
        Assert.True(Admin.RowIndexOf(incidents, description) >= 0, incidents.Text);
    }

    [Fact]
    public async Task QualityPunishmentIsAuditedByItsRequisitionerNotByAnotherUser()
    {
        using var web = await LogIn();
        string top = Guid.NewGuid().ToString(), clause = Guid.NewGuid().ToString(), fo = Admin.Unique("QA"), description = Admin.Unique("Undercut ");
        Admin.Sql("INSERT INTO EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, SortIndex) VALUES (@t, '0', N'Quality', 1)", ("@t", top));
        Admin.Sql("INSERT INTO EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, DeductionComPany1, DeductionIndividual1, DeductionComPany2, DeductionComPany3, SortIndex) " +
                  "VALUES (@c, @t, @d, 200, 0, 0, 0, 2)", ("@c", clause), ("@t", top), ("@d", description));
        // The menu ID and button name given to NewUserWithButtons, so both new users get the Save
        // button.
        var save = ("5308E9CC-FD36-42C6-871B-F4B3C11EABC6", "Save");
        // Both users return an Id and an Account. The first is named requisitioner on the record,
        // and the second is not.
        var requisitioner = Admin.NewUserWithButtons(save);
        var other = Admin.NewUserWithButtons(save);
        var page = await Admin.Click(web, await web.Open("SES/CQualityPunishEdit.aspx"), "txtFO_No", F(("txtFO_No", fo)));
        await Admin.Click(web, page, "btnSave", F(("txtFO_No", fo), ("txtPunishDate", "2026-02-06"), ("txtPunishTime", "09:00"), ("txtContractor", "Sub C"),
            ("txtDescription", description), ("drpViolationClause", clause), ("drpRequisitioner", requisitioner.Id)));
        string id = (string)Admin.Sql("SELECT PunishmentId FROM EMC_Punishment WHERE Description = @d", ("@d", description))!;

        // Another user opening the audit window by its address (naming the requisitioner as auditor) is refused.
        string url = $"SES/CQualityPunishEdit.aspx?punishmentId={id}&auditMan={requisitioner.Id}&audit=audit";
        // Separate clients keep each user's login apart from the administrator's session.
        using var stranger = new WebClient();
        // New users log in with the administrator password.
        await stranger.LogIn(other.Account, WebClient.AdminPassword);
        // Even with the requisitioner named in auditMan, the other user's save is refused with a
        // script message.
        Assert.Contains("您没有审核权限", Admin.Script(await Admin.Click(stranger, await stranger.Open(url), "btnSave", F(("rbIsPass", "1")))));
        // IsAudit stays NULL, so the refused save changed nothing.
        Assert.Equal(DBNull.Value, Admin.Sql("SELECT IsAudit FROM EMC_Punishment WHERE PunishmentId = @id", ("@id", id)));

        // The requisitioner audits; the auditor recorded is the requisitioner, whatever the address says.
        using var auditor = new WebClient();
        await auditor.LogIn(requisitioner.Account, WebClient.AdminPassword);
        // Here auditMan names the other user, but the logged-in requisitioner is allowed, and the
        // requisitioner is the one stored in AuditMan.
        await Admin.Click(auditor, await auditor.Open($"SES/CQualityPunishEdit.aspx?punishmentId={id}&auditMan={other.Id}&audit=audit"), "btnSave", F(("rbIsPass", "1")));
        Assert.Equal(true, Admin.Sql("SELECT IsAudit FROM EMC_Punishment WHERE PunishmentId = @id", ("@id", id)));
        Assert.Equal(requisitioner.Id, Admin.Sql("SELECT AuditMan FROM EMC_Punishment WHERE PunishmentId = @id", ("@id", id)));
    }

    [Fact]
    public async Task PassedQualityPunishmentOfAFrameworkContractAsksTheByCRuLeaderForItsSes()
    {
        using var web = await LogIn();
        // The department GUID also serves as the parent clause's ID below; it only needs to be
        // unique.
        string fo = Admin.Unique("FQ"), depart = Guid.NewGuid().ToString(), clause = Guid.NewGuid().ToString(), description = Admin.Unique("Slag ");
        NewFc(fo, Guid.NewGuid().ToString());
        string leaderMail = Admin.Unique("lead") + "@example.test", leader = NewUser(leaderMail);
        Admin.Sql("INSERT INTO Base_Depart (DepartId, DepartCode, DepartName, DepartLeader) VALUES (@d, @c, @c, @l)", ("@d", depart), ("@c", Admin.Unique("D")), ("@l", leader));
        Admin.Sql("INSERT INTO EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, SortIndex) VALUES (@t, '0', N'Q', 1)", ("@t", depart));
        Admin.Sql("INSERT INTO EMC_ViolationClause (ViolationClauseId, SupViolationClause, ClauseDef, DeductionComPany1, DeductionIndividual1, DeductionComPany2, DeductionComPany3, SortIndex) " +
                  "VALUES (@c, @t, @d, 100, 0, 0, 0, 2)", ("@c", clause), ("@t", depart), ("@d", description));
        // Both templates are made sure to exist: the pass notice, and the SES-fill request that
        // goes to the BYC_RU leader.
        Template("承包商质量违规审核通过", "Passed: ItemNo");
        Template("承包商质量违规关联SES号的填写通知", "Fill in the SES of ContractNo: Violation Description");
        var page = await Admin.Click(web, await web.Open("SES/CQualityPunishEdit.aspx"), "txtFO_No", F(("txtFO_No", fo)));
        // rbIsFrame "1" marks a framework contract. With drpBYC_RU set, passing the audit sends
        // the SES request to that department's leader.
        var saved = await Admin.Click(web, page, "btnSave", F(("txtFO_No", fo), ("txtPunishDate", "2026-02-05"), ("txtPunishTime", "11:00"), ("txtDescription", description), ("txtContractor", "Sub B"),
            ("drpViolationClause", clause), ("drpRequisitioner", leader), ("rbIsFrame", "1"), ("drpBYC_RU", depart), ("drpViolationInspector", leader)));
        Assert.Contains("Save successfully", Admin.Script(saved));
        var list = await Admin.Click(web, await web.Open("SES/CQualityPunish.aspx"), "btnSearch", F(("txtFO_NO", fo)));
        var audit = await web.Open("SES/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnAudit"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, description)) })));
        // The audit save must not land on OperationError, so the mail step runs without error.
        Assert.DoesNotContain("OperationError", (await Admin.Click(web, audit, "btnSave", F(("rbIsPass", "1"), ("txtAuditResult", "Agreed")))).Html);
        // AuditEmailIsSend records that the SES request mail went out on audit.
        Assert.Equal(true, Admin.Sql("SELECT AuditEmailIsSend FROM EMC_Punishment WHERE Description = @d", ("@d", description)));
        // The leader is also requisitioner and inspector, so other mails can reach the same
        // address. The predicate picks the single one containing "SES".
        Assert.Contains(fo + ": " + description, BodyOf(Assert.Single(MailsTo(leaderMail), m => m.Contains("SES"))));
    }

    [Fact]
    public async Task GuideManualAndTemplateFilesAreUploadedThroughTheWindow()
    {
        using var web = await LogIn();
        // Each entry names the page, its table and the column that holds the uploaded item's name,
        // so one loop covers both pages.
        foreach (var (page, table, column) in new[] { ("GuideManual", "SupportDocument_GuideManual", "GuideManual"), ("Template", "SupportDocument_Template", "Template") })
        {
            string name = Admin.Unique(page);
            var list = await web.Open($"SupportDocument/{page}.aspx");
            // The file is named after the unique name, so the stored AttachUrl can be matched to
            // it.
            await Upload(web, "SupportDocument/" + Admin.WindowUrl(await Admin.Click(web, list, "btnNew")), name + ".pdf", "guide");
            Assert.Contains(name + ".pdf", (string)Admin.Sql($"SELECT AttachUrl FROM {table} WHERE {column} = @n", ("@n", name))!);
            // PageTo moves through the list's pages until the name appears, because a new item may
            // not be on the first page.
            Assert.True(Admin.RowIndexOf(await Admin.PageTo(web, await web.Open($"SupportDocument/{page}.aspx"), name), name) >= 0);
        }
    }
}
