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
}
