/*
 * Drives the project set-up pages as the administrator, through WebClient postbacks and the Admin
 * helpers, and checks the results in the database. The first test creates a creator user, a
 * project through ProjectSave and a project type through ProjectTypeEdit. It then edits the
 * project in ProjectEdit and checks that the fields only ProjectSave posts survive, and the
 * reverse. The second test inserts a project by SQL and walks the unit, user, installation and
 * work area pages in that order. On each page it selects the project node, opens the window whose
 * address the page's script names, saves there, and closes the window to reload the list. The work
 * area step needs the installation made just before it.
 */
using Xunit;

namespace Sggl.Tests.SysManage;

/// <summary>The project set-up pages (Common/ProjectSet): a project gets units, users, an installation and a work area.</summary>
public class ProjectSetTests
{
    /// <summary>ProjectEdit and ProjectSave each hold part of a project's fields: an edit in one keeps the others'.</summary>
    [Fact]
    public async Task ProjectEditedInProjectEditStaysListedWithTheFieldsItsFormDoesNotHold()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // Unique suffixes keep these values apart from rows left by earlier runs, so the SQL
        // lookups by code, account or name below find this run's row.
        string code = Admin.Unique("GD"), account = Admin.Unique("c"), typeName = Admin.Unique("类型");
        // The new user's id is posted as the project's creator, and it also filters the project
        // list further down.
        await Admin.NewUser(web, account, "创建" + account, "0A0B5B3E-0000-4000-8000-000000000002", Admin.Owner.Id, "13700003333");
        string userId = (string)Admin.Sql("SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!;
        // ProjectSave sets ProjectSoft, creator and check unit; the count query after the
        // ProjectEdit save checks that all three were kept.
        await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectSave.aspx?projectSoft=1"), "btnSave", new Dictionary<string, string>
            { ["txtProjectCode"] = code, ["txtProjectName"] = "管道项目", ["drpCreateMan"] = userId, ["drpCheckUnit"] = Admin.Owner.Id });
        // The save's answer is not parsed for the new id, so it is read back by the unique code.
        string id = (string)Admin.Sql("SELECT ProjectId FROM Base_Project WHERE ProjectCode = @c", ("@c", code))!;
        await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectTypeEdit.aspx"), "btnSave", new Dictionary<string, string> { ["txtProjectTypeName"] = typeName });
        string type = (string)Admin.Sql("SELECT ProjectTypeId FROM Base_ProjectType WHERE ProjectTypeName = @n", ("@n", typeName))!;

