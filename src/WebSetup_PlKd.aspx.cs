/*
 * Serves the admin odds-setup page for span bets of the d3 or p3 game named by gt, with the same
 * request flow as the positional page. Page_Load checks the game, the login and the admin level,
 * takes classid with 21 as the default, and opens the shared connection. On the first load it
 * calls tmplshow to draw one HL link and one TS cell per caption from the view that ltype picks.
 * ButOk_Click lets level 0 submit packed edits from WagerTxt, updates each through
 * Ot_PlSetup_Update and redraws the updated cells with a step of 1. This page sets no class
 * caption or tab highlight.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_WebSetup_PlKd : System.Web.UI.Page
{
    /// <summary>
    /// Class used when classid is absent. Nothing here checks the value, so whatever the query
    /// sends goes straight into the query parameter.
    /// </summary>
    public string mclassid = "21";
    /// <summary>
    /// Set to d3 or p3 only after Page_Load validates gt. While it is empty, tmplshow returns
    /// through its default case.
    /// </summary>
    private string mGT = "";
    /// <summary>
    /// Built in Page_Load and used by tmplshow and ButOk_Click. It is null on a postback whose gt
    /// is missing or unknown, which makes ButOk_Click fail on Open and show an alert.
    /// </summary>
    OleDbConnection myConnection;
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // No gt means nothing is filled in and no connection is made.
            if (String.IsNullOrEmpty(Request.QueryString["gt"]))
                return;

            //變量組件實裝
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    WebSetup_Pl_MenuToolsBar.GameCaption = "福彩";
                    break;
                case "p3":
                    WebSetup_Pl_MenuToolsBar.GameCaption = "體彩";
                    break;
                // Unknown game codes leave mGT empty and myConnection null.
                default:
                    return;
            }
            mGT = Request.QueryString["gt"].ToLower();
            WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZkd", "ClickChipChooseClose");

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass ChkLogined = new SystemItemClass(Application["TimeZone"].ToString());
            ChkLogined.SqlConn = Application["MySqlConn"].ToString();

            // When verification fails, the page stops here; the connection exists but is never
            // opened.
            if (!ChkLogined.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
            {
                return;
            }
            //当前時間
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
            // Requires D3winno and D3windate in session. A missing value or an unparsable date
            // ends in the general catch.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            DateTime mytimestring = DateTime.Parse(Session["D3windate"].ToString());
            Labtmwindate.InnerHtml = mytimestring.ToString("MM-dd") + "<br>" + mytimestring.ToString("HH:mm");

            //判斷是否有足夠的權限
            if (Session["AdminLevel"].ToString() != "0")
            {
                // Non-zero levels lose the setup panel, and they lose the odds table as well
                // unless D3Stop is play, in which case the query is skipped.
                TSetupPl.Visible = false;
                if (Session["D3Stop"].ToString() != "play")
                {
                    glist_table.Visible = false;
                    return;
                }
            }
            //從Request重新帶入目前網面
            if (!String.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                // Overrides the default with no validation; this string becomes the tmClassId
                // parameter.
                mclassid = Request.QueryString["classid"];
            }
            // Must be open for tmplshow's reader and is closed once it finishes.
            myConnection.Open();
            //初始化值
            if (!this.Page.IsPostBack)
            {
                // Skipped on postbacks, where the cells already hold their values and only updated
                // ones are redrawn.
                tmplshow(mclassid);

            }
            myConnection.Close();
        }
        catch (System.Data.OleDb.OleDbException ex)
        {
            // Single quotes and CRLF pairs become spaces so that the text cannot end the alert
            // string early.
            Response.Write("<script>alert('" + "提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " " + "')</script>");
        }
        catch (Exception ExMessage)
        {
            Response.Write("<script>alert('" + "错误信息！ " + ExMessage.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    /// <summary>
    /// Draws the odds table for one class. It selects a view by game and ltype, reads that class's
    /// rows for the session company in caption order, and lets ClsDataManage render each row's edit
    /// cell and amount link.
    /// </summary>
    private void tmplshow(string tmClassId)
    {

        try
        {

            //转换传入值
            string qlTemple = "";
            string ltype = Request.QueryString["ltype"].ToString();
            // Both ltype and pct are required; a missing one throws on ToString, and the page
            // shows an alert in place of the table.
            string pct = Request.QueryString["pct"].ToString();
            string DisableSub = Session["SubShow"].ToString();

            switch (mGT)
            {
                case "d3":
                    // Default view for an ltype outside LA to LG; for example, an empty ltype on
                    // d3 reads v_d3type_a.
                    qlTemple = "v_d3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            qlTemple = "v_d3type_a";
                            break;
                        case "LB":
                            qlTemple = "v_d3type_b";
                            break;
                        case "LC":
                            qlTemple = "v_d3type_c";
                            break;
                        case "LD":
                            qlTemple = "v_d3type_d";
                            break;
                        case "LE":
                            qlTemple = "v_d3type_E";
                            break;
                        case "LF":
                            qlTemple = "v_d3type_F";
                            break;
                        case "LG":
                            qlTemple = "v_d3type_G";
                            break;
                    }
                    break;
                case "p3":
                    qlTemple = "v_p3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            qlTemple = "v_p3type_a";
                            break;
                        case "LB":
                            qlTemple = "v_p3type_b";
                            break;
                        case "LC":
                            qlTemple = "v_p3type_c";
                            break;
                        case "LD":
                            qlTemple = "v_p3type_d";
                            break;
                        case "LE":
                            qlTemple = "v_p3type_E";
                            break;
                        case "LF":
                            qlTemple = "v_p3type_F";
                            break;
                        case "LG":
                            qlTemple = "v_p3type_G";
                            break;
                    }
                    break;
                default:
                    return;
            }

            // The view name is concatenated from the fixed list above, and the two values are
            // bound as ? parameters. OleDb matches those by position, so the AddWithValue order
            // must follow the SQL.
            OleDbCommand Cmd = new OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop   FROM  " + qlTemple + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
            Cmd.Parameters.AddWithValue("@tmClassId", tmClassId);
            // A missing CoNo becomes an empty string here instead of an exception.
            Cmd.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));


            // The step of the up/down links on the span page is 1, not the 0.1 used for positional
            // bets. ButOk_Click repeats it in its step.
            String step = "1";
            OleDbDataReader Cmdr = Cmd.ExecuteReader();
            string level = Session["AdminLevel"].ToString();
            ClsDataManage grplob = new ClsDataManage(Application["TimeZone"].ToString());
            grplob.SetMyConnection = myConnection;
            while (Cmdr.Read())
            {
                // Each caption must have matching HL and TS controls in the markup. Otherwise
                // FindControl returns null, the loop stops on the next line, and an alert is
                // shown.
                HyperLink MoneyBt = (HyperLink)this.FindControl("HL" + Cmdr["TmTypeCaption"].ToString());
                // Cleared before PlSetup_Money_Show writes this row's amount.
                MoneyBt.Text = "0";
                string tm_type_caption = Cmdr["TmTypeCaption"].ToString();
                string tm_type_stop = Cmdr["TmTypeStop"].ToString();
                // Formats the odds with up to three decimals and no trailing zeros, so 12.500
                // becomes 12.5.
                string GetPl = decimal.Parse(Cmdr["TmTypePl"].ToString()).ToString("0.###");

                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + tm_type_caption);

                grplob.PlSetup_Edit_Show(level, TSCell, tm_type_caption, tm_type_stop, GetPl, step);
                grplob.PlSetup_Money_Show(level, mGT, MoneyBt, tm_type_caption, Cmdr["tmje"].ToString(), Cmdr["tmNumber"].ToString(), Cmdr["TmTypeId"].ToString(), ltype, pct, DisableSub);
            }
            Cmdr.Close();
        }
        catch (System.Data.OleDb.OleDbException ex)
        {
            Response.Write("<script>alert('" + "提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " " + "')</script>");
        }
        catch (Exception ExMessage)
        {
            Response.Write("<script>alert('" + "错误信息！ " + ExMessage.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    //批量修改指定賠率型態(起始值)
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {

            // Only level 0 may submit; other levels return silently.
            if (Session["AdminLevel"].ToString() != "0")
                return;

            string level = Session["AdminLevel"].ToString();
            string[] valList = { };
            string[] valacList = { };

            string valCom = WagerTxt.Value;

            // Each # group is classId@caption$odds;caption$odds. For example, 21@7$1.9;8$1.8
            // updates captions 7 and 8 of class 21 to 1.9 and 1.8.
            valList = valCom.Split('#');
            string classId = "";
            string itemText = "";
            string caption = "";
            string pl = "";
            // Sent unchanged to every update, together with the six offsets plB to plG of "0".
            string plA = "";
            string plB = "0";
            string plC = "0";
            string plD = "0";
            string plE = "0";
            string plF = "0";
            string plG = "0";

            // Reopened because Page_Load closed it; the finally block closes it on every path.
            myConnection.Open();

            ClsDataManage mclsd = new ClsDataManage(Application["TimeZone"].ToString());
            mclsd.SetMyConnection = myConnection;

            // ltype picks the odds type to update, and each class id comes from its group instead
            // of mclassid.
            string ltype = Request.QueryString["ltype"].ToString();
            // Given by ref to each update and kept between items, so one call sees the value left
            // by the previous call.
            string stop = "0";
            string step = "1";

            foreach (string valClass in valList)
            {
                // Skips the empty piece produced by a trailing # and any empty group.
                if (valClass != "")
                {
                    // Without @, IndexOf is -1 and Substring throws, so the remaining groups are
                    // not sent and the catch shows an alert in place of the completion message.
                    classId = valClass.Substring(0, valClass.IndexOf("@"));

                    itemText = valClass.Substring(valClass.IndexOf("@") + 1);
                    valacList = itemText.Split(';');
                    foreach (string valNoClass in valacList)
                    {
                        if (valNoClass != "")
                        {
                            // Without $, the item throws in the same way and processing ends.
                            caption = valNoClass.Substring(0, valNoClass.IndexOf("$"));
                            pl = valNoClass.Substring(valNoClass.IndexOf("$") + 1);
                            bool updated = mclsd.Ot_PlSetup_Update(Session["CoNo"].ToString(), level, mGT, classId, caption, ltype, pl, plA, plB, plC, plD, plE, plF, plG, ref stop);
                            // Only successful updates redraw their cell, using the stop value
                            // returned by Ot_PlSetup_Update.
                            if (updated)
                            {
                                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + caption);
                                mclsd.PlSetup_Edit_Show(level, TSCell, caption, stop, pl, step);
                            }
                        }
                    }
                }
            }
            myConnection.Close();
            // Shown once after all groups, whether or not every update returned true.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
        }
        catch (System.Data.OleDb.OleDbException ex)
        {
            Response.Write("<script>alert('" + "提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " " + "')</script>");
        }
        catch (Exception ExMessage)
        {
            Response.Write("<script>alert('" + "错误信息！ " + ExMessage.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs after success, failure or the early level return, and does nothing if the
            // connection is already closed.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }
}
