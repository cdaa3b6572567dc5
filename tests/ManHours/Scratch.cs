using Sggl.Tests.SysManage;
using Xunit;
using Xunit.Abstractions;
namespace Sggl.Tests.ManHours;
public class Scratch
{
    readonly ITestOutputHelper o; public Scratch(ITestOutputHelper o) { this.o = o; }
    static string Err(Page p) => p.Status + " " + (p.Html.Contains("OperationError") ? "OPERR " : "") + Admin.Script(p).Replace("F.ready(function(){F.autoSize(\"Panel1\");\n});", "");
    [Fact]
    public async Task Walk()
    {
        var dep = await new Func<Task<Page>>(async () => { using var w = new WebClient(); await w.LogInAsAdmin(); return await w.Open("BaseInfo/Depart.aspx"); })();
        o.WriteLine("DEPART " + dep.Status + " " + dep.Text[..Math.Min(600, dep.Text.Length)]);
        string eng = (string)Admin.Sql("SELECT TOP 1 EngineerId FROM ManHours_Plan ORDER BY ManHoursPlanId")!;
        string rp = (string)Admin.Sql("SELECT TOP 1 ResourcePlanId FROM Resource_Plan")!;
        string proj = (string)Admin.Sql("SELECT EProjectId FROM Resource_Plan WHERE ResourcePlanId=@r", ("@r", rp))!;
        string dproj = (string)Admin.Sql("SELECT TOP 1 EProjectId FROM Design_Input")!;
        using var web = new WebClient(); await web.LogInAsAdmin();
        var mh = await web.Open("ManHours/ManHours.aspx"); o.WriteLine("ManHours " + Err(mh) + " rows=" + mh.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        mh = await web.PostBack(mh, "tvUser", "Command$U@" + eng); o.WriteLine("has node " + mh.Html.Contains("U@" + eng) + " hid=" + mh.Value("hidpersonnel") + " name=" + "tvUser"); o.WriteLine("node " + Err(mh) + " rows=" + mh.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        var nb = await Admin.Click(web, mh, "btnNew"); o.WriteLine("btnNew " + Err(nb));
        var eb = await Admin.Click(web, mh, "btnEdit"); o.WriteLine("btnEdit " + Err(eb));
        mh = await web.Open("ManHours/ManHours.aspx");
        var jt = await web.PostBack(mh, mh.NameOf("drpJobType"), ""); o.WriteLine("jobtype " + Err(jt));
        var st = await web.Open("ManHours/ManHoursStatistics.aspx"); o.WriteLine("Stat " + Err(st) + " rows=" + st.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        st = await web.PostBack(st, "tvUser", "Command$UD@" + eng + "@770DF268-0000-4000-8000-000000000001"); o.WriteLine("Stat node " + Err(st) + " rows=" + st.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        var sp = await web.Open("ManHours/SelectPlan.aspx?UserId=" + eng); o.WriteLine("Select " + Err(sp) + " rows=" + sp.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        var h1 = await web.Open("ManHours/ManHoursHandler.ashx?UserId=" + eng); o.WriteLine("H1 " + h1.Status + " " + h1.Html[..Math.Min(200, h1.Html.Length)]);
        var h2 = await web.Open("ManHours/ManHoursStatisticsHandler.ashx?sId=D2@770DF268-0000-4000-8000-000000000001"); o.WriteLine("H2 " + h2.Status + " " + h2.Html[..Math.Min(200, h2.Html.Length)]);
        var ed = await web.Open($"ResourcePlan/ResourcePlanEdit.aspx?ResourcePlanId={rp}&eProjectId={proj}"); o.WriteLine("Edit " + Err(ed) + " wo=" + ed.Value("txtWO"));
        var es = await Admin.Click(web, ed, "btnSave", new Dictionary<string, string> { ["checkPhase"] = "Study" }); o.WriteLine("EditSave " + Err(es));
        var rl = await web.Open("ResourcePlan/ResourcePlan.aspx");
        var di = await web.Open("Design/DesignInput.aspx"); o.WriteLine("DI " + Err(di) + " rows=" + di.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        int r = Admin.RowIndexOf(di, (string)Admin.Sql("SELECT ProjectControl_JobNo FROM Editor_EProject WHERE EProjectId=@p", ("@p", dproj))!);
        di = await web.PostBack(di, di.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!, "RowSelect$" + r); o.WriteLine("DI sel " + Err(di) + " g2=" + di.Document.QuerySelectorAll("[id$='Grid2_t'] tr.f-row").Length + " g3=" + di.Document.QuerySelectorAll("[id$='Grid3_t'] tr.f-row").Length);
        var mx = await Admin.Click(web, di, "btnMatrix", new Dictionary<string, string>{ [Admin.Select(di, r).Key] = r.ToString() }); o.WriteLine("matrix btn " + Err(mx));
        var m = await web.Open("Design/DesignInputMatrix.aspx?eProjectId=" + dproj); o.WriteLine("Matrix " + Err(m) + " rows=" + m.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        string g = m.Document.QuerySelector("[id$='Grid1_t']")!.GetAttribute("data-uid")!;
        var ms = await Admin.Click(web, m, "btnSave", new Dictionary<string, string> { [g + "$e$0$7"] = "True" }); o.WriteLine("MatrixSave " + Err(ms) + " inputs=" + Admin.Sql("SELECT COUNT(*) FROM Design_Input WHERE EProjectId=@p", ("@p", dproj)));
        var fl = await web.Open("Design/IssuedNoticeFlow.aspx?designNoticeId=" + Admin.Sql("SELECT TOP 1 DesignNoticeId FROM Design_Notice")); o.WriteLine("Flow " + Err(fl) + " rows=" + fl.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Length);
        var fb = await web.Open("Design/DocumentFallback.aspx?eprojectId=" + dproj); o.WriteLine("Fallback " + Err(fb));
    }
}