        var edit = await web.Open("Common/BaseInfo/ProjectEdit.aspx?ProjectId=" + id);
        // Only name and type are posted; F.activeHide in the answer's script shows the edit window
        // closed after a successful save.
        Assert.Contains("F.activeHide", Admin.Script(await Admin.Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtProjectName"] = "管道项目改", ["drpProjectType"] = type })));
        var list = await web.Open("Common/BaseInfo/Project.aspx");
        // Posting drpCreateMan as the event target, with the new user's id, narrows the list to
        // that creator's projects before the row is searched for.
        list = await Admin.Click(web, list, "drpCreateMan", new Dictionary<string, string> { ["drpCreateMan"] = userId });
        int row = Admin.RowIndexOf(list, code);
        // The code and the new name must sit in the same row, so the edit renamed this project
        // rather than adding another.
        Assert.True(row >= 0 && Admin.RowIndexOf(list, "管道项目改") == row, list.Text);
        // COUNT(*) comes back from ExecuteScalar as an int, so it compares equal to 1 only when
        // the one project row still holds all three values.
        Assert.Equal(1, Admin.Sql("SELECT COUNT(*) FROM Base_Project WHERE ProjectId = @id AND ProjectSoft = '1' AND CreateManId = @u AND CheckUnitId = @c",
            ("@id", id), ("@u", userId), ("@c", Admin.Owner.Id)));

        // ProjectSave's edit keeps the type it does not hold.
        await Admin.Click(web, await web.Open("Common/BaseInfo/ProjectSave.aspx?projectSoft=1&ProjectId=" + id), "btnSave", new Dictionary<string, string> { ["txtRemark"] = "改" });
        // The query returns the type only if the remark was saved as well; a null here means
        // either the save or the kept type failed.
        Assert.Equal(type, Admin.Sql("SELECT ProjectTypeId FROM Base_Project WHERE ProjectId = @id AND Remark = N'改'", ("@id", id)));
    }

    [Fact]
    public async Task ProjectGetsUnitsUsersInstallationsAndWorkAreas()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // The project is inserted directly because this test covers the set-up pages, not the
        // project pages.
        var project = Admin.NewProject();
        var builder = Admin.Builder;
        var account = Admin.Unique("m");
        // The member's unit is the builder unit, the same one the unit step adds to the project.
        await Admin.NewUser(web, account, "成员" + account, "0A0B5B3E-0000-4000-8000-000000000002", builder.Id, "13700001111");

        // Units: the project's "选择单位" window adds the unit as a construction unit (5).
        var units = await web.Open("Common/ProjectSet/ProjectUnit.aspx");
        // Posting tvProject with Command$ and the id selects that project, and the window opened
        // next works on it.
        units = await web.PostBack(units, "tvProject", "Command$" + project.Id);
        var win = await Admin.Click(web, units, "btnSelectUnit");
        // WindowUrl gives the address relative to the page's folder, hence the Common/ProjectSet/
        // prefix.
        var select = await web.Open("Common/ProjectSet/" + Admin.WindowUrl(win));
        int row = Admin.RowIndexOf(select, builder.Code);
        // The row selection and unit type 5 are posted together, with btnSave as the event target.
        var saved = await web.PostBack(select, select.NameOf("btnSave"), "", new List<KeyValuePair<string, string>>
            { Admin.Select(select, row), new(select.NameOf("drpUnitType"), "5") });
        Assert.Contains("F.activeHide('postback'", Admin.Script(saved));
        // The close event is posted on the list page that opened the window, which makes it redraw
        // its grid with the new unit.
        units = await web.PostBack(units, "Window1", "Close$");
        Assert.True(Admin.RowIndexOf(units, builder.Code) >= 0, units.Text);

        // Users: "选择用户" adds the member.
        var users = await web.Open("Common/ProjectSet/ProjectUser.aspx");
        users = await web.PostBack(users, "tvProject", "Command$" + project.Id);
        win = await Admin.Click(web, users, "btnSelectUser");
        select = await web.Open("Common/ProjectSet/" + Admin.WindowUrl(win));
        saved = await web.PostBack(select, select.NameOf("btnSave"), "", new List<KeyValuePair<string, string>>
            { Admin.Select(select, Admin.RowIndexOf(select, account)) });
        Assert.Contains("F.activeHide('postback'", Admin.Script(saved));
        users = await web.PostBack(users, "Window1", "Close$");
        Assert.True(Admin.RowIndexOf(users, account) >= 0, users.Text);

        // Installation, and a second one with the same code is refused.
        var inst = await web.Open("Common/ProjectSet/Installation.aspx");
        // This page's project tree is named trProjects, not tvProject.
        inst = await web.PostBack(inst, "trProjects", "Command$" + project.Id);
        var form = await web.Open("Common/ProjectSet/" + Admin.WindowUrl(await Admin.Click(web, inst, "btnNew")));
        var fields = new Dictionary<string, string> { ["txtInstallationCode"] = "I01", ["txtInstallationName"] = "常减压装置" };
        Assert.Contains("F.activeHide('postback'", Admin.Script(await Admin.Click(web, form, "btnSave", fields)));
        // The same form page and fields are posted a second time, so the code I01 repeats within
        // the same project.
        Assert.Contains("已存在", Admin.Script(await Admin.Click(web, form, "btnSave", fields)));
        // On this page the form window is Window3.
        inst = await web.PostBack(inst, "Window3", "Close$");
        Assert.True(Admin.RowIndexOf(inst, "常减压装置") >= 0, inst.Text);

        // Work area in the installation, built by the project's unit.
        var areas = await web.Open("Common/ProjectSet/WorkArea.aspx");
        areas = await web.PostBack(areas, "tvProject", "Command$" + project.Id);
        form = await web.Open("Common/ProjectSet/" + Admin.WindowUrl(await Admin.Click(web, areas, "btnNew")));
        var done = await Admin.Click(web, form, "btnSave", new Dictionary<string, string>
        {
            ["txtWorkAreaCode"] = "A01", ["txtWorkAreaName"] = "一区",
            ["drpInstallation"] = Admin.Option(form, "drpInstallation", "常减压装置"),
            ["drpUnit"] = builder.Id,
        });
        Assert.Contains("提交成功", Admin.Script(done));
        areas = await web.PostBack(areas, "Window1", "Close$");
        Assert.True(Admin.RowIndexOf(areas, "一区") >= 0, areas.Text);
    }
}
