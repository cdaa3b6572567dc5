/*
 * Tests that drive the running program over HTTP, each with its own WebClient and so its own
 * cookies, starting from no session. Pages are read after redirects are followed, so a test checks
 * where it ended by the final URL path, and checks the content through the parsed document, the
 * visible text or the raw HTML. Postbacks send a page's own form fields back with an event target,
 * which is how buttons are clicked.
 */
using Xunit;

namespace Sggl.Tests.Start;

/// <summary>The start of the program: the login page, the shell with each module's menu, a page opened from
/// the menu, log off; a wrong password; a remembered login; single sign-on through the sign-in stand-in and the
/// login API.</summary>
public class StartTests
{
    [Fact]
    public async Task AdministratorLogsInSeesEachModulesMenuOpensAPageAndLogsOff()
    {
        using var web = new WebClient();
        var first = await web.Open("");
        // With no session the root request ends on Login.aspx, and Url is the address reached
        // after the redirect.
        Assert.EndsWith("/Login.aspx", first.Url.AbsolutePath);
        Assert.NotNull(first.Document.QuerySelector("#tbxUserName"));

        var shell = await web.LogInAsAdmin();
        Assert.EndsWith("/default.aspx", shell.Url.AbsolutePath);
        Assert.Contains("系统管理员", shell.Text);

        // Modules 1 through 8 must each render at least one menu link; a failing module puts its
        // page text in the message.
        for (int module = 1; module <= 8; module++)
        {
            var menu = await web.Open($"default.aspx?menuModule={module}");
            Assert.True(menu.Document.QuerySelectorAll("#menu a").Length > 0, $"module {module} has no menu:\n{menu.Text}");
        }

        var contractors = await web.Open("default.aspx?menuModule=8");
        // First throws if module 8 has no ActType link.
        var link = contractors.Document.QuerySelectorAll("#menu a").Select(a => a.GetAttribute("href"))
            .First(href => href != null && href.Contains("BaseInfo/ActType.aspx"))!;
        // Menu hrefs may be app-relative, so a link like "~/BaseInfo/ActType.aspx" becomes
        // "BaseInfo/ActType.aspx", which resolves against BaseUrl.
        var page = await web.Open(link.TrimStart('~', '/'));
        Assert.Equal(200, page.Status);
        Assert.NotNull(page.Document.QuerySelector("[id$='Grid1_t']"));

        // Log off is posted from the saved module-8 page, so its form fields and the button's
        // posted name come from that page.
        var off = await web.PostBack(contractors, contractors.NameOf("btnLogOff"));
        Assert.EndsWith("/LogOff.aspx", off.Url.AbsolutePath);
        var after = await web.Open("default.aspx");
        // Without a session the shell answers with a script that moves the top window, not an HTTP
        // redirect, so the HTML is checked rather than the URL.
        Assert.Contains("top.location.href=\"/Login.aspx\"", after.Html);
        Assert.Null(after.Document.QuerySelector("#menu"));
    }

