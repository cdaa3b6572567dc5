/*
 * Tests the administration pages, with one WebClient for each logged-in account so that sessions
 * stay apart. The tests check four things: every listed page renders its form, a role's granted
 * menus and buttons bound what its user sees and may do, a password change checks the old
 * password, and role creation shows in both log pages. They also check that a backup writes a
 * downloadable script and that saving a user unchanged keeps its e-mail. They rely on the seeded
 * administrator account and units, and the assembly attribute in WebClient.cs makes them run one
 * at a time.
 */
using Xunit;

namespace Sggl.Tests.SysManage;

/// <summary>The administration pages (Common/SysManage, SysManage): every page opens; a role with menu and button
/// powers gives its user just those; a password change refuses a wrong old password; the log lists what was done.</summary>
public class SysManageTests
{
    /// <summary>
    /// A page passes when it answers 200 and holds a form1 element; nothing on it is posted.
    /// </summary>
    static readonly string[] Pages =
    {
        "Common/SysManage/RoleList.aspx", "Common/SysManage/RoleListEdit.aspx", "Common/SysManage/RolePower.aspx",
        "Common/SysManage/UserList.aspx", "Common/SysManage/UserListEdit.aspx", "Common/SysManage/UpdatePassword.aspx",
        "Common/SysManage/LogList.aspx", "Common/SysManage/DataBackup.aspx", "Common/SysManage/ActiveXDown.aspx",
        "SysManage/ActualManHourMonthSet.aspx", "SysManage/LogList.aspx", "SysManage/SelectUserToEMail.aspx",
        "SysManage/SysManagerParams.aspx", "SysManage/UserToEMial.aspx",
        "Common/ProjectSet/ProjectUnit.aspx", "Common/ProjectSet/ProjectUser.aspx", "Common/ProjectSet/ProjectUserPower.aspx",
        "Common/ProjectSet/ProjectRolePower.aspx", "Common/ProjectSet/Installation.aspx", "Common/ProjectSet/WorkArea.aspx",
        "Common/ProjectSet/WorkArea.2.aspx", "Common/ProjectSet/WorkAreaEdit.2.aspx", "Common/ProjectSet/WorkAreaView.aspx",
        "Common/ProjectSet/ProjectPicture.aspx", "Common/ProjectSet/ProjectPictureEdit.aspx", "Common/ProjectSet/ProjectTestStandard.aspx",
        "Common/ProjectSet/SelectWelder.aspx", "Common/ProjectSet/EditTeamGroup.aspx",
    };

