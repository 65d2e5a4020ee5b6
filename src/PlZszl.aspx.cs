/*
 * Drives an admin page that shows and edits per-item TmTypePl values and bet totals for one of two
 * game kinds, chosen by the "gt" query value "d3" or "p3". Page_Load checks gt, stores it in mGT,
 * runs the login check and fills the header labels from session values. For AdminLevel other than
 * "0" it hides the editing table, and on a first request it calls tmplshow for class ids 61, 62
 * and 63 while the shared myConnection is open. tmplshow picks a database view from mGT and the
 * "ltype" query value, then passes each row to ClsDataManage, which fills the cell and hyperlink
 * found by control ID. ButOk_Click parses the '#', '@', ';' and '$' encoded text in WagerTxt,
 * sends each field to Ot_PlSetup_Update and redraws the cell it changed, while most methods report
 * exceptions through a script alert rather than rethrowing.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class adminZ_WebOter_WebSetup_PlZszl : System.Web.UI.Page
{

    /// <summary>
    /// Created in Page_Load from Application["MySqlConn"] and shared by tmplshow, ButOk_Click and
    /// the update helpers. If Page_Load returns before creating it (missing or unknown gt), it is
    /// still null when ButOk_Click runs, and the exception that follows is reported by that
    /// handler's generic catch.
    /// </summary>
    OleDbConnection myConnection;
    /// <summary>
    /// Holds the lowercased "gt" value, which is only "d3" or "p3" once Page_Load passes its
    /// switch. While it stays empty, tmplshow returns at its default case without querying.
    /// </summary>
    private string mGT = "";

    //---程式進入判斷---//
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both catch blocks report through an alert and differ only in prefix text. OleDbException
        // must be caught first, because the general Exception catch would otherwise take it.
        try
        {
            // Without a gt value the page renders with no connection, no login check and no data
            // loaded.
            if (string.IsNullOrEmpty(Request.QueryString["gt"]))
                return;

            // ToLower makes the match case-insensitive, so "D3" is treated like "d3"; any other
            // value ends Page_Load at the default case.
            switch (Request.QueryString["gt"].ToLower())
            {
                case "d3": WebSetup_Pl_MenuToolsBar.GameCaption = "福彩"; break;
                case "p3": WebSetup_Pl_MenuToolsBar.GameCaption = "體彩"; break;
                default: return;
            }
            // The value is stored only after the switch accepts it, so mGT never holds an
            // unrecognised game code.
            mGT = Request.QueryString["gt"].ToLower();

            //---功能類別標點---//
            WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ36", "ClickChipChooseClose");

            //---資料庫連線宣告---//
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            //---加載管理者站台公用參數---//
            SystemItemClass Admin_Item = new SystemItemClass(Application["TimeZone"].ToString());
            Admin_Item.SqlConn = Application["MySqlConn"].ToString();

            //---管理者表單登入驗証---//
            if (!Admin_Item.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
                return;
            //---取得現在時間---//
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
            // The D3winno and D3windate session values are read for both game kinds. A missing
            // session entry makes ToString throw, and the generic catch turns that into an alert.
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            DateTime BetEndDateTime = DateTime.Parse(Session["D3windate"].ToString());
            // Splits the parsed date-time across two lines, month-day first and hour:minute below
            // it. DateTime.Parse uses the server's current culture to read the session text.
            Labtmwindate.InnerHtml = BetEndDateTime.ToString("MM-dd") + "<br>" + BetEndDateTime.ToString("HH:mm");

            //---對沖會員進入時關閉管理表單---//
            if (Session["AdminLevel"].ToString() != "0")
            {
                // Any AdminLevel other than "0" loses the edit table. If D3Stop is also not
                // "play", the list table is hidden too and the method stops before the connection
                // is opened.
                TSetupPl.Visible = false;
                if (Session["D3Stop"].ToString() != "play")
                {
                    glist_table.Visible = false;
                    return;
                }
            }

            //---開啟資料庫連線---//
            myConnection.Open();

            //---首次進入加載，防止表單POST回傳事件造成資料重新加載---//
            if (!IsPostBack)
            {
                // The three calls pair class ids with control-ID prefixes: 61 with "zs", 62 with
                // "zl" and 63 with none. These prefixes must match the HL/TS control IDs and the
                // prefixes ButOk_Click adds. On postbacks nothing is re-read here, and ButOk_Click
                // redraws only the cells it updates.
                tmplshow("61", "zs");
                tmplshow("62", "zl");
                tmplshow("63", "");
            }
            //---關閉資料庫連線---//
            myConnection.Close();
        }
        catch (OleDbException Ex)
        {
            // Single quotes and CRLF are replaced with spaces so the message stays inside the
            // single-quoted JavaScript string on one line.
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Reads tmplsetupauto rows for five fixed class ids and the session CoNo. For each row it
    /// builds an HtmlTableRow with a name cell and six right-aligned labels for TmPlB through
    /// TmPlG.
    /// </summary>
    private void PlDiffShow()
    {
        // The OR list is wrapped in parentheses in the query, so it is evaluated as one condition
        // before "and CoNo = ?" applies.
        string tmClassStr = "tmClassId ='14' or tmClassId ='15' or tmClassId ='19' or tmClassId ='20' or tmClassId ='24' ";

        //---使用DataReader取得資料，可以單向循序讀取提高效能---//
        OleDbCommand myCommand = new OleDbCommand("SELECT  SysId, TmClassId, TmClassName,  CoNo,  TmSetupAuto, TmJe,Round(TmPlB,3) as TmPlB,Round(TmPlC,3) as TmPlC,Round(TmPlD,3) as TmPlD,Round(TmPlE,3) as TmPlE,Round(TmPlF,3) as TmPlF,Round(TmPlG,3) as TmPlG  FROM tmplsetupauto where (" + tmClassStr + ") and CoNo = ?  Order by TmClassId ", myConnection);
        // OleDb binds ? placeholders by position, so the parameter name is ignored and the order
        // of Add calls must follow the placeholders. Convert.ToString turns a missing session
        // value into an empty string instead of throwing.
        myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        // The reader runs on the page's shared connection, so the caller must have opened it
        // first.
        OleDbDataReader myDataReader = myCommand.ExecuteReader();
        HtmlTableRow tempRow;
        HtmlTableCell tempCell;
        Label tempLabel;
        int i = 0;
        while (myDataReader.Read())
        {
            //---動態加儲存格，並設顯示資料值---//
            tempRow = new HtmlTableRow();

            //---单元格---//
            tempCell = new HtmlTableCell();
            tempCell.Attributes.Add("class", "m_mem_ed");
            tempCell.InnerHtml = myDataReader["TmClassName"].ToString();
            // The name cell's ID uses the running index i, while the label IDs below use
            // tmClassId, so each label ID is unique per class.
            tempCell.ID = "TmClassName" + i;
            tempRow.Controls.Add(tempCell);

            tempCell = new HtmlTableCell();
            tempCell.Align = "right";
            tempLabel = new Label();
            tempLabel.ID = "TmPlB" + myDataReader["tmClassId"].ToString();
            tempLabel.Width = Unit.Pixel(50);
            // SQL rounds to three places and "0.###" drops trailing zeros: 1.500 shows as "1.5"
            // and 2.000 as "2". A NULL column gives an empty string, which makes decimal.Parse
            // throw; this method has no catch, so the exception goes to the caller.
            tempLabel.Text = decimal.Parse(myDataReader["TmPlB"].ToString()).ToString("0.###");
            tempCell.Controls.Add(tempLabel);
            tempRow.Controls.Add(tempCell);

            tempCell = new HtmlTableCell();
            tempCell.Align = "right";
            tempLabel = new Label();
            tempLabel.ID = "TmPlC" + myDataReader["tmClassId"].ToString();
            tempLabel.Width = Unit.Pixel(50);
            tempLabel.Text = decimal.Parse(myDataReader["TmPlC"].ToString()).ToString("0.###");
            tempCell.Controls.Add(tempLabel);
            tempRow.Controls.Add(tempCell);

            tempCell = new HtmlTableCell();
            tempCell.Align = "right";
            tempLabel = new Label();
            tempLabel.ID = "TmPlD" + myDataReader["tmClassId"].ToString();
            tempLabel.Width = Unit.Pixel(50);
            tempLabel.Text = decimal.Parse(myDataReader["TmPlD"].ToString()).ToString("0.###");
            tempCell.Controls.Add(tempLabel);
            tempRow.Controls.Add(tempCell);

            tempCell = new HtmlTableCell();
            tempCell.Align = "right";
            tempLabel = new Label();
            tempLabel.ID = "TmPlE" + myDataReader["tmClassId"].ToString();
            tempLabel.Width = Unit.Pixel(50);
            tempLabel.Text = decimal.Parse(myDataReader["TmPlE"].ToString()).ToString("0.###");
            tempCell.Controls.Add(tempLabel);
            tempRow.Controls.Add(tempCell);

            tempCell = new HtmlTableCell();
            tempCell.Align = "right";
            tempLabel = new Label();
            tempLabel.ID = "TmPlF" + myDataReader["tmClassId"].ToString();
            tempLabel.Width = Unit.Pixel(50);
            tempLabel.Text = decimal.Parse(myDataReader["TmPlF"].ToString()).ToString("0.###");
            tempCell.Controls.Add(tempLabel);
            tempRow.Controls.Add(tempCell);

            tempCell = new HtmlTableCell();
            tempCell.Align = "right";
            tempLabel = new Label();
            tempLabel.ID = "TmPlG" + myDataReader["tmClassId"].ToString();
            tempLabel.Width = Unit.Pixel(50);
            tempLabel.Text = decimal.Parse(myDataReader["TmPlG"].ToString()).ToString("0.###");
            tempCell.Controls.Add(tempLabel);
            tempRow.Controls.Add(tempCell);
            // The row gets the m_rig class and mouse handlers that call the client-side light_bar
            // function with 'clk', 'ovr' or 'out'.
            tempRow.Attributes.Add("class","m_rig");
            tempRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
            tempRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
            tempRow.Attributes.Add("onmouseout", "light_bar(this,'out')");
            i++;
        }
        // The reader is closed only after the loop finishes normally.
        myDataReader.Close();
    }

    /// <summary>
    /// Fills the display for one class id. vtmClass is the prefix that, joined with each row's
    /// TmTypeCaption, names the HL hyperlink and TS cell to update.
    /// </summary>
    private void tmplshow(string tmClassId,string vtmClass)
    {
        // Declared outside the try so the finally block can close it whichever path the method
        // leaves by.
        OleDbDataReader myDataReader = null;
        try
        {
            string viewName ="";
            // Both ltype and pct are required. A missing value makes ToString throw, and the
            // generic catch below reports it as an alert.
            string ltype = Request.QueryString["ltype"].ToString();
            string pct = Request.QueryString["pct"].ToString();
            string lSubShow = Session["SubShow"].ToString();
            // Each game kind starts from its "_a" view, so an unrecognised ltype falls back to
            // type A. An unknown mGT returns before any query is built.
            switch (mGT)
            {
                case "d3":
                    viewName = "v_d3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            viewName = "v_d3type_a";
                            break;
                        case "LB":
                            viewName = "v_d3type_b"; 
                            break;
                        case "LC":
                            viewName = "v_d3type_c";
                            break;
                        case "LD":
                            viewName = "v_d3type_d";
                            break;
                        case "LE":
                            viewName = "v_d3type_E";
                            break;
                        case "LF":
                            viewName = "v_d3type_F";
                            break;
                        case "LG":
                            viewName = "v_d3type_G";
                            break;
                    }
                    break;
                case "p3":
                    viewName = "v_p3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            viewName = "v_p3type_a";
                            break;
                        case "LB":
                            viewName = "v_p3type_b";
                            break;
                        case "LC":
                            viewName = "v_p3type_c";
                            break;
                        case "LD":
                            viewName = "v_p3type_d";
                            break;
                        case "LE":
                            viewName = "v_p3type_E";
                            break;
                        case "LF":
                            viewName = "v_p3type_F";
                            break;
                        case "LG":
                            viewName = "v_p3type_G";
                            break;
                    }
                    break;
                default: return;
            }

            //---使用DataReader取得資料，可以單向循序讀取提高效能---//
            OleDbCommand myCommand = new OleDbCommand("SELECT  TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla,  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop   FROM  " + viewName + " WHERE tmClassId = ?  and  cono = ?  ORDER By TmTypeCaption ", myConnection);
            myCommand.Parameters.AddWithValue("@tmClassId", tmClassId ?? "");
            myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));

            // Class ids 61 and 62 use a step of 1 and 63 uses 5; any other id keeps 0.5. The step
            // is handed to PlSetup_Edit_Show with each row.
            string step = "0.5";
            switch (tmClassId)
            {
                case "61": 
                    step = "1"; 
                    break;
                case "62": 
                    step = "1";
                    break;
                case "63": 
                    step = "5";
                    break;
            }
            myDataReader = myCommand.ExecuteReader();

            // AdminLevel is read once before the loop and passed to both ClsDataManage calls for
            // every row.
            string AdminLevel = Session["AdminLevel"].ToString();
            ClsDataManage OTDataMange = new ClsDataManage(Application["TimeZone"].ToString());
            // ClsDataManage gets the same connection that the open reader is using.
            OTDataMange.SetMyConnection = myConnection;
            while (myDataReader.Read())
            {
                //---動態加儲存格，並設顯示資料值---//
                HyperLink MoneyBt;
                // Example: vtmClass "zs" and caption "X" look up "HLzsX". If no such control
                // exists, FindControl returns null and setting Text throws. The catch then ends
                // the loop, so the remaining rows are not drawn.
                MoneyBt = (HyperLink)this.FindControl("HL" + vtmClass + myDataReader["TmTypeCaption"].ToString());
                // The text is reset to "0" for each row before PlSetup_Money_Show receives the
                // link.
                MoneyBt.Text = "0";
                string TmCaption = myDataReader["TmTypeCaption"].ToString();
                string TmTypeStop = myDataReader["TmTypeStop"].ToString();
                // Same trailing-zero trimming as elsewhere: a stored 9.500 is passed on as "9.5".
                string TmTypePl = decimal.Parse(myDataReader["TmTypePl"].ToString()).ToString("0.###");
                HtmlTableCell tempCell = (HtmlTableCell)this.FindControl("TS" + vtmClass + TmCaption);

                //---后台赔率显示---//
                OTDataMange.PlSetup_Edit_Show(AdminLevel, tempCell, vtmClass + TmCaption, TmTypeStop, TmTypePl, step);
                //---单注最高限额---//
                OTDataMange.PlSetup_Money_Show(AdminLevel, mGT, MoneyBt, vtmClass + TmCaption, myDataReader["tmje"].ToString(), myDataReader["tmNumber"].ToString(), myDataReader["TmTypeId"].ToString(), ltype, pct, lSubShow);

            }
            // Closes the reader on the normal path; the finally block covers the exception path.
            myDataReader.Close();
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
            // Closing an already-closed reader has no effect, so closing it both here and in the
            // try is harmless.
            if (myDataReader != null)
            {
                myDataReader.Close();
            }
        }
    }

    /// <summary>
    /// Rewrites the inner HTML of cell "TS" + TmCaption. AdminLevel "0" gets the value, a text
    /// input and plus/minus links, using the Show_PlStop class when TmTypeStop is "1" and show_Pl
    /// otherwise. Every other level gets the value alone. A cell that cannot be found makes
    /// InnerHtml throw, and the catch reports it.
    /// </summary>
    private void plValueBrowse(string AdminLevel, string TmCaption, string TmTypeStop, string TmTypePl, string step)
    {
        try
        {
            HtmlTableCell tempCell = (HtmlTableCell)this.FindControl("TS" + TmCaption);

            if (AdminLevel == "0")
            {
                if (TmTypeStop == "1")
                {
                    // step is written straight into the JavaScript call, so it must be a plain
                    // numeric literal. A step of "0.5" produces addition('X',0.5) and
                    // addition('X',-0.5).
                    tempCell.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td ><span id=\"Lab" + TmCaption + "\" class=\"Show_PlStop\">" + TmTypePl + "</span></td><td ><input  id=\"TxtEditPl" + TmCaption + "\" type=\"text\" style=\"WIDTH: 35px\" /></td><td ><A href=\"javascript:addition('" + TmCaption + "'," + step + ")\"><img src=\"../images/2.gif\" /></A><br /><A href=\"javascript:addition('" + TmCaption + "',-" + step + ")\"><img src=\"../images/1.gif\" /></A></td></tr></table>";
                }
                else
                {
                    // Same markup as the stopped case apart from the show_Pl class on the value
                    // span.
                    tempCell.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td ><span id=\"Lab" + TmCaption + "\" class=\"show_Pl\">" + TmTypePl + "</span></td><td ><input  id=\"TxtEditPl" + TmCaption + "\" type=\"text\" style=\"WIDTH: 35px\" /></td><td ><A href=\"javascript:addition('" + TmCaption + "'," + step + ")\"><img src=\"../images/2.gif\" /></A><br /><A href=\"javascript:addition('" + TmCaption + "',-" + step + ")\"><img src=\"../images/1.gif\" /></A></td></tr></table>";
                }
            }
            else
            {
                // Non-zero levels get no input or step links, so the value is read-only.
                tempCell.InnerHtml = " <table border=0  cellspacing=0 cellpadding=0> <tr> <td class=\"show_Pl\">" + TmTypePl + "</td></tr></table>";
            }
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
    /// Sets the text and link of hyperlink "HL" + TmCaption from a bet count and amount. Which
    /// parts appear depends on lpct, and whether the link works depends on the session SubShow
    /// flag.
    /// </summary>
    private void tmjeshow(string AdminLevel, string TmCaption, string vtmje, string vtmNumber, string vTmTypeId, string ltype, string lpct, string lSubShow)
    {
        try
        {
            HyperLink tempLabel;
            tempLabel = (HyperLink)this.FindControl("HL" + TmCaption);
                       
            // "1" shows only the count and "2" only the amount. "0" and any other value show both,
            // so count "3" with amount "150" gives "3/150".
            switch (lpct)
            {
                case "0": 
                    tempLabel.Text = vtmNumber + "/" + vtmje; 
                    break;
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

            //---對沖會員---//
            if (lSubShow == "1" && AdminLevel != "0")
            {
                tempLabel.NavigateUrl = "";
            }
            else
            {
                tempLabel.NavigateUrl = "ztoday_chip.aspx?TmTypeId=" + vTmTypeId + "&ltype=" + ltype;
            }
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
    /// Saves edits posted in WagerTxt for AdminLevel "0" only. Other levels return before the
    /// connection is opened or any text is parsed.
    /// </summary>
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            //---判斷權限---//
            if (Session["AdminLevel"].ToString() != "0")
                return;

            // The guard above means this is always "0" here.
            string AdminLevel = Session["AdminLevel"].ToString();

            //---今輸入文職賠率为16.935@HLzhe1_A$1.236;@HLzhc1_A$1234;1#17.935@HLzhe1_A$1.236;@HLzhc1_A$1234;#---//
            //---#代表一顆球;@代表一欄位;$代表一賠率---//

            string[] BallGroup = new string[0];
            string[] ItemGroup = new string[0];

            //---停用狀態---//
            string TmTypeStop = "0";

            //---碰球号与球賠率------//
            string BallId = "";
            // Holds the part of a group after its first '@', which is the ';'-separated list of
            // field/value items.
            string ItemStr = "";//完整的餘字段資料

            //---各個欄位----//
            string PlFieldname = "";
            string PlValue = "";
            // PlA through PlG are never assigned in this method, so each Ot_PlSetup_Update call
            // receives them as empty strings.
            string PlA = "";
            string PlB = "";
            string PlC = "";
            string PlD = "";
            string PlE = "";
            string PlF = "";
            string PlG = "";
            
            //---開始處理賠率---//
            
            //---遍取輸入參數，取得賠率資訊，每一欄為一大陣列索引---//
            string SearchStr = WagerTxt.Value;
            // Example: "61@a$1.5;b$2;#" splits into "61@a$1.5;b$2;" and a trailing empty string,
            // which the check below skips.
            BallGroup = SearchStr.Split('#');

            //---開啟資料庫連線---//
            myConnection.Open();
            // The ClsDataManage instance shares the connection opened just above.
            ClsDataManage data = new ClsDataManage(Application["TimeZone"].ToString());
            data.SetMyConnection = myConnection;
            string ltype = Request.QueryString["ltype"].ToString();
            // step is declared outside the loop and changed only for ids 61, 62 and 63. After a 61
            // group, a later group with another id keeps step 1 rather than 0.5.
            string step = "0.5";

            foreach (string BallGroupStr in BallGroup)
            {
                // A group without '@' gives IndexOf -1, so Substring throws. The catch then stops
                // all later groups, while updates already made stay in place.
                if (BallGroupStr != "")
                {
                    //---get every ballid 1、2、3---//
                    BallId = BallGroupStr.Substring(0, BallGroupStr.IndexOf("@"));
                    //---a三星@HLzhe1_A$1.236;@HLzhc1_A$1234---//
                    ItemStr = BallGroupStr.Substring(BallGroupStr.IndexOf("@") + 1);
                    // Example: "a$1.5;b$2;" becomes "a$1.5", "b$2" and an empty string, which is
                    // skipped.
                    ItemGroup = ItemStr.Split(';');

                    //---小阵列索引取得並處理每一個欄位---//
                    foreach (string ItemGroupStr in ItemGroup)
                    {

                        // An item without '$' also throws in Substring and ends processing the
                        // same way as a group without '@'.
                        if (ItemGroupStr != "") //---@LblaB1_A$0---//
                        {
                            // Example: "a$1.5" gives field name "a" and value "1.5".
                            PlFieldname = ItemGroupStr.Substring(0, ItemGroupStr.IndexOf("$"));
                            PlValue = ItemGroupStr.Substring(ItemGroupStr.IndexOf("$") + 1);

                            //---if success update it---//
                            if (data.Ot_PlSetup_Update(Session["CoNo"].ToString(), AdminLevel, mGT, BallId, PlFieldname, ltype, PlValue, PlA, PlB, PlC, PlD, PlE, PlF, PlG, ref TmTypeStop))
                            {
                                //---欄位名稱加上類別前綴---//
                                switch (BallId)
                                {
                                    // The prefixes mirror the vtmClass values tmplshow uses for
                                    // the same class ids, so FindControl below finds the same TS
                                    // cell drawn at load time.
                                    case "61":
                                        PlFieldname = "zs" + PlFieldname;
                                        break;
                                    case "62":
                                        PlFieldname = "zl" + PlFieldname;
                                        break;
                                    case "63":
                                        PlFieldname = "" + PlFieldname;
                                        break;
                                }
                                
                                switch (BallId)
                                {
                                    case "61": 
                                        step = "1"; break;
                                    case "62": 
                                        step = "1";
                                        break;
                                    case "63": 
                                        step = "5";
                                        break;
                                }

                                // The cell is only looked up and redrawn when the update reports
                                // success.
                                HtmlTableCell tempCell = (HtmlTableCell)this.FindControl("TS" + PlFieldname);

                                data.PlSetup_Edit_Show(AdminLevel, tempCell, PlFieldname, TmTypeStop, PlValue, step);
                            }
                        }
                    }
                }
            }
            // The finally block closes the connection again; Close on an already-closed
            // OleDbConnection does nothing.
            myConnection.Close();

            // The completion alert is shown even if some Ot_PlSetup_Update calls returned false.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");
        }
        catch (OleDbException Ex)
        {
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
        finally
        {
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }

    }

    //---檢查數值---//
    private bool IsSqlNumber(params string[] values)
    {
        // Accepts only digits with an optional leading sign and decimal point, read with the
        // invariant culture. "1.5" and "-2" pass, but "1,5", "1e3", " 1" and an empty string fail.
        // With no arguments the loop does not run and the result is true.
        decimal number;
        foreach (string value in values)
        {
            if (!decimal.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out number))
                return false;
        }
        return true;
    }

    //---更新賠率---//
    private bool TmplUpdateA(string AdminLevel, string tmClassId, string TmCaption, string vTmType, string TmPl, string lPlAValue, string lPlBValue, string lPlCValue, string lPlDValue, string lPlEValue, string lPlFValue, string lPlGValue)
    {
        // Updates the TmTypePlA group of columns in p3type for one caption and class, either as a
        // stop or clear flag or as numbers written into the SQL text. It redraws cell caption +
        // "A" with a step of "0.01" after a change.
        try
        {
            // f names the single column written when lPlAValue is not "0"; myWhere holds the SET
            // list for the grouped update.
            string f = "TmTypePlA";

            string myWhere = "";
            string tmplfld = TmPl;
            switch (vTmType)
            {
                case "LA":
                    f = "TmTypePlA";
                    // In LA the entered value is the base and each other level adds its own
                    // offset. Example: value 9.5 with B offset 0.2 sets TmTypePlA_b to 9.5+(0.2) =
                    // 9.7.
                    myWhere = "TmTypePlA =" + tmplfld + ",TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "),TmTypePlA_e =" + tmplfld + "+(" + lPlEValue + "),TmTypePlA_f =" + tmplfld + "+(" + lPlFValue + "),TmTypePlA_g =" + tmplfld + "+(" + lPlGValue + ") ";
                    break;
                case "LB":
                    f = "TmTypePlA_b";
                    // In LB the entered value is the B level: the base is the value minus the B
                    // offset, and every level adds its own offset minus B's. Example: value 9.7, B
                    // 0.2, C 0.5 gives A 9.5, b 9.7 and c 10.0. The LC to LG branches follow the
                    // same pattern with their own offset.
                    myWhere = "TmTypePlA =" + tmplfld + "-(" + lPlBValue + "),TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlBValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlBValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlBValue + "),TmTypePlA_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlBValue + "),TmTypePlA_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlBValue + "),TmTypePlA_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlBValue + ") ";
                    break;
                case "LC":
                    f = "TmTypePlA_c";
                    myWhere = "TmTypePlA =" + tmplfld + "-(" + lPlCValue + "),TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlCValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlCValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlCValue + "),TmTypePlA_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlCValue + "),TmTypePlA_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlCValue + "),TmTypePlA_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlCValue + ") ";
                    break;
                case "LD":
                    f = "TmTypePlA_d";
                    myWhere = "TmTypePlA =" + tmplfld + "-(" + lPlDValue + "),TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlDValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlDValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlDValue + "),TmTypePlA_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlDValue + "),TmTypePlA_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlDValue + "),TmTypePlA_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlDValue + ") ";
                    break;
                case "LE":
                    f = "TmTypePlA_E";
                    myWhere = "TmTypePlA =" + tmplfld + "-(" + lPlEValue + "),TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlEValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlEValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlEValue + "),TmTypePlA_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlEValue + "),TmTypePlA_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlEValue + "),TmTypePlA_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlEValue + ") ";
                    break;
                case "LF":
                    f = "TmTypePlA_F";
                    myWhere = "TmTypePlA =" + tmplfld + "-(" + lPlFValue + "),TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlFValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlFValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlFValue + "),TmTypePlA_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlFValue + "),TmTypePlA_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlFValue + "),TmTypePlA_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlFValue + ") ";
                    break;
                case "LG":
                    f = "TmTypePlA_G";
                    myWhere = "TmTypePlA =" + tmplfld + "-(" + lPlGValue + "),TmTypePlA_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlGValue + "),TmTypePlA_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlGValue + "),TmTypePlA_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlGValue + "),TmTypePlA_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlGValue + "),TmTypePlA_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlGValue + "),TmTypePlA_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlGValue + ") ";
                    break;
            }

            string vTmTypeStop = "0";
            //---超额删号---//
            string myUpdateTmType = "";

            // A leading "A" or "B", in either case, sets or clears all seven stop flags; anything
            // else is taken as a number. An empty TmPl makes Substring throw, so the method
            // returns false.
            switch (TmPl.Substring(0, 1).ToUpper())
            {
                case "A":
                    myUpdateTmType = "update p3type  set TmTypeStop = 1,TmTypeStop_B = 1,TmTypeStop_C = 1,TmTypeStop_D = 1, TmTypeStop_E = 1,TmTypeStop_F = 1,TmTypeStop_G = 1  where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    vTmTypeStop = "1";
                    // Only the redraw sees the value with its letter removed; the flag updates do
                    // not use the value at all.
                    TmPl = TmPl.Substring(1);
                    break;
                case "B":
                    myUpdateTmType = "update p3type  set TmTypeStop = 0,TmTypeStop_B = 0,TmTypeStop_C = 0,TmTypeStop_D = 0, TmTypeStop_E = 0,TmTypeStop_F = 0,TmTypeStop_G = 0  where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    vTmTypeStop = "0";
                    TmPl = TmPl.Substring(1);
                    break;
                default:
                    //---中阶赔率要一起更---//
                    if (lPlAValue == "0")
                    {
                        // Every value that is joined into the SQL text must pass IsSqlNumber
                        // first. If any fails, the method returns false without running a query.
                        if (!IsSqlNumber(tmplfld, lPlBValue, lPlCValue, lPlDValue, lPlEValue, lPlFValue, lPlGValue))
                            return false;
                        myUpdateTmType = "update p3type  set " + myWhere + " where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    }
                    else
                    {
                        if (!IsSqlNumber(tmplfld))
                            return false;
                        myUpdateTmType = "update p3type  set " + f + " =" + tmplfld + "  where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    }
                    break;
            }

            // The three ? placeholders bind in order: caption, class id, then cono.
            OleDbCommand myCommand = new OleDbCommand(myUpdateTmType, myConnection);
            myCommand.Parameters.AddWithValue("@TmTypeCaption", TmCaption ?? "");
            myCommand.Parameters.AddWithValue("@tmClassId", tmClassId ?? "");
            myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            // The cell is redrawn only when at least one row changed, but the method returns true
            // even when none did.
            if (myCommand.ExecuteNonQuery() > 0)
            {
                string TmCurValue = "0.01";

                plValueBrowse(AdminLevel, TmCaption + "A", vTmTypeStop, TmPl, TmCurValue);
            }
            return true;
        }
        catch (OleDbException ex)
        {
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }



    /// <summary>
    /// Works like TmplUpdateA, but on the TmTypePl group of columns and with a step of "0.5" for
    /// the redraw.
    /// </summary>
    private bool TmplUpdate(string AdminLevel, string tmClassId, string TmCaption, string vTmType, string TmPl, string lPlAValue, string lPlBValue, string lPlCValue, string lPlDValue, string lPlEValue, string lPlFValue, string lPlGValue)
    {
        try
        {
            string f = "TmTypePl";

            string myWhere = "";
            string tmplfld = TmPl;
            switch (vTmType)
            {
                case "LA":
                    f = "TmTypePl";
                    myWhere = "TmTypePl =" + tmplfld + ",TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "),TmTypePl_e =" + tmplfld + "+(" + lPlEValue + "),TmTypePl_f =" + tmplfld + "+(" + lPlFValue + "),TmTypePl_g =" + tmplfld + "+(" + lPlGValue + ") ";
                    break;
                case "LB":
                    f = "TmTypePl_b";
                    myWhere = "TmTypePl =" + tmplfld + "-(" + lPlBValue + "),TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlBValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlBValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlBValue + "),TmTypePl_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlBValue + "),TmTypePl_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlBValue + "),TmTypePl_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlBValue + ") ";
                    break;
                case "LC":
                    f = "TmTypePl_c";
                    myWhere = "TmTypePl =" + tmplfld + "-(" + lPlCValue + "),TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlCValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlCValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlCValue + "),TmTypePl_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlCValue + "),TmTypePl_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlCValue + "),TmTypePl_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlCValue + ") ";
                    break;
                case "LD":
                    f = "TmTypePl_d";
                    myWhere = "TmTypePl =" + tmplfld + "-(" + lPlDValue + "),TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlDValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlDValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlDValue + "),TmTypePl_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlDValue + "),TmTypePl_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlDValue + "),TmTypePl_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlDValue + ") ";
                    break;
                case "LE":
                    f = "TmTypePl_E";
                    myWhere = "TmTypePl =" + tmplfld + "-(" + lPlEValue + "),TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlEValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlEValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlEValue + "),TmTypePl_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlEValue + "),TmTypePl_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlEValue + "),TmTypePl_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlEValue + ") ";
                    break;
                case "LF":
                    f = "TmTypePl_F";
                    myWhere = "TmTypePl =" + tmplfld + "-(" + lPlFValue + "),TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlFValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlFValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlFValue + "),TmTypePl_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlFValue + "),TmTypePl_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlFValue + "),TmTypePl_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlFValue + ") ";
                    break;
                case "LG":
                    f = "TmTypePl_G";
                    myWhere = "TmTypePl =" + tmplfld + "-(" + lPlGValue + "),TmTypePl_b =" + tmplfld + "+(" + lPlBValue + "-" + lPlGValue + "),TmTypePl_c =" + tmplfld + "+(" + lPlCValue + "-" + lPlGValue + "),TmTypePl_d =" + tmplfld + "+(" + lPlDValue + "-" + lPlGValue + "),TmTypePl_E =" + tmplfld + "+(" + lPlEValue + "-" + lPlGValue + "),TmTypePl_F =" + tmplfld + "+(" + lPlFValue + "-" + lPlGValue + "),TmTypePl_G =" + tmplfld + "+(" + lPlGValue + "-" + lPlGValue + ") ";
                    break;
            }
       
            string vTmTypeStop = "0";
            //---超额删号---//
            string myUpdateTmType = "";
            // A leading "A" or "B", in either case, sets or clears all seven stop flags; anything
            // else is taken as a number. An empty TmPl throws in Substring, so the method returns
            // false.
            switch (TmPl.Substring(0, 1).ToUpper())
            {
                case "A":
                    myUpdateTmType = "update p3type  set TmTypeStop = 1,TmTypeStop_B = 1,TmTypeStop_C = 1,TmTypeStop_D = 1, TmTypeStop_E = 1,TmTypeStop_F = 1,TmTypeStop_G = 1  where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    vTmTypeStop = "1";
                    TmPl= TmPl.Substring(1);
                    break;
                case "B":
                    myUpdateTmType = "update p3type  set TmTypeStop = 0,TmTypeStop_B = 0,TmTypeStop_C = 0,TmTypeStop_D = 0, TmTypeStop_E = 0,TmTypeStop_F = 0,TmTypeStop_G = 0  where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    vTmTypeStop = "0";
                    TmPl = TmPl.Substring(1);
                    break;
                default:
                    //---中阶赔率要一起更---//
                    if (lPlAValue == "0")
                    {
                        // Every value that goes into the SQL text must pass IsSqlNumber. Otherwise
                        // the method returns false before any command is built.
                        if (!IsSqlNumber(tmplfld, lPlBValue, lPlCValue, lPlDValue, lPlEValue, lPlFValue, lPlGValue))
                            return false;
                        myUpdateTmType = "update p3type  set " + myWhere + " where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    }
                    else
                    {
                        if (!IsSqlNumber(tmplfld))
                            return false;
                        myUpdateTmType = "update p3type  set " + f + " =" + tmplfld + "  where TmTypeCaption  = ? and tmClassId = ? and  cono = ?";
                    }
                    break;
            }

            // The three ? placeholders bind in order: caption, class id, then cono.
            OleDbCommand myCommand = new OleDbCommand(myUpdateTmType, myConnection);
            myCommand.Parameters.AddWithValue("@TmTypeCaption", TmCaption ?? "");
            myCommand.Parameters.AddWithValue("@tmClassId", tmClassId ?? "");
            myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            if (myCommand.ExecuteNonQuery() > 0)
            {
                string TmCurValue = "0.5";

                // Only class ids 61 and 62 are redrawn, using the same "zs" and "zl" prefixes as
                // tmplshow. Other ids still return true without touching the page.
                switch (tmClassId)
                {
                    case "61":
                        plValueBrowse(AdminLevel, "zs" + TmCaption, vTmTypeStop, TmPl, TmCurValue);
                        break;
                    case "62":
                        plValueBrowse(AdminLevel, "zl" + TmCaption, vTmTypeStop, TmPl, TmCurValue);
                        break;
                }                                  
            }
            return true;
        }
        catch (OleDbException ex)
        {
            Response.Write("<script>alert('提示信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }
    }

}
