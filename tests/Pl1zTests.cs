/*
 * Tests that drive the running site over HTTP through Browser: logging in, following redirects,
 * reading odds cells and their links, posting WagerTxt strings and changing the database through
 * site.Sql. All classes in the "site" collection share one host and one database, so any test that
 * alters the schema or the draw state puts it back in a finally block. The submitting tests change
 * captions 1, 2, 5 and 6 and leave them changed. The seeded-odds checks read only caption 3, so
 * their expected values stay valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// The login, the login check and the landing page Pl1z.
/// </summary>
[Collection("site")]
public class Pl1zTests
{
    /// <summary>
    /// The one Site instance that xUnit hands to every class in the "site" collection.
    /// </summary>
    private readonly Site site;

    public Pl1zTests(Site site)
    {
        this.site = site;
    }

    /// <summary>
    /// Returns a browser that already holds an admin session cookie; the login page's HTML is
    /// discarded.
    /// </summary>
    private Browser Admin()
    {
        Browser browser = new Browser(site);
        browser.Login("admin", "admin");
        return browser;
    }

    [Fact]
    public void LoginOpensPl1zWithTheDraw()
    {
        Browser browser = new Browser(site);
        string page = browser.Login("admin", "admin");
        // Url is the path of the last request after HttpClient followed the redirects, so this
        // checks where the login landed.
        Assert.Equal("/Pl1z.aspx?gt=d3&ltype=LA&pct=0", browser.Url);
        Assert.Contains("<td id=\"Labtmwinno\">2026340</td>", page);
        Assert.Contains("<td id=\"Labtmwindate\">12-31<br>20:30</td>", page);
    }

    [Fact]
    public void TheSharedFilesAreServed()
    {
        Browser browser = new Browser(site);
        Assert.Contains("function addition(caption, step)", browser.Get("Pl.js"));
        Assert.StartsWith("GIF89a", browser.Get("images/2.gif"));
    }

    [Theory]
    [InlineData("admin", "wrong")]
    [InlineData("", "")]
    public void WrongOrEmptyLoginSetsNothing(string name, string password)
    {
        Browser browser = new Browser(site);
        Assert.Contains("用户名或密码错误", browser.Login(name, password));
        // Without a session cookie the page must redirect, which Url shows as the login page.
        browser.Get("Pl1z.aspx?gt=d3&ltype=LA&pct=0");
        Assert.Equal("/Login.aspx", browser.Url);
    }

    [Fact]
    public void LoginAfreshDropsTheOldSession()
    {
        Browser browser = Admin();
        // Only the login page is fetched, without posting the form, and the next request is
        // already sent back to it.
        browser.Get("Login.aspx");
        browser.Get("Pl1z.aspx?gt=d3&ltype=LA&pct=0");
        Assert.Equal("/Login.aspx", browser.Url);
    }

    [Theory]
    [InlineData("d3", "LA", "9.83")]
    [InlineData("p3", "LA", "10.33")]
    [InlineData("d3", "LD", "9.53")]
    [InlineData("p3", "LG", "9.73")]
    public void ShowsTheSeededOddsOfTheLevel(string gt, string ltype, string odds)
    {
        string page = Admin().Get("Pl1z.aspx?gt=" + gt + "&ltype=" + ltype + "&pct=0");
        // Cell returns the odds text and the span's class, in that order.
        Assert.Equal((odds, "show_Pl"), Browser.Cell(page, "3"));
        // With pct=0 the link shows count and amount together; the next test shows pct=1 keeps
        // only the count and pct=2 only the amount.
        Assert.Equal("3/360", Browser.Link(page, "3"));
    }

    [Theory]
    [InlineData("1", "3")]
    [InlineData("2", "360")]
    public void PctShowsTheCountOrTheAmountAlone(string pct, string shown)
    {
        Assert.Equal(shown, Browser.Link(Admin().Get("Pl1z.aspx?gt=d3&ltype=LA&pct=" + pct), "3"));
    }

    [Fact]
    public void SubmitStoresTwoOdds()
    {
        Browser browser = Admin();
        string url = "Pl1z.aspx?gt=d3&ltype=LA&pct=0";
        // The wager string is a class prefix, then caption$odds pairs each ended by ';', and the
        // group closed by '#'.
        string answer = browser.Submit(url, "01@1$9.95;2$10.5;#");
        Assert.Contains("alert('提示信息！赔率提交完成！')", answer);
        // The answer to the post already shows the new odds, and the fresh GET below shows they
        // were stored.
        Assert.Equal(("9.95", "show_Pl"), Browser.Cell(answer, "1"));
        Assert.Equal(("10.5", "show_Pl"), Browser.Cell(answer, "2"));
        string page = browser.Get(url);
        Assert.Equal(("9.95", "show_Pl"), Browser.Cell(page, "1"));
        Assert.Equal(("10.5", "show_Pl"), Browser.Cell(page, "2"));
    }

    [Fact]
    public void AStopsATypeAtEveryLevelAndBResumesIt()
    {
        Browser browser = Admin();
        string url = "Pl1z.aspx?gt=d3&ltype=LA&pct=0";
        // The value A marks caption 5 stopped; the LC page shows the stop at a second level, with
        // that level's own odds.
        Assert.Equal("Show_PlStop", Browser.Cell(browser.Submit(url, "01@5$A;#"), "5").Class);
        Assert.Equal(("9.85", "Show_PlStop"), Browser.Cell(browser.Get(url), "5"));
        Assert.Equal(("9.65", "Show_PlStop"), Browser.Cell(browser.Get("Pl1z.aspx?gt=d3&ltype=LC&pct=0"), "5"));
        Assert.Equal("show_Pl", Browser.Cell(browser.Submit(url, "01@5$B;#"), "5").Class);
        Assert.Equal(("9.65", "show_Pl"), Browser.Cell(browser.Get("Pl1z.aspx?gt=d3&ltype=LC&pct=0"), "5"));
    }

    [Fact]
    public void ANonNumberOrAnUnknownTypeIsRefused()
    {
        Browser browser = Admin();
        string url = "Pl1z.aspx?gt=d3&ltype=LA&pct=0";
        // A comma decimal still gets the completion alert, yet caption 6 keeps its seeded 9.86.
        Assert.Contains("赔率提交完成", browser.Submit(url, "01@6$9,5;#"));
        Assert.Equal(("9.86", "show_Pl"), Browser.Cell(browser.Get(url), "6"));
        Assert.Contains("赔率提交完成", browser.Submit(url, "01@99$9.5;#"));
    }

    [Fact]
    public void ADatabaseErrorShowsAsAnAlert()
    {
        // The view's CREATE line is read from schema.sql before the drop, so the finally block can
        // recreate it; this needs the statement to sit on one line.
        string view = Array.Find(File.ReadAllLines(Path.Combine(site.Root, "src", "App_Data", "schema.sql")), line => line.StartsWith("CREATE VIEW v_d3type_c "));
        try
        {
            site.Sql("DROP VIEW v_d3type_c;");
            // The database's error text must appear inside the page's alert call.
            Assert.Matches("alert\\('提示信息！ [^'\\n]*no such table: v_d3type_c[^'\\n]*'\\)", Admin().Get("Pl1z.aspx?gt=d3&ltype=LC&pct=0"));
        }
        finally
        {
            site.Sql(view);
        }
    }

    [Fact]
    public void ALevelOneLoginSeesNoSetupAndNoOddsOnceTheDrawCloses()
    {
        Browser browser = new Browser(site);
        string page = browser.Login("sub", "sub");
        Assert.DoesNotContain("TSetupPl", page);
        Assert.Contains("<td class=\"show_Pl\">9.83</td>", page);
        Assert.DoesNotContain("TxtEditPl", page);
        Assert.DoesNotContain("ztoday_chip", page);
        try
        {
            // Closing the draw, then logging in again, gives a page without the odds table that
            // still shows the draw number.
            site.Sql("UPDATE d3win SET WinStop = 'stop';");
            page = browser.Login("sub", "sub");
            Assert.DoesNotContain("glist_table", page);
            Assert.Contains("2026340", page);
        }
        finally
        {
            site.Sql("UPDATE d3win SET WinStop = 'play';");
        }
    }
}