    [Fact]
    public async Task EachModulesStartPageOpensWithoutTheErrorPage()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // A login project, so that the project start pages run their queries too.
        await web.Open("default.aspx?ispop=1&menuModule=3&projectId=StartTestsProject");
        foreach (var name in new[] { "Main", "mainGarlanor", "MainGarlanorServer", "mainYlrqServer", "mainYlrq",
            "MainWelder", "MainWeldMat", "MainSupervision", "mainFullViews" })
        {
            var page = await web.Open($"Common/{name}.aspx");
            Assert.Equal(200, page.Status);
            // An error shows up as a reference to OperationError.aspx in the HTML; one assert
            // keeps the page name and HTML in the failure message.
            Assert.True(!page.Html.Contains("OperationError.aspx") && page.Document.QuerySelector("form") != null,
                $"{name}:\n{page.Html}");
        }
    }

    [Fact]
    public async Task AdministratorAddsAUserOfASeedUnitFromThePages()
    {
        using var web = new WebClient();
        await web.LogInAsAdmin();
        // Unique adds eight hex characters to the prefix, so each run gets a new account.
        var account = SysManage.Admin.Unique("s");
        var edit = await web.Open("Common/SysManage/UserListEdit.aspx");
        // The unit is looked up by its option text on the editor, so its id does not need to be
        // known here.
        var unit = SysManage.Admin.Option(edit, "drpUnit", "施工单位");
        await SysManage.Admin.NewUser(web, account, "新用户" + account, SysManage.Admin.AdminRoleId, unit, "13700002222");
        // The new user logs in with the first password the program gives: the unit's code and the phone's last four digits.
        using var user = new WebClient();
        // The expected password U052222 assumes the chosen unit has the seed code U05; 2222 comes
        // from the phone 13700002222.
        Assert.EndsWith("default.aspx", (await user.LogIn(account, "U052222")).Url.AbsolutePath);
    }

    [Fact]
    public async Task WrongPasswordStaysOnTheLoginPage()
    {
        using var web = new WebClient();
        var page = await web.LogIn(WebClient.AdminAccount, "wrong");
        Assert.EndsWith("/Login.aspx", page.Url.AbsolutePath);
        Assert.Contains("账户与密码不匹配", page.Html);
    }

    [Fact]
    public async Task RememberedLoginKeepsTheAccountButNotThePassword()
    {
        using var web = new WebClient();
        var login = await web.Open("Login.aspx");
        // The remember checkbox is posted as "on" explicitly, since Page only collects checkboxes
        // that are already checked.
        await web.PostBack(login, login.NameOf("btnLogin"), "", new Dictionary<string, string>
        {
            [login.NameOf("tbxUserName")] = WebClient.AdminAccount,
            [login.NameOf("tbxPassword")] = WebClient.AdminPassword,
            [login.NameOf("savemessgae")] = "on",
        });
        var cookie = web.Cookies.GetCookies(new Uri(WebClient.BaseUrl))["UserInfo"];
        Assert.NotNull(cookie);
        // The value is unescaped first, so a URL-encoded copy of the password would still be
        // caught.
        Assert.DoesNotContain(WebClient.AdminPassword, Uri.UnescapeDataString(cookie.Value));
        var again = await web.Open("Login.aspx");
        // Value reads the prefilled input value of the new login page, which comes from the cookie
        // set above.
        Assert.Equal(WebClient.AdminAccount, again.Value("tbxUserName"));
        Assert.True(string.IsNullOrEmpty(again.Value("tbxPassword")));
    }

    [Fact]
    public async Task SingleSignOnCallbackLogsTheSignedInUserInAndSendsAnUnknownOneToTheLoginPage()
    {
        // The sign-in stand-in issues a code for the account and sends the browser to ssocallback.aspx?code=...
        static string SignIn(string account) => $"SignIn.ashx?account={account}&redirect_uri="
            + Uri.EscapeDataString(WebClient.BaseUrl + "ssocallback.aspx");
        using var web = new WebClient();
        var shell = await web.Open(SignIn(WebClient.AdminAccount));
        Assert.EndsWith("/default.aspx", shell.Url.AbsolutePath);
        Assert.Contains("系统管理员", shell.Text);
        Assert.True(shell.Document.QuerySelectorAll("#menu a").Length > 0);

        // A fresh client has no session, so a failed sign-on cannot be masked by an earlier login.
        using var stranger = new WebClient();
        Assert.EndsWith("/Login.aspx", (await stranger.Open(SignIn("nobody"))).Url.AbsolutePath);
        // A code that was never issued must also end on the login page.
        Assert.EndsWith("/Login.aspx", (await stranger.Open("ssocallback.aspx?code=unknown")).Url.AbsolutePath);
    }

    [Fact]
    public async Task LoginApiAnswersTheStartPageForTheRightPasswordOnly()
    {
        using var web = new WebClient();
        var right = await web.Open($"loginApi.aspx?action=login&account={WebClient.AdminAccount}&pwd={WebClient.AdminPassword}");
        // The API answers with the bare body "default.htm" rather than redirecting.
        Assert.Equal("default.htm", right.Html);
        var wrong = await web.Open($"loginApi.aspx?action=login&account={WebClient.AdminAccount}&pwd=wrong");
        Assert.DoesNotContain("default.htm", wrong.Html);
    }
}
