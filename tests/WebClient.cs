using System.Net;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;

// The tests share one program and its logs: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Sggl.Tests;

/// <summary>
/// Drives the running program as a browser would: keeps the session cookie, opens a page,
/// reads its form fields and posts them back with an event (a button click, a grid event ...).
/// </summary>
public sealed class WebClient : IDisposable
{
    public static readonly string BaseUrl =
        Environment.GetEnvironmentVariable("SGGL_URL") ?? "http://127.0.0.1:8080/";

    public const string AdminAccount = "gly";
    public static readonly string AdminPassword = Environment.GetEnvironmentVariable("SGGL_ADMIN_PASSWORD") ?? "gly123";

    readonly HttpClient http;

    /// <summary>The cookies the program has given this client.</summary>
    public CookieContainer Cookies { get; } = new();

    public WebClient()
    {
        var handler = new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true };
        http = new HttpClient(handler) { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(120) };
    }

    /// <summary>The last page that was read.</summary>
    public Page Current { get; private set; } = null!;

    public async Task<Page> Open(string url)
    {
        using var response = await http.GetAsync(url);
        return Current = await Read(response);
    }

    /// <summary>Posts the page's form back with __EVENTTARGET/__EVENTARGUMENT, after setting the given fields.</summary>
    public async Task<Page> PostBack(Page page, string eventTarget, string eventArgument = "",
        IDictionary<string, string>? fields = null)
    {
        var values = new List<KeyValuePair<string, string>>();
        var set = fields ?? new Dictionary<string, string>();
        foreach (var kv in page.Fields)
        {
            if (kv.Key is "__EVENTTARGET" or "__EVENTARGUMENT" || set.ContainsKey(kv.Key)) continue;
            values.Add(kv);
        }
        values.AddRange(set);
        values.Add(new("__EVENTTARGET", eventTarget));
        values.Add(new("__EVENTARGUMENT", eventArgument));
        using var response = await http.PostAsync(page.Url, new FormUrlEncodedContent(values));
        return Current = await Read(response);
    }

    /// <summary>The same with fields that may repeat a name (e.g. the check boxes of a tree, all named
    /// UniqueID$chk): every name given replaces all of the page's values of that name.</summary>
    public async Task<Page> PostBack(Page page, string eventTarget, string eventArgument,
        IEnumerable<KeyValuePair<string, string>> fields)
    {
        var set = fields.ToList();
        var names = set.Select(kv => kv.Key).ToHashSet();
        var values = page.Fields.Where(kv => kv.Key is not ("__EVENTTARGET" or "__EVENTARGUMENT") && !names.Contains(kv.Key)).ToList();
        values.AddRange(set);
        values.Add(new("__EVENTTARGET", eventTarget));
        values.Add(new("__EVENTARGUMENT", eventArgument));
        using var response = await http.PostAsync(page.Url, new FormUrlEncodedContent(values));
        return Current = await Read(response);
    }

    /// <summary>Logs in through Login.aspx and returns the page that follows.</summary>
    public async Task<Page> LogIn(string account, string password)
    {
        var login = await Open("Login.aspx");
        return await PostBack(login, login.NameOf("btnLogin"), "", new Dictionary<string, string>
        {
            [login.NameOf("tbxUserName")] = account,
            [login.NameOf("tbxPassword")] = password,
        });
    }

    public Task<Page> LogInAsAdmin() => LogIn(AdminAccount, AdminPassword);

    static async Task<Page> Read(HttpResponseMessage response)
    {
        var html = await response.Content.ReadAsStringAsync();
        return new Page(response.RequestMessage!.RequestUri!, (int)response.StatusCode, html);
    }

    /// <summary>Posts one file as multipart/form-data to url (an upload handler) in this client's session;
    /// returns the status code.</summary>
    public async Task<int> PostFile(string url, string field, string fileName, byte[] content)
    {
        using var form = new MultipartFormDataContent { { new ByteArrayContent(content), field, fileName } };
        using var response = await http.PostAsync(url, form);
        return (int)response.StatusCode;
    }

    /// <summary>Posts a form (e.g. multipart/form-data with a file) to url in this client's session; returns the page that follows.</summary>
    public async Task<Page> Post(string url, HttpContent content)
    {
        using var response = await http.PostAsync(url, content);
        return Current = await Read(response);
    }

    /// <summary>Posts the page back as multipart/form-data with one file in the file field fileId (an import button).</summary>
    public async Task<Page> PostBackFile(Page page, string eventTarget, string fileId, string fileName, byte[] content,
        IDictionary<string, string>? fields = null)
    {
        var set = fields ?? new Dictionary<string, string>();
        using var form = new MultipartFormDataContent();
        foreach (var kv in page.Fields.Where(f => f.Key is not ("__EVENTTARGET" or "__EVENTARGUMENT") && !set.ContainsKey(f.Key)))
            form.Add(new StringContent(kv.Value), kv.Key);
        foreach (var kv in set)
            form.Add(new StringContent(kv.Value), kv.Key);
        form.Add(new StringContent(eventTarget), "__EVENTTARGET");
        form.Add(new StringContent(""), "__EVENTARGUMENT");
        form.Add(new ByteArrayContent(content), page.NameOf(fileId), fileName);
        using var response = await http.PostAsync(page.Url, form);
        return Current = await Read(response);
    }

    /// <summary>A postback whose answer is a file: its bytes (the page stays the current one).</summary>
    public async Task<byte[]> PostBackForBytes(Page page, string eventTarget, string eventArgument)
    {
        var values = page.Fields.Where(kv => kv.Key is not ("__EVENTTARGET" or "__EVENTARGUMENT")).ToList();
        values.Add(new("__EVENTTARGET", eventTarget));
        values.Add(new("__EVENTARGUMENT", eventArgument));
        using var response = await http.PostAsync(page.Url, new FormUrlEncodedContent(values));
        return await response.Content.ReadAsByteArrayAsync();
    }

    public void Dispose() => http.Dispose();
}

