using Xunit;

namespace Sggl.Tests.BaseInfo;

/// <summary>The base data pages of src/BaseInfo: every page opens; each kind of page lists, adds, edits,
/// refuses a duplicate and deletes.</summary>
public class BaseInfoPagesTests
{
    static readonly string[] Pages =
    {
        "ActType", "AppliedDiscip", "AreaCencernsCategory", "Contractor", "ContractorList", "Currency", "Depart",
        "Department", "Discipline", "DisciplineCategory", "DisciplinesWBS", "FCRLog-Discipline", "FCRLogCDI",
        "FCRLogCategory", "FOOffset", "FOType", "FileType", "HyperLinkSet", "Item", "Keyword", "MyTimeSheet-Type",
        "PM-Category", "PMCDI", "PMPriority", "PriceScheme", "ProjectPlannerJobStatus", "ProjectPlannerJobType",
        "PunchDetailsDiscipline", "QuantityDesctiption", "ResoursesClass", "ResoursesDiscipline", "Stage", "TDCDisc",
        "TDCType", "TaxRate", "TemplateType", "Type", "ViolationClause", "ViolationClauseEdit",
    };

    /// <summary>The administrator of the seed data (BLL.Const.sysglyAccount / sysglyPassWord).</summary>
    internal static Task<Page> LogIn(WebClient web) => web.LogIn("gly", "gly123");

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await LogIn(web);
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open($"BaseInfo/{name}.aspx");
            // A page counts as failed unless it answers 200 and also contains the form. Only the
            // first line of its text goes into the report.
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // Failures are gathered over all pages so one run reports every page that does not open.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    [Fact]
    public async Task ActTypeIsAddedEditedRefusedTwiceAndDeleted()
    {
        var name = "Act " + Guid.NewGuid().ToString("N")[..8];
        var crud = await BaseInfoCrud.Open("ActType");
        var page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtActType"] = name, ["txtRemark"] = "first" });
        Assert.Contains("Save Successfully!", page.Html);
        Assert.True(crud.RowIndexOf(name) >= 0, page.Text);

        // A second save with only the name is refused as a duplicate.
        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtActType"] = name });
        Assert.Contains("The Act.Type entered already exists", page.Html);

        page = await crud.SelectRow(name);
        Assert.Equal(name, page.Value("txtActType"));
        Assert.Equal("first", page.Value("txtRemark"));
        // After the select this save edits the row: the old name is gone rather than a second row
        // being added.
        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtActType"] = name + "x" });
        Assert.True(crud.RowIndexOf(name + "x") >= 0, page.Text);
        Assert.True(crud.RowIndexOf(name) < 0);

        await crud.SelectRow(name + "x");
        page = await crud.Click("btnDelete");
        Assert.True(crud.RowIndexOf(name + "x") < 0, page.Text);
    }

