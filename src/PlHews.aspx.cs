/*
 * Code-behind for an admin page that shows and edits odds rows for one of two games, chosen by the
 * "gt" query value, and for one class id chosen by the "classid" query value. Page_Load checks the
 * game code and the admin login, fills the header labels from session and application state, and
 * hides parts of the page for admins whose level is not "0". On the first request it opens the
 * shared connection and calls tmplshow, which reads one view and pushes each row into controls
 * named after the row caption. ButOk_Click reads the edited odds from the hidden WagerTxt field
 * and updates them one by one through ClsDataManage, using the connection that Page_Load created
 * in the same request. Every handler reports errors as a JavaScript alert written into the
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class adminZ_MWebOter_WebSetup_PlHews : System.Web.UI.Page
{
    /// <summary>
    /// Created in Page_Load and shared by tmplshow and ButOk_Click; it stays null if Page_Load
    /// returns before creating it.
    /// </summary>
    private System.Data.OleDb.OleDbConnection myConnection;
    /// <summary>
    /// Default class id, replaced by the "classid" query value when one is given.
    /// </summary>
    public string mclassid = "25";
    /// <summary>
    /// Lowercased game code, set only after it passes the switch below; tmplshow returns without
    /// output while it is empty.
    /// </summary>
    private string mGT = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        
        try
        {
            // Without a game code the page is left with its controls unfilled.
            if (string.IsNullOrEmpty(Request.QueryString["gt"]))                                           //判断来源
            {
                return;
            }
            // Only "d3" and "p3" are accepted, in any letter case; any other value returns early.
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
            // Stored lowercased so that tmplshow and the update call receive "d3" even when the
            // query holds "D3".
            mGT = Request.QueryString["gt"].ToLower();
            
            this.WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkHews", "ClickChipChooseClose");
            myConnection = new System.Data.OleDb.OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass PageChk = new SystemItemClass(Application["TimeZone"].ToString());
            PageChk.SqlConn = Application["MySqlConn"].ToString();

            // If the verification call returns false, the rest of the page setup is skipped.
            if (!PageChk.Manage_Login_Verification(Page, Application["ManageLogoutUrl"].ToString())) return;

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");

            DateTime sWinDate;
            // Both games read the same D3 session keys for the last draw number and time.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            sWinDate = DateTime.Parse(Session["D3windate"].ToString());
            // The draw time is shown as month-day above hour:minute.
            Labtmwindate.InnerHtml = sWinDate.ToString("MM-dd") + "<br>" + sWinDate.ToString("HH:mm");

            // Non-zero admins lose the setup table. If the session stop flag is not "play", they
            // also lose the list.
            if (Session["AdminLevel"].ToString() != "0")
            {
                ////ID=0的管理员才能修改资料
                TSetupPl.Visible = false;
                if (Session["D3Stop"].ToString() != "play")
                {   
                    glist_table.Visible = false;
                    return;
                }
            }

            // A "classid" value that matches no case below leaves the caption and tabs unset, but
            // it is still used in the query.
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mclassid = Request.QueryString["classid"];
            }
                        
            // Each known id sets its caption text and marks the matching tab (page1 to page4) as
            // selected.
            switch (mclassid)
            {
                case "25":
                    LabCaption.Text = "佰拾个";
                    page1.Attributes.Add("class", "select_class");
                    break;
                case "26":
                    LabCaption.Text = "佰拾";
                    page2.Attributes.Add("class", "select_class");
                    break;
                case "27":
                    LabCaption.Text = "佰个";
                    page3.Attributes.Add("class", "select_class");
                    break;
                case "28":
                    LabCaption.Text = "拾个";
                    page4.Attributes.Add("class", "select_class");
                    break;
                default:
                    break;
            }

            // tmplshow uses this connection for its reader, so it must be open first. Rows are
            // only loaded when the request is not a postback.
            myConnection.Open();
            if (!IsPostBack)
            {   
               tmplshow(mclassid);
            }
            myConnection.Close();
        }
        catch (System.Data.OleDb.OleDbException eSql)
        {
            // Single quotes and CRLF are replaced so the message cannot end the JavaScript string
            // literal early.
            Response.Write("<script>alert('提示信息！ " + eSql.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }


    /// <summary>
    /// Picks a view from the game code and the "ltype" query value, reads the rows for the class
    /// and the session company number, and passes each row to ClsDataManage to draw its odds cell
    /// and money link.
    /// </summary>
    private void tmplshow(string tmClassId)
    {
        try
        {
            string myTableA = "";
            // "ltype" and "pct" must be in the query; if one is missing, ToString throws, and the
            // catch below turns that into an alert.
            string ltype = Request.QueryString["ltype"].ToString();
            string pct = Request.QueryString["pct"].ToString();
            string subshow = Session["SubShow"].ToString();
            
            // An unknown ltype keeps the game's "_a" view; an empty game code returns with nothing
            // drawn.
            switch (mGT)
            {
                case "d3":
                    myTableA = "v_d3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            myTableA = "v_d3type_a";
                            break;
                        case "LB":
                            myTableA = "v_d3type_b";
                            break;
                        case "LC":
                            myTableA = "v_d3type_c";
                            break;
                        case "LD":
                            myTableA = "v_d3type_d";
                            break;
                        case "LE":
                            myTableA = "v_d3type_E";
                            break;
                        case "LF":
                            myTableA = "v_d3type_F";
                            break;
                        case "LG":
                            myTableA = "v_d3type_G";
                            break;
                    }
                    break;
                case "p3":
                    myTableA = "v_p3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            myTableA = "v_p3type_a";
                            break;
                        case "LB":
                            myTableA = "v_p3type_b";
                            break;
                        case "LC":
                            myTableA = "v_p3type_c";
                            break;
                        case "LD":
                            myTableA = "v_p3type_d";
                            break;
                        case "LE":
                            myTableA = "v_p3type_E";
                            break;
                        case "LF":
                            myTableA = "v_p3type_F";
                            break;
                        case "LG":
                            myTableA = "v_p3type_G";
                            break;
                    }
                    break;
                default:
                    return;
            }

            // The view name always comes from the fixed list above. OLE DB binds "?" markers by
            // position, so the two AddWithValue calls must stay in this order.
            System.Data.OleDb.OleDbCommand myCommand = new System.Data.OleDb.OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop   FROM  " + myTableA + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
            myCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
            myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));

            // Passed unchanged to PlSetup_Edit_Show, both here and in ButOk_Click.
            string step = "0.1";
            System.Data.OleDb.OleDbDataReader myReader;
            myReader = myCommand.ExecuteReader();
            string myAdminLevel = Session["AdminLevel"].ToString();

            HyperLink MoneyBt;
            string tmTypeCaption, stopFlag, NewPl;


            ClsDataManage myApp = new ClsDataManage(Application["TimeZone"].ToString());
            myApp.SetMyConnection = myConnection;
            while (myReader.Read())
            {
                // Controls are found by the ids "HL"+caption and "TS"+caption. A caption with no
                // matching HyperLink gives null, the Text assignment throws, and no further rows
                // are drawn.
                MoneyBt = (HyperLink)this.FindControl("HL" + myReader["TmTypeCaption"].ToString());  
                MoneyBt.Text = "0";
                tmTypeCaption = myReader["TmTypeCaption"].ToString();
                stopFlag = myReader["TmTypeStop"].ToString();
                // Trailing zeros are dropped: 9.5000 becomes "9.5" and 10.000 becomes "10".
                NewPl = decimal.Parse(myReader["TmTypePl"].ToString()).ToString("0.###");

                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + tmTypeCaption);

                myApp.PlSetup_Edit_Show(myAdminLevel, TSCell, tmTypeCaption, stopFlag, NewPl, step);

                myApp.PlSetup_Money_Show(myAdminLevel, mGT, MoneyBt, tmTypeCaption, myReader["tmje"].ToString(), myReader["tmNumber"].ToString(), myReader["TmTypeId"].ToString(), ltype, pct, subshow);
            }

            myReader.Close();
        }

        catch (System.Data.OleDb.OleDbException eSql)
        {
            Response.Write("<script>alert('提示信息！ " + eSql.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Applies odds edits sent back in WagerTxt. Only admins at level "0" get past the first check.
    /// </summary>
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["AdminLevel"].ToString() != "0")
            {
                //ID=0的管理员才能修改资料
                return;
            }

            string myAdminLevel = Session["AdminLevel"].ToString();
            string[] PlData = new string[0];            //设新赔率
            string[] PlId = new string[0];              //设赔率ID
            
            string WagerRow = WagerTxt.Value;

            // The expected shape is "class@caption$odds;caption$odds#class@...", for example
            // "25@123$9.5;456$9.8#", which gives class 25 with two updates. Empty pieces from
            // trailing separators are skipped.
            PlData = WagerRow.Split('#');    //每次两个为一组 改过赔率的code +"@" 赔率 

            string classId = "";
            string itemText = "";
            string caption = "";
            string pl = "";
            string plA = "";
            // These odds values are passed as fixed constants on every update: plA as empty, the
            // others as "0".
            string plB = "0";
            string plC = "0";
            string plD = "0";
            string plE = "0";
            string plF = "0";
            string plG = "0";


            myConnection.Open();
            ClsDataManage myApp = new ClsDataManage(Application["TimeZone"].ToString());
            myApp.SetMyConnection = myConnection;
            
            string ltype = Request.QueryString["ltype"].ToString();
            // Passed by ref, so each update can change it. The new value redraws that cell and is
            // also the input for the next update.
            string stop = "0";
            string step = "0.1";
            foreach (string plco in PlData)
            {
                if (plco != "")
                {
                    // A group with no "@" gives IndexOf -1, and Substring throws. Updates already
                    // applied stay in place, and the rest of the groups are skipped.
                    classId = plco.Substring(0, plco.IndexOf("@"));
                    itemText = plco.Substring(plco.IndexOf("@") + 1);
                    PlId = itemText.Split(';');
                    foreach (string plsp in PlId)
                    {
                        if (plsp != "")
                        {
                            caption = plsp.Substring(0, plsp.IndexOf("$"));
                            pl = plsp.Substring(plsp.IndexOf("$") + 1);

                            bool updated = myApp.Ot_PlSetup_Update(Session["CoNo"].ToString(), myAdminLevel, mGT, classId, caption, ltype, pl, plA, plB, plC, plD, plE, plF, plG, ref stop);
                            // Only rows the update call reports as changed are redrawn. The others
                            // keep the markup they already have.
                            if (updated)              //返回显示
                            {
                                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + caption);
                                myApp.PlSetup_Edit_Show(myAdminLevel, TSCell, caption, stop, pl, step);

                            }
                        }
                    }
                }
             
            }

            myConnection.Close();
            // This confirmation is shown once the loop ends, even if some updates returned false.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
        }
        catch (System.Data.OleDb.OleDbException eSql)
        {
            Response.Write("<script>alert('提示信息！ " + eSql.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            // Runs after the success path and after either catch. Closing a connection that is
            // already closed does not throw.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }
}
