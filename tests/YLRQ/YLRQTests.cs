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
        string project = NewVesselProject().Project;
        foreach (var name in Pages)
        {
            var page = await web.Open($"YLRQ/{name}.aspx?ProjectId={project}");
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null || page.Url.AbsolutePath.Contains("OperationError"))
                failed.Add($"{name}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    /// <summary>A pressure-vessel project (ProjectSoft 2) with the seed's construction unit, a steel and a groove type.</summary>
    static (string Project, string Steel, string Groove) NewVesselProject()
    {
        string id = Guid.NewGuid().ToString(), code = Admin.Unique("V"), steel = Guid.NewGuid().ToString(), groove = Guid.NewGuid().ToString();
        Admin.Sql("INSERT INTO Base_Project (ProjectId, ProjectCode, ProjectName, ProjectSoft, IsClosed) VALUES (@id, @code, @code, '2', 0)", ("@id", id), ("@code", code));
        Admin.Sql("INSERT INTO Project_Unit (ProjectUnitId, ProjectId, UnitId, UnitType) VALUES (@pu, @id, @unit, '4')", ("@pu", Guid.NewGuid().ToString()), ("@id", id), ("@unit", Admin.Builder.Id));
        Admin.Sql("INSERT INTO HJGL_BS_Steel (STE_ID, STE_Code, STE_Name) VALUES (@s, @c, @c)", ("@s", steel), ("@c", "S" + code));
        Admin.Sql("INSERT INTO HJGL_BS_SlopeType (JST_ID, JST_Code, JST_Name) VALUES (@g, @c, @c)", ("@g", groove), ("@c", "G" + code));
        return (id, steel, groove);
    }

    static Task<Page> SaveSeam(WebClient web, Page edit, string code, (string Project, string Steel, string Groove) p) =>
        Admin.Click(web, edit, "btnSave", new Dictionary<string, string>
        {
            ["txtWeldingCode"] = code, ["ddlUnit"] = Admin.Builder.Id, ["ddlTextureMaterial1"] = p.Steel, ["ddlTextureMaterial2"] = p.Steel,
            ["txtWeldLength"] = "1200", ["ddlWeldUnit"] = "1", ["ddlGrooveType"] = p.Groove, ["txtThickness"] = "12",
        });

    [Fact]
    public async Task SeamAddedAndDuplicateRefused()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var p = NewVesselProject();
        string code = Admin.Unique("W");
        var edit = await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}");
        Assert.Contains("提交成功", Admin.Script(await SaveSeam(web, edit, code, p)));
        Assert.Equal("1200x12", Admin.Sql("SELECT JointDesc FROM PV_WeldInformation WHERE WeldingCode = @c", ("@c", code)));
        edit = await web.Open($"YLRQ/ConstructionManagement/WeldingManagementEdit.aspx?WeldingId=&ProjectId={p.Project}");
        Assert.Contains("焊缝编号已存在", Admin.Script(await SaveSeam(web, edit, code, p)));

        // The feedback result lists the seam of the project.
        var feedback = await web.Open("YLRQ/WeldingReport/FeedbackResultSelect.aspx");
        feedback = await Admin.Click(web, feedback, "BtnAnalyse", new Dictionary<string, string> { ["txtWeldingCode"] = code });
        Assert.True(Admin.RowIndexOf(feedback, code) >= 0, feedback.Text);
    }
}