    /// <summary>
    /// Eight hex digits of a new Guid keep names from clashing with rows left by earlier runs
    /// against the same database.
    /// </summary>
    static string Unique(string prefix) => prefix + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>Pages of one table each: a new row is listed, the same name again is refused with the
    /// page's message, the row selected and deleted is gone.</summary>
    [Fact]
    public async Task SimpleTablePagesAddRefuseDuplicateAndDelete()
    {
        // The tax rate is a number, not Unique text: a draw from 100000 to 999999 divided by 10000
        // gives four decimals, e.g. 123456 gives "12.3456". The invariant culture keeps '.' as the
        // separator whatever the machine's culture.
        var rate = (Random.Shared.Next(100000, 999999) / 10000m).ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture);
        var cases = new (string Page, string Field, string Value, string Message, Dictionary<string, string> More)[]
        {
            ("Currency", "txtCurrency", Unique("Cur"), "The currency entered already exists", new()),
            ("FOType", "txtFOType", Unique("FO"), "The contractor entered already exists", new()),
            ("FileType", "txtFileType", Unique("File"), "The File type entered already exists", new()),
            ("Item", "txtItem", Unique("Item"), "The Item entered already exists", new()),
            ("PriceScheme", "txtPriceScheme", Unique("Price"), "The Price Scheme entered already exists", new()),
            ("TemplateType", "txtTemplateType", Unique("Tpl"), "The TemplateType entered already exists", new()),
            ("Type", "txtType", Unique("Type"), "The Type entered already exists", new()),
            ("DisciplineCategory", "txtCategory", Unique("Cat"), "The discipline category entered already exists", new()),
            ("FOOffset", "txtFONO", Unique("FO-NO"), "The FO NO entered already exists", new() { ["txtOffset"] = "2.5" }),
            ("TaxRate", "txtTaxRate", rate, "The Tax Rate entered already exists", new()),
            ("HyperLinkSet", "txtHyperLinkName", Unique("Link"), "The application name already exists", new() { ["txtHyperLinkUrl"] = "http://127.0.0.1/" }),
            ("Contractor", "txtContractorName", Unique("Con"), "The Contractor Name or Contractor Short Name entered already exists",
                new() { ["txtContractorShortName"] = Unique("C") }),
        };
        foreach (var c in cases)
        {
            var crud = await BaseInfoCrud.Open(c.Page);
            // The case's More fields are copied and the tested field added. The same set is posted
            // again for the duplicate and for the save after the delete.
            var fields = new Dictionary<string, string>(c.More) { [c.Field] = c.Value };
            await crud.Click("btnSave", fields);
            // A new row may fall on a later grid page, so the grid is paged to it before
            // RowIndexOf looks for it.
            var page = await crud.PageTo(c.Value);
            Assert.True(crud.RowIndexOf(c.Value) >= 0, $"{c.Page}: {c.Value} not listed\n{page.Text}");

            page = await crud.Click("btnSave", fields);
            Assert.True(page.Html.Contains(c.Message), $"{c.Page}: no duplicate message\n{page.Text}");

            // The refused save renders the grid again, so the row is paged to again before it is
            // selected.
            await crud.PageTo(c.Value);
            page = await crud.SelectRow(c.Value);
            // This checks that the select loaded this row into the form, so the delete acts on it.
            Assert.Equal(c.Value, page.Value(c.Field));
            page = await crud.Click("btnDelete");
            Assert.True(crud.RowIndexOf(c.Value) < 0, $"{c.Page}: {c.Value} not deleted\n{page.Text}");

            // Saved again after the delete: added anew, not written to the deleted row.
            await crud.Click("btnSave", fields);
            page = await crud.PageTo(c.Value);
            Assert.True(crud.RowIndexOf(c.Value) >= 0, $"{c.Page}: {c.Value} not saved after a delete\n{page.Text}");
            await crud.SelectRow(c.Value);
            await crud.Click("btnDelete");
        }
    }

    /// <summary>Project planner job status: a row selected and saved unchanged keeps its group type.</summary>
    [Fact]
    public async Task JobStatusSavedUnchangedKeepsItsGroupType()
    {
        var text = Unique("Status");
        var crud = await BaseInfoCrud.Open("ProjectPlannerJobStatus");
        // Group type 3 is set so that the unchanged save at 122 can be checked against it.
        await crud.Click("btnSave", new Dictionary<string, string>
            { ["txtConstValue"] = Guid.NewGuid().ToString("N")[..10], ["txtConstText"] = text, ["drpGroupType"] = "3" });
        await crud.PageTo(text);
        await crud.SelectRow(text);
        // This save posts no fields, so the selected row goes back as loaded. The database is read
        // directly because the check is on GroupType.
        await crud.Click("btnSave");
        Assert.Equal("3", SysManage.Admin.Sql("SELECT GroupType FROM Base_Const WHERE ConstText = @t", ("@t", text)));
        await crud.PageTo(text);
        await crud.SelectRow(text);
        await crud.Click("btnMenuDelete");
    }

    /// <summary>The value lists kept in Base_Const, one group per page: add, the same value refused, delete
    /// through the grid's menu.</summary>
    [Fact]
    public async Task ConstPagesAddRefuseDuplicateAndDelete()
    {
        var pages = new[]
        {
            "AppliedDiscip", "AreaCencernsCategory", "FCRLog-Discipline", "FCRLogCategory", "FCRLogCDI", "Keyword",
            "MyTimeSheet-Type", "PM-Category", "PMCDI", "PMPriority", "ProjectPlannerJobStatus", "ProjectPlannerJobType",
            "PunchDetailsDiscipline", "ResoursesClass", "ResoursesDiscipline", "Stage", "TDCDisc", "TDCType",
        };
        foreach (var name in pages)
        {
            // Ten hex digits of a Guid make the value unique per run.
            var value = Guid.NewGuid().ToString("N")[..10];
            var text = Unique(name);
            var crud = await BaseInfoCrud.Open(name);
            await crud.Click("btnSave", new Dictionary<string, string> { ["txtConstValue"] = value, ["txtConstText"] = text });
            var page = await crud.PageTo(text);
            Assert.True(crud.RowIndexOf(text) >= 0, $"{name}: {text} not listed\n{page.Text}");

            // The value is reused with a different text, so the refusal comes from the value
            // alone.
            page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtConstValue"] = value, ["txtConstText"] = Unique("other") });
            Assert.True(page.Html.Contains("The value or name already exists"), $"{name}: no duplicate message\n{page.Text}");

            await crud.PageTo(text);
            page = await crud.SelectRow(text);
            Assert.Equal(value, page.Value("txtConstValue"));
            page = await crud.Click("btnMenuDelete");
            Assert.True(crud.RowIndexOf(text) < 0, $"{name}: {text} not deleted\n{page.Text}");
        }
    }

    /// <summary>Contractor List: add, a second contractor of the same name or vendor number refused, search,
    /// export to Excel (NPOI, from File/Excel/Contractor.xlsx), delete.</summary>
    [Fact]
    public async Task ContractorListAddsSearchesExportsAndDeletes()
    {
        var vendor = Guid.NewGuid().ToString("N")[..8];
        var name = Unique("Contractor");
        var crud = await BaseInfoCrud.Open("ContractorList");
        var page = await crud.Click("btnSave", new Dictionary<string, string>
            { ["txtVendorNum"] = vendor, ["txtVendorNumber"] = vendor, ["txtContractor"] = name, ["txtContractorCN"] = "", ["txtContractorShortName"] = "C" + vendor });
        Assert.True(crud.RowIndexOf(vendor) >= 0, page.Text);

        // A duplicate name under a new vendor number and a new name under a used vendor number are
        // each refused with their own message.
        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtVendorNumber"] = "x" + vendor, ["txtContractor"] = name });
        Assert.Contains("The contractor already exists", page.Html);
        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtVendorNumber"] = vendor, ["txtContractor"] = name + "x" });
        Assert.Contains("The Vendor already exists", page.Html);

        page = await crud.Click("btnSelect", new Dictionary<string, string> { ["txtVendorNum"] = vendor });
        // The vendor number is unique to this run, so the search leaves exactly one row.
        Assert.Single(crud.Rows());

        var export = await crud.Click("btnExport");
        // An xlsx file is a zip archive, and zip files begin with "PK".
        Assert.StartsWith("PK", export.Html);

        // The export answers with a file instead of a page, so the page is opened again before any
        // further postback.
        crud = await BaseInfoCrud.Open("ContractorList");
        await crud.Click("btnSelect", new Dictionary<string, string> { ["txtVendorNum"] = vendor });
        await crud.SelectRow(vendor);
        page = await crud.Click("btnDelete");
        Assert.True(crud.RowIndexOf(vendor) < 0, page.Text);
    }

    /// <summary>Department: add, the same code refused, the manager set from an Excel import (NPOI), the
    /// import template downloaded after its confirm, delete.</summary>
    [Fact]
    public async Task DepartmentAddsImportsManagersAndOffersTemplate()
    {
        var code = "D" + Guid.NewGuid().ToString("N")[..6];
        var crud = await BaseInfoCrud.Open("Department");
        await crud.Click("btnSave", new Dictionary<string, string> { ["txtDepartCode"] = code, ["txtDepartName"] = "Dept " + code });
        var page = await crud.PageTo(code);
        int row = crud.RowIndexOf(code);
        Assert.True(row >= 0, page.Text);
        // Before the import, the row must not show the manager text that the gly account brings at
        // 212.
        Assert.DoesNotContain("系统管理员", crud.Rows()[row]);

        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtDepartCode"] = code, ["txtDepartName"] = "Other " + code });
        Assert.Contains("The BU.Code or BU.Name entered already exists", page.Html);

        // The import sets the manager (by account) of the departments whose code it names.
        var html = await BaseInfoCrud.PostWithFile("BaseInfo/Department.aspx", "fuAttachUrl", "departments.xlsx",
            Xlsx.Sheet(new[] { "DepartmentCode", "Manager" }, new[] { code, "gly" }), "btnImport");
        Assert.Contains("Import success!", html);
        // The import was posted outside crud, so the page is opened again to see its result.
        crud = await BaseInfoCrud.Open("Department");
        await crud.PageTo(code);
        Assert.Contains("系统管理员", crud.Rows()[crud.RowIndexOf(code)]);

        page = await crud.Click("btnDownLoad");
        Assert.Contains("Are you sure to download the import template?", page.Html);
        // The confirm answers with a postback of the page manager (posted name PageManager1, it has no element).
        var file = await crud.PostTo("PageManager1", "Confirm_OK");
        Assert.StartsWith("PK", file.Html);

        crud = await BaseInfoCrud.Open("Department");
        await crud.PageTo(code);
        await crud.SelectRow(code);
        page = await crud.Click("btnDelete");
        Assert.True(crud.RowIndexOf(code) < 0, page.Text);
    }

    /// <summary>Disciplines/WBS: rows are listed by type; a name is unique within its type; only one
    /// Project Manager row (type 4).</summary>
    [Fact]
    public async Task DisciplinesWbsKeepsNamesUniquePerTypeAndOneProjectManager()
    {
        var name = Unique("WBS");
        var crud = await BaseInfoCrud.Open("DisciplinesWBS");
        var page = await crud.Click("btnSave", new Dictionary<string, string>
            { ["txtDisciplinesWBSNameS"] = name, ["txtDisciplinesWBSCode"] = "W1", ["txtDisciplinesWBSName"] = name, ["drpType"] = "1" });
        Assert.Contains("Save Successfully!", page.Html);
        Assert.True(crud.RowIndexOf(name) >= 0, page.Text);

        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtDisciplinesWBSName"] = name, ["drpType"] = "1" });
        Assert.Contains("The Number or DisciplinesWBS already exists", page.Html);

        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtDisciplinesWBSName"] = Unique("PM"), ["drpType"] = "4" });
        // The first Project Manager save is not checked, since it is refused if a type 4 row
        // already exists; either way one exists before the second save, which must be refused.
        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtDisciplinesWBSName"] = Unique("PM"), ["drpType"] = "4" });
        Assert.Contains("The Project Manager already exists!", page.Html);

        // The filter postback lists only type 2 rows, so the type 1 row is hidden until type 1 is
        // chosen again.
        page = await crud.Click("drpTypeS", new Dictionary<string, string> { ["drpTypeS"] = "2" });
        Assert.True(crud.RowIndexOf(name) < 0);
        page = await crud.Click("drpTypeS", new Dictionary<string, string> { ["drpTypeS"] = "1" });
        await crud.SelectRow(name);
        page = await crud.Click("btnDelete");
        Assert.True(crud.RowIndexOf(name) < 0, page.Text);
    }

    /// <summary>Quantity description: needs a discipline; shows the discipline's number; the same description
    /// for the same type and discipline is refused.</summary>
    [Fact]
    public async Task QuantityDescriptionNeedsDisciplineAndIsUnique()
    {
        // A type 2 discipline is created for the quantity description to belong to.
        var wbs = Unique("QD-WBS");
        var wbsPage = await BaseInfoCrud.Open("DisciplinesWBS");
        await wbsPage.Click("btnSave", new Dictionary<string, string>
            { ["txtDisciplinesWBSCode"] = "Q9", ["txtDisciplinesWBSName"] = wbs, ["drpType"] = "2" });

        var text = Unique("Quantity");
        var crud = await BaseInfoCrud.Open("QuantityDesctiption");
        // The discipline's option value is found by its text. The discipline had to be created
        // before this page opened so that it is among the options.
        var wbsId = crud.OptionValue("drpDisciplinesWBSId", wbs);
        // A save without a discipline is refused before the description is checked.
        var page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtQuantityDesctiption"] = text });
        Assert.Contains("Please select Descipline", page.Html);

        // Choosing the discipline posts back and fills in its number.
        page = await crud.Click("drpDisciplinesWBSId", new Dictionary<string, string> { ["drpDisciplinesWBSId"] = wbsId });
        Assert.Equal("Q9", page.Value("txtDisciplinesWBSCode"));
        page = await crud.Click("btnSave", new Dictionary<string, string>
            { ["drpType"] = "1", ["drpDisciplinesWBSId"] = wbsId, ["txtQuantityDesctiption"] = text, ["txtPlanMHRsUnit"] = "1.5" });
        int row = crud.RowIndexOf(text);
        Assert.True(row >= 0, page.Text);
        Assert.Contains("Q9", crud.Rows()[row]);

        page = await crud.Click("btnSave", new Dictionary<string, string>
            { ["drpType"] = "1", ["drpDisciplinesWBSId"] = wbsId, ["txtQuantityDesctiption"] = text });
        Assert.Contains("The Quantity Desctiption already exists", page.Html);

        await crud.SelectRow(text);
        page = await crud.Click("btnDelete");
        Assert.True(crud.RowIndexOf(text) < 0, page.Text);
    }

    /// <summary>Violation clauses: added under a top-level clause through the edit window, listed when that
    /// tree node is clicked, changed, deleted.</summary>
    [Fact]
    public async Task ViolationClauseIsAddedInItsWindowListedUnderItsNodeAndDeleted()
    {
        var clause = Unique("Clause");
        using var web = new WebClient();
        await LogIn(web);
        // The parent clause is given in the query string. The same id selects its tree node at
        // 305.
        var edit = await web.Open("BaseInfo/ViolationClauseEdit.aspx?supViolationClauseId=VC-SAFETY");
        // The edit window is posted directly with its own control names, since it is not opened
        // through BaseInfoCrud.
        edit = await web.PostBack(edit, edit.NameOf("btnSave"), "", new Dictionary<string, string>
        {
            [edit.NameOf("txtClauseDef")] = clause, [edit.NameOf("txtApplicationDef")] = "on site",
            [edit.NameOf("numDeductionIndividual1")] = "12.50", [edit.NameOf("numSortIndex")] = "1",
        });
        Assert.Contains("Save successfully!", edit.Html);

        var crud = await BaseInfoCrud.Open("ViolationClause");
        // The tree's posted name is that of its hidden selection field.
        var page = await crud.PostTo(crud.Page.NameOf("tvViolationClause_sel"), "Command$VC-SAFETY");
        int row = crud.RowIndexOf(clause);
        Assert.True(row >= 0, page.Text);
        // 12.50 was entered and the grid shows it as 12.5.
        Assert.Contains("12.5", crud.Rows()[row]);
        Assert.Contains("N/A", crud.Rows()[row]);

        // A double click answers with the edit window's address instead of loading the row into a
        // form.
        page = await crud.SelectRow(clause, eventName: "RowDoubleClick");
        Assert.Contains("ViolationClauseEdit.aspx?violationClauseId=", page.Html);

        page = await crud.Click("btnDelete");
        Assert.Contains("Deleted successfully!", page.Html);
        Assert.True(crud.RowIndexOf(clause) < 0, page.Text);
    }

    /// <summary>Discipline: add, search, export to Excel (NPOI, from File/Excel/Discipline.xlsx), delete.</summary>
    [Fact]
    public async Task DisciplineSearchesExportsAndDeletes()
    {
        var name = Unique("Disc");
        var crud = await BaseInfoCrud.Open("Discipline");
        var page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtDiscipline"] = name, ["txtDisciplineCN"] = "" });
        // The name is refused as a duplicate even without the CN field.
        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtDiscipline"] = name });
        Assert.Contains("The discipline entered already exists", page.Html);
        page = await crud.Click("btnSelect", new Dictionary<string, string> { ["txtDisciplineS"] = name });
        Assert.Single(crud.Rows());
        Assert.StartsWith("PK", (await crud.Click("btnExport")).Html);

        crud = await BaseInfoCrud.Open("Discipline");
        await crud.Click("btnSelect", new Dictionary<string, string> { ["txtDisciplineS"] = name });
        await crud.SelectRow(name);
        page = await crud.Click("btnDelete");
        Assert.True(crud.RowIndexOf(name) < 0, page.Text);
    }
}
