using Sggl.Tests.SysManage;
using Xunit;

namespace Sggl.Tests.ManHours;

/// <summary>Man hours (plans, time sheets, statistics, MainHandler), resource plans and design inputs with their issued
/// notices, on an engineering project (Editor_EProject, whose own pages come later) and a CTE engineer.</summary>
public class ManHoursTests
{
    const string CteEngineering = "770DF268-0000-4000-8000-000000000001";
    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    static async Task<WebClient> LogIn()
    {
        var web = new WebClient();
        await web.LogInAsAdmin();
        return web;
    }

    /// <summary>An engineering project led by CTE; returns its id and job number.</summary>
    static (string Id, string JobNo) NewProject()
    {
        string id = Guid.NewGuid().ToString(), jobNo = Admin.Unique("J");
        Admin.Sql(@"INSERT INTO Editor_EProject (EProjectId, ProjectControl_JobNo, ProjectControl_JobTitle, ProjectControl_JobType,
                    ProjectControl_JobStatus, ProjectControl_LeadByName, IsNewCreate) VALUES (@id, @no, @t, 'Projects', 'On Going', 'CTE', 1)",
            ("@id", id), ("@no", jobNo), ("@t", "Title " + jobNo));
        return (id, jobNo);
    }

    /// <summary>An engineer on post of CTE Engineering with this mail address; returns his id.</summary>
    static string NewEngineer(string email = "")
    {
        string id = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, ChineseName, Email, IsPost, RoleId, DepartId) VALUES (@id, @a, @n, @n, @e, 1, @r, @d)",
            ("@id", id), ("@a", Admin.Unique("e")), ("@n", Admin.Unique("Engineer ")), ("@e", email), ("@r", Admin.AdminRoleId), ("@d", CteEngineering));
        return id;
    }

    /// <summary>The engineer's man-hour plan row of the project (as a resource plan gives it); returns its id.</summary>
    static string NewPlan(string projectId, string engineerId, int hours)
    {
        string id = Guid.NewGuid().ToString();
        Admin.Sql(@"INSERT INTO ManHours_Plan (ManHoursPlanId, ResourcePlanId, EProjectId, DisciplineId, Discipline, EngineerId, EngineerName,
                    Roles, Account, ManHours, AccountDisabled, IsClose) VALUES (@id, '', @p, 'D1', 'Piping', @e, 'Engineer', 'Designer', 'WO-1', @h, 0, 0)",
            ("@id", id), ("@p", projectId), ("@e", engineerId), ("@h", hours));
        return id;
    }

    [Fact]
    public async Task EveryPageOpens()
    {
        var (projectId, _) = NewProject();
        using var web = await LogIn();
        string[] pages =
        {
            "ManHours/ManHours.aspx", "ManHours/ManHoursActual.aspx?UserId=" + NewEngineer(), "ManHours/ManHoursPlanEditNew.aspx?UserId=x",
            "ManHours/ManHoursStatistics.aspx", "ManHours/ManHoursStatisticsNew.aspx", "ManHours/SelectPlan.aspx",
            "ResourcePlan/ResourcePlan.aspx", "ResourcePlan/ResourcePlanAdd.aspx?eProjectId=" + projectId,
            "Design/DesignInput.aspx", "Design/DesignInputMatrix.aspx?eProjectId=" + projectId, "Design/OtherDesignInput.aspx?eProjectId=" + projectId,
            "Design/DocumentFallback.aspx?eprojectId=" + projectId,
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
