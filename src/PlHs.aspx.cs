/*
 * Shows and saves per-item settings for one of two games, picked by the "gt" query value ("d3" or
 * "p3"). Page_Load checks the game and the admin login, then fills the header labels from session
 * values. It hides the editing section from users whose AdminLevel is not "0", and for those users
 * it also hides the list unless D3Stop is "play". On the first request, tmplshow picks a database
 * view from gt and ltype, reads the rows for one class and company number, and passes each row to
 * ClsDataManage to fill the matching "HL" and "TS" controls. ButOk_Click parses the posted
 * WagerTxt string and updates each item through the same helper, sharing the myConnection field
 * that Page_Load creates.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;


public partial class adminZ_WebOter_PlHs : System.Web.UI.Page {
    /// <summary>
    /// Class id used when the query string has no "classid"; Page_Load replaces it when one is
    /// given.
    /// </summary>
    public string mclassid = "20";
    /// <summary>
    /// Lowercased game code, set only after gt matches "d3" or "p3"; while it is empty, tmplshow
    /// returns without querying.
    /// </summary>
    string mGT = "";
    /// <summary>
    /// Created in Page_Load on every request, so ButOk_Click relies on Page_Load having run first
    /// in the same postback.
    /// </summary>
    private OleDbConnection myConnection;

    protected void Page_Load(object sender, EventArgs e) {
        try {
            // A missing or empty gt ends processing before any login check or data access, so the
            // page renders with its controls unfilled.
            if (String.IsNullOrEmpty(Request.QueryString["gt"])) {
                return;
            }
            else {
                // Only "d3" and "p3" are accepted, in any letter case; any other value returns
                // here and leaves mGT empty.
                switch (Request.QueryString["gt"].ToLower()) {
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
                WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZhs", "ClickChipChooseClose");                
            }
            
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass aci = new SystemItemClass(Application["TimeZone"].ToString());
            aci.SqlConn = Application["MySqlConn"].ToString();

            // When verification fails, the method returns before the connection is ever opened.
            if (!aci.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) {
                return;
            }
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");

            // Both games read D3winno and D3windate; Parse throws if the date is missing or
            // unreadable, and the generic catch turns that into an alert.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            DateTime mtmWinDate = System.DateTime.Parse(Session["D3windate"].ToString());
            Labtmwindate.InnerHtml = mtmWinDate.ToString("MM-dd") + "<br>" + mtmWinDate.ToString("HH:mm");



            // Only level "0" may edit: other levels lose TSetupPl, and when D3Stop is anything but
            // "play" they also lose glist_table and nothing is read from the database.
            if (Session["AdminLevel"].ToString() != "0") {
                TSetupPl.Visible = false;
                if (Session["D3Stop"].ToString() != "play" ) {
                    glist_table.Visible = false;
                    return;
                }
            }


            if ( ! string.IsNullOrEmpty(Request.QueryString["classid"])) {
                mclassid = Request.QueryString["classid"];
            }

            myConnection.Open();

            // Rows are loaded only on the first request; on a postback nothing is reloaded here,
            // and ButOk_Click redraws only the cells it updates.
            if (!Page.IsPostBack) {
                tmplshow(mclassid);
            }
            myConnection.Close();
        }
        catch (OleDbException ex) {
            // Single quotes and CRLF pairs are replaced with spaces so the message cannot end the
            // JavaScript string literal early.
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err) {
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    private void tmplshow(string tmClassId) {
        try {

            string strSqlStr = "";

            #region 开奖类型

            // ltype and pct must be present: a missing query value is null, ToString then throws,
            // and the catch shows the error as an alert.
            string ltype = Request.QueryString["ltype"].ToString();
            string pct = Request.QueryString["pct"].ToString();
            string subShow = Session["SubShow"].ToString();

            // The view name comes only from the fixed names below, with suffix a as the fallback
            // for an unknown ltype; for example, gt=p3 with ltype=LC reads v_p3type_c.
            switch (mGT) {
                case "d3":
                    strSqlStr = "v_d3type_a";
                    switch (ltype) {
                        case "LA":
                            strSqlStr = "v_d3type_a";
                            break;
                        case "LB":
                            strSqlStr = "v_d3type_b";
                            break;
                        case "LC":
                            strSqlStr = "v_d3type_c";
                            break;
                        case "LD":
                            strSqlStr = "v_d3type_d";
                            break;
                        case "LE":
                            strSqlStr = "v_d3type_E";
                            break;
                        case "LF":
                            strSqlStr = "v_d3type_F";
                            break;
                        case "LG":
                            strSqlStr = "v_d3type_G";
                            break;
                    }
                    break;

                case "p3":
                    strSqlStr = "v_p3type_a";
                    switch (ltype) {
                        case "LA":
                            strSqlStr = "v_p3type_a";
                            break;
                        case "LB":
                            strSqlStr = "v_p3type_b";
                            break;
                        case "LC":
                            strSqlStr = "v_p3type_c";
                            break;
                        case "LD":
                            strSqlStr = "v_p3type_d";
                            break;
                        case "LE":
                            strSqlStr = "v_p3type_E";
                            break;
                        case "LF":
                            strSqlStr = "v_p3type_F";
                            break;
                        case "LG":
                            strSqlStr = "v_p3type_G";
                            break;
                    }
                    break;
                default:
                    return;

            }


            #endregion


            // Only the view name is concatenated into the SQL; class id and company number bind to
            // the positional ? placeholders, so the two Add calls must stay in this order.
            OleDbCommand bcom = new OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla," +
                                                 " TmTypeId, TmClassId,TmTypeValue ,TmTypeStop " +
                                                 "  FROM  " + strSqlStr + " WHERE tmClassId = ?" +
                                                 "  and  cono = ?" +
                                                 "  ORDER By TmTypeCaption ", myConnection);
            bcom.Parameters.AddWithValue("@tmClassId", tmClassId ?? "");
            bcom.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            string step = "1";

            OleDbDataReader dr = bcom.ExecuteReader();            
            string mAdminLevel = Session["AdminLevel"].ToString();
            ClsDataManage mdata = new ClsDataManage(Application["TimeZone"].ToString());
            mdata.SetMyConnection = myConnection;

            while (dr.Read()) {
                // Each row's caption names its controls: caption X needs a HyperLink "HLX" and a
                // cell "TSX"; if either is missing, FindControl returns null and the next access
                // throws, which stops the loop.
                HyperLink mhl=(HyperLink) FindControl("HL" + dr["TmTypeCaption"].ToString());
                mhl.Text = "0";

                string mTmTypeCaption = dr["TmTypeCaption"].ToString();
                string mstop = dr["TmTypeStop"].ToString();
                // The rate is shown with at most three decimals and no trailing zeros, so 9.500
                // becomes "9.5" and 10.0000 becomes "10".
                string mPl = decimal.Parse(dr["TmTypePl"].ToString()).ToString("0.###");
                
                HtmlTableCell TSCell = (HtmlTableCell) FindControl("TS"+mTmTypeCaption);
                mdata.PlSetup_Edit_Show(mAdminLevel, TSCell, mTmTypeCaption, mstop, mPl, step);


                mdata.PlSetup_Money_Show(mAdminLevel, mGT,  mhl, mTmTypeCaption, dr["tmje"].ToString()
                    , dr["tmNumber"].ToString(), dr["TmTypeId"].ToString()
                    , ltype, pct, subShow);

            }


            dr.Close();
        }
        catch (OleDbException ex) {
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err) {
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    protected void ButOk_Click(object sender, EventArgs e) {
        try {

            // Only level "0" may submit; other levels return before the connection is opened.
            if (Session["AdminLevel"].ToString() != "0") {
                return;
            }

            string mAdminLevel = Session["AdminLevel"].ToString();
            string[] tmPls = new string[0];
            string[] tmpl = new string[0];
            string WagerRow = WagerTxt.Value;
            // WagerTxt holds groups separated by '#', each "classId@items", with items separated
            // by ';' and each item written "caption$value". For example, "20@A$9.5;B$8#" gives
            // class 20 with A=9.5 and B=8, and the empty group after the last '#' is skipped.
            tmPls = WagerRow.Split('#');
            string classId = "";
            string caption = "";
            string itemText = "";
            string pl = "";
            // The rates for the B to G types are sent as "0" on every update.
            string plB = "0";
            string plC = "0";
            string plD = "0";
            string plE = "0";
            string plF = "0";
            string plG = "0";

            myConnection.Open();

            ClsDataManage mdata = new ClsDataManage(Application["TimeZone"].ToString());
            mdata.SetMyConnection = myConnection;
            
            string ltype = Request.QueryString["ltype"].ToString();
            string stop = "0";
            string step = "1";
            foreach (string pls in tmPls) {

                if (pls != "") {
                    // A group without '@' or an item without '$' gives IndexOf -1, so Substring
                    // throws; updates already made by earlier items stay in place.
                    classId = pls.Substring(0, pls.IndexOf("@"));
                    itemText = pls.Substring(pls.IndexOf("@") + 1);
                    tmpl = itemText.Split(';');

                    foreach (string pcval in tmpl) {
                        if (pcval != "") {
                            caption = pcval.Substring(0, pcval.IndexOf("$"));
                            pl = pcval.Substring(pcval.IndexOf("$") + 1);

                            // stop goes in and comes back out, so each update receives the
                            // value returned by the one before it. Only the first update gets "0",
                            // which means the order of items matters.
                            bool updated = mdata.Ot_PlSetup_Update(Session["CoNo"].ToString(), mAdminLevel
                                , mGT, classId, caption, ltype, pl, stop, plB, plC, plD, plE, plF, plG, ref stop);
                            if (updated) {
                                // After a successful update, the caption's TS cell is redrawn with
                                // the stop value that update returned and the submitted value.
                                HtmlTableCell TSCell = (HtmlTableCell)FindControl("TS" + caption);
                                mdata.PlSetup_Edit_Show(mAdminLevel, TSCell, caption, stop, pl, step);

                            }

                        }

                    }
                }
            }


            myConnection.Close();

            // The success alert is written only after every group has been processed without an
            // exception.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
        }
        catch (OleDbException ex) {
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err) {
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally {
            // Closes the connection on every exit path, including a failure partway through the
            // update loop.
            if (myConnection != null) {
                myConnection.Close();
            }
        }
    }
}
