/*
 * Test fixture that finds the repository root and rebuilds lottery.db from schema.sql, so every
 * run starts from the same seeded data. It then starts Host.exe under mono on a free loopback port
 * and polls the login page until the site answers. Sql pipes statements to the sqlite3 shell, and
 * Dispose kills the host. Browser wraps one HttpClient with its own cookies, replays WebForms
 * hidden fields on posts, and offers regex helpers that read the odds cell and link of a caption.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Starts the program as the README does, from a fresh database, on a free loopback port.
/// </summary>
public sealed class Site : IDisposable
{
    public readonly string Root;
    public readonly string BaseUrl;
    private readonly Process host;

    public Site()
    {
        Root = AppContext.BaseDirectory;
        // Walks up from the test binaries, so the tests must run from inside the repository tree.
        while (!File.Exists(Path.Combine(Root, "src", "Enterprise.csproj")))
            Root = Path.GetDirectoryName(Root);
        string db = Path.Combine(Root, "src", "App_Data", "lottery.db");
        File.Delete(db);
        Sql(File.ReadAllText(Path.Combine(Root, "src", "App_Data", "schema.sql")));
        // Port 0 lets the system choose a free port; the listener is stopped so the host can bind
        // it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        // The relative src path is resolved against the working directory set to Root.
        host = Process.Start(new ProcessStartInfo("mono", "src/bin/Host.exe src " + BaseUrl) { WorkingDirectory = Root });
        Browser browser = new Browser(this);
        // Connection failures are swallowed while i is below 240; after that the filter fails and
        // the exception ends the fixture, so the wait is about 240 × 500 ms, or two minutes.
        for (int i = 0; ; i++)
        {
            try
            {
                if (browser.Get("Login.aspx").Contains("TxtName")) break;
            }
            catch (HttpRequestException) when (i < 240)
            {
            }
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// Runs SQL on the program's database with the sqlite3 shell.
    /// </summary>
    public void Sql(string sql)
    {
        // sqlite3 reads the statements from standard input and exits when that input is closed.
        Process shell = Process.Start(new ProcessStartInfo("sqlite3", Path.Combine(Root, "src", "App_Data", "lottery.db")) { RedirectStandardInput = true });
        shell.StandardInput.Write(sql);
        shell.StandardInput.Close();
        shell.WaitForExit();
        // A nonzero exit, for example on a SQL error, fails the calling test.
        Assert.Equal(0, shell.ExitCode);
    }

    public void Dispose()
    {
        // Kill(true) also ends any child processes of the host.
        host.Kill(true);
        host.WaitForExit();
    }
}

/// <summary>
/// Binds Site to the "site" collection, so all test classes that use it share one host.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>
{
}

/// <summary>
/// One user's browser: keeps its cookies and posts a form back with its hidden fields.
/// </summary>
public class Browser
{
    private readonly HttpClient client;
    /// <summary>
    /// Path and query of the final request, after any redirects.
    /// </summary>
    public string Url;

    public Browser(Site site)
    {
        // The cookie container keeps the session between requests of this browser only.
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl), Timeout = TimeSpan.FromMinutes(2) };
    }

    public string Get(string url)
    {
        return Send(new HttpRequestMessage(HttpMethod.Get, url));
    }

    public string Post(string url, string page, Dictionary<string, string> fields)
    {
        // Copies WebForms hidden fields whose names start with two underscores, such as
        // __VIEWSTATE, into the caller's dictionary, overwriting fields with the same names.
        foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"__[A-Z]+\" value=\"([^\"]*)\""))
            fields[hidden.Groups[1].Value] = hidden.Groups[2].Value;
        return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(fields) });
    }

    public string Login(string name, string password)
    {
        // The GET first supplies the hidden fields that the post must send back.
        return Post("Login.aspx", Get("Login.aspx"), new Dictionary<string, string> { ["TxtName"] = name, ["TxtPass"] = password, ["ButLogin"] = "登录" });
    }

    /// <summary>
    /// Posts the odds form of the page as Pl.js fills it: WagerTxt holds the changed odds.
    /// </summary>
    public string Submit(string url, string wager)
    {
        return Post(url, Get(url), new Dictionary<string, string> { ["WagerTxt"] = wager, ["SubTmpl"] = "提交赔率" });
    }

    private string Send(HttpRequestMessage request)
    {
        // Blocks on the async calls, so tests stay synchronous.
        HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
        Url = response.RequestMessage.RequestUri.PathAndQuery;
        return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
    }

    /// <summary>
    /// The odds shown in the editable cell of a caption, and its span's class.
    /// </summary>
    public static (string Odds, string Class) Cell(string page, string caption)
    {
        // The id must come before the class in the tag, and the groups are swapped into (odds,
        // class).
        Match match = Regex.Match(page, "id=\"Lab" + caption + "\" class=\"([^\"]*)\">([^<]*)<");
        Assert.True(match.Success, "no odds cell for " + caption);
        return (match.Groups[2].Value, match.Groups[1].Value);
    }

    public static string Link(string page, string caption)
    {
        // Unlike Cell, a missing link gives an empty string instead of an assertion failure.
        return Regex.Match(page, "id=\"HL" + caption + "\"[^>]*>([^<]*)<").Groups[1].Value;
    }
}