/// <summary>A page that came back: its address, status, HTML and the values its form would post.</summary>
public sealed class Page
{
    public Uri Url { get; }
    public int Status { get; }
    public string Html { get; }
    public IHtmlDocument Document { get; }
    public List<KeyValuePair<string, string>> Fields { get; } = new();

    public Page(Uri url, int status, string html)
    {
        Url = url;
        Status = status;
        Html = html;
        Document = new HtmlParser().ParseDocument(html);
        foreach (var element in Document.QuerySelectorAll("input[name], select[name], textarea[name]"))
        {
            switch (element)
            {
                case IHtmlInputElement input:
                    if (input.Type is "submit" or "button" or "image" or "file" or "reset") break;
                    if (input.Type is "checkbox" or "radio" && !input.IsChecked) break;
                    Fields.Add(new(input.Name!, input.Value));
                    break;
                case IHtmlSelectElement select:
                    foreach (var option in select.Options.Where(o => o.IsSelected))
                        Fields.Add(new(select.Name!, option.Value));
                    break;
                case IHtmlTextAreaElement area:
                    Fields.Add(new(area.Name!, area.Value));
                    break;
            }
        }
    }

    /// <summary>The posted name (UniqueID) of the control whose server ID is id.</summary>
    public string NameOf(string id)
    {
        var element = Document.QuerySelector($"[id='{id}'], [id$='_{id}']")
            ?? throw new InvalidOperationException($"No control {id} on {Url}:\n{Text}");
        var name = element.GetAttribute("name") ?? element.GetAttribute("data-name");
        if (name != null) return name;
        var input = element.QuerySelector("input[name], select[name], textarea[name]");
        return input?.GetAttribute("name") ?? element.Id!.Replace('_', '$');
    }

    public string? Value(string id) =>
        Fields.FirstOrDefault(kv => kv.Key == NameOf(id)).Value;

    /// <summary>The visible text of the page.</summary>
    public string Text => Document.Body?.TextContent ?? Html;
}
