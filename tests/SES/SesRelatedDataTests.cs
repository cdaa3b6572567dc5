/*
 * These tests cover the SES area: contracts and their related-data windows, the SES report import
 * and edit pages, CPTs built from SES sheets, and CCPs that pay them. Data enters both through
 * Admin.Sql and through the pages' own save, upload and import postbacks. Results are checked in
 * the database, in grid rows found by text, and in exported workbooks. SesSheet builds an
 * in-memory xlsx in the layout the imports read, with one header row of SesColumns and the given
 * rows beneath. Several tests log in as their own users so pages run under a chosen role.
 */
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.SES;

/// <summary>SES: the contracts' related data (SESRelatedData and its windows), SES reports, CPT and CCP.</summary>
public class SesRelatedDataTests
{
    /// <summary>
    /// Pages that must open with no prior data; ids of 0 or 1 and the search string of empty
    /// '|'-separated fields give each page the query it reads.
    /// </summary>
    static readonly string[] Pages =
    {
        "SES/SESRelatedData.aspx", "SES/SESRelatedDataEdit.aspx", "SES/SESRelatedDataSearch.aspx?s=|||||||||", "SES/SESReport.aspx",
        "SES/SESReportEdit.aspx?id=0", "CPT/CPTReportList.aspx", "CPT/SESReportToCPT.aspx", "CPT/SESReportToCPTEdit.aspx?ID=0",
        "CCP/CcpList.aspx", "CCP/CcpViewList.aspx", "CCP/CCPUpload.aspx?id=1&contractNo=FO1&ccpno=1&type=edit",
    };

    /// <summary>
    /// Each call gives a new client with its own admin session, which the caller disposes.
    /// </summary>
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>
    /// Builds a field dictionary from pairs; a repeated key makes ToDictionary throw
    /// ArgumentException.
    /// </summary>
    static Dictionary<string, string> F(params (string Key, string Value)[] kv) => kv.ToDictionary(x => x.Key, x => x.Value);

    /// <summary>
    /// A page fails when its status is not 200, its HTML links to OperationError.aspx, or it has no
    /// form.
    /// </summary>
    static bool Failed(Page page) => page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null;

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = await LogIn();
        // The new contract's identity is read back in the same batch with SCOPE_IDENTITY, so the
        // windows below open on a row that exists.
        int id = Convert.ToInt32(Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO) VALUES (@fo); SELECT CAST(SCOPE_IDENTITY() AS INT)", ("@fo", Admin.Unique("FO"))));
        // Thirteen numbered contract-management windows plus the unnumbered one and the signed
        // window, each opened for that contract.
        var windows = Enumerable.Range(1, 13).Select(n => $"SES/SESRelatedDataContractManage{n}.aspx?id={id}")
            .Append($"SES/SESRelatedDataContractManage.aspx?id={id}").Append($"SES/SESRelatedDataSigned.aspx?id={id}");
        var failed = new List<string>();
        foreach (var name in Pages.Concat(windows))
        {
            var page = await web.Open(name);
            if (Failed(page))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // All failures are joined into one message, so a run lists every page that broke.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>A discipline and a contractor to choose in the contract's edit window; returns their ids.</summary>
    static (string Discipline, string Contractor) NewChoices(string fo)
    {
        // Both names include the FO number, so the list rows can be found by text and runs do not
        // collide.
        string d = Guid.NewGuid().ToString(), c = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Base_Discipline (DisciplineId, Discipline) VALUES (@id, @n)", ("@id", d), ("@n", "Piping " + fo));
        Admin.Sql("INSERT INTO Base_Contractor (ContractorId, Contractor) VALUES (@id, @n)", ("@id", c), ("@n", "Contractor " + fo));
        return (d, c);
    }

    /// <summary>Adds the contract fo through SESRelatedDataEdit; returns the page after the save.</summary>
    static async Task<Page> AddContract(WebClient web, string fo, (string Discipline, string Contractor) ch, string budget = "1000") =>
        await Admin.Click(web, await web.Open("SES/SESRelatedDataEdit.aspx"), "btnSave",
            F(("drpDiscispline", ch.Discipline), ("drpContractor", ch.Contractor), ("txtFO_NO", fo), ("drpAllocation", "N"),
              ("txtActual_Budget", budget), ("txtValidate_Date", "2026-01-01"), ("txtExpire_Date", "2030-12-31")));

    /// <summary>
    /// One contract goes through add, duplicate refusal, search, signed upload, export and delete.
    /// </summary>
    [Fact]
    public async Task ContractIsAddedSignedFoundBySearchAndDeletedAndADuplicateFoRefused()
    {
        using var web = await LogIn();
        string fo = Admin.Unique("FO");
        var ch = NewChoices(fo);
        await AddContract(web, fo, ch);
        // The id is taken after the first add only, so it names the single row the duplicate check
        // must leave alone.
        int id = Convert.ToInt32(Admin.Sql("SELECT ID FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@fo", fo)));
        Assert.Contains("The FO.NO. already exists", Admin.Script(await AddContract(web, fo, ch)));
        // The refused second add must not have written a row, leaving the count at 1.
        Assert.Equal(1, Admin.Sql("SELECT COUNT(*) FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@fo", fo)));

