using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.SES;

/// <summary>SES part 2: the contracts' related data (SESRelatedData and its windows), SES reports, CPT and CCP.</summary>
public class SesRelatedDataTests
{
    static readonly string[] Pages =
    {
        "SES/SESRelatedData.aspx", "SES/SESRelatedDataEdit.aspx", "SES/SESRelatedDataSearch.aspx?s=|||||||||", "SES/SESReport.aspx",
        "SES/SESReportEdit.aspx?id=0", "CPT/CPTReportList.aspx", "CPT/SESReportToCPT.aspx", "CPT/SESReportToCPTEdit.aspx?ID=0",
        "CCP/CcpList.aspx", "CCP/CcpViewList.aspx", "CCP/CCPUpload.aspx?id=1&contractNo=FO1&ccpno=1&type=edit",
    };

    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    static Dictionary<string, string> F(params (string Key, string Value)[] kv) => kv.ToDictionary(x => x.Key, x => x.Value);

    static bool Failed(Page page) => page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null;

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = await LogIn();
        int id = Convert.ToInt32(Admin.Sql("INSERT INTO FC_SESRelatedData (FO_NO) VALUES (@fo); SELECT CAST(SCOPE_IDENTITY() AS INT)", ("@fo", Admin.Unique("FO"))));
        var windows = Enumerable.Range(1, 13).Select(n => $"SES/SESRelatedDataContractManage{n}.aspx?id={id}")
            .Append($"SES/SESRelatedDataContractManage.aspx?id={id}").Append($"SES/SESRelatedDataSigned.aspx?id={id}");
        var failed = new List<string>();
        foreach (var name in Pages.Concat(windows))
        {
            var page = await web.Open(name);
            if (Failed(page))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>A discipline and a contractor to choose in the contract's edit window; returns their ids.</summary>
    static (string Discipline, string Contractor) NewChoices(string fo)
    {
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

    [Fact]
    public async Task ContractIsAddedSignedFoundBySearchAndDeletedAndADuplicateFoRefused()
    {
        using var web = await LogIn();
        string fo = Admin.Unique("FO");
        var ch = NewChoices(fo);
        await AddContract(web, fo, ch);
        int id = Convert.ToInt32(Admin.Sql("SELECT ID FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@fo", fo)));
        Assert.Contains("The FO.NO. already exists", Admin.Script(await AddContract(web, fo, ch)));
        Assert.Equal(1, Admin.Sql("SELECT COUNT(*) FROM FC_SESRelatedData WHERE FO_NO = @fo", ("@fo", fo)));

        // Found by the search window: its values are written back to the list, which filters on them.
        var search = await Admin.Click(web, await web.Open("SES/SESRelatedDataSearch.aspx?s=|||||||||"), "btnSure", F(("txtFoNo", fo)));
        string values = System.Text.RegularExpressions.Regex.Match(Admin.Script(search), "F\\.writeBack\\(\\[\"([^\"]*)\"\\]").Groups[1].Value;
        Assert.Contains(fo, values);
        var list = await web.Open("SES/SESRelatedData.aspx");
        list = await web.PostBack(list, "Window3", "Close", F((list.NameOf("hdItemsString"), values)));
        int row = Admin.RowIndexOf(list, fo);
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "Contractor " + fo) == row, list.Text);

        // Signed: the signed contract uploaded from the list's signed-contracts tab, then listed there.
        var opened = await web.PostBack(list, list.NameOf("btnAddFile2"), "", new[] { Admin.Select(list, row), new(list.NameOf("drpFileType2Select"), "1") });
        await SesTests.Upload(web, "SES/" + Admin.WindowUrl(opened), "signed.pdf", "signed");
        Assert.Equal("1", Admin.Sql("SELECT FileType FROM FC_SignedContracts WHERE FC_ID = @id AND FileName = 'signed.pdf'", ("@id", id)));
        list = await web.PostBack(list, "Grid1", $"RowSelect${row}");
        Assert.True(Admin.RowIndexOf(list, "signed.pdf", "Grid2") >= 0, list.Text);

        // Deleted with its signed files.
        list = await web.PostBack(list, list.NameOf("btnDelete"), "", new[] { Admin.Select(list, row) });
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_SESRelatedData WHERE ID = @id", ("@id", id)));
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_SignedContracts WHERE FC_ID = @id", ("@id", id)));
        Assert.Equal(-1, Admin.RowIndexOf(list, fo));
    }
}
