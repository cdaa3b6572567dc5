using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Sggl.Tests.SysManage;

/// <summary>Steps the administration tests share: rows the tests need but no page of theirs makes
/// (a project), a role with its powers, a user, grid rows and tree nodes, the script a page answers with.</summary>
internal static class Admin
{
    public const string AdminRoleId = "0A0B5B3E-0000-4000-8000-000000000001";
    public const string RoleListMenu = "EBAD373C-8EB4-49A1-2222-6794FFCAF9B6";
    public const string SysManageFolder = "3B9DD5C4-324D-5E86-9C6B-832D51487F85";

    static readonly string SqlConn = Environment.GetEnvironmentVariable("SGGL_SQL")
        ?? "Data Source=127.0.0.1,1433;Initial Catalog=SGGL;User ID=sa;Password=sa;Encrypt=false";

    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>Runs a statement through the SQL Server stand-in (projects have their own pages elsewhere);
    /// returns the first value it selects, if any.</summary>
    public static object? Sql(string sql, params (string Name, object Value)[] ps)
    {
        using var c = new SqlConnection(SqlConn);
        c.Open();
        using var cmd = new SqlCommand(sql, c);
        foreach (var (name, value) in ps) cmd.Parameters.AddWithValue(name, value);
        return cmd.ExecuteScalar();
    }

    /// <summary>Units of the seed (db/90_seed_core.sql): the construction unit (a sub unit) and the owner.</summary>
    public static readonly (string Id, string Code) Builder = ("6B1D3C2A-0000-4000-8000-000000000005", "U05");
    public static readonly (string Id, string Code) Owner = ("6B1D3C2A-0000-4000-8000-000000000001", "U01");

    /// <summary>A new pipe-installation project (ProjectSoft 1, open); returns its id and code.</summary>
    public static (string Id, string Code) NewProject()
    {
        string id = Guid.NewGuid().ToString(), code = Unique("P");
        Sql("INSERT INTO Base_Project (ProjectId, ProjectCode, ProjectName, ProjectSoft, IsClosed) VALUES (@id, @code, @name, '1', 0)",
            ("@id", id), ("@code", code), ("@name", "项目" + code));
        return (id, code);
    }

    /// <summary>The script the page runs after load (notify, alert, window) joined.</summary>
    public static string Script(Page page) => string.Join("\n",
        page.Document.QuerySelectorAll("script").Select(s => s.TextContent).Where(t => t.Contains("F.ready")));

    /// <summary>The address of the window the page opens (F.showWin), relative to the page's folder.</summary>
    public static string WindowUrl(Page page)
    {
        var m = Regex.Match(Script(page), "F\\.showWin\\(\"\\w+\",\"([^\"]+)\"");
        Assert.True(m.Success, "no window opened:\n" + Script(page) + page.Text);
        return m.Groups[1].Value;
    }

    /// <summary>Index on the page of the grid row with a cell equal to text, or -1.</summary>
    public static int RowIndexOf(Page page, string text, string grid = "Grid1")
    {
        foreach (var tr in page.Document.QuerySelectorAll($"[id$='{grid}_t'] tr.f-row"))
            if (tr.QuerySelectorAll("td").Any(td => td.TextContent.Trim() == text))
                return int.Parse(tr.GetAttribute("data-index")!);
        return -1;
    }

    /// <summary>The list paged on (its pages show 15 rows) until a row with this cell text shows.</summary>
    public static async Task<Page> PageTo(WebClient web, Page page, string text, string grid = "Grid1")
    {
        for (int i = 1; RowIndexOf(page, text, grid) < 0 && i < 100; i++)
            page = await web.PostBack(page, page.Document.QuerySelector($"[id$='{grid}_t']")!.GetAttribute("data-uid")!, "Page$" + i);
        return page;
    }

    /// <summary>Field of a grid row selection (posted with a button click).</summary>
    public static KeyValuePair<string, string> Select(Page page, int row, string grid = "Grid1") =>
        new(page.Document.QuerySelector($"[id$='{grid}_t']")!.GetAttribute("data-uid") + "$sel", row.ToString());

    /// <summary>The NodeID of the tree node whose text is text.</summary>
    public static string NodeId(Page page, string tree, string text)
    {
        var node = page.Document.QuerySelectorAll($"[id$='{tree}'] li.f-node")
            .FirstOrDefault(li => li.QuerySelector("a.f-nodetext")?.TextContent.Trim() == text);
        return node?.GetAttribute("data-id") ?? throw new InvalidOperationException($"no node {text} in {tree}:\n{page.Text}");
    }

    /// <summary>The NodeID of the button node with this text under the menu node menuId of tvMenu.</summary>
    public static string ButtonNodeId(Page page, string menuId, string text)
    {
        var node = page.Document.QuerySelectorAll($"li.f-node[data-id='{menuId}'] li.f-node")
            .FirstOrDefault(li => li.QuerySelector("a.f-nodetext")?.TextContent.Trim() == text);
        return node?.GetAttribute("data-id") ?? throw new InvalidOperationException($"no button {text} under {menuId}");
    }

