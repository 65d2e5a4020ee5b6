/*
 * Serves an admin odds-setup page for the positional bets of the d3 or p3 game, chosen by the gt
 * query value. Page_Load checks the game, the login and the admin level, and picks the class tab
 * from classid, with 11 as the default. It then opens the shared connection and, on the first load
 * only, calls tmplshow to fill one HL link and one TS cell per caption. ButOk_Click runs for level
 * 0 only: it parses the packed edits in WagerTxt, sends each one to Ot_PlSetup_Update and redraws
 * the cells that changed. Both handlers rely on mGT and myConnection, which Page_Load sets on each
 * request before the click handler runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_Pl1dw : System.Web.UI.Page
{
    /// <summary>
    /// Class used when the query has no classid. Page_Load knows 11, 12 and 13 as tabs; any other
    /// value still reaches the query but gets no caption or highlight.
    /// </summary>
    public string mclassid = "11";
    /// <summary>
    /// Lower-case game code, d3 or p3. It stays empty when Page_Load returns early, and then
    /// tmplshow's switch falls to its default and draws nothing.
    /// </summary>
    private string mGT = "";

    /// <summary>
    /// Created in Page_Load on each request and shared with tmplshow and ButOk_Click. It stays null
    /// if Page_Load returns before the login check, so ButOk_Click then fails on Open and ends in
    /// the general catch.
    /// </summary>
    OleDbConnection myConnection; 
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // With no gt, every control keeps what the markup declares.
            if (String.IsNullOrEmpty(Request.QueryString["gt"]))
                return;

            //变量组件实装
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3":
                    WebSetup_Pl_MenuToolsBar.GameCaption = "福彩";
                    break;
                case "p3":
                    WebSetup_Pl_MenuToolsBar.GameCaption = "體彩";
                    break;
                // Any other game code returns before mGT and myConnection are set.
                default:
                    return;
            }
            // Stored only after the switch has accepted the code, so mGT holds d3, p3 or stays
            // empty.
            mGT = Request.QueryString["gt"].ToLower();
            WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ1d", "ClickChipChooseClose");

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass ChkLogined = new SystemItemClass(Application["TimeZone"].ToString());
            ChkLogined.SqlConn = Application["MySqlConn"].ToString();

            // A failed check returns with the connection created but never opened.
            if (!ChkLogined.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
            {
                return;
            }

            //当前時間
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
            // These session values must already be set. A missing one throws
            // NullReferenceException and an unparsable date throws FormatException; the general
            // catch shows either as an alert.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            DateTime mytimestring = DateTime.Parse(Session["D3windate"].ToString());
            Labtmwindate.InnerHtml = mytimestring.ToString("MM-dd") + "<br>" + mytimestring.ToString("HH:mm");

            //判斷是否有足夠的權限
            if (Session["AdminLevel"].ToString() != "0")
            {
                // Below level 0 the setup panel is hidden. The odds table stays visible only while
                // D3Stop is play; otherwise the method returns before any query.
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
                // Taken as given; both the tab switch below and the query parameter in tmplshow
                // use this string.
                mclassid = Request.QueryString["classid"];
            }

            switch (mclassid)
            {
                case "11":
                    LabCaption.Text = "佰定位";
                    page1.Attributes.Add("class", "select_class");
                    break;
                case "12":
                    LabCaption.Text = "拾定位";
                    page2.Attributes.Add("class", "select_class");
                    break;
                case "13":
                    LabCaption.Text = "个定位";
                    page3.Attributes.Add("class", "select_class");
                    break;
            }

            // tmplshow reads through this connection, so it has to be open before the call.
            myConnection.Open();
            //初始化值
            if (!this.Page.IsPostBack)
            {
                // Runs only on the first request. A postback keeps the rendered cells, and
                // ButOk_Click redraws just the ones it updated.
                tmplshow(mclassid);
            }
            myConnection.Close();
        }
        catch (System.Data.OleDb.OleDbException ex)
        {
            // Quotes and CRLF pairs become spaces so that the message fits inside the
            // single-quoted alert string.
            Response.Write("<script>alert('" + "提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " " + "')</script>");
        }
        catch (Exception ExMessage)
        {
            Response.Write("<script>alert('" + "错误信息！ " + ExMessage.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    /// <summary>
    /// Fills the odds table for one class. It picks a view from mGT and ltype, reads each row of
    /// that class and company in caption order, and hands each row to ClsDataManage to draw its TS
    /// edit cell and its HL amount link.
    /// </summary>
    private void tmplshow(string tmClassId)
    {

        try
        {
            string qlTemple = "";
            //轉換傳入值
            string ltype = Request.QueryString["ltype"].ToString();
            // ltype and pct must be in the query. If one is missing, ToString throws and the
            // general catch shows an alert in place of the table.
            string pct = Request.QueryString["pct"].ToString();
            string DisableSub = Session["SubShow"].ToString();

            switch (mGT)
            {
                case "d3":
                    // Type A is the fallback, so an ltype outside LA to LG reads the same view as
                    // LA; for example, LZ on d3 reads v_d3type_a.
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


            // Only the view name is concatenated, and it comes from the fixed list above. OleDb
            // binds the ? markers by position, so the two AddWithValue calls must stay in the
            // order tmClassId, then cono.
            OleDbCommand Cmd = new OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop   FROM  " + qlTemple + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
            Cmd.Parameters.AddWithValue("@tmClassId", tmClassId);
            // Convert.ToString gives an empty string for a missing CoNo instead of throwing.
            Cmd.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));


            // The step of the up/down links. This page uses 0.1 where the span page uses 1, and
            // ButOk_Click repeats the value in its step.
            String step = "0.1";
            OleDbDataReader Cmdr = Cmd.ExecuteReader();
            string level = Session["AdminLevel"].ToString();
            ClsDataManage grplob = new ClsDataManage(Application["TimeZone"].ToString());
            grplob.SetMyConnection = myConnection;
            while (Cmdr.Read())
            {
                // The markup must declare HL and TS controls named after every caption the view
                // returns. A caption with no control makes FindControl return null, and the next
                // line then throws, ending the loop with an alert.
                HyperLink MoneyBt = (HyperLink)this.FindControl("HL" + Cmdr["TmTypeCaption"].ToString());
                // Reset to 0 before PlSetup_Money_Show fills in the amount for this row.
                MoneyBt.Text = "0";
                string tm_type_caption = Cmdr["TmTypeCaption"].ToString();
                string tm_type_stop = Cmdr["TmTypeStop"].ToString();

                // Drops trailing zeros and keeps at most three decimals: 9.8500 becomes 9.85 and
                // 10.000 becomes 10. The parse uses the server culture.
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
            // Only level 0 may change odds; any other level gets no update and no alert.
            if (Session["AdminLevel"].ToString() != "0")
                return;

            string level = Session["AdminLevel"].ToString();
            string[] valList = { };
            string[] valacList = { };

            string valCom = WagerTxt.Value;

            // WagerTxt holds groups split by #, each in the form
            // classId@caption$odds;caption$odds. For example, 11@0$9.8;1$9.7#12@5$9.6 gives class
            // 11 captions 0 and 1 at 9.8 and 9.7, then class 12 caption 5 at 9.6.
            valList = valCom.Split('#');
            string classId = "";
            string itemText = "";
            string caption = "";
            string pl = "";
            // Sent unchanged to every update, as are the six offsets plB to plG of "0".
            string plA = "";
            string plB = "0";
            string plC = "0";
            string plD = "0";
            string plE = "0";
            string plF = "0";
            string plG = "0";

            // Page_Load closed the connection after its own work, so it is reopened here; the
            // finally block closes it on every path.
            myConnection.Open();

            ClsDataManage mclsd = new ClsDataManage(Application["TimeZone"].ToString());
            mclsd.SetMyConnection = myConnection;

            // ltype comes from the query as in tmplshow, while each class id comes from its group
            // in WagerTxt, not from mclassid.
            string ltype = Request.QueryString["ltype"].ToString();
            // Passed by ref and not reset between items, so each update starts with whatever value
            // the one before it left.
            string stop = "0";
            string step = "0.1";

            foreach (string valClass in valList)
            {
                // Empty pieces, such as the one after a trailing # or ;, are skipped.
                if (valClass != "")
                {
                    // A group without @ makes IndexOf return -1 and Substring throw. Processing
                    // stops there, and the general catch shows an alert in place of the completion
                    // message.
                    classId = valClass.Substring(0, valClass.IndexOf("@"));


                    itemText = valClass.Substring(valClass.IndexOf("@") + 1);
                    valacList = itemText.Split(';');
                    foreach (string valNoClass in valacList)
                    {
                        if (valNoClass != "")
                        {
                            // A missing $ ends processing the same way, and the items after it are
                            // not sent.
                            caption = valNoClass.Substring(0, valNoClass.IndexOf("$"));
                            pl = valNoClass.Substring(valNoClass.IndexOf("$") + 1);
                            bool updated = mclsd.Ot_PlSetup_Update(Session["CoNo"].ToString(), level, mGT, classId, caption, ltype, pl, plA, plB, plC, plD, plE, plF, plG, ref stop);

                            // Only cells whose update returned true are redrawn, using the value
                            // Ot_PlSetup_Update handed back in stop.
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
            // Shown after the loop no matter what the individual updates returned.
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
            // Calling Close on an OleDbConnection that is already closed does nothing, so this
            // second call after the explicit Close is harmless.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }
}
