/*
 * Code-behind for an admin page that shows and updates odds for one of three position-pair classes
 * of the "d3" or "p3" game. Page_Load checks the gt query value, the admin login and the session
 * state, then picks the class and, on first load, calls tmplshow to fill the page's cells from a
 * view chosen by ltype. ButOk_Click parses a posted string of edited odds and passes each item to
 * ClsDataManage, redrawing each cell that was updated. Both methods share the page's connection
 * field, which only Page_Load creates.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


public partial class adminZ_WebOter_Pl2dw : System.Web.UI.Page 
{
    /// <summary>
    /// Created on every request in Page_Load, which runs before control events, so ButOk_Click
    /// depends on Page_Load having reached this assignment.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Defaults to class "30" and is replaced by the classid query value when one is given.
    /// </summary>
    public string mclassid = "30"; 
    /// <summary>
    /// Stays empty unless gt is "d3" or "p3" (any case), so later code can switch on it without
    /// checking the query again.
    /// </summary>
    private string mGT = ""; 
    protected void Page_Load(object sender, EventArgs e) 
    { 
        try 
        { 
            // Without a recognised gt the page returns before login verification and before any
            // data is loaded.
            if (String.IsNullOrEmpty(Request.QueryString["gt"])) { return; } 
            switch (Request.QueryString["gt"].ToLower()) 
            { 
                case "d3": 
                    this.WebSetup_Pl_MenuToolsBar.GameCaption = "福彩"; 
                    break; 
                case "p3": 
                    this.WebSetup_Pl_MenuToolsBar.GameCaption = "體彩"; 
                    break; 
                default: 
                    return; 
            } 
            // Lower-cased so that "D3" and "d3" both choose the same views in tmplshow.
            mGT = Request.QueryString["gt"].ToLower(); 
            this.WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ2d", "ClickChipChooseClose"); 
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString()); 
            SystemItemClass PageChk = new SystemItemClass(Application["TimeZone"].ToString()); 
            PageChk.SqlConn = Application["MySqlConn"].ToString(); 
            // When verification fails the method stops here, before any session value is read.
            if (!PageChk.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) 
            { return; } 
            this.LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm"); 
            // A missing session value makes ToString throw; the general catch below turns that
            // into an alert.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString(); 
            System.DateTime dt = System.DateTime.Parse(Session["D3windate"].ToString()); 
            Labtmwindate.InnerHtml = dt.ToString("MM-dd") + "<br>" + dt.ToString("HH:mm"); 
            // Only admin level "0" keeps the setup panel; other levels also lose the odds table
            // and skip loading it unless D3Stop is "play".
            if (Session["AdminLevel"].ToString() != "0") 
            { 
                TSetupPl.Visible = false; 
                if (Session["D3Stop"].ToString() != "play") 
                { glist_table.Visible = false; return; } 
            } 
            if (!string.IsNullOrEmpty(Request.QueryString["classid"])) 
            { 
                mclassid = Request.QueryString["classid"]; 
            } 
            // A classid other than 30, 31 or 32 leaves the caption and tab highlighting unset but
            // is still used as the class in the query.
            switch (mclassid) 
            { 
                case "30": 
                    LabCaption.Text = "佰拾定位"; 
                    page1.Attributes.Add("class", "select_class"); 
                    break; 
                case "31": 
                    LabCaption.Text = "佰个定位"; 
                    page2.Attributes.Add("class", "select_class"); 
                    break; 
                case "32": 
                    LabCaption.Text = "拾个定位"; 
                    page3.Attributes.Add("class", "select_class"); 
                    break; 
            } 
            // The connection is held open only around the first render; on postback nothing is
            // read here and ButOk_Click opens it again.
            myConnection.Open(); 
            if (!Page.IsPostBack) 
            { 
                tmplshow(mclassid); 
            } 
            myConnection.Close(); 
        }//try 
        catch (OleDbException Ole1) 
        { 
            // Quotes and CRLF pairs become spaces so the message cannot end the single-quoted
            // JavaScript string early.
            Response.Write("<script>alert('提示信息！ " + Ole1.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>"); 
        } 
        catch (Exception other1) 
        { 
            Response.Write("<script>alert('错误信息！ " + other1.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>"); 
        } 
    }//Page_Load 
 
#region ◆ 賠率資料

    private void tmplshow(string tmClassId)
    {
        try
        {
            string tableName = "";
            // A missing ltype or pct makes ToString throw, which the general catch reports as an
            // alert, so no rows are shown.
            string lt = Request.QueryString["ltype"].ToString();
            string pts = Request.QueryString["pct"].ToString();
            string subshow = Session["SubShow"].ToString();
            // The view name comes only from the fixed strings below; an unknown ltype keeps the
            // game's "a" view.
            switch (mGT)
            {
                case "d3":
                    tableName = "v_d3type_a";
                    switch (lt)
                    {
                        case "LA":
                            tableName = "v_d3type_a";
                            break;
                        case "LB":
                            tableName = "v_d3type_b";
                            break;
                        case "LC":
                            tableName = "v_d3type_c";
                            break;
                        case "LD":
                            tableName = "v_d3type_d";
                            break;
                        case "LE":
                            tableName = "v_d3type_E";
                            break;
                        case "LF":
                            tableName = "v_d3type_F";
                            break;
                        case "LG":
                            tableName = "v_d3type_G";
                            break;
                    }
                    break;
                case "p3":
                    tableName = "v_p3type_a";
                    switch (lt)
                    {
                        case "LA":
                            tableName = "v_p3type_a";
                            break;
                        case "LB":
                            tableName = "v_p3type_b";
                            break;
                        case "LC":
                            tableName = "v_p3type_c";
                            break;
                        case "LD":
                            tableName = "v_p3type_d";
                            break;
                        case "LE":
                            tableName = "v_p3type_E";
                            break;
                        case "LF":
                            tableName = "v_p3type_F";
                            break;
                        case "LG":
                            tableName = "v_p3type_G";
                            break;
                    }
                    break;
                default:
                    return;
            }
            OleDbCommand SqlCmd = new OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla," +
                " TmTypeId, TmClassId,TmTypeValue ,TmTypeStop " +                        "  FROM  " + tableName + 
                    " WHERE tmClassId = ?" + " and  cono = ?" +                         
                    " ORDER By TmTypeCaption ", myConnection);
            // OleDb binds "?" placeholders by position, so the class id must be added before the
            // company number.
            SqlCmd.Parameters.AddWithValue("?", tmClassId);
            SqlCmd.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
             
            string step = "1";
            OleDbDataReader dr = SqlCmd.ExecuteReader(); 
            string admleve = Session["AdminLevel"].ToString();
            ClsDataManage Alap = new ClsDataManage(Application["TimeZone"].ToString());
            Alap.SetMyConnection = myConnection; 
            while (dr.Read())
            {
                // Each row is matched to its controls by caption, e.g. caption "05" uses HL05 and
                // TS05; if either is missing the cast yields null, the next use throws and the
                // loop ends with an alert.
                HyperLink MoneyBt = (HyperLink)this.FindControl("HL" + dr["TmTypeCaption"].ToString());
                MoneyBt.Text = "0";
                string tmcap1 = dr["TmTypeCaption"].ToString();
                string tmstop1 = dr["TmTypeStop"].ToString();
                // Trims trailing zeros and rounds to three places, e.g. "9.500" becomes "9.5" and
                // "9.87654" becomes "9.877".
                string tmpl1 = decimal.Parse(dr["TmTypePl"].ToString()).ToString("0.###");
                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + tmcap1);
                Alap.PlSetup_Edit_Show(admleve, TSCell, tmcap1, tmstop1, tmpl1, step);
                Alap.PlSetup_Money_Show(admleve, mGT, MoneyBt, tmcap1, dr["tmje"].ToString(), dr["tmNumber"].ToString(), dr["TmTypeId"].ToString(), lt, pts, subshow);
                
            }//while 
            dr.Close();
             
        }
        catch (OleDbException Ole7)
        {
            Response.Write("<script>alert('提示信息！ " + Ole7.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>"); 
        }
        catch (Exception other7)
        {
           Response.Write("<script>alert('错误信息！ " + other7.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }//tmplshow()
#endregion

#region ◆ 更新賠率開始!!!
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            // Only admin level "0" may submit odds; any other level returns without touching the
            // database.
            if (Session["AdminLevel"].ToString() != "0") { return; }
            string AdminLevel = Session["AdminLevel"].ToString();
            string[] str1 = new string[] { };
            string[] str2 = new string[] { };
            string StrValue = WagerTxt.Value;
            // Posted text has the form "classId@caption$odds;caption$odds#classId@…", e.g.
            // "30@05$9.8;06$9.7#31@12$9.6" yields class 30 with items 05 and 06, then class 31
            // with item 12.
            str1 = StrValue.Split('#');
            // Cleared before parsing, so the field comes back empty even if an item later fails.
            WagerTxt.Value = "";
            string classId, itemText, caption, pl, plA, plB, plC, plD, plE, plF, plG;
            string ltype = Request.QueryString["ltype"].ToString();
            // plA starts empty and plB to plG start at "0"; the loop never changes them, so every
            // update call gets these values.
            classId = "";  itemText = ""; caption = ""; pl = ""; plA = ""; plB = "0"; plC = "0";
            plD = "0"; plE = "0"; plF = "0"; plG = "0";
            // myConnection is created in Page_Load, which returns early without a valid gt; then
            // this call throws and the general catch reports it.
            myConnection.Open();
            ClsDataManage Alap = new ClsDataManage(Application["TimeZone"].ToString());
            Alap.SetMyConnection = myConnection;
            string stop = "0"; string step = "1";
            foreach (string tt1 in str1)
            {
                if (tt1 != "")
                {
                    // A segment with no "@" gives IndexOf -1, so Substring throws and processing
                    // stops at that segment; items already sent stay updated.
                    classId = tt1.Substring(0, tt1.IndexOf("@"));
                    itemText = tt1.Substring(tt1.IndexOf("@") + 1);
                    str2 = itemText.Split(';');
                    foreach (string rr1 in str2)
                    {
                        if (rr1 != "")
                        {
                            // Same rule for "$": an item without it stops the loop with an error
                            // alert.
                            caption = rr1.Substring(0, rr1.IndexOf("$"));
                            pl = rr1.Substring(rr1.IndexOf("$") + 1);
                            // stop is passed by ref, so the stop value returned for one item is
                            // what gets displayed for it. It also carries over as the input to the
                            // next call.
                            bool updated = Alap.Ot_PlSetup_Update(Session["CoNo"].ToString(), AdminLevel, mGT, classId, caption, ltype, pl, plA, plB, plC, plD, plE, plF, plG, ref stop);
                            if (updated)
                            {
                                // The cell is redrawn only when the update reports success, with
                                // the odds text exactly as posted.
                                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + caption);
                                Alap.PlSetup_Edit_Show(AdminLevel, TSCell, caption, stop, pl, step);
                            }
                        }
                    }//str2
                }
            }//str1
            myConnection.Close();
            // The success alert is written only after every segment has been processed without an
            // exception.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
        }
        catch (OleDbException Ole1)
        {
            Response.Write("<script>alert('提示信息！ " + Ole1.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception other1)
        {
            Response.Write("<script>alert('错误信息！ " + other1.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs after the Close above and after any exception, so the connection is closed on
            // every path once it has been created.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }//ButOk_Click()
#endregion
}//partial
