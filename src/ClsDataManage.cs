using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Draws the odds cells and amount links of the odds pages, and stores their odds changes.
/// </summary>
public class ClsDataManage
{
    private static readonly string[] Levels = { "LA", "LB", "LC", "LD", "LE", "LF", "LG" };
    private static readonly string[] PlColumns = { "TmTypePl", "TmTypePl_b", "TmTypePl_c", "TmTypePl_d", "TmTypePl_e", "TmTypePl_f", "TmTypePl_g" };
    private static readonly string[] StopColumns = { "TmTypeStop", "TmTypeStop_B", "TmTypeStop_C", "TmTypeStop_D", "TmTypeStop_E", "TmTypeStop_F", "TmTypeStop_G" };

    private string mTimeZone;
    private OleDbConnection myConnection;

    public ClsDataManage(string timeZone)
    {
        mTimeZone = timeZone;
    }

    /// <summary>
    /// The page's open connection.
    /// </summary>
    public OleDbConnection SetMyConnection
    {
        set { myConnection = value; }
    }

    /// <summary>
    /// Level "0" gets an editable cell: a span "Lab"+caption, a text box "TxtEditPl"+caption and
    /// links calling addition(caption, +step) and addition(caption, -step). Other levels get the
    /// odds as plain text. A stop flag of "1" shows the span as Show_PlStop.
    /// </summary>
    public void PlSetup_Edit_Show(string AdminLevel, HtmlTableCell tempCell, string TmCaption, string TmTypeStop, string TmTypePl, string step)
    {
        if (AdminLevel == "0")
        {
            string spanClass = TmTypeStop == "1" ? "Show_PlStop" : "show_Pl";
            tempCell.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td ><span id=\"Lab" + TmCaption + "\" class=\"" + spanClass + "\">" + TmTypePl + "</span></td><td ><input  id=\"TxtEditPl" + TmCaption + "\" type=\"text\" style=\"WIDTH: 35px\" /></td><td ><A href=\"javascript:addition('" + TmCaption + "'," + step + ")\"><img src=\"../images/2.gif\" /></A><br /><A href=\"javascript:addition('" + TmCaption + "',-" + step + ")\"><img src=\"../images/1.gif\" /></A></td></tr></table>";
        }
        else
        {
            tempCell.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td class=\"show_Pl\">" + TmTypePl + "</td></tr></table>";
        }
    }

    /// <summary>
    /// pct "1" shows only the count and "2" only the amount; any other value shows both as
    /// count/amount. The link opens the list of bets, except for a sub-account (SubShow "1")
    /// below level "0".
    /// </summary>
    public void PlSetup_Money_Show(string AdminLevel, string gt, HyperLink tempLabel, string TmCaption, string vtmje, string vtmNumber, string vTmTypeId, string ltype, string lpct, string lSubShow)
    {
        switch (lpct)
        {
            case "1":
                tempLabel.Text = vtmNumber;
                break;
            case "2":
                tempLabel.Text = vtmje;
                break;
            default:
                tempLabel.Text = vtmNumber + "/" + vtmje;
                break;
        }
        if (lSubShow == "1" && AdminLevel != "0")
        {
            tempLabel.NavigateUrl = "";
        }
        else
        {
            tempLabel.NavigateUrl = "ztoday_chip.aspx?gt=" + gt + "&TmTypeId=" + vTmTypeId + "&ltype=" + ltype;
        }
    }

    /// <summary>
    /// Stores one bet type's odds at the chosen level. "A…" stops it at every level and "B…"
    /// resumes it. Otherwise TmPl must be a number: when lPlAValue is "0" all seven levels are
    /// set, each by its offset (B to G, A's being 0) from the chosen level's; else only the chosen
    /// level. True when a row changed; TmTypeStop then holds that row's stop flag at the level.
    /// </summary>
    public bool Ot_PlSetup_Update(string CoNo, string AdminLevel, string gt, string tmClassId, string TmCaption, string ltype, string TmPl, string lPlAValue, string lPlBValue, string lPlCValue, string lPlDValue, string lPlEValue, string lPlFValue, string lPlGValue, ref string TmTypeStop)
    {
        string table = gt == "p3" ? "p3type" : "d3type";
        int level = Math.Max(Array.IndexOf(Levels, ltype), 0);
        string where = " WHERE TmTypeCaption = ? AND TmClassId = ? AND cono = ?";
        List<object> values = new List<object>();
        string first = TmPl.Length > 0 ? TmPl.Substring(0, 1).ToUpper() : "";
        string sets = "";
        if (first == "A" || first == "B")
        {
            string flag = first == "A" ? "1" : "0";
            foreach (string column in StopColumns)
                sets += (sets == "" ? "" : ", ") + column + " = " + flag;
        }
        else
        {
            decimal value;
            if (!IsSqlNumber(TmPl, out value))
                return false;
            if (lPlAValue == "0")
            {
                string[] offsetTexts = { "0", lPlBValue, lPlCValue, lPlDValue, lPlEValue, lPlFValue, lPlGValue };
                decimal[] offsets = new decimal[offsetTexts.Length];
                for (int i = 0; i < offsetTexts.Length; i++)
                {
                    if (!IsSqlNumber(offsetTexts[i], out offsets[i]))
                        return false;
                }
                for (int i = 0; i < PlColumns.Length; i++)
                {
                    sets += (sets == "" ? "" : ", ") + PlColumns[i] + " = ?";
                    values.Add((double)(value + offsets[i] - offsets[level]));
                }
            }
            else
            {
                sets = PlColumns[level] + " = ?";
                values.Add((double)value);
            }
        }
        OleDbCommand myCommand = new OleDbCommand("UPDATE " + table + " SET " + sets + where, myConnection);
        foreach (object setValue in values)
            myCommand.Parameters.AddWithValue("?", setValue);
        myCommand.Parameters.AddWithValue("@TmTypeCaption", TmCaption);
        myCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        myCommand.Parameters.AddWithValue("@cono", CoNo);
        if (myCommand.ExecuteNonQuery() == 0)
            return false;

        OleDbCommand stopCommand = new OleDbCommand("SELECT " + StopColumns[level] + " AS TmTypeStop FROM " + table + where, myConnection);
        stopCommand.Parameters.AddWithValue("@TmTypeCaption", TmCaption);
        stopCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
        stopCommand.Parameters.AddWithValue("@cono", CoNo);
        OleDbDataReader myReader = stopCommand.ExecuteReader();
        if (myReader.Read())
            TmTypeStop = myReader["TmTypeStop"].ToString();
        myReader.Close();
        return true;
    }

    /// <summary>
    /// An optional leading sign and a decimal point only, read in the invariant culture.
    /// </summary>
    private static bool IsSqlNumber(string value, out decimal number)
    {
        return decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number);
    }
}
