using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>
/// The administrator site's common checks.
/// </summary>
public class SystemItemClass
{
    private string mTimeZone;

    public SystemItemClass(string timeZone)
    {
        mTimeZone = timeZone;
    }

    public string SqlConn { get; set; }

    /// <summary>
    /// True when Session["AdminName"] names an administrator. Otherwise the browser is sent to
    /// logoutUrl and the answer is false.
    /// </summary>
    public bool Manage_Login_Verification(Page page, string logoutUrl)
    {
        string adminName = Convert.ToString(page.Session["AdminName"]);
        bool found = false;
        if (adminName != "")
        {
            OleDbConnection myConnection = new OleDbConnection(SqlConn);
            myConnection.Open();
            OleDbCommand myCommand = new OleDbCommand("SELECT AdminName FROM admin WHERE AdminName = ?", myConnection);
            myCommand.Parameters.AddWithValue("@AdminName", adminName);
            OleDbDataReader myReader = myCommand.ExecuteReader();
            found = myReader.Read();
            myReader.Close();
            myConnection.Close();
        }
        if (!found)
        {
            page.Response.Redirect(logoutUrl, false);
        }
        return found;
    }
}
