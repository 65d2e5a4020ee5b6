/*
 * Shows and edits odds for one of two games, picked by the gt query value, filling one page from
 * two classes. Page_Load checks the game, the login and the session flags. On a first request it
 * opens a shared connection and runs tmplshow for class "04" and then "41", each reading rows from
 * a view picked by mGT and ltype. On postback ButOk_Click parses WagerTxt, saves each item through
 * Ot_PlSetup_Update and redraws saved cells with step 0.01. mGT and myConnection must be set by
 * Page_Load before either method runs.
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

    public partial class adminZ_WebOter_PlDs : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the class last handed to tmplshow; after a first request it is "41", the second
        /// class loaded.
        /// </summary>
        public string mclassid = "41";
        /// <summary>
        /// Lower-cased game code, set only after gt is known to be d3 or p3; an empty value makes
        /// tmplshow return without a query.
        /// </summary>
        string mGT = "";
        /// <summary>
        /// Shared by tmplshow, ButOk_Click and their ClsDataManage objects; it stays null when
        /// Page_Load leaves before creating it.
        /// </summary>
        private OleDbConnection myConnection;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // Without gt the page renders with no caption, login check or data.
                if (String.IsNullOrEmpty(Request.QueryString["gt"]))
                {
                    return;
                }
                // Any code other than d3 or p3, in any letter case, ends the load here and leaves
                // mGT empty.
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
                WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZdx", "ClickChipChooseClose");
                myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
                SystemItemClass PageChk = new SystemItemClass(Application["TimeZone"].ToString());
                PageChk.SqlConn = Application["MySqlConn"].ToString();
                // A failed login check stops the load before session values are read.
                if (!(PageChk.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())))
                {
                    return;
                }
                LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
                // D3winno and D3windate must be in the session; a missing value or unparsable date
                // throws into the general catch.
                Labtmwinno.InnerHtml = Session["D3winno"].ToString();
                DateTime dt = DateTime.Parse(Session["D3windate"].ToString());
                Labtmwindate.InnerHtml = dt.ToString("MM-dd") + "<br>" + dt.ToString("HH:mm");

                // Levels other than "0" lose the setup table, and also the list table and all data
                // unless D3Stop is "play".
                if (Session["AdminLevel"].ToString() != "0")
                {
                    TSetupPl.Visible = false;
                    if (Session["D3Stop"].ToString() != "play")
                    {
                        glist_table.Visible = false;
                        return;
                    }

                }
                if (Request.QueryString["classid"] != null)
                {
                    mclassid = Request.QueryString["classid"];
                }
                // Both tmplshow calls run on this one open connection, which is closed after the
                // second returns.
                myConnection.Open();
                if (!this.Page.IsPostBack)
                {
                    // Rows of both classes are looked up by caption in the same page, so each
                    // caption needs its own TS and HL controls; two classes sharing a caption
                    // would both write into one cell, the "41" call last.
                    mclassid = "04";
                    tmplshow(mclassid);
                    mclassid = "41";
                    tmplshow(mclassid);
                }
                myConnection.Close();
            }
            catch (OleDbException ex)
            {
                // Quotes and CRLF pairs become spaces so the message cannot break out of the
                // single-quoted alert string; database errors use this prefix, the rest the next
                // one.
                Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            }
            catch (Exception ex)
            {
                Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            }
        }



        /// <summary>
        /// Reads one class's rows from the chosen view for the session's company, ordered by
        /// TmTypeId, and fills the "TS" cell and "HL" link named after each row's caption. pct and
        /// SubShow only pass through to PlSetup_Money_Show.
        /// </summary>
        private void tmplshow(string tmClassId)
        {
            // Declared before try so that finally can close it even when the read loop throws;
            // closing an already closed reader does nothing.
            OleDbDataReader MyReader = null;
            try
            {
                string sqlword = "";
                // ltype is matched exactly as sent: "LB" selects the "_b" view, while "lb" falls
                // back to the default. A missing ltype or pct throws on ToString.
                string ltype = Request.QueryString["ltype"].ToString();
                string pct = Request.QueryString["pct"].ToString();
                string SubShow = Session["SubShow"].ToString();
                switch (mGT)
                {
                    case "d3":
                        // Kept when ltype matches no case below.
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
                // The two ? markers bind positionally in the order the parameters are added; the @
                // names are not used for matching.
                OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand
                    ("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop "
                    + "  FROM  " + sqlword + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeId ", myConnection);
                myCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
                // A missing CoNo becomes an empty string instead of an exception.
                myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));


                // Finer step than the 0.1 in Pl1z; ButOk_Click passes the same 0.01 so redrawn
                // cells match.
                string step = "0.01";
                MyReader = myCommand.ExecuteReader();

                string AdminLevel = Session["AdminLevel"].ToString();
                ClsDataManage ClsDb = new ClsDataManage(Application["TimeZone"].ToString());
                ClsDb.SetMyConnection = myConnection;

                while (MyReader.Read())
                {
                    // FindControl returns null for a caption with no "HL" control, and setting
                    // Text then throws, leaving the remaining rows unshown.
                    HyperLink MoneyBt = (HyperLink)this.FindControl("HL" + MyReader["TmTypeCaption"].ToString());
                    MoneyBt.Text = "0";
                    string TmTypeCaption = MyReader["TmTypeCaption"].ToString();
                    string tmTypeStop = MyReader["TmTypeStop"].ToString();
                    // Odds keep up to three decimals without trailing zeros, e.g. 1.9876 gives
                    // "1.988" and 2.000 gives "2".
                    string tmTypePl = decimal.Parse(MyReader["TmTypePl"].ToString()).ToString("0.###");
                    HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + TmTypeCaption);
                    ClsDb.PlSetup_Edit_Show(AdminLevel, TSCell, TmTypeCaption, tmTypeStop, tmTypePl, step);
                    // Receives the link already reset to "0" and the row's amount, count and id as
                    // text.
                    ClsDb.PlSetup_Money_Show(AdminLevel, mGT, MoneyBt, TmTypeCaption, MyReader["tmje"].ToString(), MyReader["tmNumber"].ToString(), MyReader["TmTypeId"].ToString(), ltype, pct, SubShow);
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
            finally
            {
                if (MyReader != null)
                {
                    MyReader.Close();
                }
            }

        }


        /// <summary>
        /// Parses WagerTxt as '#'-separated groups of "num@" plus ';'-separated "cid$value" pairs.
        /// For "3@B2$1.95#7@C4$2.1;#" the groups are "3@B2$1.95", "7@C4$2.1;" and an empty one that
        /// is skipped; the second gives C4 with 2.1, and its trailing empty pair is skipped too.
        /// </summary>
        protected void ButOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Only level "0" reaches the database; others return with no alert.
                if (Session["AdminLevel"].ToString() != "0")
                {
                    return;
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
                // Relies on Page_Load having created the connection; when it did not, this throws
                // and the general catch shows the message.
                myConnection.Open();
                ClsDataManage ClsDb = new ClsDataManage(Application["TimeZone"].ToString());
                ClsDb.SetMyConnection = myConnection;
                // Used as sent, just as tmplshow uses it on this page, so both see the same code.
                string ltype = Request.QueryString["ltype"].ToString();
       
                // Passed by ref and never reset inside the loops, so each call sees what the
                // previous call left in it.
                string stop = "0";
                string step = "0.01";
                foreach (string loval in Endval)
                {
                    if (loval != "")
                    {
                        // Without '@', IndexOf gives -1, Substring throws, and the remaining
                        // groups and the completion alert are skipped.
                        num = loval.Substring(0, loval.IndexOf("@"));
                        val = loval.Substring(loval.IndexOf("@") + 1);
                        Endid = val.Split(';');
                        foreach (string cloval in Endid)
                        {
                            if (cloval != "")
                            {
                                // Without '$' the same exception ends processing.
                                cid = cloval.Substring(0, cloval.IndexOf("$"));
                                cval = cloval.Substring(cloval.IndexOf("$") + 1);

                                // plA and the "0" values are fixed for every call.
                                bool updated = ClsDb.Ot_PlSetup_Update(Session["CoNo"].ToString(),AdminLevel, mGT, num, cid, ltype, cval, plA,
                                    plB, plC, plD, plE, plF, plG, ref stop);
                                // Only a successful update redraws its cell, with stop where
                                // tmplshow passes the stop flag.
                                if (updated)
                                {
                                    HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + cid);
                                    ClsDb.PlSetup_Edit_Show(AdminLevel, TSCell, cid, stop, cval, step);

                                }
                            }
                        }
                    }
                }
                // Closed here on success and again in finally; a second Close on OleDbConnection
                // has no effect.
                myConnection.Close();
                // Appears after every group was walked without an exception, even if some updates
                // returned false.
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
                // The null check covers a Page_Load that returned before creating the connection.
                if (myConnection != null)
                {
                    myConnection.Close();
                }
            }

        }
    }
