using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.EditorManage;

/// <summary>The project editors, part 2: project control (the projects themselves), lessons learned, PM, permits,
/// punch items, SQIB and TDC.</summary>
public class Editor2Tests
{
    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    static (string Id, string JobNo) NewProject()
    {
        string id = Guid.NewGuid().ToString(), jobNo = Admin.Unique("P");
        Admin.Sql(@"INSERT INTO Editor_EProject (EProjectId, ProjectControl_JobNo, ProjectControl_JobTitle, ProjectControl_JobType, ProjectControl_JobStatus, ProjectControl_OrginalBudget)
                    VALUES (@id, @no, @t, 'Projects', 'Detailed Design', 5000000)", ("@id", id), ("@no", jobNo), ("@t", "Title " + jobNo));
        return (id, jobNo);
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        var (id, _) = NewProject();
        using var web = await LogIn();
        string[] pages =
        {
            "LessonsLearnedEditor.aspx", "LessonsLearnedEditorEdit.aspx?eProjectId=" + id, "LessonsLearnedEditorIn.aspx?eProjectId=" + id,
            "LessonsLearnedEditorList.aspx?eProjectId=" + id, "LessonsLearnedOut.aspx", "PMEditor.aspx", "PMEditorEdit.aspx?EProjectId=" + id,
            "PermitEditor.aspx", "PermitEditorEdit.aspx?EProjectId=" + id, "ProjectControlEditor.aspx", "ProjectControlEditorEdit.aspx",
            "ProjectControlEditorEdit.aspx?eProjectId=" + id, "PunchEditor.aspx", "PunchEditorEdit.aspx?eProjectId=" + id,
            "PunchEditorIn.aspx?eProjectId=" + id, "PunchEditorList.aspx?eProjectId=" + id, "PunchEditorOut.aspx", "SQIBEditor.aspx",
            "SQIBEditorEdit.aspx?EProjectId=" + id, "TDCEditor.aspx", "TDCEditorEdit.aspx?eProjectId=" + id,
        };
        var failed = new List<string>();
        foreach (var url in pages)
        {
            var page = await web.Open("EditorManage/" + url);
            if (page.Status != 200 || page.Html.Contains("OperationError.aspx") || page.Document.QuerySelector("form") == null)
                failed.Add($"{url}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.Empty(failed);
    }
}
