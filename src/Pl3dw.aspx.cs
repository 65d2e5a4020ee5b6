/*
 * Shows and edits per-item rates for one of two games, chosen by the "gt" query value "d3" or
 * "p3". Page_Load checks the game, sets the toolbar caption, verifies the manager login, fills the
 * latest-draw labels from session and limits controls by admin level. On first load it calls
 * tmplshow, which fills table cells from a view picked by "ltype". ButOk_Click parses a packed
 * string from the hidden WagerTxt field, sends each entry to Ot_PlSetup_Update and redraws the
 * matching cell. Both rely on mGT and myConnection set by Page_Load, and errors surface as script
 * alert boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class adminZ_WebOter_Pl3dw : System.Web.UI.Page
{
    /// <summary>
    /// Default class id for tmplshow; a non-empty "classid" query value replaces it for the
    /// request.
    /// </summary>
    public string mclassid="50";
    /// <summary>
    /// Created in Page_Load and handed to each ClsDataManage through SetMyConnection; each method
    /// opens and closes it around its own database work.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Set only after "gt" matches "d3" or "p3"; while it stays empty, tmplshow returns without
    /// querying.
    /// </summary>
    private string mGT = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // A missing or empty "gt" ends the load here, so nothing below runs and the page keeps
            // its markup defaults.
            if (String.IsNullOrEmpty(Request.QueryString["gt"]))
                {return;}
            // Matching is case-insensitive, so "D3" behaves like "d3"; any other value returns
            // before mGT is set.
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

            WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ3d", "ClickChipChooseClose");

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass SysItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            SysItemClass.SqlConn = Application["MySqlConn"].ToString();

            // On failed verification the method returns without filling any labels or cells.
            if (SysItemClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
                { return;}

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
            // The draw number and time must already be in session; an unparsable time makes
            // DateTime.Parse throw, which the generic catch reports.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            DateTime dt = DateTime.Parse(Session["D3windate"].ToString());
            // The draw time is split over two lines, "MM-dd" above "HH:mm".
            Labtmwindate.InnerHtml = dt.ToString("MM-dd") + "<br>" + dt.ToString("HH:mm");

            //***************************************功能区权限控制
            if (Session["AdminLevel"].ToString() != "0")
            {
                // Only admin level "0" sees the rate setup section; other levels go on only while
                // Session["D3Stop"] is "play", otherwise the table is hidden and nothing is
                // queried.
                TSetupPl.Visible = false;
                if (Session["D3Stop"].ToString() != "play")
                {
                    this.glist_table.Visible = false;
                    return;
                }
            }

            if (String.IsNullOrEmpty(Request.QueryString["classid"]) == false)
                { mclassid = Request.QueryString["classid"]; }

            myConnection.Open();

            // Postbacks do not re-query; ButOk_Click redraws only the cells it updated.
            if ( !this.IsPostBack)
                { tmplshow(mclassid); }

            myConnection.Close();
        }
        catch (OleDbException Oe)
        {
            // Apostrophes and CRLF become spaces so the message cannot end the JavaScript string
            // literal or break it across lines.
            Response.Write("<script>alert('提示信息！ " + Oe.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Needs myConnection open. Reads one row per item for the class id and the session's CoNo,
    /// resets link HL&lt;caption&gt; to "0" and has ClsDataManage render cell TS&lt;caption&gt; and
    /// the amount link.
    /// </summary>
    private void tmplshow(string tmClassId)
    {
        try
        {
            string vTable ="";
            // "ltype" and "pct" must be present; a missing one throws and is reported by the alert
            // path.
            string ltype = Request.QueryString["ltype"].ToString();
            string pct = Request.QueryString["pct"].ToString();
            string mSubShow = Session["SubShow"].ToString();


            switch (mGT)
            {

                case "d3":
                    // Preset so an unrecognized ltype, for example "LZ", falls back to the "a"
                    // view.
                    vTable = "v_d3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            vTable = "v_d3type_a";
                            break;
                        case "LB":
                            vTable = "v_d3type_b";
                            break;
                        case "LC":
                            vTable = "v_d3type_c";
                            break;
                        case "LD":
                            vTable = "v_d3type_d";
                            break;
                        case "LE":
                            vTable = "v_d3type_E";
                            break;
                        case "LF":
                            vTable = "v_d3type_F";
                            break;
                        case "LG":
                            vTable = "v_d3type_G";
                            break;
                    }
                    break;

                case "p3":
                    vTable = "v_p3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            vTable = "v_p3type_a";
                            break;
                        case "LB":
                            vTable = "v_p3type_b";
                            break;
                        case "LC":
                            vTable = "v_p3type_c";
                            break;
                        case "LD":
                            vTable = "v_p3type_d";
                            break;
                        case "LE":
                            vTable = "v_p3type_E";
                            break;
                        case "LF":
                            vTable = "v_p3type_F";
                            break;
                        case "LG":
                            vTable = "v_p3type_G";
                            break;
                    }
                break;

                default:
                    return ;
            }

            // The view name is concatenated because OLE DB parameters stand only for values; it is
            // always one of the fixed names above. The two ? markers are positional, so the
            // AddWithValue order must match them.
            OleDbCommand odcmd = new OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop  "
                + " FROM  " + vTable + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
            odcmd.Parameters.AddWithValue("@tmClassId", tmClassId);
            // Convert.ToString gives an empty string for a missing CoNo instead of throwing.
            odcmd.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));

            string step = "1";
            OleDbDataReader Dr = odcmd.ExecuteReader();

            string AdminLevel = Session["AdminLevel"].ToString();

            ClsDataManage Dc = new ClsDataManage(Application["TimeZone"].ToString());
            Dc.SetMyConnection = this.myConnection;

            while (Dr.Read())
            {

                // Each row needs a control named "HL" plus its caption, e.g. caption "12" gives
                // HL12; if none exists, FindControl returns null and HL.Text throws, ending the
                // loop.
                HyperLink HL = (HyperLink)(this.FindControl("HL" + Dr["TmTypeCaption"].ToString()));
                HL.Text = "0";
                string TmTypeCaption = Dr["TmTypeCaption"].ToString();
                string TmTypeStop = Dr["TmTypeStop"].ToString();
                // Keeps at most three decimals and drops trailing zeros: 9.500 becomes "9.5",
                // 10.0000 becomes "10".
                string TmTypePl = decimal.Parse(Dr["TmTypePl"].ToString()).ToString("0.###");

                HtmlTableCell TSCell = (HtmlTableCell)(this.FindControl("TS" + TmTypeCaption));
                Dc.PlSetup_Edit_Show(AdminLevel, TSCell, TmTypeCaption, TmTypeStop, TmTypePl, step);
                Dc.PlSetup_Money_Show(AdminLevel,mGT, HL, TmTypeCaption, Dr["tmje"].ToString(), Dr["tmNumber"].ToString(), Dr["TmTypeId"].ToString(), ltype, pct, mSubShow);
               
            }
            Dr.Close();
        }
        catch (OleDbException Oe)
        {
            Response.Write("<script>alert('提示信息！ " + Oe.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// For admin level "0" only, writes each submitted caption/rate pair through Ot_PlSetup_Update
    /// and redraws each cell that reports success.
    /// </summary>
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["AdminLevel"].ToString() != "0")
                {return;}

            string AdminLevel = Session["AdminLevel"].ToString();

            string[] groups = new string[0];
            string[] items = new string[0];

            string WagerRow = this.WagerTxt.Value;
            // Format is groups split by '#', each "classId@item;item", each item "caption$rate".
            // Example: "50@12$9.5;13$9.8#" yields classId "50", captions "12" and "13" with rates
            // "9.5" and "9.8", and a skipped empty trailing group.
            groups = WagerRow.Split('#');

            // Cleared before parsing, so the field is rendered empty whatever the outcome.
            WagerTxt.Value = "";
                string classId = "";  //大类
                string itemText = "";

                string caption = "";
                string pl = "";

                // plA stays empty and plB–plG stay "0"; every update call receives these same
                // values.
                string plA = "";

                string plB = "0";
                string plC = "0";

                string plD = "0";
                string plE = "0";
                string plF = "0";
                string plG = "0";


            // myConnection comes from Page_Load, which runs before this handler on a postback; the
            // finally block closes it on every path.
            myConnection.Open();
            ClsDataManage Dc = new ClsDataManage(Application["TimeZone"].ToString());
            Dc.SetMyConnection = this.myConnection;

                bool updated;

            string ltype = Request.QueryString["ltype"].ToString();
            string stop = "0";
            string step = "1";
            foreach (string group in groups)
            {
                if (group != "")
                {
                    // A group without '@' makes IndexOf return -1 and Substring throw, aborting
                    // the rest of the submit after earlier entries are written.
                    classId = group.Substring(0, group.IndexOf("@"));

                    itemText = group.Substring(group.IndexOf("@") + 1);
                    items = itemText.Split(';');

                    foreach (string item in items)
                    {
                        if (item != "")
                        {
                            caption = item.Substring(0, item.IndexOf("$"));
                            pl = item.Substring(item.IndexOf("$") + 1);

                            // stop is passed by ref and shared across entries, so the stop state
                            // shown for a cell is whatever this call left in it.
                            updated = Dc.Ot_PlSetup_Update(Session["CoNo"].ToString(),AdminLevel, mGT, classId, caption, ltype, pl,
                                plA, plB, plC, plD, plE, plF, plG, ref stop);

                            // Only cells whose update returned true are redrawn, and a TS<caption>
                            // control must exist for each.
                            if (updated)
                            {
                                HtmlTableCell TSCell = (HtmlTableCell)(this.FindControl("TS" + caption));
                                Dc.PlSetup_Edit_Show(AdminLevel, TSCell, caption, stop, pl, step);
                            }

                        }
                    }
                }
            }
            myConnection.Close();
            // This alert is written even when some updates returned false.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
           
        }
        catch (OleDbException Oe)
        {
            Response.Write("<script>alert('提示信息！ " + Oe.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Closing an already closed OleDbConnection has no effect, so this also runs after the
            // Close above.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }
}