    [Fact]
    public async Task EveryPageOpens()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        var failed = new List<string>();
        foreach (var url in Pages)
        {
            var page = await web.Open(url);
            // An error page served with status 200 still fails here because it lacks #form1; the
            // first line of its text goes into the report.
            if (page.Status != 200 || page.Document.QuerySelector("#form1") == null)
                failed.Add($"{url}: {page.Status} {page.Text.Trim().Split('\n')[0]}");
        }
        // Failures are gathered rather than asserted inside the loop, so one run reports every
        // broken page.
        Assert.True(failed.Count == 0, string.Join("\n", failed));
    }

    [Fact]
    public async Task RoleWithPowersGivesItsUserJustThoseMenusAndButtons()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        var roleName = Admin.Unique("角色");
        var roleId = await Admin.NewRole(admin, roleName);
        // The role list with its 修改 and 提交 buttons, not 删除.
        var roleList = await admin.Open("Common/SysManage/RolePower.aspx");
        roleList = await admin.PostBack(roleList, "tvRole", "Command$" + roleId);
        // Selecting the role and then system node 1 makes tvMenu render module 1's menus with
        // their button nodes, which ButtonNodeId searches next.
        roleList = await admin.PostBack(roleList, "tvSystem", "Command$1");
        string edit = Admin.ButtonNodeId(roleList, Admin.RoleListMenu, "修改"), submit = Admin.ButtonNodeId(roleList, Admin.RoleListMenu, "提交");
        // The folder is granted along with the menu, yet the user's shell must list only the
        // RoleList link as an a[data-id].
        await Admin.GrantMenus(admin, roleId, Admin.SysManageFolder, Admin.RoleListMenu, edit, submit);

        var unit = Admin.Builder;
        var account = Admin.Unique("u");
        // The initial password is the unit code followed by the phone's last four digits, so this
        // user logs in with U05 plus 1234, that is U051234.
        await Admin.NewUser(admin, account, "用户" + account, roleId, unit.Id, "13800001234");

        using var user = new WebClient();
        var shell = await user.LogIn(account, unit.Code + "1234");
        // Landing on default.aspx marks a successful login; a refused one stays on Login.aspx, as
        // the password test relies on.
        Assert.EndsWith("default.aspx", shell.Url.AbsolutePath);
        var menus = shell.Document.QuerySelectorAll("a[data-id]").Select(a => a.GetAttribute("data-id")).ToList();
        Assert.Equal(new[] { Admin.RoleListMenu }, menus);

        // The new role may lie beyond the first 15 rows, so the list is paged until its row shows.
        var page = await Admin.PageTo(user, await user.Open("Common/SysManage/RoleList.aspx"), roleName);
        int row = Admin.RowIndexOf(page, roleName);
        var sel = Admin.Select(page, row);
        // The same page and selection are posted twice: delete, which was not granted, must be
        // refused, and edit must open the role's editor.
        var deleted = await user.PostBack(page, page.NameOf("btnDelete"), "", new List<KeyValuePair<string, string>> { sel });
        Assert.Contains("您没有这个权限", Admin.Script(deleted));
        var edited = await user.PostBack(page, page.NameOf("btnEdit"), "", new List<KeyValuePair<string, string>> { sel });
        Assert.Contains("RoleListEdit.aspx?roleId=" + roleId, Admin.WindowUrl(edited));
        // The user list's buttons are not the role's.
        page = await user.Open("Common/SysManage/UserList.aspx");
        // Any row serves here, because the refusal comes from the missing button power, not from
        // the row.
        var refused = await user.PostBack(page, page.NameOf("btnEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(page, 0) });
        Assert.Contains("您没有这个权限", Admin.Script(refused));
    }

    [Fact]
    public async Task PasswordChangeRefusesAWrongOldPassword()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        var unit = Admin.Owner;
        var account = Admin.Unique("p");
        await Admin.NewUser(admin, account, "用户" + account, "0A0B5B3E-0000-4000-8000-000000000002", unit.Id, "13900005678");
        // Per the same rule, U01 plus 5678.
        string oldPassword = unit.Code + "5678";

        using var user = new WebClient();
        await user.LogIn(account, oldPassword);
        var list = await user.Open("Common/SysManage/UpdatePassword.aspx");
        // Selecting the first row and clicking btnEdit makes the page open its edit window, whose
        // address is read from the script.
        var opened = await user.PostBack(list, list.NameOf("btnEdit"), "", new List<KeyValuePair<string, string>> { Admin.Select(list, 0) });
        var edit = await user.Open("Common/SysManage/" + Admin.WindowUrl(opened));

        // The wrong password is tried first, on the same edit page that the correct attempt then
        // posts.
        var wrong = await Admin.Click(user, edit, "btnSave", new Dictionary<string, string>
            { ["txtOldPassword"] = "wrong", ["txtNewPassword"] = "Neu#2024", ["txtConfirmPassword"] = "Neu#2024" });
        Assert.Contains("原密码输入不正确", Admin.Script(wrong));
        var done = await Admin.Click(user, edit, "btnSave", new Dictionary<string, string>
            { ["txtOldPassword"] = oldPassword, ["txtNewPassword"] = "Neu#2024", ["txtConfirmPassword"] = "Neu#2024" });
        Assert.Contains("F.activeHide('postback'", Admin.Script(done));

        using var again = new WebClient();
        // A fresh client carries no session, so each login here is judged only by the stored
        // password.
        Assert.EndsWith("Login.aspx", (await again.LogIn(account, oldPassword)).Url.AbsolutePath);
        Assert.EndsWith("default.aspx", (await again.LogIn(account, "Neu#2024")).Url.AbsolutePath);
    }

    [Fact]
    public async Task LogListsWhatWasDone()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        await Admin.NewRole(admin, Admin.Unique("日志角色"));
        var log = await admin.Open("Common/SysManage/LogList.aspx");
        var rows = log.Document.QuerySelectorAll("[id$='Grid1_t'] tr.f-row").Select(tr => tr.TextContent).ToList();
        // The row must carry both the action text and 系统管理员; the second log page is only searched
        // for the action text anywhere on it.
        Assert.Contains(rows, r => r.Contains("添加角色信息") && r.Contains("系统管理员"));
        var log2 = await admin.Open("SysManage/LogList.aspx");
        Assert.Contains("添加角色信息", log2.Text);
    }

    [Fact]
    public async Task DataBackupWritesTheDatabaseToAFileThatDownloads()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        var page = await admin.Open("Common/SysManage/DataBackup.aspx");
        page = await admin.PostBack(page, page.NameOf("btnSave"));
        Assert.DoesNotContain("Backup Fail", page.Html);
        // The backup's outcome is read from the page's HTML, not from its script.
        Assert.Contains("backuped to server successfully", page.Html);
        var file = await admin.PostBack(page, page.NameOf("LbtnDownLoad"));
        // The download postback's answer is the file itself, read as text; CREATE TABLE in it
        // shows that it holds table definitions.
        Assert.Contains("CREATE TABLE", file.Html);
    }

    /// <summary>A user opened in its edit window and saved unchanged keeps its e-mail.</summary>
    [Fact]
    public async Task UserSavedUnchangedKeepsItsEmail()
    {
        using var admin = new WebClient();
        await admin.LogInAsAdmin();
        string account = Admin.Unique("m");
        await Admin.NewUser(admin, account, "邮件" + account, "0A0B5B3E-0000-4000-8000-000000000002", Admin.Owner.Id, "13700003333");
        // UPDATE yields no result set, so ExecuteScalar returns the UserId selected by the batch's
        // second statement.
        string id = (string)Admin.Sql("UPDATE Sys_User SET Email = @a + '@example.com' WHERE Account = @a; SELECT UserId FROM Sys_User WHERE Account = @a", ("@a", account))!;
        var edit = await admin.Open("Common/SysManage/UserListEdit.aspx?userId=" + id);
        // With no fields given, the form is posted exactly as it was loaded, so the save changes
        // nothing the form shows.
        Assert.Contains("修改用户数据成功", Admin.Script(await Admin.Click(admin, edit, "btnSave")));
        Assert.Equal(account + "@example.com", Admin.Sql("SELECT Email FROM Sys_User WHERE UserId = @id", ("@id", id)));
    }

}