        // Found by the search window: its values are written back to the list, which filters on them.
        var search = await Admin.Click(web, await web.Open("SES/SESRelatedDataSearch.aspx?s=|||||||||"), "btnSure", F(("txtFoNo", fo)));
        // Takes the first string passed to F.writeBack in the search window's answer; that string
        // is the search values handed back to the list.
        string values = System.Text.RegularExpressions.Regex.Match(Admin.Script(search), "F\\.writeBack\\(\\[\"([^\"]*)\"\\]").Groups[1].Value;
        Assert.Contains(fo, values);
        var list = await web.Open("SES/SESRelatedData.aspx");
        // Closing Window3 posts those values as hdItemsString, the list's filter, as the window
        // would do in a browser.
        list = await web.PostBack(list, "Window3", "Close", F((list.NameOf("hdItemsString"), values)));
        int row = Admin.RowIndexOf(list, fo);
        // The FO and the contractor name must sit in the same row, showing the list joins the
        // contract to its contractor.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "Contractor " + fo) == row, list.Text);

        // Signed: the signed contract uploaded from the list's signed-contracts tab, then listed there.
        var opened = await web.PostBack(list, list.NameOf("btnAddFile2"), "", new[] { Admin.Select(list, row), new(list.NameOf("drpFileType2Select"), "1") });
        await SesTests.Upload(web, "SES/" + Admin.WindowUrl(opened), "signed.pdf", "signed");
        Assert.Equal("1", Admin.Sql("SELECT FileType FROM FC_SignedContracts WHERE FC_ID = @id AND FileName = 'signed.pdf'", ("@id", id)));
        // Selecting the row loads its signed contracts into Grid2.
        list = await web.PostBack(list, "Grid1", $"RowSelect${row}");
        Assert.True(Admin.RowIndexOf(list, "signed.pdf", "Grid2") >= 0, list.Text);
        // Each of the three exports must answer with a zip, which begins with "PK".
        foreach (var export in new[] { "btnExport", "btnExport1", "btnFoExport" })
            Assert.StartsWith("PK", (await Admin.Click(web, list, export)).Html);

