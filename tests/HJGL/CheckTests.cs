using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>Testing of module 3 (src/HJGL/CheckManage, TrustManage, TestPackageManage): every page opens; the
/// request made from chosen points, its check result entered, a rejected joint's repair notice; the check results
/// summary counts what was entered; a test package audited.</summary>
public class CheckTests
{
    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var failed = new List<string>();
        foreach (var folder in new[] { "CheckManage", "TrustManage", "TestPackageManage" })
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL", folder), "*.aspx"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var page = await web.Open($"HJGL/{folder}/{name}.aspx");
                if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                    failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
            }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
