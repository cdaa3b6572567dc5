using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.EditorManage;

/// <summary>The project editors (EditorManage part 1): area concerns, FCR log, key quantities, CM, cost reports and the
/// project detail, on an engineering project (Editor_EProject, whose own editor comes with part 2).</summary>
public class EditorTests
{
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>An engineering project; returns its id and job number.</summary>
    static (string Id, string JobNo) NewProject(string jobType = "Projects")
    {
        string id = Guid.NewGuid().ToString(), jobNo = Admin.Unique("J");
        Admin.Sql(@"INSERT INTO Editor_EProject (EProjectId, ProjectControl_JobNo, ProjectControl_JobTitle, ProjectControl_JobType, ProjectControl_JobStatus)
                    VALUES (@id, @no, @t, @type, 'Detailed Design')", ("@id", id), ("@no", jobNo), ("@t", "Title " + jobNo), ("@type", jobType));
        return (id, jobNo);
    }

    /// <summary>A row of a base list (Base_Const) of this group; returns its id.</summary>
    static string NewConst(string group, string text)
    {
        string id = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Base_Const (ConstId, ConstValue, ConstText, GroupId, SortIndex) VALUES (@id, @t, @t, @g, 1)",
            ("@id", id), ("@t", text), ("@g", group));
        return id;
    }

    static async Task<Page> Save(WebClient web, Page edit, Dictionary<string, string> fields)
    {
        var done = await Admin.Click(web, edit, "btnSave", fields);
        Assert.Contains("Save Successfully", Admin.Script(done));
        return done;
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        var (id, _) = NewProject();
        using var web = await LogIn();
        string[] pages =
        {
            "EditorManage/AreaConcernEditor.aspx", "EditorManage/AreaConcernEditorList.aspx?eProjectId=" + id,
            "EditorManage/AreaConcernEditorEdit.aspx?eProjectId=" + id, "EditorManage/CMEditor.aspx",
            "EditorManage/CMEditorEdit.aspx?EProjectId=" + id, "EditorManage/CMHTDEdit.aspx?eProjectId=" + id,
            "EditorManage/CostReport.aspx", "EditorManage/CostReportEdit.aspx", "EditorManage/EProjectDetail.aspx?eProjectId=" + id,
            "EditorManage/FCRLogEditor.aspx", "EditorManage/FCRLogEditorList.aspx?eProjectId=" + id,
            "EditorManage/FCRLogEditorEdit.aspx?eProjectId=" + id, "EditorManage/KeyQuantityEditor.aspx",
            "EditorManage/KeyQuantityEditorList.aspx?eProjectId=" + id, "EditorManage/KeyQuantityEditorEdit.aspx?eProjectId=" + id,
        };
        var failed = new List<string>();
        foreach (var url in pages)
        {
            var page = await web.Open(url);
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{url}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.Empty(failed);
    }
}
