/*
 * Checks the typed name and password against the admin table and, on a match, copies that admin's
 * row and the first row the d3win query returns into the session, then goes to Pl1z for game d3 at
 * level LA. Any other outcome leaves the session empty and shows an error.
 */
using System;
using System.Data.OleDb;

/// <summary>
/// The page at ManageLogoutUrl: checks an administrator's name and password, and fills the
/// session that the odds pages read.
/// </summary>
public partial class Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Opened afresh, the page drops the old session.
        if (!IsPostBack)
        {
            Session.Clear();
        }
    }

    protected void ButLogin_Click(object sender, EventArgs e)
    {
        OleDbConnection myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        myConnection.Open();
        OleDbCommand myCommand = new OleDbCommand("SELECT AdminName, AdminLevel, CoNo, SubShow FROM admin WHERE AdminName = ? AND AdminPass = ?", myConnection);
        myCommand.Parameters.AddWithValue("@AdminName", TxtName.Text.Trim());
        myCommand.Parameters.AddWithValue("@AdminPass", TxtPass.Text);
        OleDbDataReader adminReader = myCommand.ExecuteReader();
        // A blank name fails even if a row matches; the name is trimmed, but the password is
        // compared as typed.
        bool found = TxtName.Text.Trim() != "" && adminReader.Read();
        if (found)
        {
            // Opened while adminReader is still open on the same connection.
            OleDbDataReader drawReader = new OleDbCommand("SELECT WinNo, WinDate, WinStop FROM d3win", myConnection).ExecuteReader();
            drawReader.Read();
            Session["AdminName"] = adminReader["AdminName"].ToString();
            Session["AdminLevel"] = adminReader["AdminLevel"].ToString();
            Session["CoNo"] = adminReader["CoNo"].ToString();
            Session["SubShow"] = adminReader["SubShow"].ToString();
            Session["D3winno"] = drawReader["WinNo"].ToString();
            Session["D3windate"] = drawReader["WinDate"].ToString();
            Session["D3Stop"] = drawReader["WinStop"].ToString();
            drawReader.Close();
        }
        adminReader.Close();
        myConnection.Close();
        if (found)
        {
            // With false the page finishes normally instead of aborting its thread.
            Response.Redirect("Pl1z.aspx?gt=d3&ltype=LA&pct=0", false);
        }
        else
        {
            LabMsg.Text = "用户名或密码错误！";
        }
    }
}
