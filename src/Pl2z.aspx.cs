/*
 * Serves an admin page that shows and edits per-item odds for one of two games, chosen by the "gt"
 * query value ("d3" or "p3"). Page_Load checks the game, the login and the session values, then on
 * first load opens the shared connection and calls tmplshow, which reads rows from the view picked
 * by "ltype" and fills the TS and HL controls named after each row's caption. ButOk_Click parses
 * the WagerTxt form value, sends each caption and odds pair to Ot_PlSetup_Update and redraws the
 * matching TS cell. Postback handlers run after Page_Load, so ButOk_Click relies on the mGT and
 * myConnection values that Page_Load set in the same request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_Pl2z : System.Web.UI.Page
{
    // Database connection
    private OleDbConnection myConnection;
    /// <summary>
    /// Default class id, replaced by a non-empty "classid" query value and passed to tmplshow as
    /// the tmClassId filter.
    /// </summary>
    public string mclassid = "02";
    /// <summary>
    /// Lower-cased game code, set only after the gt check passes; while it is "", tmplshow returns
    /// at its default case.
    /// </summary>
    private string mGT = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                return;
            }
            // Matching is case-insensitive through ToLower, so "D3" becomes "d3"; any other value
            // returns before mGT is set.
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    WebSetup_Pl_MenuToolsBar.GameCaption = "福彩";
                    break;
                case "p3":
                    WebSetup_Pl_MenuToolsBar.GameCaption = "體彩";
                    break;
                default:
                    return;
            }
            mGT = Request.QueryString["gt"].ToLower();

            WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ2", "ClickChipChooseClose");
            // Created before the login check so the field exists for ButOk_Click, which opens it
            // again on postback.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass PageChk = new SystemItemClass(Application["TimeZone"].ToString());
            PageChk.SqlConn = Application["MySqlConn"].ToString();
            if (PageChk.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
            {
                return;
            }

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");

            // Both games read the D3winno and D3windate session keys; a missing key or an
            // unparsable date throws into the general catch. A parsed date is shown on two lines,
            // e.g. "03-15<br>20:30".
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            DateTime tempD3windate = DateTime.Parse(Session["D3windate"].ToString());
            Labtmwindate.InnerHtml = tempD3windate.ToString("MM-dd") + "<br>" + tempD3windate.ToString("HH:mm");

            // Level "0" skips both checks; any other level loses the setup table, and unless
            // D3Stop is "play" it also loses the list table and loads no data.
            if (Session["AdminLevel"].ToString() != "0")
            {
                TSetupPl.Visible = false;
                if (Session["D3Stop"].ToString() != "play")
                {
                    glist_table.Visible = false;
                    return;
                }
            }

            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mclassid = Request.QueryString["classid"];
            }

            myConnection.Open();
            // Rows load only on the first request; on postback the controls keep their view state
            // and ButOk_Click redraws the cells it changes.
            if (!Page.IsPostBack)
            {
                tmplshow(mclassid);
            }
            myConnection.Close();
        }
        catch (OleDbException f)
        {
            // OleDbException is caught before Exception because it derives from it; quotes and
            // CRLF become spaces so the message cannot end the script's string literal.
            Response.Write("<script>alert('提示信息！ " + f.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception f)
        {
            Response.Write("<script>alert('错误信息！ " + f.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    private void tmplshow(String tmClassId)
    {
        try
        {
            string tablename = "";
            // Both "ltype" and "pct" must be in the query; a missing one makes ToString throw,
            // which lands in the general catch.
            string ltype = Request.QueryString["ltype"].ToString();
            string pct = Request.QueryString["pct"].ToString();
            string subShow = Session["SubShow"].ToString();

            // The view follows game and ltype, e.g. gt=p3 with ltype=LC reads v_p3type_c; an
            // unknown ltype keeps the type_a view set before the inner switch.
            switch (mGT)
            {
                case "d3":
                    tablename = "v_d3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            tablename = "v_d3type_a";
                            break;
                        case "LB":
                            tablename = "v_d3type_b";
                            break;
                        case "LC":
                            tablename = "v_d3type_c";
                            break;
                        case "LD":
                            tablename = "v_d3type_d";
                            break;
                        case "LE":
                            tablename = "v_d3type_E";
                            break;
                        case "LF":
                            tablename = "v_d3type_F";
                            break;
                        case "LG":
                            tablename = "v_d3type_G";
                            break;
                    }
                    break;
                case "p3":
                    tablename = "v_p3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            tablename = "v_p3type_a";
                            break;
                        case "LB":
                            tablename = "v_p3type_b";
                            break;
                        case "LC":
                            tablename = "v_p3type_c";
                            break;
                        case "LD":
                            tablename = "v_p3type_d";
                            break;
                        case "LE":
                            tablename = "v_p3type_E";
                            break;
                        case "LF":
                            tablename = "v_p3type_F";
                            break;
                        case "LG":
                            tablename = "v_p3type_G";
                            break;
                    }
                    break;
                default:
                    return;
            }

            // Only the fixed view names chosen above are concatenated; class id and company number
            // go in as positional ? parameters, which OleDb binds by order, so the AddWithValue
            // calls must stay in this order.
            var myAdoCmdTmType = new OleDbCommand(""
                + "SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop "
                + "  FROM  " + tablename
                + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
            myAdoCmdTmType.Parameters.AddWithValue("@tmClassId", tmClassId);
            myAdoCmdTmType.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            // The same step value "1" is passed to PlSetup_Edit_Show here and in ButOk_Click.
            string step = "1";
            OleDbDataReader drList = myAdoCmdTmType.ExecuteReader();
            HyperLink mHyperLink;
            String tmp_TmTypeCaption, tmp_TmTypeStop, tmp_TmTypePl, tmp_SetupLevel;
            tmp_SetupLevel = Session["AdminLevel"].ToString();
            ClsDataManage objSetupClass = new ClsDataManage(Application["TimeZone"].ToString());
            objSetupClass.SetMyConnection = myConnection;
            HtmlTableCell mHtmlTableCell;
            while (drList.Read())
            {
                // Each caption names its controls: caption "12" maps to HL12 and TS12, and the
                // page declares 0 to 54. A caption with no such control makes FindControl return
                // null and the Text assignment throw. The link text is reset to "0" before
                // PlSetup_Money_Show fills it.
                mHyperLink = (HyperLink)FindControl("HL" + drList["TmTypeCaption"].ToString()); mHyperLink.Text = "0";
                tmp_TmTypeCaption = drList["TmTypeCaption"].ToString();
                tmp_TmTypeStop = drList["TmTypeStop"].ToString();
                // Odds are trimmed to at most three decimals without trailing zeros: "1.9500"
                // becomes "1.95", "9" stays "9".
                tmp_TmTypePl = decimal.Parse(drList["TmTypePl"].ToString()).ToString("0.###");
                mHtmlTableCell = (HtmlTableCell)FindControl("TS" + tmp_TmTypeCaption);
                objSetupClass.PlSetup_Edit_Show(tmp_SetupLevel, mHtmlTableCell, tmp_TmTypeCaption, tmp_TmTypeStop, tmp_TmTypePl, step);
                objSetupClass.PlSetup_Money_Show(tmp_SetupLevel, mGT, mHyperLink, tmp_TmTypeCaption, drList["tmje"].ToString(), drList["tmNumber"].ToString(), drList["TmTypeId"].ToString(), ltype, pct, subShow);
            }
            drList.Close();
        }
        catch (OleDbException f)
        {
            Response.Write("<script>alert('提示信息！ " + f.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception f)
        {
            Response.Write("<script>alert('错误信息！ " + f.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            // Only level "0" may submit odds; other levels return with no alert.
            if (Session["AdminLevel"].ToString() != "0")
            {
                return;
            }
            string tmp_SetupLevel = Session["AdminLevel"].ToString();
            string[] tmpAryVal = new string[0];
            string[] tmpryVal = new string[0];
            string tmpStr = WagerTxt.Value;

            // Expected form: groups split by '#', each "classId@caption$pl;caption$pl;". For
            // "02@5$9.8;6$9.7;#" the loop updates captions 5 and 6 of class 02 with 9.8 and 9.7;
            // the empty pieces left by trailing separators are skipped.
            tmpAryVal = tmpStr.Split('#');
            string classId = "";
            string itemText = "";
            string caption = "";
            string pl = "";
            // plA and the offsets plB to plG always go as "0". Only the odds come from the form.
            // stop is filled by the call and shown as the cell's state.
            string plA = "0";
            string plB = "0";
            string plC = "0";
            string plD = "0";
            string plE = "0";
            string plF = "0";
            myConnection.Open();
            ClsDataManage objSetupClass = new ClsDataManage(Application["TimeZone"].ToString());
            objSetupClass.SetMyConnection = myConnection;

            string ltype = Request.QueryString["ltype"].ToString();
            // Passed by ref, so each update may overwrite it, and the value carries into the next
            // call.
            string stop = "0";

            string step = "1";
            foreach (string tmx in tmpAryVal)
            {
                if (tmx == "")
                {
                    continue;
                }
                // A group without '@' gives IndexOf -1 and Substring throws, ending the whole
                // submission in the general catch.
                classId = tmx.Substring(0, tmx.IndexOf("@"));
                itemText = tmx.Substring(tmx.IndexOf("@") + 1);
                tmpryVal = itemText.Split(';');
                foreach (string tmy in tmpryVal)
                {
                    if (tmy == "")
                    {
                        continue;
                    }
                    caption = tmy.Substring(0, tmy.IndexOf("$"));
                    pl = tmy.Substring(tmy.IndexOf("$") + 1);
                    // When the update returns true, the cell is redrawn from the returned stop and
                    // the submitted pl string rather than re-read from the database.
                    if (objSetupClass.Ot_PlSetup_Update(Session["CoNo"].ToString(), tmp_SetupLevel, mGT, classId, caption, ltype, pl, plA, plB, plC, plD, plE, plF, "0", ref stop))
                    {
                        HtmlTableCell mHtmlTableCell = (HtmlTableCell)FindControl("TS" + caption);
                        objSetupClass.PlSetup_Edit_Show(tmp_SetupLevel, mHtmlTableCell, caption, stop, pl, step);
                    }
                }
            }
            myConnection.Close();
            // Shown once after all pairs, whether or not each update returned true.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
        }
        catch (OleDbException f)
        {
            Response.Write("<script>alert('提示信息！ " + f.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception f)
        {
            Response.Write("<script>alert('错误信息！ " + f.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Also closes the connection when an exception skipped the Close above; the null check
            // covers a request in which Page_Load returned before creating it.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }
}
