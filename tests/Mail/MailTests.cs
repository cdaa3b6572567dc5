/*
 * Drives the mail, contractor quality and support document pages through a logged-in WebClient and
 * checks each outcome three ways: the script the page sends back, rows read with Admin.Sql, and
 * .eml files found in the mail folder. Helpers write fixture users and templates straight into the
 * database. Each test names its own data with Admin.Unique and finds it in grids by that text, so
 * tests do not depend on each other's rows. The incident test calls RecordIncident before the
 * requester's session acts on a record, and gives the requester the administrator's password and
 * login columns before logging in.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.Mail;

/// <summary>The mail pages (Email_Send, SendEmail), contractor quality incidents and support documents. Mail goes to
/// the SMTP stand-in, which writes each message as a .eml file into SGGL_MAIL.</summary>
public class MailTests
{
    /// <summary>
    /// EmailID of the Email_Pop row that the server settings page saves into;
    /// MailServerSettingsAreSaved reads the account back by this key.
    /// </summary>
    const string PopId = "7EC5E991-B7A0-495A-90ED-2BE15370C959";
    /// <summary>
    /// Folder the .eml files land in, taken from SGGL_MAIL or else a path relative to the working
    /// directory. If the folder does not exist, MailsTo returns nothing, so sending tests then fail
    /// at Assert.Single instead of throwing.
    /// </summary>
    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    /// <summary>
    /// Paths relative to the site root without the extension; EveryPageOpens appends ".aspx" to
    /// each.
    /// </summary>
    static readonly string[] Pages =
    {
        "Email_Send/Email_Pop_Edit", "Email_Send/Email_Params_List", "Email_Send/Email_Params_Edit", "Email_Send/Email_SendLog_List",
        "Email_Send/Email_SendTemplate_List", "Email_Send/Email_SendTemplate_Edit", "Email_Send/Email_Send_Edit",
        "SendEmail/SendEmail", "SendEmail/SendEmailLog", "ContractorQuality/IncidentInvestigation",
        "ContractorQuality/IncidentInvestigationReport", "ContractorQuality/IncidentInvestigationEdit", "ContractorQuality/NoPassEdit", "ContractorQuality/ReturnReason",
        "SupportDocument/GuideManual", "SupportDocument/Template",
    };

    /// <summary>
    /// Returns a fresh client with an administrator session; callers dispose it with using.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>A user with this mail address; returns its id.</summary>
    static string NewUser(string email)
    {
        // The new row copies its Password from the 'gly' account, so the user can later log in
        // with WebClient.AdminPassword, as the scorer does. IsPost is 1 and the role is the
        // administrator's; account and name are made unique.
        string id = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, ChineseName, Email, IsPost, RoleId, Password) SELECT @id, @a, @n, @n, @e, 1, @r, Password FROM Sys_User WHERE Account = 'gly'",
            ("@id", id), ("@a", Admin.Unique("m")), ("@n", Admin.Unique("Mail User ")), ("@e", email), ("@r", Admin.AdminRoleId));
        return id;
    }

    /// <summary>The mails the stand-in got to this address since the test began.</summary>
    static string[] MailsTo(string address) => Directory.Exists(MailDir)
        ? Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(address)).ToArray()
        : Array.Empty<string>();

    /// <summary>The text of a mail's body (as sent: UTF-8 in base64).</summary>
    static string Body(string mail)
    {
        // Headers end at the first blank line, and +4 skips the CRLF CRLF. With no blank line,
        // IndexOf gives -1, so the body starts at index 3.
        string body = mail[(mail.IndexOf("\r\n\r\n") + 4)..].Trim();
        // The header is looked for anywhere in the raw mail; without it, the body is returned
        // undecoded.
        return mail.Contains("Content-Transfer-Encoding: base64") ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body)) : body;
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        // All pages are tried before asserting, so one run reports every broken page instead of
        // stopping at the first.
        using var web = await LogIn();
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open(name + ".aspx");
            // A page fails on a non-200 status, on a reference to OperationError.aspx in its HTML,
            // or when it has no form element; the message keeps the first line of its text.
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    [Fact]
    public async Task MailServerSettingsAreSaved()
    {
        using var web = await LogIn();
        var page = await web.Open("Email_Send/Email_Pop_Edit.aspx");
        string server = page.Value("EmailFwq")!, port = page.Value("EmailDk")!;
        Assert.Equal("127.0.0.1", server);
        string account = Admin.Unique("acc");
        page = await Admin.Click(web, page, "btnSubmit", new Dictionary<string, string>
        {
            ["EmailFwq"] = server, ["EmailDk"] = port, ["EmailYx"] = "sggl@localhost", ["EmailUsername"] = account, ["EmailPass"] = "pw",
        });
        Assert.Contains("Save Successfully", Admin.Script(page));
        page = await web.Open("Email_Send/Email_Pop_Edit.aspx");
        Assert.Equal(account, page.Value("EmailUsername"));
        // The save is checked both on the reopened page and in the table row keyed by PopId.
        Assert.Equal(account, Admin.Sql("SELECT EmailUsername FROM Email_Pop WHERE EmailID = @id", ("@id", PopId)));
    }

    [Fact]
    public async Task MailSentArrivesAtTheServerAndIsLogged()
    {
        using var web = await LogIn();
        string address = Admin.Unique("to") + "@example.test", subject = Admin.Unique("Subject ");
        string userId = NewUser(address);
        var page = await web.Open("Email_Send/Email_Send_Edit.aspx");
        // A key/value list is used because tvMenu$chk is a repeatable tree checkbox field; its
        // value is the receiver's user id.
        page = await web.PostBack(page, page.NameOf("btnSave"), "", new List<KeyValuePair<string, string>>
        {
            new("tvMenu$chk", userId), new(page.NameOf("txtSendTitle"), subject), new(page.NameOf("txtSendContent"), "Hello from SGGL"),
        });
        Assert.Contains("Send Successfully", Admin.Script(page));
        // The address is unique, so exactly one .eml file may contain it.
        var mail = Assert.Single(MailsTo(address));
        Assert.Contains("Subject: " + subject, mail);
        Assert.Contains("Hello from SGGL", Body(mail));
        // The log row is found by subject and address; its status column holds the literal text
        // compared here.
        Assert.Equal("发送成功", Admin.Sql("SELECT EmailStatus FROM Email_SendLog WHERE EmailTile = @s AND EmailURL = @a", ("@s", subject), ("@a", address)));
        var log = await web.Open("Email_Send/Email_SendLog_List.aspx");
        Assert.True(Admin.RowIndexOf(log, subject) >= 0, log.Text);
    }

    [Fact]
    public async Task MailWithoutReceiverIsRefused()
    {
        using var web = await LogIn();
        string subject = Admin.Unique("Nobody ");
        var page = await web.Open("Email_Send/Email_Send_Edit.aspx");
        // No tvMenu$chk field is posted, so no receiver is chosen.
        page = await Admin.Click(web, page, "btnSave", new Dictionary<string, string> { ["txtSendTitle"] = subject, ["txtSendContent"] = "x" });
        var script = Admin.Script(page);
        Assert.DoesNotContain("Send Successfully", script);
        Assert.Contains("F.notify", script);
        // The refusal is shown with F.notify, and no log row may exist for the subject.
        Assert.Null(Admin.Sql("SELECT EmailId FROM Email_SendLog WHERE EmailTile = @s", ("@s", subject)));
    }

    [Fact]
    public async Task ParametersAndTemplatesAreAddedEditedAndDeleted()
    {
        using var web = await LogIn();
        string classId = Admin.Unique("P"), name = "Evaluation reminder " + classId;
        var edit = await web.Open("Email_Send/Email_Params_Edit.aspx");
        // The class id is unique, so the later lookups by MailClassID and by grid text each hit
        // only this row.
        await Admin.Click(web, edit, "btnSubmit", new Dictionary<string, string> { ["txtMailClassName"] = "Param " + classId, ["txtMailClassID"] = classId });
        var list = await web.Open("Email_Send/Email_Params_List.aspx");
        int row = Admin.RowIndexOf(list, classId);
        Assert.True(row >= 0, list.Text);
        // The edit button's postback answers with a script that opens a window; WindowUrl takes
        // its URL, which is relative to Email_Send.
        edit = await web.Open("Email_Send/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnMenuEdit"), "", new[] { Admin.Select(list, row) })));
        Assert.Equal(classId, edit.Value("txtMailClassID"));
        await Admin.Click(web, edit, "btnSubmit", new Dictionary<string, string> { ["txtMailClassName"] = "Renamed " + classId });
        // The rename is checked in the table by the unchanged class id.
        Assert.Equal("Renamed " + classId, Admin.Sql("SELECT MailClassName FROM Email_Params WHERE MailClassID = @c", ("@c", classId)));

        // A template of the parameter, sent to a user; a second one of the same parameter is refused.
        string userId = NewUser(Admin.Unique("t") + "@example.test");
        var template = await web.Open("Email_Send/Email_SendTemplate_Edit.aspx");
        // The radio choice 1 is posted on its own first, so the save below is built from the form
        // the server returns for that choice.
        template = await Admin.Click(web, template, "rblAutoPostBack", new Dictionary<string, string> { ["rblAutoPostBack"] = "1" });
        var fields = new Dictionary<string, string>
        {
            ["ddlEmailParamsID"] = classId, ["txtTemplateName"] = name, ["txtContent"] = "Please evaluate.", ["rblAutoPostBack"] = "1",
            [template.NameOf("ddlSendUserName") + "$value"] = userId, ["ddlSendUserName"] = "u",
        };
        var saved = await Admin.Click(web, template, "btnSave", fields);
        Assert.Contains("Save Successfully", Admin.Script(saved));
        // The receiver row is linked to the template through EmtempID and must hold the chosen
        // user.
        Assert.Equal(userId, Admin.Sql("SELECT p.EmuserID FROM Email_ToPeople p JOIN Email_SendTemplate t ON t.EmailId = p.EmtempID WHERE t.EmailTitle = @n", ("@n", name)));
        // The same fields are posted from a fresh page, so the second template points at the same
        // parameter and must be refused.
        var again = await Admin.Click(web, await web.Open("Email_Send/Email_SendTemplate_Edit.aspx"), "btnSave", fields);
        Assert.Contains("Cannot Be Created Repeatedly", Admin.Script(again));
        var templates = await web.Open("Email_Send/Email_SendTemplate_List.aspx");
        var reopened = await web.Open("Email_Send/" + Admin.WindowUrl(await web.PostBack(templates, templates.NameOf("btnEdit"), "", new[] { Admin.Select(templates, Admin.RowIndexOf(templates, name)) })));
        // Reopening the template has to restore the receiver id in the dropdown's hidden value.
        Assert.Contains(reopened.Fields, kv => kv.Key == reopened.NameOf("ddlSendUserName") + "$value" && kv.Value == userId);
        // The template is deleted before its parameter. RowIndexOf gives -1 once the text is
        // absent from the returned grid.
        templates = await web.PostBack(templates, templates.NameOf("btnDelete"), "", new[] { Admin.Select(templates, Admin.RowIndexOf(templates, name)) });
        Assert.Equal(-1, Admin.RowIndexOf(templates, name));

        list = await web.Open("Email_Send/Email_Params_List.aspx");
        list = await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, Admin.RowIndexOf(list, classId)) });
        // The parameter's deletion is checked on the grid the delete postback returns.
        Assert.Equal(-1, Admin.RowIndexOf(list, classId));
    }
    /// <summary>A template (name and content) as Email_SendTemplate_Edit saves one.</summary>
    static void NewTemplate(string name, string content) =>
        Admin.Sql("INSERT INTO Email_SendTemplate (EmailId, EmailParamsID, EmailTitle, EailTiaoJian, EmailContext, EmailUserYN) VALUES (@id, @p, @n, '', @c, 0)",
            ("@id", Guid.NewGuid().ToString()), ("@p", Admin.Unique("T")), ("@n", name), ("@c", content));

    /// <summary>The reminder's receivers (SysManage/SelectUserToEMail) are listed with the contracts they still have to evaluate
    /// this month: the one who scored his is not, and the one reminded is not listed again.</summary>
    [Fact]
    public async Task EvaluationReminderReachesOnlyTheUsersWithAContractStillToEvaluate()
    {
        using var web = await LogIn();
        // Two users, each the representative of one unique contract; only the scorer will evaluate
        // his.
        string address = Admin.Unique("ev") + "@example.test", userId = NewUser(address), scored = Admin.Unique("sc") + "@example.test", scorer = NewUser(scored);
        string fo = Admin.Unique("FO"), done = Admin.Unique("FO");
        foreach (var (contract, rep) in new[] { (fo, userId), (done, scorer) })
            Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO, User_Representative) VALUES (@fo, @u)", ("@fo", contract), ("@u", rep));
        var select = await web.Open("SysManage/SelectUserToEMail.aspx");
        // Both users are selected as receivers of the reminder, picked by their unique addresses.
        await web.PostBack(select, select.NameOf("btnSave"), "", new[] { Admin.Select(select, Admin.RowIndexOf(select, address)), Admin.Select(select, Admin.RowIndexOf(select, scored)) });
        // Admin.Sql returns the count boxed, so "is 0" matches only an integer zero. A template is
        // made only when none matches the title filter.
        if (Admin.Sql("SELECT COUNT(*) FROM Email_SendTemplate WHERE EmailTitle LIKE '%Evaluation%' AND EmailTitle NOT LIKE '%Safety%'") is 0)
            NewTemplate("Contractor Evaluation", "Please fill in the contractor evaluation.");

        // The scorer evaluates his contract this month.
        using var user = new WebClient();
        // Logging in with AdminPassword works because NewUser copied the 'gly' password.
        await user.LogIn((string)Admin.Sql("SELECT Account FROM Sys_User WHERE UserId = @u", ("@u", scorer))!, WebClient.AdminPassword);
        var evaluation = await user.Open("Evaluation/Evaluation.aspx");
        // The save control's name is built from the grid row of the scorer's contract.
        string save = $"Grid1_r{Admin.RowIndexOf(evaluation, done)}$btnSave";
        // The hidden value starts with the contract number; the remaining fields are posted as
        // shown.
        Assert.Contains("Evaluated successfully", Admin.Script(await user.PostBack(evaluation, save, "", new Dictionary<string, string>
            { [evaluation.NameOf("hidSaveValue")] = $"{done},3,3,3,3,3,3,0,User", [save] = "Save" })));

        var page = await web.Open("SendEmail/SendEmail.aspx");
        // The page lists only receivers with a contract still unevaluated this month, so the
        // scorer must be missing.
        Assert.Contains(address, page.Text);
        Assert.DoesNotContain(scored, page.Text);
        // Both ids are posted, but only the user still to evaluate may get mail.
        page = await web.PostBack(page, page.NameOf("btnSave"), "", new List<KeyValuePair<string, string>> { new("tvMenu$chk", userId), new("tvMenu$chk", scorer) });
        Assert.Contains("Send Successfully", Admin.Script(page));
        // The phrase matches the body NewTemplate writes; a template already present must contain
        // it too.
        Assert.Contains("contractor evaluation", Body(Assert.Single(MailsTo(address))));
        Assert.Empty(MailsTo(scored));
        // After sending, the reminded user is no longer listed.
        Assert.DoesNotContain(address, page.Text);
        var log = await web.Open("SendEmail/SendEmailLog.aspx");
        Assert.True(Admin.RowIndexOf(log, address) >= 0, log.Text);
    }

    /// <summary>The window the incident list's 编辑 opens for the user on the incident.</summary>
    static async Task<Page> OpenIncident(WebClient web, string description)
    {
        // The list is opened with whichever client is passed, so the requester gets the window for
        // his own step.
        var list = await web.Open("ContractorQuality/IncidentInvestigation.aspx");
        var sel = new[] { Admin.Select(list, Admin.RowIndexOf(list, description)) };
        return await web.Open("ContractorQuality/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnEdit"), "", sel)));
    }

    /// <summary>A quality incident recorded in the incident list's window (提交: to the SSR), then passed on by the SSR
    /// (the administrator) to its PVT requester (state 2); returns its id.</summary>
    static async Task<string> RecordIncident(WebClient web, string inspectorId, string requesterId, string description)
    {
        // Each incident is submitted twice: first the admin records it, then the reopened window
        // is submitted again to pass it on, after which its state is '2'.
        var edit = await web.Open("ContractorQuality/IncidentInvestigationEdit.aspx");
        var submitted = await Admin.Click(web, edit, "btnSubmit", new Dictionary<string, string>
        {
            ["txtPunishDate"] = DateTime.Today.ToString("yyyy-MM-dd"), ["txtLocation"] = "Unit 3", ["txtDescription"] = description,
            ["drpViolationInspector"] = inspectorId, ["rblSeType"] = "2", ["drpPVTRequester"] = requesterId,
        });
        // F.activeHide('postback' in the reply script marks that the window was closed after a
        // successful submit.
        Assert.Contains("F.activeHide('postback'", Admin.Script(submitted));
        edit = await OpenIncident(web, description);
        Assert.Equal(description, edit.Value("txtDescription"));
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, edit, "btnSubmit")));
        // The id is found by the unique description together with state '2', so it is null if the
        // second submit did not advance the record.
        return (string)Admin.Sql("SELECT PunishmentId FROM EMC_Punishment WHERE Description = @d AND States = '2'", ("@d", description))!;
    }

    [Fact]
    public async Task QualityIncidentIsListedRefusedAndReturnedWithItsMails()
    {
        using var web = await LogIn();
        string inspector = Admin.Unique("qi") + "@example.test", inspectorId = NewUser(inspector);
        string refused = Admin.Unique("Weld crack "), returned = Admin.Unique("Wrong flange ");
        string requester = Admin.Unique("rq") + "@example.test", requesterId = NewUser(requester);
        // The requester gets the 'gly' row's password and login columns so that he can log in
        // below.
        Admin.Sql("UPDATE u SET Password = g.Password, AllowLoginSystem = g.AllowLoginSystem, LoginSystemId = g.LoginSystemId FROM Sys_User u, Sys_User g WHERE g.Account = 'gly' AND u.UserId = @u", ("@u", requesterId));
        string refusedId = await RecordIncident(web, inspectorId, requesterId, refused);
        string returnedId = await RecordIncident(web, inspectorId, requesterId, returned);
        using var requesterWeb = new WebClient();
        await requesterWeb.LogIn((string)Admin.Sql("SELECT Account FROM Sys_User WHERE UserId = @u", ("@u", requesterId))!, WebClient.AdminPassword);
        var list = await web.Open("ContractorQuality/IncidentInvestigation.aspx");
        Assert.True(Admin.RowIndexOf(list, refused) >= 0 && Admin.RowIndexOf(list, returned) >= 0, list.Text);
        var report = await web.Open("ContractorQuality/IncidentInvestigationReport.aspx");
        Assert.True(Admin.RowIndexOf(report, refused) >= 0, report.Text);
        // The export must begin with "PK", the ZIP file signature.
        Assert.StartsWith("PK", (await Admin.Click(web, report, "btnExport")).Html);

        // Not passed: the incident is refused (state 7), the step is closed, and its people get the refusal.
        if (Admin.Sql("SELECT COUNT(*) FROM Email_SendTemplate WHERE EmailTitle LIKE N'%填写完成后拒绝通知%'") is 0)
            NewTemplate("填写完成后拒绝通知", "质量事件描述 was refused: 拒绝原因");
        var step = await OpenIncident(requesterWeb, refused);
        var noPass = await requesterWeb.Open("ContractorQuality/" + Admin.WindowUrl(await Admin.Click(requesterWeb, step, "btnNoPass")));
        noPass = await Admin.Click(requesterWeb, noPass, "btnSure", new Dictionary<string, string> { ["txtContents"] = "No photos" });
        Assert.Contains("F.activeHide('postback'", Admin.Script(noPass));
        Assert.Equal("7", Admin.Sql("SELECT States FROM EMC_Punishment WHERE PunishmentId = @id", ("@id", refusedId)));
        // The requester's audit row, now dated, stores the reason as its result.
        Assert.Equal("No photos", Admin.Sql("SELECT AuditResult FROM EMC_PunishmentAudit WHERE PunishmentId = @id AND AuditMan = @r AND AuditDate IS NOT NULL", ("@id", refusedId), ("@r", requesterId)));
        // The inspector on the incident receives the refusal with the description and reason
        // filled in.
        Assert.Contains(MailsTo(inspector), m => Body(m).Contains(refused + " was refused: No photos"));

        // Returned with a reason: back to the SSR step (state 1), the SSRC users get the notice, the recorder a copy.
        string ssrc = Admin.Unique("ssrc") + "@example.test", ssrcId = NewUser(ssrc), roleId = Guid.NewGuid().ToString();
        // A new role named SSRC is created and given to a fresh user, who should receive the
        // return notice.
        Admin.Sql("INSERT INTO Sys_Role (RoleId, RoleName) VALUES (@r, 'SSRC')", ("@r", roleId));
        Admin.Sql("UPDATE Sys_User SET RoleId = @r WHERE UserId = @u", ("@r", roleId), ("@u", ssrcId));
        if (Admin.Sql("SELECT COUNT(*) FROM Email_SendTemplate WHERE EmailTitle LIKE N'%填写完成后退回上一流程通知%'") is 0)
            NewTemplate("填写完成后退回上一流程通知", "质量事件描述 is returned: 拒绝原因");
        step = await OpenIncident(requesterWeb, returned);
        var back = await requesterWeb.Open("ContractorQuality/" + Admin.WindowUrl(await Admin.Click(requesterWeb, step, "btnReturn")));
        back = await Admin.Click(requesterWeb, back, "btnSure", new Dictionary<string, string> { ["txtContents"] = "Wrong contractor" });
        Assert.Contains("操作成功", Admin.Script(back));
        Assert.Equal("1", Admin.Sql("SELECT States FROM EMC_Punishment WHERE PunishmentId = @id", ("@id", returnedId)));
        // Returning opens a new audit step whose AuditMan is 'SSR'.
        Assert.NotNull(Admin.Sql("SELECT AuditId FROM EMC_PunishmentAudit WHERE PunishmentId = @id AND AuditMan = 'SSR'", ("@id", returnedId)));
        var mail = Assert.Single(MailsTo(ssrc));
        Assert.Contains(returned + " is returned: Wrong contractor", Body(mail));
        // The inspector's address must appear in the raw mail sent to the SSRC user, in its
        // headers or body.
        Assert.Contains(inspector, mail);
    }
    /// <summary>
    /// Runs once per kind; the table, id column and name column are all built from the kind, e.g.
    /// SupportDocument_Template with TemplateId and Template.
    /// </summary>
    [Theory]
    [InlineData("GuideManual"), InlineData("Template")]
    public async Task SupportDocumentIsListedDownloadedAndZipped(string kind)
    {
        // The file as the upload window (AttachFile/webuploader3) stores it: under FileUpload of the web root, named time_name.
        string name = Admin.Unique(kind.ToLower() + "-") + ".txt", url = $"FileUpload/SupportDocument/{kind}/20261213_{name}";
        // The web root is four levels above the test output directory; the file is written there
        // so the site can serve it from AttachUrl.
        string src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src"));
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(src, url))!);
        File.WriteAllText(Path.Combine(src, url), "content of " + name);
        // The row is inserted for the 'gly' user with the relative URL the page links to.
        Admin.Sql($"INSERT INTO SupportDocument_{kind} ({kind}Id, {kind}, UploadBy, UploadDate, AttachUrl) SELECT @id, @n, UserId, GETDATE(), @u FROM Sys_User WHERE Account = 'gly'",
            ("@id", Guid.NewGuid().ToString()), ("@n", name), ("@u", url));

        using var web = await LogIn();
        var page = await web.Open($"SupportDocument/{kind}.aspx");
        int row = Admin.RowIndexOf(page, name);
        Assert.True(row >= 0, page.Text);
        // The first anchor whose href ends with the unique file name; its href is relative to the
        // SupportDocument folder.
        var link = page.Document.QuerySelectorAll("a").First(a => a.GetAttribute("href")!.EndsWith(name)).GetAttribute("href")!;
        Assert.Equal("content of " + name, (await web.Open("SupportDocument/" + link)).Html);
        // The batch download of the selected row must return a ZIP. File names are stored
        // uncompressed in ZIP headers, so the name can be found in the raw text.
        var zip = await web.PostBack(page, page.NameOf("btnBatchDownload"), "", new[] { Admin.Select(page, row) });
        Assert.True(zip.Html.StartsWith("PK"), zip.Html);
        Assert.Contains(name, zip.Html);
    }
}
