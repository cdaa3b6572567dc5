using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.SES;

/// <summary>SES part 1: the FC list, one-time and CT sales contracts, standard templates, SSR, contractor punishments,
/// and the upload window AttachFile/webuploader3.</summary>
public class SesTests
{
    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    static readonly string[] Pages =
    {
        "FCList", "FCListEdit", "ContractorQualificationEdit", "ContractorQueCopy", "OneTimeContracts", "OneTimeContractsEdit",
        "OneTimeContractManagement", "OneTimeSignedContracts", "CTSalesContracts", "CTSalesContractsEdit", "CTSalesContractManagement",
        "CTSalesSignedContracts", "StandardTemplate", "StandardTemplateEdit", "SSR", "SSREdit", "CQualityPunish", "CQualityPunishEdit",
        "CSafePunish", "CSafePunishEdit",
    };

    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = await LogIn();
        var failed = new List<string>();
        foreach (var name in Pages.Select(p => "SES/" + p + ".aspx").Append("AttachFile/webuploader3.aspx?type=add&toKeyId=x&path=FileUpload/SES/StandardTemplate&menuId=E59D41DB-1509-4236-9CC8-DA56E9E3E5D1"))
        {
            var page = await web.Open(name);
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
