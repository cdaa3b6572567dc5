using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.Evaluation;

/// <summary>Contractor evaluation: starting an evaluation of a contract, scoring it, the reports, and MyWebService.</summary>
public class EvaluationTests
{
    static readonly string[] Pages =
    {
        "Evaluation/ContractorEvaluation.aspx", "Evaluation/Evaluation.aspx", "Evaluation/EvaluationNew.aspx", "Evaluation/SafetyEvaluation.aspx",
        "Evaluation/SafetyPerformance.aspx", "Evaluation/ExportDetails.aspx", "Evaluation/FilesManagement.aspx", "Evaluation/EvaluationReport.aspx",
        "Evaluation/PerformanceReport.aspx", "Evaluation/EvaluationUpload.aspx?fo=FO1", "MyWebService.asmx",
    };

    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    static bool Failed(Page page) => page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Html.Contains("Server Error");

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = await LogIn();
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open(name);
            if (Failed(page))
                failed.Add($"{name}: {page.Status} {page.Url} {page.Html[..Math.Min(1500, page.Html.Length)]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