    /// <summary>The value of the select's option with this text.</summary>
    public static string Option(Page page, string id, string text)
    {
        var option = page.Document.QuerySelectorAll($"select[name='{page.NameOf(id)}'] option").FirstOrDefault(o => o.TextContent.Trim() == text);
        return option?.GetAttribute("value") ?? throw new InvalidOperationException($"{id} has no item {text}");
    }

    public static Task<Page> Click(WebClient web, Page page, string id, IDictionary<string, string>? fields = null) =>
        web.PostBack(page, page.NameOf(id), "", (fields ?? new Dictionary<string, string>())
            .Select(kv => new KeyValuePair<string, string>(kv.Key.Contains('$') ? kv.Key : page.NameOf(kv.Key), kv.Value)).ToList());

    /// <summary>The other system's welder code (seed rows standing in for it, db/99_seed_weld_data.sql) taken over by
    /// Welder/WelderManage's 同步 and given to the project entered (or projectId) through Common/ProjectSet/SelectWelder; returns its WED_ID.</summary>
    public static async Task<string> GiveSyncedWelder(WebClient web, string code = "OA001", string? projectId = null)
    {
        await Click(web, await web.Open("Welder/WelderManage.aspx"), "btnSync");
        var page = await web.Open("Common/ProjectSet/SelectWelder.aspx" + (projectId == null ? "" : "?projectId=" + projectId));
        int row = RowIndexOf(page, code);
        Assert.True(row >= 0, page.Text);
        Assert.Contains("F.activeHide('postback'", Script(await web.PostBack(page, page.NameOf("btnEdit"), "", new List<KeyValuePair<string, string>> { Select(page, row) })));
        return (string)Sql("SELECT WED_ID FROM HJGL_BS_Welder WHERE WED_Code = @c", ("@c", code))!;
    }

    /// <summary>Creates a role through RoleList's editor; returns its id (from RolePower's role tree).</summary>
    public static async Task<string> NewRole(WebClient web, string name)
    {
        var edit = await web.Open("Common/SysManage/RoleListEdit.aspx");
        var done = await Click(web, edit, "btnSave", new Dictionary<string, string> { ["txtRoleName"] = name, ["txtDef"] = "test" });
        Assert.Contains("F.activeHide('postback'", Script(done));
        var power = await web.Open("Common/SysManage/RolePower.aspx");
        return NodeId(power, "tvRole", name);
    }

    /// <summary>Gives the role the menus and buttons (ids) of module 1 through RolePower.</summary>
    public static async Task GrantMenus(WebClient web, string roleId, params string[] ids)
    {
        var page = await web.Open("Common/SysManage/RolePower.aspx");
        page = await web.PostBack(page, "tvRole", "Command$" + roleId);
        page = await web.PostBack(page, "tvSystem", "Command$1");
        page = await web.PostBack(page, page.NameOf("btnSave"), "", ids.Select(id => new KeyValuePair<string, string>("tvMenu$chk", id)).ToList());
        Assert.Contains("提交成功", Script(page));
    }

    /// <summary>A user (gly's password) of a new role holding only these buttons (menu id, button name), not an
    /// administrator; returns its id and account.</summary>
    public static (string Id, string Account) NewUserWithButtons(params (string Menu, string Button)[] buttons)
    {
        string role = Guid.NewGuid().ToString(), id = Guid.NewGuid().ToString(), account = Unique("r");
        Sql("INSERT INTO Sys_Role (RoleId, RoleName) VALUES (@r, @r)", ("@r", role));
        Sql("INSERT INTO Sys_User (UserId, Account, UserName, IsPost, RoleId, Password) SELECT @id, @a, @a, 1, @r, Password FROM Sys_User WHERE Account = 'gly'",
            ("@id", id), ("@a", account), ("@r", role));
        foreach (var (menu, button) in buttons)
            Sql("INSERT INTO Sys_ButtonPower (ButtonPowerId, RoleId, MenuId, ButtonToMenuId) SELECT @id, @r, MenuId, ButtonToMenuId FROM ButtonToMenu WHERE MenuId = @m AND ButtonName = @b",
                ("@id", Guid.NewGuid().ToString()), ("@r", role), ("@m", menu), ("@b", button));
        return (id, account);
    }

    /// <summary>Creates a user through UserList's editor, with the role and unit. The initial password is the
    /// unit code followed by the phone's last four digits.</summary>
    public static async Task NewUser(WebClient web, string account, string name, string roleId, string unitId, string phone)
    {
        var edit = await web.Open("Common/SysManage/UserListEdit.aspx");
        var done = await Click(web, edit, "btnSave", new Dictionary<string, string>
        {
            ["txtUserName"] = name, ["txtAccount"] = account, ["drpRole"] = roleId, ["drpUnit"] = unitId,
            ["txtPhone"] = phone, ["DropDownBox1$value"] = "1",
        });
        Assert.Contains("增加用户数据成功", Script(done));
    }
}
