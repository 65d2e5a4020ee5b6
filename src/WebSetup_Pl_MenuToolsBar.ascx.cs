using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The odds pages' menu bar: the game's caption, the two games and one link a page, each keeping
/// the current gt, ltype and pct.
/// </summary>
public partial class adminZ_MWebOter_WebSetup_Pl_MenuToolsBar : System.Web.UI.UserControl
{
    private static readonly string[,] PageLinks =
    {
        { "LinkZ1", "Pl1z.aspx" }, { "LinkZ1d", "Pl1dw.aspx" }, { "LinkZ2", "Pl2z.aspx" }, { "LinkZ2d", "Pl2dw.aspx" },
        { "LinkZ3", "Pl3z.aspx" }, { "LinkZ3d", "Pl3dw.aspx" }, { "LinkZdx", "PlDs.aspx" }, { "LinkZhs", "PlHs.aspx" },
        { "LinkHews", "PlHews.aspx" }, { "LinkZkd", "WebSetup_PlKd.aspx" }, { "LinkZ36", "PlZszl.aspx" }
    };

    public string GameCaption
    {
        get { return LabGameCaption.Text; }
        set { LabGameCaption.Text = value; }
    }

    /// <summary>
    /// Gives the link linkId the class cssClass.
    /// </summary>
    public void ItmeChoose(string linkId, string cssClass)
    {
        ((HyperLink)FindControl(linkId)).CssClass = cssClass;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string query = "ltype=" + HttpUtility.UrlEncode(Request.QueryString["ltype"] ?? "LA") + "&pct=" + HttpUtility.UrlEncode(Request.QueryString["pct"] ?? "0");
        string gt = HttpUtility.UrlEncode(Request.QueryString["gt"] ?? "d3");
        for (int i = 0; i < PageLinks.GetLength(0); i++)
        {
            ((HyperLink)FindControl(PageLinks[i, 0])).NavigateUrl = PageLinks[i, 1] + "?gt=" + gt + "&" + query;
        }
        string current = VirtualPathUtility.GetFileName(Request.Path);
        LinkGameD3.NavigateUrl = current + "?gt=d3&" + query;
        LinkGameP3.NavigateUrl = current + "?gt=p3&" + query;
    }
}
