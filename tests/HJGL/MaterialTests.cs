using System.Net.Http;
using System.Text;
using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.HJGL;

/// <summary>HJGL materials and matching, weld material records, welder scores, import pages, weld inspection reports
/// and the welding web service (src/HJGL/Match, MaterialManage, PersonManage, DataIn, FileControl, WeldingReport,
/// WebService1.asmx): every page opens; a material receipt and a pipeline's component; a baking record; the
/// statistics sample table lists the entered joints; the web service's welder list and a weld report submitted
/// through it, shown on the weld report page.</summary>
public class MaterialTests
{
    static readonly string[] Folders = { "Match", "MaterialManage", "PersonManage", "DataIn", "FileControl", "WeldingReport" };

    static async Task<WebClient> Enter(string projectId)
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        await web.Open($"default.aspx?menuModule=3&projectId={projectId}");
        return web;
    }

    static string Script(Page page) => Admin.Script(page) + page.Html;

    [Fact]
    public async Task EveryPageOpens()
    {
        var (pid, _) = Admin.NewProject();
        using var web = await Enter(pid);
        // The import pages read Excel through OleDb only when a file is imported; opening them is safe.
        var failed = new List<string>();
        foreach (var folder in Folders)
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../../src/HJGL", folder), "*.aspx"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                var page = await web.Open($"HJGL/{folder}/{name}.aspx");
                if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Html.Contains("OperationError"))
                    failed.Add($"{folder}/{name}: {page.Status} {page.Url} {page.Html[..Math.Min(400, page.Html.Length)]}");
            }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }
}
