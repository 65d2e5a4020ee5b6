/*
 * Checks the client-side odds scripts by running them in Node.js against a stubbed DOM. The stub
 * is a map of fake elements, a document and a window that capture the onload and submit handlers,
 * and an empty location. Pl.js comes from the source tree, and the inline scripts come from the
 * served page. The program calls onload, runs the test's action and returns whatever that action
 * printed to the console.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Pl.js with the scripts of the page as served, run by Node.js over the page's boxes: what it
/// writes into WagerTxt before the submit, and what the up/down links put into a box.
/// </summary>
[Collection("site")]
public class ScriptTests
{
    private readonly Site site;
    private readonly Browser browser;

    public ScriptTests(Site site)
    {
        this.site = site;
        // xUnit builds a new instance for each test, so each test gets a fresh admin login.
        browser = new Browser(site);
        browser.Login("admin", "admin");
    }

    private string Run(string url, string boxes, string action)
    {
        string page = browser.Get(url);
        // Only script blocks with exactly this type attribute are collected; their bodies are
        // joined in page order.
        string scripts = string.Join("\n", Regex.Matches(page, "<script type=\"text/javascript\">(.*?)</script>", RegexOptions.Singleline).Select(m => m.Groups[1].Value));
        // boxes is a JavaScript object literal, and each entry becomes an element whose value and
        // innerHTML are both the given text. getElementsByTagName returns every element whatever
        // tag is asked for.
        string program = "const els = {}; let onload, submit;\n"
            + "for (const [id, value] of Object.entries(" + boxes + ")) els[id] = { id, value, innerHTML: value };\n"
            + "els.WagerTxt = { id: 'WagerTxt', value: '' };\n"
            + "global.document = { getElementsByTagName: () => Object.values(els), getElementById: id => els[id], forms: [{ addEventListener: (e, f) => submit = f }] };\n"
            + "global.window = { addEventListener: (e, f) => onload = f };\n"
            + "global.location = { search: '' };\n"
            + File.ReadAllText(Path.Combine(site.Root, "src", "Pl.js")) + "\n" + scripts + "\n"
            + "onload();\n" + action + "\n";
        string file = Path.GetTempFileName();
        File.WriteAllText(file, program);
        Process node = Process.Start(new ProcessStartInfo("node", file) { RedirectStandardOutput = true });
        // Needs node on the PATH; the output is trimmed, so a single console.log line compares
        // exactly.
        string output = node.StandardOutput.ReadToEnd().Trim();
        node.WaitForExit();
        File.Delete(file);
        return output;
    }

    /// <summary>
    /// Empty boxes are left out, as TxtEditPl2 shows, and boxes of different classes go into
    /// separate groups, such as 04 and 41 from one page.
    /// </summary>
    [Theory]
    [InlineData("Pl1dw.aspx?gt=d3&ltype=LA&pct=0&classid=12", "{ TxtEditPl1: '9.9', TxtEditPl2: '', TxtEditPl3: 'A' }", "12@1$9.9;3$A;#")]
    [InlineData("PlDs.aspx?gt=d3&ltype=LA&pct=0", "{ TxtEditPl1: '2.5', TxtEditPl5: '2.6' }", "04@1$2.5;#41@5$2.6;#")]
    [InlineData("PlZszl.aspx?gt=d3&ltype=LA&pct=0", "{ TxtEditPlzs1: '4', TxtEditPlzl2: '6', TxtEditPl3: '170' }", "61@1$4;#62@2$6;#63@3$170;#")]
    public void TheSubmitSendsEachBoxUnderItsClass(string url, string boxes, string wager)
    {
        Assert.Equal(wager, Run(url, boxes, "submit(); console.log(els.WagerTxt.value);"));
    }

    [Fact]
    public void AnUpLinkPutsTheShownOddsPlusTheStepIntoTheBox()
    {
        // Lab3 shows 9.83, and a step of 0.1 puts 9.93 into TxtEditPl3.
        Assert.Equal("9.93", Run("Pl1z.aspx?gt=d3&ltype=LA&pct=0", "{ Lab3: '9.83', TxtEditPl3: '' }", "addition('3', 0.1); console.log(els.TxtEditPl3.value);"));
    }
}
