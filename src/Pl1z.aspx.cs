/*
 * Shows and edits per-item odds for one of two games, picked by the gt query value (d3 or p3).
 * Page_Load checks the game, the login and the session flags. On a first request it opens the
 * shared connection, and tmplshow reads one view's rows for the class in mclassid, filling a cell
 * and a link per row through ClsDataManage. On postback, ButOk_Click parses the packed text in
 * WagerTxt, saves each item through Ot_PlSetup_Update and redraws the saved cells. Both methods
 * rely on mGT and myConnection, which Page_Load sets; ASP.NET runs Page_Load before control
 * events.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;



    public partial class adminZ_WebOter_Pl1z : System.Web.UI.Page
    {
        /// <summary>
        /// Class passed to tmplshow on a first request; a non-empty classid query value replaces
        /// this default.
        /// </summary>
        public string mclassid = "01";
        /// <summary>
        /// Lower-cased game code, set by Page_Load only after it is known to be d3 or p3; tmplshow
        /// returns without querying while it is still empty.
        /// </summary>
        string mGT = "";
        /// <summary>
        /// Created in Page_Load and shared by tmplshow, ButOk_Click and the ClsDataManage objects
        /// they make; it stays null when Page_Load returns before creating it, e.g. for a missing
        /// or unknown gt.
        /// </summary>
        private OleDbConnection myConnection;
    
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // With no gt value the page renders without a caption, login check or data.
                if (String.IsNullOrEmpty(Request.QueryString["gt"]))
                {
                    return;
                }
                // Lower-casing lets D3 or P3 match too; any other code ends the load here and
                // leaves mGT empty.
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
                WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ1", "ClickChipChooseClose");
                myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
                SystemItemClass PageChk = new SystemItemClass(Application["TimeZone"].ToString());
                PageChk.SqlConn = Application["MySqlConn"].ToString();
                // A failed login check stops the load before any session value or data is read.
                if (!(PageChk.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())))
                {
                    return;
                }
                LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
                // Both session values must be present: a missing one throws
                // NullReferenceException, and text DateTime.Parse cannot read throws
                // FormatException; either ends in the general catch below.
                Labtmwinno.InnerHtml = Session["D3winno"].ToString();
                DateTime dt = DateTime.Parse(Session["D3windate"].ToString());
                // The draw time is split over two lines of the label, month-day above hour-minute.
                Labtmwindate.InnerHtml = dt.ToString("MM-dd") + "<br>" + dt.ToString("HH:mm");
                // Only level "0" skips this block and keeps the setup table; any other level loses
                // TSetupPl and, unless D3Stop is "play", also the list table, with no data loaded.
                if (Session["AdminLevel"].ToString() != "0")
                {
                    TSetupPl.Visible = false;
                    if (Session["D3Stop"].ToString() != "play")
                    {
                        glist_table.Visible = false;
                        return;
                    }

                }
                // An empty classid is treated like a missing one, so "01" stays.
                if (!String.IsNullOrEmpty(Request.QueryString["classid"]))
                {
                    mclassid = Request.QueryString["classid"];
                }
                // Opened once for tmplshow, whose query and ClsDataManage calls all run on this
                // same open connection, and closed right after; on a postback nothing is read in
                // between.
                myConnection.Open();
                if (!this.Page.IsPostBack)
                {
                    tmplshow(mclassid);
                }
                myConnection.Close();
            }
            catch (OleDbException ex)
            {
                // Quotes and CRLF pairs become spaces because the message sits inside a
                // single-quoted JavaScript string, which a quote would end early. Database errors
                // get this prefix, all others the one in the next catch.
                Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            }
        }

        /// <summary>
        /// Reads every row of one odds view for the given class and the session's company number,
        /// filling the cell "TS"+caption and the link "HL"+caption per row. The view comes from mGT
        /// and ltype; pct and SubShow are only passed to PlSetup_Money_Show.
        /// </summary>
        private void tmplshow(string tmClassId)
        {
            try
            {
                string sqlword = "";
                // ltype and pct must both be in the query string, since ToString on a missing
                // value throws. Upper-casing makes "lb" select the same view as "LB".
                string ltype = Request.QueryString["ltype"].ToString().ToUpper();
                string pct = Request.QueryString["pct"].ToString();
                string SubShow = Session["SubShow"].ToString();
                switch (mGT)
                { 
                   case "d3":
                       // This default stays when ltype matches none of the cases below, so an
                       // unknown ltype shows the "_a" view.
                       sqlword = "v_d3type_a";
                       switch (ltype)
                       {
                           case "LA":
                               sqlword = "v_d3type_a";
                               break;
                           case "LB":
                               sqlword = "v_d3type_b";
                               break;
                           case "LC":
                               sqlword = "v_d3type_c";
                               break;
                           case "LD":
                               sqlword = "v_d3type_d";
                               break;
                           case "LE":
                               sqlword = "v_d3type_E";
                               break;
                           case "LF":
                               sqlword = "v_d3type_F";
                               break;
                           case "LG":
                               sqlword = "v_d3type_G";
                               break;
                       }
                       break;
                   case "p3":
                       sqlword = "v_p3type_a";
                       switch (ltype)
                       {
                           case "LA":
                               sqlword = "v_p3type_a";
                               break;
                           case "LB":
                               sqlword = "v_p3type_b";
                               break;
                           case "LC":
                               sqlword = "v_p3type_c";
                               break;
                           case "LD":
                               sqlword = "v_p3type_d";
                               break;
                           case "LE":
                               sqlword = "v_p3type_E";
                               break;
                           case "LF":
                               sqlword = "v_p3type_F";
                               break;
                           case "LG":
                               sqlword = "v_p3type_G";
                               break;
                       }
                       break;
                   default: 
                       return;


                }
                // Class and company go in as positional ? parameters, which OLE DB binds in the
                // order added, not by the @ names. Rows come sorted by caption.
                OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand
                    ( "SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop "
                    + "  FROM  " + sqlword + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
                myCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
                // Convert.ToString turns a missing CoNo into an empty string instead of throwing.
                myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));


                // Step size passed to PlSetup_Edit_Show with each odds value; ButOk_Click uses the
                // same 0.1.
                string step = "0.1";
                OleDbDataReader MyReader = myCommand.ExecuteReader();

                string AdminLevel = Session["AdminLevel"].ToString();
                ClsDataManage ClsDb = new ClsDataManage(Application["TimeZone"].ToString());
                ClsDb.SetMyConnection = myConnection;

                while (MyReader.Read())
                {
                    // Each caption the view returns needs matching HL and TS controls; if
                    // FindControl finds none, the next line throws and the remaining rows are not
                    // shown.
                    HyperLink MoneyBt = (HyperLink)this.FindControl("HL" + MyReader["TmTypeCaption"].ToString());
                    MoneyBt.Text = "0";
                    string TmTypeCaption = MyReader["TmTypeCaption"].ToString();
                    string tmTypeStop = MyReader["TmTypeStop"].ToString();
                    // Odds keep at most three decimals with trailing zeros dropped, e.g. 9.5000
                    // gives "9.5", 10.00 gives "10" and 9.12346 gives "9.123".
                    string tmTypePl = decimal.Parse(MyReader["TmTypePl"].ToString()).ToString("0.###");
                    HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + TmTypeCaption);
                    ClsDb.PlSetup_Edit_Show(AdminLevel, TSCell, TmTypeCaption, tmTypeStop, tmTypePl, step);
                    // The link was reset to "0" above, so it shows 0 unless this call writes
                    // another value.
                    ClsDb.PlSetup_Money_Show(AdminLevel,mGT, MoneyBt, TmTypeCaption, MyReader["tmje"].ToString(), MyReader["tmNumber"].ToString(), MyReader["TmTypeId"].ToString(), ltype, pct, SubShow);
                }
                MyReader.Close();

            }
            catch (OleDbException ex)
            {
                Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            }

        }


        /// <summary>
        /// WagerTxt holds groups split by '#', each "num@" followed by "cid$value" pairs split by
        /// ';'. For "5@A1$9.5;A2$9.8#" the groups are "5@A1$9.5;A2$9.8" and an empty one that is
        /// skipped; num is "5", and the pairs give A1 with 9.5 and A2 with 9.8.
        /// </summary>
        protected void ButOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Only admin level "0" may save; any other level leaves without touching the
                // database or showing the completion alert.
                if (Session["AdminLevel"].ToString()!="0")
                {
                    return ;
                }
                string AdminLevel = Session["AdminLevel"].ToString();
                string[] Endval = new string[0];
                string[] Endid = new string[0];
                string WagerRow = WagerTxt.Value;
                Endval = WagerRow.Split('#');
                string num = "";
                string val = "";
                string cid = "";
                string cval = "";
                string plA = "";
                string plB = "0";
                string plC = "0";
                string plD = "0";
                string plE = "0";
                string plF = "0";
                string plG = "0";
                // Needs the connection Page_Load created; after an early return there it is null,
                // this call throws, and the general catch reports it.
                myConnection.Open();
                ClsDataManage ClsDb = new ClsDataManage(Application["TimeZone"].ToString());
                ClsDb.SetMyConnection = myConnection;
                // ltype is passed on as sent, without the upper-casing tmplshow applies.
                string ltype = Request.QueryString["ltype"].ToString();
                // Declared once outside the loops and passed by ref, so whatever Ot_PlSetup_Update
                // writes here is what the next call starts with.
                string stop = "0";
                string step = "0.1";
                foreach (string loval in Endval)
                {
                    if (loval != "")
                    {
                        // A group without '@' makes IndexOf return -1 and Substring throw, so the
                        // rest of the text is skipped and the completion alert is not shown.
                        num = loval.Substring(0, loval.IndexOf("@"));
                        val = loval.Substring(loval.IndexOf("@") + 1);
                        Endid = val.Split(';');
                        foreach (string cloval in Endid)
                        {
                            if (cloval != "")
                            {
                                // A pair without '$' throws the same way and ends the loop.
                                cid = cloval.Substring(0, cloval.IndexOf("$"));
                                cval = cloval.Substring(cloval.IndexOf("$") + 1);

                                // plA and the "0" arguments are the same for every call.
                                bool updated = ClsDb.Ot_PlSetup_Update(Session["CoNo"].ToString(),  AdminLevel , mGT , num, cid, ltype, cval, plA, 
                                  plB,  plC,  plD, plE, plF,plG, ref stop);
                                // Only cells whose update succeeded are redrawn. stop takes the
                                // place the stop flag has in tmplshow.
                                if (updated)
                                {
                                    HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + cid);
                                    ClsDb.PlSetup_Edit_Show(AdminLevel, TSCell, cid, stop, cval, step);

                                }
                            }
                        }
                    }
                }
                // Closing an already closed OleDbConnection does nothing, so the second close in
                // finally is harmless and covers the paths that throw.
                myConnection.Close();
                // Shown once the whole text was walked without an exception, whether or not each
                // update returned true.
                Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");

            }
            catch (OleDbException ex)
            {
                Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            }
            finally
            {
                // Null when Page_Load returned before creating the connection, so the check keeps
                // finally from throwing.
                if (myConnection != null)
                {
                    myConnection.Close();
                }
            }

        }
    }
