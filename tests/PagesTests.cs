/*
 * Drives the site through a Browser logged in as admin and checks each odds page's seeded odds,
 * what a submitted wager string stores, the class tabs and the rejected inputs. Browser.Cell gives
 * a cell's odds and its class. Tests in the "site" collection share one Site and its data and run
 * one at a time, so the captions written here differ from those the other tests read, and the
 * results hold in any order.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The ten odds pages beside Pl1z: their odds, their submit, their tabs and their error paths.
/// </summary>
[Collection("site")]
public class PagesTests
{
    private readonly Browser browser;

    public PagesTests(Site site)
    {
        // xUnit builds a new instance for every test, so each test starts with a fresh login.
        browser = new Browser(site);
        browser.Login("admin", "admin");
    }

    /// <summary>
    /// ltype picks the level: Pl1dw's caption 2 reads 9.72 at d3 LA and 10.12 at p3 LB.
    /// </summary>
    [Theory]
    [InlineData("Pl1dw", "gt=d3&ltype=LA", "2", "9.72")]
    [InlineData("Pl1dw", "gt=p3&ltype=LB", "2", "10.12")]
    [InlineData("Pl2z", "gt=d3&ltype=LA", "20", "90.2")]
    [InlineData("Pl2z", "gt=p3&ltype=LC", "20", "90.5")]
    [InlineData("Pl2dw", "gt=d3&ltype=LA", "45", "95.45")]
    [InlineData("Pl2dw", "gt=p3&ltype=LE", "45", "95.55")]
    [InlineData("Pl3z", "gt=d3&ltype=LA", "50", "900.5")]
    [InlineData("Pl3z", "gt=p3&ltype=LB", "50", "900.9")]
    [InlineData("Pl3dw", "gt=d3&ltype=LA", "2", "9.22")]
    [InlineData("Pl3dw", "gt=p3&ltype=LG", "2", "9.12")]
    [InlineData("PlDs", "gt=d3&ltype=LA", "2", "1.92")]
    [InlineData("PlDs", "gt=p3&ltype=LB", "6", "2.26")]
    [InlineData("PlHs", "gt=d3&ltype=LA", "27", "3.77")]
    [InlineData("PlHs", "gt=p3&ltype=LC", "27", "4.07")]
    [InlineData("PlHews", "gt=d3&ltype=LA", "2", "9.12")]
    [InlineData("PlHews", "gt=p3&ltype=LD", "2", "9.32")]
    [InlineData("WebSetup_PlKd", "gt=d3&ltype=LA", "2", "8.52")]
    [InlineData("WebSetup_PlKd", "gt=p3&ltype=LE", "2", "8.62")]
    [InlineData("PlZszl", "gt=d3&ltype=LA", "zs2", "3.22")]
    [InlineData("PlZszl", "gt=d3&ltype=LA", "zl2", "5.62")]
    [InlineData("PlZszl", "gt=p3&ltype=LB", "2", "160.42")]
    public void ShowsTheSeededOddsOfTheLevel(string name, string query, string caption, string odds)
    {
        string page = browser.Get(name + ".aspx?" + query + "&pct=0");
        // show_Pl is the class of a cell that is not stopped.
        Assert.Equal((odds, "show_Pl"), Browser.Cell(page, caption));
        // The tab links keep gt and ltype, with & written as &amp; in the HTML.
        Assert.Matches("class=\"ClickChipChooseClose\" href=\"" + name + "\\.aspx\\?" + query.Replace("&", "&amp;"), page);
    }

    /// <summary>
    /// A wager is a run of groups, each ending in '#': a two-digit code, '@', the caption, '$', the
    /// odds and ';'. PlZszl's codes 61, 62 and 63 land in cells zs4, zl4 and 4.
    /// </summary>
    [Theory]
    [InlineData("Pl1dw", "11@4$9.9;#", "4=9.9")]
    [InlineData("Pl2z", "02@4$91;#", "4=91")]
    [InlineData("Pl2dw", "30@4$96;#", "4=96")]
    [InlineData("Pl3z", "03@4$950;#", "4=950")]
    [InlineData("Pl3dw", "50@4$9.9;#", "4=9.9")]
    [InlineData("PlDs", "04@1$2.5;#41@5$2.6;#", "1=2.5", "5=2.6")]
    [InlineData("PlHs", "20@4$4.5;#", "4=4.5")]
    [InlineData("PlHews", "25@4$9.9;#", "4=9.9")]
    [InlineData("WebSetup_PlKd", "21@4$9.1;#", "4=9.1")]
    [InlineData("PlZszl", "61@4$4.4;#62@4$6.6;#63@4$170;#", "zs4=4.4", "zl4=6.6", "4=170")]
    public void SubmitStoresTheOdds(string name, string wager, params string[] cells)
    {
        string url = name + ".aspx?gt=d3&ltype=LA&pct=0";
        string answer = browser.Submit(url, wager);
        Assert.Contains("alert('提示信息！赔率提交完成！')", answer);
        string page = browser.Get(url);
        foreach (string cell in cells)
        {
            string[] parts = cell.Split('=');
            // Checked in both the postback's answer and a fresh GET, so the odds are stored and
            // not only echoed.
            Assert.Equal((parts[1], "show_Pl"), Browser.Cell(answer, parts[0]));
            Assert.Equal((parts[1], "show_Pl"), Browser.Cell(page, parts[0]));
        }
    }

    [Fact]
    public void Pl2zSetsEveryLevelWhilePl1zSetsOne()
    {
        // Pl2z set at LA shows the same 95.5 at LB, while Pl1z set to 11 at p3 LA leaves LB at its
        // 10.28.
        browser.Submit("Pl2z.aspx?gt=d3&ltype=LA&pct=0", "02@9$95.5;#");
        Assert.Equal("95.5", Browser.Cell(browser.Get("Pl2z.aspx?gt=d3&ltype=LB&pct=0"), "9").Odds);
        browser.Submit("Pl1z.aspx?gt=p3&ltype=LA&pct=0", "01@8$11;#");
        Assert.Equal("11", Browser.Cell(browser.Get("Pl1z.aspx?gt=p3&ltype=LA&pct=0"), "8").Odds);
        Assert.Equal("10.28", Browser.Cell(browser.Get("Pl1z.aspx?gt=p3&ltype=LB&pct=0"), "8").Odds);
    }

    [Theory]
    [InlineData("Pl1dw", "13", "个定位", "page3", "9.52")]
    [InlineData("Pl2dw", "32", "拾个定位", "page3", "93.02")]
    [InlineData("PlHews", "28", "拾个", "page4", "8.82")]
    public void ATabOpensItsClass(string name, string classId, string caption, string tab, string odds)
    {
        string page = browser.Get(name + ".aspx?gt=d3&ltype=LA&pct=0&classid=" + classId);
        Assert.Contains("id=\"LabCaption\">" + caption + "<", page);
        Assert.Matches("id=\"" + tab + "\"[^>]*class=\"select_class\"", page);
        // Exactly one element carries select_class, so only the chosen tab is marked.
        Assert.Single(Regex.Matches(page, "select_class\""));
        Assert.Equal(odds, Browser.Cell(page, "2").Odds);
    }

    [Fact]
    public void AnotherGameShowsNoOdds()
    {
        string page = browser.Get("Pl2z.aspx?gt=x3&ltype=LA&pct=0");
        Assert.DoesNotContain("TxtEditPl", page);
        // For gt x3 the page draws no editable cells and the submit reports no success; d3's
        // caption 5 keeps its seeded 90.05.
        Assert.DoesNotContain("赔率提交完成", browser.Submit("Pl2z.aspx?gt=x3&ltype=LA&pct=0", "02@5$99;#"));
        Assert.Equal("90.05", Browser.Cell(browser.Get("Pl2z.aspx?gt=d3&ltype=LA&pct=0"), "5").Odds);
    }

    [Fact]
    public void AGroupWithoutAtEndsInTheErrorAlertAndKeepsTheChangesBefore()
    {
        // The second group has no '@'; the error alert comes back, yet the first group's 4.6 stays
        // stored.
        string answer = browser.Submit("PlHs.aspx?gt=d3&ltype=LA&pct=0", "20@6$4.6;#bad#");
        Assert.Contains("alert('错误信息！", answer);
        Assert.Equal("4.6", Browser.Cell(browser.Get("PlHs.aspx?gt=d3&ltype=LA&pct=0"), "6").Odds);
    }
}
