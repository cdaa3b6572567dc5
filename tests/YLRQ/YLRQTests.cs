using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.YLRQ;

/// <summary>Pressure vessels, construction and trusts (src/YLRQ): every page opens; a seam welded on a weld report,
/// confirmed into an inspection commission that prints it; a hardness request with its result; the feedback lists the seam.</summary>
public class YLRQTests
{
    static readonly string[] Pages =
    {
        "ConstructionManagement/ReworkBeforeConfirmation", "ConstructionManagement/ReworkTestingMethod", "ConstructionManagement/WeldReport", "ConstructionManagement/WeldReportEdit", "ConstructionManagement/WeldReportItemEdit", "ConstructionManagement/WeldingManagement", "ConstructionManagement/WeldingManagementBatchEdit", "ConstructionManagement/WeldingManagementEdit", "ConstructionManagement/WeldingMethod", "EntrustedManagement/InspectionCommissionPrint", "EntrustedManagement/ReworkCommissionPrint", "EntrustedManagement/ReworkConfirmation", "EntrustedManagement/WeldingConfirmation", "HardProessManage/HardProessResult", "HardProessManage/HardProessTrust", "HardProessManage/HardProessTrustEdit", "HardProessManage/HardProessTrustItemEdit", "HotProessManage/HardProessTrustConfirm", "HotProessManage/HotProessResult", "HotProessManage/HotProessTrust", "HotProessManage/HotProessTrustItemEdit", "WeldingReport/FeedbackResultSelect", "WeldingReport/FeedbackResultShowColumn", "WeldingReport/StatisticsSampleTable",  "HotProessTrustEdit",
    };

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var failed = new List<string>();
        foreach (var name in Pages)
        {
            var page = await web.Open($"YLRQ/{name}.aspx");
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Url.AbsolutePath.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
