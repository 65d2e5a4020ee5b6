/*
 * Renders and edits per-item odds for one class of a three-digit lottery game: the "gt" query
 * value picks the game ("d3" or "p3") and "classid" picks the class. Page_Load checks the game and
 * the manager login, fills the header labels from session, and on a first load calls tmplshow.
 * tmplshow reads the class rows from a view chosen by game and "ltype", and ClsDataManage fills
 * each item's HL link and TS cell on the page. On postback, ButOk_Click parses the odds posted in
 * WagerTxt, saves each item and redraws its cell. mGT and myConnection are set by Page_Load and
 * used by both methods.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_WebOter_Pl3z : System.Web.UI.Page
{
    /// <summary>
    /// Default class when the query has no "classid"; it is passed to tmplshow as the tmClassId
    /// filter.
    /// </summary>
    public string mclassid = "03";

    /// <summary>
    /// Set in Page_Load to the lowercased "gt" value, so later code only ever sees "d3" or "p3"; it
    /// stays "" when Page_Load returns early.
    /// </summary>
    private string mGT = "";//判断传过来的是哪个游戏  是福彩还是体彩

    /// <summary>
    /// Created in Page_Load from the application connection string and opened only around each
    /// database use; ButOk_Click relies on Page_Load having created it earlier in the same request.
    /// </summary>
    private OleDbConnection myConnection;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            #region 判断是福彩还是体彩
            // With no "gt" value the page returns before the caption, connection or login check
            // are set up.
            if (string.IsNullOrEmpty(Request.QueryString["gt"]))
            {
                return;
            }

            // Matching is case-insensitive, so "P3" and "p3" both select the second game; any
            // other value returns before the login check.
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
            #endregion

            mGT = Request.QueryString["gt"].ToLower();//判断是彩票类型 D3 是福彩    P3 是体彩
            WebSetup_Pl_MenuToolsBar.ItmeChoose("LinkZ3", "ClickChipChooseClose");
            // The connection is created here, before the login check, so later handlers in this
            // request can use it even when the header code below returns early.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            //用户的权限管理
            SystemItemClass sm = new SystemItemClass(Application["TimeZone"].ToString());
            sm.SqlConn = Application["MySqlConn"].ToString();
            // When verification fails the method returns and nothing below runs, including the
            // header labels and the data load.
            if (!sm.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
            {
                return;
            }

            // The current time is shifted to the configured time zone and shown as month-day and
            // hour:minute.
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");
            Labtmwinno.InnerHtml = Session["D3winno"].ToString();
            // The stored draw time is split over two lines, e.g. 2024-03-05 21:30 shows as
            // "03-05", a line break, then "21:30".
            DateTime time1 = DateTime.Parse(Session["D3windate"].ToString());
            Labtmwindate.InnerHtml = time1.ToString("MM-dd") + "<br>" + time1.ToString("HH:mm");

            // Only level "0" sees the odds-setup area; every other level is also stopped here
            // while the game's stop flag is anything but "play".
            if (Session["AdminLevel"].ToString() != "0")
            {
                TSetupPl.Visible = false;

                #region 福彩已经停止
                if (Session["D3Stop"].ToString() != "play")
                {
                    glist_table.Visible = false;
                    return;
                }
                #endregion

            }

            #region 判断一级玩法
            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mclassid = Request.QueryString["classid"];
            }

            // The connection stays open only for tmplshow, which catches its own exceptions, so
            // the Close below is still reached when loading fails.
            myConnection.Open();
            // Data is loaded only on the first request; a postback keeps the values rendered
            // before or redrawn by ButOk_Click.
            if (!this.IsPostBack)
            {
                //计算当前一级游戏50个数字+5个带出值的合计赔率总额和
                tmplshow(mclassid);
            }
            myConnection.Close();


            #endregion

        }
        catch (OleDbException oleEx)
        {
            // Quotes and line breaks are replaced with spaces so the message fits inside the
            // single-quoted script string.
            Response.Write("<script>alert('提示信息！ "
                  + oleEx.Message.ToString().Replace("'", " ").Replace("\r\n", " ")
                  + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ "
                 + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")
                 + "')</script>");
        }
    }
    #region 计算当前一级游戏50个数字+5个带出值的合计赔率总额和

    private void tmplshow(string tmClassId)
    {
        try
        {
            string TableNmae = "";
            // A missing "ltype" or "pct" throws here and ends in the generic alert at the bottom
            // of this method.
            string ltype = Request.QueryString["ltype"].ToString();//ltype赔率等级 LA LB LC LD LE LF LG 等七个级别
            string Pct = Request.QueryString["pct"].ToString();//赔率百分比
            string SubShow = Session["SubShow"].ToString();


            // The game picks the view family; an "ltype" from LA to LG picks the view for that
            // level, and any other value keeps the "_a" view set just before the inner switch.
            // Matching on "ltype" is case-sensitive.
            switch (mGT)
            {
                case "d3":
                    TableNmae = "v_d3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            TableNmae = "v_d3type_a";
                            break;
                        case "LB":
                            TableNmae = "v_d3type_b";
                            break;
                        case "LC":
                            TableNmae = "v_d3type_c";
                            break;
                        case "LD":
                            TableNmae = "v_d3type_d";
                            break;
                        case "LE":
                            TableNmae = "v_d3type_E";
                            break;
                        case "LF":
                            TableNmae = "v_d3type_F";
                            break;
                        case "LG":
                            TableNmae = "v_d3type_G";
                            break;
                    }
                    break;
                case "p3":
                    TableNmae = "v_p3type_a";
                    switch (ltype)
                    {
                        case "LA":
                            TableNmae = "v_p3type_a";
                            break;
                        case "LB":
                            TableNmae = "v_p3type_b";
                            break;
                        case "LC":
                            TableNmae = "v_p3type_c";
                            break;
                        case "LD":
                            TableNmae = "v_p3type_d";
                            break;
                        case "LE":
                            TableNmae = "v_p3type_E";
                            break;
                        case "LF":
                            TableNmae = "v_p3type_F";
                            break;
                        case "LG":
                            TableNmae = "v_p3type_G";
                            break;
                    }
                    break;
                default:
                    return;
            }
            // The view name is concatenated in, but it is always one of the fixed names chosen
            // above; the class and company values go in as positional parameters.
            OleDbCommand myCommand = new OleDbCommand("SELECT " +
                                                            " TmTypeCaption,tmje,tmNumber,TmTypePl, TmTypePla," +
                                                            "  TmTypeId, TmClassId,TmTypeValue ,TmTypeStop " +
                                                            "  FROM  " + TableNmae +
                                                            " WHERE tmClassId =?" +
                                                            "  and  cono =?" +
                                                            "  ORDER By TmTypeCaption " +
                                                        "", myConnection);
            // OleDb binds "?" placeholders by position, so these two AddWithValue calls must stay
            // in the order of the placeholders in the WHERE clause.
            myCommand.Parameters.AddWithValue("@tmClassId", tmClassId);
            myCommand.Parameters.AddWithValue("@cono", Convert.ToString(Session["CoNo"]));
            string step = "1";
            OleDbDataReader myReader1 = myCommand.ExecuteReader();
            string AdminLevel = Session["AdminLevel"].ToString();
            ClsDataManage cd = new ClsDataManage(Application["TimeZone"].ToString());
            cd.SetMyConnection = myConnection;
            // Each row's TmTypeCaption must match an HL and a TS control on the page; if a control
            // is missing, FindControl returns null and the loop ends in the generic alert below.
            while (myReader1.Read())
            {
                //50个数字
                HyperLink myHL = (HyperLink)this.FindControl("HL" + myReader1["TmTypeCaption"].ToString());
                // The link starts at "0", and PlSetup_Money_Show then fills in the total for the
                // item.
                myHL.Text = "0";
                //AddNumber #+数字
                string TmTypeCaption = myReader1["TmTypeCaption"].ToString();
                //状态
                string TmTypeStop = myReader1["TmTypeStop"].ToString();
                //赔率
                string TmTypePl = decimal.Parse(myReader1["TmTypePl"].ToString()).ToString("0.###");

                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + TmTypeCaption);

                //0禁用 1启用
                //管理等级是0 不显示编辑图片  
                //不等于0 才显示  编辑图片
                cd.PlSetup_Edit_Show(AdminLevel, TSCell, TmTypeCaption, TmTypeStop, TmTypePl, step);
                //总共的合计金额
                //“00” 请  “根据赔率大小”来区分!
                //“50” 请  “根据赔率大小”来区分!
                //只有管理1级才显示
                cd.PlSetup_Money_Show(AdminLevel, mGT, myHL, TmTypeCaption
                                        , myReader1["tmje"].ToString()
                                        , myReader1["tmNumber"].ToString()
                                        , myReader1["TmTypeId"].ToString()
                                        , ltype, Pct, SubShow);

            }
            // The reader must be closed before Page_Load closes the connection.
            myReader1.Close();
        }
        catch (OleDbException oleEx)
        {
            Response.Write("<script>alert('提示信息！ "
                  + oleEx.Message.ToString().Replace("'", " ").Replace("\r\n", " ")
                  + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ "
                 + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")
                 + "')</script>");
        }
    }
    #endregion

    //自动赔率调漕
    protected void ButOk_Click(object sender, EventArgs e)
    {
        try
        {
            // Only level "0" gets past this check, so AdminLevel is always "0" below.
            if (Session["AdminLevel"].ToString() != "0")
            {
                return;
            }

            //代理商等级
            string AdminLevel = Session["AdminLevel"].ToString();
            // Example input "7@07$9.8;17$9.6#": splitting on '#' gives "7@07$9.8;17$9.6" and an
            // empty last item, which is skipped.
            string[] RowGPlS = { };
            string[] ColGPlS = { };

            //格式：数字@赔率子项$赔率;赔率子项$赔率#数字@赔率子项$赔率
            string WagerRow = WagerTxt.Value;
            RowGPlS = WagerRow.Split('#');

            // The hidden field is cleared at once, so later posts do not send the same odds again.
            WagerTxt.Value = "";
            string classId = "";
            string itemText = "";
            string tmTypeCaption = "";

            string TmPl = "";
            string plA = "";
            // These level values are sent unchanged on every update; only TmPl comes from the
            // post.
            string plB = "0";
            string plC = "0";
            string plD = "0";
            string plE = "0";

            // If Page_Load returned before creating myConnection, this call throws and ends in the
            // generic alert; the finally block checks for null before closing.
            myConnection.Open();
            ClsDataManage cd = new ClsDataManage(Application["TimeZone"].ToString());
            cd.SetMyConnection = myConnection;
            string ltype = Request.QueryString["ltype"].ToString();//A  B  C D E F G  对应赔率页面
            // Passed by ref, so after each update it holds the status returned for the item just
            // saved.
            string stop = "0";
            //赔率设置时该注单状态“正常”
            string step = "1";
            foreach (string RowGPl in RowGPlS)//“#” 为行分隔符，存储赔率项目
            {
                if (RowGPl != "")
                {
                    // From "7@07$9.8;17$9.6" the class is "7" and the items are "07$9.8" and
                    // "17$9.6". A row with no '@' makes IndexOf return -1, Substring throws, and
                    // the rows already saved stay saved.
                    classId = RowGPl.Substring(0, RowGPl.IndexOf("@"));//数字
                    itemText = RowGPl.Substring(RowGPl.IndexOf("@") + 1);//得到赔率子项和赔率
                    ColGPlS = itemText.Split(';');//用分号";"加以分隔开，存储不同的赔率子项和赔率
                    foreach (string ColGPl in ColGPlS)
                    {
                        if (ColGPl != "")
                        {
                            // "07$9.8" gives caption "07" and odds "9.8"; an item with no '$'
                            // throws in the same way as a row with no '@'.
                            tmTypeCaption = ColGPl.Substring(0, ColGPl.IndexOf("$"));//赔率子项
                            TmPl = ColGPl.Substring(ColGPl.IndexOf("$") + 1);//赔率
                            // Only the odds value varies per call; the other settings are sent as
                            // fixed defaults. stop comes back by ref and is shown as the
                            // cell's status in place of the stop flag.
                            bool updated = cd.Ot_PlSetup_Update(Session["CoNo"].ToString(),
                                       AdminLevel,
                                       mGT,//游戏类型D3/P3
                                       classId,//数字
                                       tmTypeCaption,
                                       ltype,//赔率等级A,B,C,D,E,F,G
                                       TmPl,
                                       plA,
                                       plB,
                                       plC,
                                       plD,
                                       plE,
                                       "0",
                                       "0",
                                       ref stop);

                            // A cell is redrawn only when the update reports success; on failure
                            // the page keeps its old value and no message is shown for that item.
                            if (updated)
                            {
                                //显示赔率文本及编辑状态
                                HtmlTableCell TSCell = (HtmlTableCell)this.FindControl("TS" + tmTypeCaption);
                                cd.PlSetup_Edit_Show(AdminLevel, TSCell, tmTypeCaption, stop, TmPl, step);
                            }

                        }

                    }
                }
            }

            myConnection.Close();
            // This alert appears after every row has been handled, even when some updates returned
            // false.
            Response.Write("<script>alert('提示信息！赔率提交完成！')</script>");

        }
        catch (OleDbException oleEx)
        {
            Response.Write("<script>alert('提示信息！ "
                  + oleEx.Message.ToString().Replace("'", " ").Replace("\r\n", " ")
                  + " ')</script>");
        }
        catch (Exception ex)
        {
            Response.Write("<script>alert('错误信息！ "
                 + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ")
                 + "')</script>");
        }
        finally
        {
            // The finally block also closes the connection after an exception from parsing or from
            // an update.
            if (myConnection != null)
            {
                myConnection.Close();
            }
        }
    }
}
