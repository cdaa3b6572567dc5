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
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    static Dictionary<string, string> F(params (string Key, string Value)[] kv) => kv.ToDictionary(x => x.Key, x => x.Value);

    static readonly string MailDir = Environment.GetEnvironmentVariable("SGGL_MAIL") ?? "../.run/mail";

    /// <summary>A contract added through SESRelatedDataEdit that ends in three months, whose contract admin and user
    /// representative is a new user with an e-mail address; returns that user's account.</summary>
    static async Task<string> NewContract(WebClient web, string fo)
    {
        string d = Guid.NewGuid().ToString(), c = Guid.NewGuid().ToString(), user = Guid.NewGuid().ToString(), account = Admin.Unique("u");
        Admin.Sql("INSERT INTO Base_Discipline (DisciplineId, Discipline) VALUES (@id, @n)", ("@id", d), ("@n", "Piping " + fo));
        Admin.Sql("INSERT INTO Base_Contractor (ContractorId, Contractor) VALUES (@id, @n)", ("@id", c), ("@n", "Contractor " + fo));
        Admin.Sql("INSERT INTO Sys_User (UserId, Account, UserName, IsPost, RoleId, Password, Email) SELECT @id, @a, @a, 1, RoleId, Password, @m FROM Sys_User WHERE Account = 'gly'",
            ("@id", user), ("@a", account), ("@m", account + "@example.com"));
        await Admin.Click(web, await web.Open("SES/SESRelatedDataEdit.aspx"), "btnSave",
            F(("drpDiscispline", d), ("drpContractor", c), ("txtFO_NO", fo), ("drpAllocation", "N"), ("txtActual_Budget", "1000"),
              ("txtValidate_Date", "2026-01-01"), ("txtExpire_Date", DateTime.Today.AddMonths(3).ToString("yyyy-MM-dd"))));
        Admin.Sql("UPDATE FC_SESRelatedData SET Contract_Admin = @u, User_Representative = @u WHERE FO_NO = @fo", ("@u", user), ("@fo", fo));
        return account;
    }

    [Fact]
    public async Task EvaluationIsStartedScoredAndShownInTheOverviewAndAnOutOfRangeScoreRefused()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        string account = await NewContract(admin, fo);

        // Started: the notice of the evaluation reaches the contract's people.
        var start = await Admin.Click(admin, await admin.Open("Evaluation/ContractorEvaluation.aspx"), "btnSendEmail");
        Assert.True(Directory.GetFiles(MailDir, "*.eml").Any(f => File.ReadAllText(f).Contains(account + "@example.com")), Admin.Script(start));

        // Scored by the user representative: a score above five stars is refused, three stars each is saved (stored doubled).
        using var web = new WebClient();
        await web.LogIn(account, WebClient.AdminPassword);
        var page = await web.Open("Evaluation/Evaluation.aspx");
        Assert.True(Admin.RowIndexOf(page, fo) >= 0, page.Text);
        string save = $"Grid1_r{Admin.RowIndexOf(page, fo)}$btnSave";
        var refused = await web.PostBack(page, save, "", F(("hidSaveValue", $"{fo},7,3,3,3,3,3,0,User"), (save, "Save")));
        Assert.Contains("Invalid evaluation value!", Admin.Script(refused));
        Assert.Equal(0, Admin.Sql("SELECT COUNT(*) FROM FC_Score WHERE Contract_No = @fo", ("@fo", fo)));
        var saved = await web.PostBack(page, save, "", F(("hidSaveValue", $"{fo},3,3,3,3,3,3,0,User"), (save, "Save")));
        Assert.Contains("Evaluated successfully", Admin.Script(saved));
        Assert.Equal(6m, Admin.Sql("SELECT Score1 FROM FC_Score WHERE Contract_No = @fo AND Role = 'User'", ("@fo", fo)));

        // The overview report of the month before (scores entered from the 1st to the 13th of this month) shows it.
        Admin.Sql("UPDATE FC_Score SET DateIn = @d WHERE Contract_No = @fo", ("@d", new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)), ("@fo", fo));
        var report = await admin.Open("Evaluation/EvaluationReport.aspx");
        int row = Admin.RowIndexOf(report, fo);
        Assert.True(row >= 0 && Admin.RowIndexOf(report, "6.00") == row, report.Text);
    }

    [Fact]
    public async Task WebServiceListsTheContracts()
    {
        using var admin = await LogIn();
        string fo = Admin.Unique("FO");
        await NewContract(admin, fo);
        var list = await admin.Open("MyWebService.asmx/GetFCList");
        Assert.Contains(fo, list.Text);
    }
}
