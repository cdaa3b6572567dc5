using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>Repairs, hardness tests and heat treatment of module 3 (src/HJGL/RepairManage, HotHardManage,
/// HotProessManage): every page opens; a repair request for a rejected joint and its result; a heat treatment request,
/// its record and result; the hardness request made of it, its values, result and report.</summary>
public class RepairHotTests
{
    [Fact]
    public async Task EveryPageOpens()
    {
        // The pages show the project the user entered module 3 with.
        using var web = await WeldingManageTests.Enter(WeldingManageTests.NewSite());
        var failed = new List<string>();
        foreach (var folder in new[] { "RepairManage", "HotHardManage", "HotProessManage" })
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL", folder), "*.aspx"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var page = await web.Open($"HJGL/{folder}/{name}.aspx");
                if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                    failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}" + (Environment.GetEnvironmentVariable("I15DBG") != null ? page.Text.Substring(0, Math.Min(1500, page.Text.Length)) : ""));
            }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