        // Deleted with its signed files.
        list = await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, row) });
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_SESRelatedData WHERE ID = @id", ("@id", id)));
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_SignedContracts WHERE FC_ID = @id", ("@id", id)));
        Assert.Equal(-1, Admin.RowIndexOf(list, fo));
    }

    [Fact]
    public async Task ContractTypeAndUserRepresentativeShowByNameAndAFieldServiceContractIsInTheExportReport()
    {
        using var web = await LogIn();
        string fo = Admin.Unique("FO"), account = Admin.Unique("rep");
        // A user whose name the list must show in place of the user id.
        await Admin.NewUser(web, account, "Rep " + account, Admin.AdminRoleId, Admin.Builder.Id, "13900001234");
        await Admin.Click(web, await web.Open("BaseInfo/Type.aspx"), "btnSave", F(("txtType", "现场服务类")));
        // The type is created through its own page, then its id is read back by text to fill
        // drpType.
        string type = (string)Admin.Sql("SELECT TypeId FROM Base_Type WHERE Type = N'现场服务类'")!;
        var ch = NewChoices(fo);
        await Admin.Click(web, await web.Open("SES/SESRelatedDataEdit.aspx"), "btnSave",
            F(("drpDiscispline", ch.Discipline), ("drpContractor", ch.Contractor), ("txtFO_NO", fo), ("drpAllocation", "N"), ("txtActual_Budget", "1000"),
              ("txtValidate_Date", "2026-01-01"), ("txtExpire_Date", "2030-12-31"), ("drpType", type), ("drpFCStatus", "Valid"),
              ("drpUser_Representative", (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!)));
        // Admin.Click on txtFO posts the text box's change with the FO, filtering the list.
        var list = await Admin.Click(web, await web.Open("SES/SESRelatedData.aspx"), "txtFO", F(("txtFO", fo)));
        int row = Admin.RowIndexOf(list, fo);
        // The type text and the representative's name must be in the contract's own row, not their
        // ids.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "现场服务类") == row && Admin.RowIndexOf(list, "Rep " + account) == row, list.Text);
        // The btnExport1 workbook must carry the contract and its type among its text cells.
        using var book = new System.IO.Compression.ZipArchive(new MemoryStream(await web.PostBackForBytes(list, list.NameOf("btnExport1"), "")));
        string strings = new StreamReader(book.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
        Assert.Contains(fo, strings);
        Assert.Contains("现场服务类", strings);
    }

    /// <summary>
    /// The header row written by SesSheet, in this order; each row's values are placed under these
    /// names.
    /// </summary>
    static readonly string[] SesColumns =
    {
        "SES No.", "Short Descrption", "Start Date", "End Date", "Created by", "Created on", "TECO Date", "Requisitioner", "FO", "Item",
        "Vendor Name", "SSR budget", "Currency", "Contractor quotation", "SSR Actual cost", "Tax rate", "Deviation", "Deviation Percentage",
        "Long text", "Work Order", "Function location", "Main work center", "Work Center", "Cost center", "WBS", "Network",
        "Claim sheets receive", "Contractor duration", "Engineer confirmed o", "BoQ confirmation dur", "SES Confirmed on",
        "Settlement duration", "Invoiced on", "Invoice duration", "Payment made on", "Payment duration", "Accepted", "Deleted", "Blocked", "Changed by",
    };

    /// <summary>An SES report sheet (.xlsx, text cells) with one row per SES: the columns given, the others empty.</summary>
    static byte[] SesSheet(params Dictionary<string, string>[] rows)
    {
        // Inline-string cells keep the text in the sheet itself, so no shared-strings part is
        // needed; Escape turns &, <, >, quotes and apostrophes into XML entities.
        static string Cell(string v) => "<c t=\"inlineStr\"><is><t>" + System.Security.SecurityElement.Escape(v) + "</t></is></c>";
        // Row one is the header; cells carry no reference, so a value's column is its place in
        // SesColumns.
        var data = new System.Text.StringBuilder("<row>" + string.Concat(SesColumns.Select(Cell)) + "</row>");
        foreach (var r in rows)
            data.Append("<row>" + string.Concat(SesColumns.Select(c => Cell(r.GetValueOrDefault(c, "")))) + "</row>");
        // The smallest package a reader needs: content types, the package relationship to the
        // workbook, the workbook, its relationship to the sheet, and the sheet.
        var parts = new Dictionary<string, string>
        {
            ["[Content_Types].xml"] = "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
            ["_rels/.rels"] = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
            ["xl/workbook.xml"] = "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"SES\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
            ["xl/_rels/workbook.xml.rels"] = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
            ["xl/worksheets/sheet1.xml"] = "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" + data + "</sheetData></worksheet>",
        };
        using var ms = new MemoryStream();
        // leaveOpen is true so the stream outlives the archive; disposing the archive writes the
        // zip's central directory, so ToArray must come after this block.
        using (var zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create, true))
            foreach (var (name, xml) in parts)
                using (var w = new StreamWriter(zip.CreateEntry(name).Open()))
                    w.Write(xml);
        return ms.ToArray();
    }

    [Fact]
    public async Task SesReportIsImportedEditedAndItsCostSumShowsAgainstTheContract()
    {
        using var web = await LogIn();
        string fo = Admin.Unique("FO"), ses = Admin.Unique("S");
        await AddContract(web, fo, NewChoices(fo), "1000");
        var report = await web.Open("SES/SESReport.aspx");
        // btnAudit uploads the sheet as fuAttachUrl, importing one SES for the new contract.
        report = await web.PostBackFile(report, report.NameOf("btnAudit"), "fuAttachUrl", "ses.xlsx",
            SesSheet(F(("SES No.", ses), ("FO", fo), ("SSR budget", "1000"), ("SSR Actual cost", "950"), ("Tax rate", "0.06"), ("End Date", "2026-01-31"))));
        Assert.Contains("Import success", Admin.Script(report));
        int id = Convert.ToInt32(Admin.Sql("SELECT ID FROM FC_SESReport WHERE SES_No = @s", ("@s", ses)));
        // Filtering by the SES number must find the imported row.
        report = await Admin.Click(web, report, "txtSES_No", F(("txtSES_No", ses)));
        Assert.True(Admin.RowIndexOf(report, ses) >= 0, report.Text);
        Assert.StartsWith("PK", (await Admin.Click(web, report, "btnExport")).Html);

        // Edited: its edit window saves every field it shows, an emptied end date too.
        var edit = await web.Open($"SES/SESReportEdit.aspx?id={id}");
        Assert.Equal(fo, edit.Value("txtFO"));
        Assert.Equal("2026-01-31", edit.Value("txtEnd_Date"));
        var numbers = new[] { "txtItem", "txtContractor_quotation", "txtDeviation", "txtDeviation_Percentage", "txtWork_Order", "txtContractor_duration",
            "txtBoQ_confirmation_dur", "txtSettlement_duration", "txtInvoice_duration", "txtPayment_duration" };
        // Numeric fields are set to 0, the actual cost to 960 and the end date emptied; the key is
        // Item1 since the tuples are unnamed.
        await Admin.Click(web, edit, "btnSave", numbers.Select(n => (n, "0")).Append(("txtSSR_Actual_cost", "960")).Append(("txtEnd_Date", "")).ToDictionary(x => x.Item1, x => x.Item2));
        Assert.Equal(960m, Admin.Sql("SELECT SSR_Actual_cost FROM FC_SESReport WHERE ID = @id", ("@id", id)));
        // An emptied date must be stored as NULL, read back as DBNull.Value.
        Assert.Equal(DBNull.Value, Admin.Sql("SELECT End_Date FROM FC_SESReport WHERE ID = @id", ("@id", id)));

        // The contract's list shows what is left of its budget after the SES costs (1000 - 960), marked red below 10%.
        var list = await Admin.Click(web, await web.Open("SES/SESRelatedData.aspx"), "txtFO", F(("txtFO", fo)));
        int row = Admin.RowIndexOf(list, fo);
        // 1000 budget minus 960 SES cost leaves 40.00, which is 4% of the budget, under 10%, so
        // the row is marked colorRed.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "40.00") == row, list.Text);
        Assert.Contains("colorRed", list.Html);
    }

    /// <summary>A user of role roleId who logs in with the administrator's password; returns (id, account).</summary>
    static (string Id, string Account) NewUser(string roleId)
    {
        // The password column is copied from the row whose Account is 'gly', so
        // WebClient.AdminPassword logs the new user in.
        string id = Guid.NewGuid().ToString(), account = Admin.Unique("u");
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, IsPost, RoleId, Password) SELECT @id, @a, @a, 1, @r, Password FROM Sys_User WHERE Account = 'gly'",
            ("@id", id), ("@a", account), ("@r", roleId));
        return (id, account);
    }

    [Fact]
    public async Task SesReportWithEmptyNumbersIsSavedFromItsEditWindow()
    {
        using var web = await LogIn();
        string ses = Admin.Unique("S");
        // A record with only the SES number and FO, leaving every number NULL.
        int id = Convert.ToInt32(Admin.Sql("INSERT INTO FC_SESReport (SES_No, FO) VALUES (@s, @fo); SELECT CAST(SCOPE_IDENTITY() AS INT)", ("@s", ses), ("@fo", Admin.Unique("FO"))));
        var edit = await web.Open($"SES/SESReportEdit.aspx?id={id}");
        // A NULL number shows as an empty box rather than 0.
        Assert.Equal("", edit.Value("txtItem"));
        await Admin.Click(web, edit, "btnSave", F(("txtShort_Descrption", "Edited " + ses)));
        Assert.Equal("Edited " + ses, Admin.Sql("SELECT Short_Descrption FROM FC_SESReport WHERE ID = @id", ("@id", id)));
        // Saving with the numbers left empty must keep them NULL, not turn them into 0.
        Assert.Equal(DBNull.Value, Admin.Sql("SELECT SSR_budget FROM FC_SESReport WHERE ID = @id", ("@id", id)));
    }

    [Fact]
    public async Task SesReportIsMovedToANewCptListedAndPaidByACcp()
    {
        string fo = Admin.Unique("FO"), ses = Admin.Unique("S"), directorRole = Guid.NewGuid().ToString();
        using var admin = await LogIn();
        await AddContract(admin, fo, NewChoices(fo));
        // A 6% tax rate for the import and the CCP's settlement to use.
        Admin.Sql("INSERT INTO Base_TaxRate (TaxRateId, TaxRate) VALUES (@id, 0.06)", ("@id", Guid.NewGuid().ToString()));
        Admin.Sql("INSERT INTO Sys_Role (RoleId, RoleName) VALUES (@id, 'CT Director')", ("@id", directorRole));
        // A user of the CT Director role, picked in ddlCtDirector below.
        var director = NewUser(directorRole);
        using var web = new WebClient();
        // The import runs as a user of the given role, not as the admin session.
        await web.LogIn(NewUser("483fa2a4-f9c6-448a-ab6c-ad7424131514").Account, WebClient.AdminPassword);

        // Imported for a new CPT of the contract: each question the import asks is answered OK.
        var page = await web.Open("CPT/SESReportToCPT.aspx");
        // Dates are written day.month.year, as the import reads them; Tax rate 6 is a percent.
        var sesRow = F(("SES No.", ses), ("FO", fo), ("Item", "10"), ("Vendor Name", "Vendor " + fo), ("SSR budget", "1000"), ("Contractor quotation", "990"),
            ("SSR Actual cost", "950"), ("Tax rate", "6"), ("Claim sheets receive", "01.03.2026"), ("Engineer confirmed o", "05.03.2026"),
            ("SES Confirmed on", "10.03.2026"), ("Accepted", "X"));
        page = await web.PostBackFile(page, page.NameOf("btnAudit"), "cptAttachUrl", "cpt.xlsx", SesSheet(sesRow),
            F((page.NameOf("ddlCtDirector"), director.Id), (page.NameOf("ddlLastPayment"), "N")));
        // The answer already offers a CPT number built from "CPT-", the FO and a further part.
        Assert.Contains("CPT-" + fo + "-", Admin.Script(page));
        // Each SaveConfirm_OK1 question is answered until the page asks no more, then
        // SaveConfirm_OK saves.
        while (Admin.Script(page).Contains("SaveConfirm_OK1"))
            page = await web.PostBack(page, "PageManager1", "SaveConfirm_OK1");
        page = await web.PostBack(page, "PageManager1", "SaveConfirm_OK");
        string cpt = (string)Admin.Sql("SELECT CPT_No FROM CPTList WHERE Contract_No = @fo", ("@fo", fo))!;
        Assert.StartsWith("CPT-" + fo + "-", cpt);
        // The SES row is tied to the new CPT with its actual cost 950 as net value.
        Assert.Equal(cpt, Admin.Sql("SELECT CPT_No FROM SESList WHERE SES = @s", ("@s", ses)));
        Assert.Equal(950m, Admin.Sql("SELECT Net_Value FROM SESList WHERE SES = @s", ("@s", ses)));

        // Imported again from a sheet holding its row twice: the save fails, and the SES it held stays in the CPT.
        page = await web.Open("CPT/SESReportToCPT.aspx");
        // The sheet lists the same SES twice, so the save fails; the check below proves the SES
        // was not taken out of its CPT.
        page = await web.PostBackFile(page, page.NameOf("btnAudit"), "cptAttachUrl", "cpt.xlsx", SesSheet(sesRow, sesRow),
            F((page.NameOf("ddlCtDirector"), director.Id), (page.NameOf("ddlLastPayment"), "N")));
        Assert.Contains(cpt, Admin.Script(page));
        while (Admin.Script(page).Contains("SaveConfirm_OK1"))
            page = await web.PostBack(page, "PageManager1", "SaveConfirm_OK1");
        await web.PostBack(page, "PageManager1", "SaveConfirm_OK");
        Assert.Equal(cpt, Admin.Sql("SELECT CPT_No FROM SESList WHERE SES = @s", ("@s", ses)));

        // Listed: in the CPT report list with its SES, and in the CPT report itself.
        var list = await Admin.Click(web, await web.Open("CPT/CPTReportList.aspx"), "btnSearch", F(("txtContract_No", fo)));
        int row = Admin.RowIndexOf(list, cpt);
        Assert.True(row >= 0, list.Text);
        // Clicking the CPT row loads its SES rows into Grid2.
        list = await web.PostBack(list, "Grid1", $"RowClick${row}");
        Assert.True(Admin.RowIndexOf(list, ses, "Grid2") >= 0, list.Text);
        var cptReport = await web.Open($"CPT/SESReportToCPTEdit.aspx?ID={Admin.Sql("SELECT ID FROM CPTList WHERE CPT_No = @c", ("@c", cpt))}");
        Assert.Contains(ses, cptReport.Text);

        // Imported again with its currency: the CPT report, opened again, shows it.
        page = await web.Open("CPT/SESReportToCPT.aspx");
        // Same SES with Currency EUR, so a third import updates the CPT.
        page = await web.PostBackFile(page, page.NameOf("btnAudit"), "cptAttachUrl", "cpt.xlsx", SesSheet(new Dictionary<string, string>(sesRow) { ["Currency"] = "EUR" }),
            F((page.NameOf("ddlCtDirector"), director.Id), (page.NameOf("ddlLastPayment"), "N")));
        while (Admin.Script(page).Contains("SaveConfirm_OK1"))
            page = await web.PostBack(page, "PageManager1", "SaveConfirm_OK1");
        await web.PostBack(page, "PageManager1", "SaveConfirm_OK");
        Assert.Equal("EUR", Admin.Sql("SELECT Currency FROM CPTList WHERE CPT_No = @c", ("@c", cpt)));
        // The edit page is opened again by its own path, with the leading slash removed since Open
        // takes a relative address.
        cptReport = await web.Open(cptReport.Url.PathAndQuery.TrimStart('/'));
        Assert.Equal("EUR", cptReport.Document.GetElementById("lblCurrency")!.TextContent);

        // Paid by a CCP made in the CCP list's Add window: the contract's SES is its line; listed, exported, given a file.
        var ccps = await admin.Open("CCP/CcpList.aspx");
        Assert.Contains("CcpEdit.aspx", ccps.Html);
        var edit = await admin.Open("CCP/CcpEdit.aspx");
        // Saving with no contract chosen must be refused with a message.
        Assert.Contains("Please select the contract", Admin.Script(await Admin.Click(admin, edit, "btnSave", F(("drpContract", "null")))));
        // Admin.Option finds the dropdown value whose text holds the FO; choosing it must give CCP
        // number 1, the contract's first.
        edit = await Admin.Click(admin, edit, "drpContract", F(("drpContract", Admin.Option(edit, "drpContract", fo))));
        Assert.Equal("1", edit.Value("txtCCP_No"));
        // A save with no SES row selected is refused too.
        Assert.Contains("Please select at least one record", Admin.Script(await Admin.Click(admin, edit, "btnSave")));
        // The SES row is selected and payment term 0 posted with the save.
        await admin.PostBack(edit, edit.NameOf("btnSave"), "", new[] { Admin.Select(edit, Admin.RowIndexOf(edit, ses)), new(edit.NameOf("drpPayment_Term"), "0") });
        int ccp = Convert.ToInt32(Admin.Sql("SELECT ID FROM CCP_List WHERE Contract_No = @fo AND CCP_No = 1 AND CPT_No = @c", ("@fo", fo), ("@c", cpt)));
        // 950 net value plus 6% tax is 1007, the settlement amount of the CCP's SES line.
        Assert.Equal(1007m, Admin.Sql("SELECT Final_SettlementAmount FROM CCP_SESList WHERE CCP_Id = @id AND Ses_No = @s", ("@id", ccp), ("@s", ses)));
        ccps = await Admin.Click(admin, ccps, "btnSearch", F(("txtContract_No", fo)));
        row = Admin.RowIndexOf(ccps, fo);
        // Clicking the CCP row loads its SES lines into Grid2.
        ccps = await admin.PostBack(ccps, "Grid1", $"RowClick${row}");
        Assert.True(Admin.RowIndexOf(ccps, ses, "Grid2") >= 0, ccps.Text);
        using (var book = new System.IO.Compression.ZipArchive(new MemoryStream(await admin.PostBackForBytes(ccps, ccps.NameOf("btnExport"), ""))))
        {
            string strings = new StreamReader(book.GetEntry("xl/sharedStrings.xml")!.Open()).ReadToEnd();
            Assert.Contains(ses, strings);
            Assert.Contains(fo, strings);
        }

        // The upload link is HTML-encoded in the page, hence &amp; between its parameters.
        Assert.Contains($"CCPUpload.aspx?id={ccp}&amp;contractNo={fo}&amp;ccpno=1", ccps.Html);
        var files = await admin.Open($"CCP/CCPUpload.aspx?id={ccp}&contractNo={fo}&ccpno=1&type=edit");
        // Uploads a small file as type CCP with a remark, which must then share a row with the
        // file name.
        files = await admin.PostBackFile(files, files.NameOf("btnSubmit"), "ccpFile", "ccp.pdf", System.Text.Encoding.UTF8.GetBytes("payment"),
            F((files.NameOf("ddlType"), "CCP"), (files.NameOf("txtRemark"), "first payment")));
        row = Admin.RowIndexOf(files, "ccp.pdf");
        Assert.True(row >= 0 && Admin.RowIndexOf(files, "first payment") == row, files.Text);
        // The grid command on column 9 deletes the file row.
        files = await admin.PostBack(files, "Grid1", $"Command${row}$9");
        Assert.Equal(-1, Admin.RowIndexOf(files, "ccp.pdf"));
        // The deleted file must leave no FilesManagement row under the key built from the CCP id,
        // the contract and the CCP type.
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FilesManagement WHERE FO = @fo", ("@fo", $"{ccp}_合同({fo})_类型(CCP)")));
    }

    [Fact]
    public async Task ExportsClickedInOneSecondEachSendTheirOwnWorkbook()
    {
        using var web = await LogIn();
        var list = await web.Open("SES/SESRelatedData.aspx");
        // The contact list right after the FC list, within the same second: a whole workbook of its own.
        await web.PostBackForBytes(list, list.NameOf("btnExport"), "");
        // Opening the second export as a zip and reading every entry to its end fails on any
        // workbook that is not whole.
        using var book = new System.IO.Compression.ZipArchive(new MemoryStream(await web.PostBackForBytes(list, list.NameOf("btnExport1"), "")));
        foreach (var entry in book.Entries)
            entry.Open().CopyTo(Stream.Null);
    }

    [Fact]
    public async Task ContractsAreFilteredByTheHeaderFilterAndTheirManagementFilesListedPerContract()
    {
        using var web = await LogIn();
        string fo = Admin.Unique("FO"), other = Admin.Unique("FO");
        var ch = NewChoices(fo);
        await AddContract(web, fo, ch);
        await AddContract(web, other, ch);
        // The list's header filter on the FO number.
        var list = await web.Open("SES/SESRelatedData.aspx");
        // Header filter fields are named from the grid's data-uid, read from the page.
        string grid = list.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        list = await web.PostBack(list, grid, "Filter", F((grid + "$filter$FO_NO", fo)));
        int row = Admin.RowIndexOf(list, fo);
        // The filter must keep the chosen contract and leave out the other one.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, other) < 0, list.Text);
        // btnAddFile3 opens the management-file window for the selected contract, which must show
        // its FO.
        var window = await web.Open("SES/" + Admin.WindowUrl(await web.PostBack(list, list.NameOf("btnAddFile3"), "", new[] { Admin.Select(list, row) })));
        Assert.Equal(fo, window.Value("txtFO"));
        // Its attachment, uploaded from the window's attachment window, goes with the file.
        window = await Admin.Click(web, window, "btnAttach");
        await SesTests.Upload(web, "SES/" + Admin.WindowUrl(window), "renewal.pdf", "renewal");
        await Admin.Click(web, window, "btnSave", F(("txtFileName", "Renewal " + fo), ("txtRemark", "one more year")));
        Assert.Equal("1", Admin.Sql("SELECT FileTypeId FROM FC_ContractManagement WHERE FileName = @n", ("@n", "Renewal " + fo)));
        Assert.EndsWith("renewal.pdf", (string)Admin.Sql("SELECT AttachUrl FROM FC_ContractManagement WHERE FileName = @n", ("@n", "Renewal " + fo))!);

        // The renewal tab lists the files of the chosen contract only.
        var tab = await web.PostBack(list, "TabStrip2", "Tab$0", new[] { Admin.Select(list, row) });
        Assert.True(Admin.RowIndexOf(tab, "Renewal " + fo, "Grid3") >= 0, tab.Text);
        // With the other contract selected, the same tab must not show the first contract's file.
        list = await web.PostBack(list, grid, "Filter", F((grid + "$filter$FO_NO", other)));
        tab = await web.PostBack(list, "TabStrip2", "Tab$0", new[] { Admin.Select(list, Admin.RowIndexOf(list, other)) });
        Assert.Equal(-1, Admin.RowIndexOf(tab, "Renewal " + fo, "Grid3"));
    }

    [Fact]
    public async Task SesReportImportThatFailsKeepsTheRecordsItWouldReplace()
    {
        using var web = await LogIn();
        string ses = Admin.Unique("S");
        // A record whose SES number the import does not contain.
        Admin.Sql("INSERT INTO FC_SESReport (SES_No, FO) VALUES (@s, @fo)", ("@s", ses), ("@fo", Admin.Unique("FO")));
        // An FO longer than its column fails the insert of the imported rows.
        var report = await web.Open("SES/SESReport.aspx");
        // A 60-character FO makes the insert of the imported row fail.
        report = await web.PostBackFile(report, report.NameOf("btnAudit"), "fuAttachUrl", "ses.xlsx", SesSheet(F(("SES No.", Admin.Unique("S")), ("FO", new string('F', 60)))));
        Assert.DoesNotContain("Import success", Admin.Script(report));
        // The earlier record must still be there, so the failed import did not clear the table
        // before its rows went in.
        Assert.Equal(1, Convert.ToInt32(Admin.Sql("SELECT COUNT(*) FROM FC_SESReport WHERE SES_No = @s", ("@s", ses))));
    }
}
