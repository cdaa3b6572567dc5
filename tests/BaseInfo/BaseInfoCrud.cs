using Xunit;

namespace Sggl.Tests.BaseInfo;

/// <summary>Drives a base data page made of a grid and an edit form (New, Save, Delete; a grid row
/// select loads the row into the form).</summary>
internal sealed class BaseInfoCrud
{
    readonly WebClient web;
    public Page Page { get; private set; } = null!;

    BaseInfoCrud(WebClient web) => this.web = web;

    public static async Task<BaseInfoCrud> Open(string name)
    {
        var web = new WebClient();
        await BaseInfoPagesTests.LogIn(web);
        var crud = new BaseInfoCrud(web);
        crud.Page = await web.Open($"BaseInfo/{name}.aspx");
        Assert.Equal(200, crud.Page.Status);
        return crud;
    }

    /// <summary>Posts a click of the control with this server id, after setting the fields (by server id).</summary>
    public async Task<Page> Click(string id, IDictionary<string, string>? fields = null, string argument = "")
    {
        var posted = new Dictionary<string, string>();
        foreach (var kv in fields ?? new Dictionary<string, string>())
            posted[Page.NameOf(kv.Key)] = kv.Value;
        return Page = await web.PostBack(Page, Page.NameOf(id), argument, posted);
    }

    /// <summary>Posts an event to the control with this posted name (UniqueID).</summary>
    public async Task<Page> PostTo(string uniqueId, string argument) =>
        Page = await web.PostBack(Page, uniqueId, argument);

    /// <summary>The grid rows' cell texts.</summary>
    public List<string[]> Rows(string grid = "Grid1") =>
        Page.Document.QuerySelectorAll($"[id$='{grid}_t'] tr.f-row")
            .Where(tr => tr.GetAttribute("data-index") != "-1")
            .Select(tr => tr.QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToArray())
            .ToList();

    /// <summary>Index on the page of the first grid row with a cell equal to text, or -1.</summary>
    public int RowIndexOf(string text, string grid = "Grid1") => SysManage.Admin.RowIndexOf(Page, text, grid);

    /// <summary>Pages the grid on until a row with this cell text shows.</summary>
    public async Task<Page> PageTo(string text, string grid = "Grid1") => Page = await SysManage.Admin.PageTo(web, Page, text, grid);

    /// <summary>Selects the row with this cell text (a row click with select event): the page loads it into the form.</summary>
    public async Task<Page> SelectRow(string text, string grid = "Grid1", string eventName = "RowSelect")
    {
        int index = RowIndexOf(text, grid);
        Assert.True(index >= 0, $"no row {text} in {grid}:\n{Page.Text}");
        string uid = GridUniqueId(grid);
        var values = new Dictionary<string, string> { [uid + "$sel"] = index.ToString() };
        return Page = await web.PostBack(Page, uid, $"{eventName}${index}", values);
    }

    /// <summary>The grid's posted name (its table carries it in data-uid).</summary>
    public string GridUniqueId(string grid = "Grid1") =>
        Page.Document.QuerySelector($"[id$='{grid}_t']")?.GetAttribute("data-uid") ?? throw new InvalidOperationException($"no grid {grid}");

    /// <summary>Selects a DropDownList item by its text (the page must offer it).</summary>
    public string OptionValue(string id, string text) => SysManage.Admin.Option(Page, id, text);

    /// <summary>Posts the page as multipart/form-data (as a browser does for a page with a file chooser), with one
    /// file in the chooser fileId, and a click of the control target. The session is a separate log-in.</summary>
    public static async Task<string> PostWithFile(string url, string fileId, string fileName, byte[] content, string target)
    {
        var handler = new HttpClientHandler { CookieContainer = new System.Net.CookieContainer() };
        using var http = new HttpClient(handler) { BaseAddress = new Uri(WebClient.BaseUrl) };
        async Task<Page> Get(string u) { using var r = await http.GetAsync(u); return new Page(r.RequestMessage!.RequestUri!, (int)r.StatusCode, await r.Content.ReadAsStringAsync()); }
        var login = await Get("Login.aspx");
        var values = login.Fields.Where(f => f.Key is not ("__EVENTTARGET" or "__EVENTARGUMENT") && f.Key != login.NameOf("tbxUserName") && f.Key != login.NameOf("tbxPassword")).ToList();
        values.Add(new(login.NameOf("tbxUserName"), "gly"));
        values.Add(new(login.NameOf("tbxPassword"), "gly123"));
        values.Add(new("__EVENTTARGET", login.NameOf("btnLogin")));
        values.Add(new("__EVENTARGUMENT", ""));
        (await http.PostAsync(login.Url, new FormUrlEncodedContent(values))).Dispose();

        var page = await Get(url);
        var form = new MultipartFormDataContent();
        foreach (var kv in page.Fields.Where(f => f.Key is not ("__EVENTTARGET" or "__EVENTARGUMENT")))
            form.Add(new StringContent(kv.Value), kv.Key);
        form.Add(new StringContent(page.NameOf(target)), "__EVENTTARGET");
        form.Add(new StringContent(""), "__EVENTARGUMENT");
        form.Add(new ByteArrayContent(content), page.NameOf(fileId), fileName);
        using var response = await http.PostAsync(page.Url, form);
        return await response.Content.ReadAsStringAsync();
    }

    public WebClient Web => web;
}
