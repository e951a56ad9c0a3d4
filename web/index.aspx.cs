/*
 * Builds the site's home page in one Page_Load pass. It copies site settings from a webinfo object
 * into public string fields for the markup, then opens one SQL connection and runs a fixed
 * sequence of queries: the latest review of recently reviewed listings, top-level business
 * categories, up to twelve member cards, a message count for paging, then pinned messages followed
 * by unpinned ones. Each result is appended as HTML to a server control or a string field. A
 * running slot counter is shared between the two message queries, so the second one asks only for
 * the slots the first left unfilled.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

public class index : System.Web.UI.Page
{
    /// <summary>
    /// Of these controls, iblist, messlist, pagelist and link receive the HTML generated in
    /// Page_Load.
    /// </summary>
    protected inc_top top;
    protected System.Web.UI.HtmlControls.HtmlGenericControl iblist;
    protected System.Web.UI.HtmlControls.HtmlGenericControl messlist;
    protected System.Web.UI.HtmlControls.HtmlTableCell pagelist;
    protected System.Web.UI.HtmlControls.HtmlGenericControl link;
    protected inc_foot foot;

    /// <summary>
    /// Default excerpt length in characters for a message with zero or one contact method; it drops
    /// to 48 with two and to 36 with three.
    /// </summary>
    int contentCount1 = 60;
    /// <summary>
    /// These public strings are read by the page markup; each starts empty so a setting left
    /// unassigned renders nothing.
    /// </summary>
    public string sBizSortLi = "";
    public string sMSort = "";
    public string sAddressSort = "";
    public string sBizDiv = "";
    public string sJS = "";
    public string sWebTitle = "";
    public string sWebName = "";
    public string sWebKeywords = "";
    public string sWebDescription = "";
    public string sWebSitesay = "";
    public string sAd = "";
    public string sAd1 = "";
    public string sWebCity = "";
    public string sWebDomain = "";
    public string sAd9 = "";
    /// <summary>
    /// Per-row working values for the message loops; both are reset at the start of every row, so
    /// nothing carries over between rows.
    /// </summary>
    private int contentCount;
    private int contactCount;
    /// <summary>
    /// Only passed by ref to tool.idToName when a message has a picture; nothing else in this page
    /// reads it.
    /// </summary>
    private int sortid;
    /// <summary>
    /// Returns the HttpApplication that is handling the current request, taken from the page's
    /// HttpContext.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        tools.indexDomainJump();

        // Settings are read by use: s1 is parsed as the message count per page, s3 and s5 are
        // compared with "0" to limit messages and reviews to power=1 rows, and s7 picks the link
        // style for VIP members.
        webinfo md = new webinfo();
        sWebTitle = md.title;
        sWebKeywords = md.keywords;
        sWebDescription = md.description;
        sWebSitesay = md.sitesay;
        sAd = md.ad1;
        sAd9 = md.ad9;
        sAd1 = md.ad8;
        sWebCity = md.city;
        sWebDomain = md.domain;
        sWebName = md.name;
        string messno = md.s1;
        string messCheck = md.s3;
        string reviewCheck = md.s5;
        string u_url = md.s7;

        // The link markup from the settings is assigned as raw HTML.
        link.InnerHtml = md.link;


        
        //判断提示
        int tip = 0;
        if (Request.QueryString != null)
        {
            // The whole query string is parsed as one number, so "index.aspx?3" gives tip 3. Any
            // key=value form fails to parse and leaves tip at 0, which shows no alert.
            int.TryParse(Request.QueryString.ToString(), out tip);
            if (tip > 0)
            {
                // An empty string from tool.tpoint means the number has no message, and sJS stays
                // empty.
                string tipText = tool.tpoint(tip);
                if (tipText != "")
                {
                    // "\\n" puts a literal backslash-n into the script text, so the JavaScript
                    // alert shows a line break before the site name and domain.
                    tipText = tipText + "\\n" + sWebName + "(www." + sWebDomain + ")";
                    sJS = "alert(\"" + tipText + "\")";

                }
            }
        }

        // One connection serves every query below. Each reader is closed before the next command
        // runs, because a SqlConnection without multiple active result sets allows only one open
        // reader at a time.
        string constr = ConfigurationManager.ConnectionStrings["connstr"].ToString();
        SqlConnection myConnection = new SqlConnection(constr);
        myConnection.Open();


        SqlCommand myCommand;
        SqlDataReader myReader;
        string sql;

        string sSqlWhere = "";
        // With reviewCheck "0", only power=1 reviews are used; any other value uses all reviews.
        if (reviewCheck == "0")//是否允许游客查看
        {
            sSqlWhere = " where power=1";
        }
        //最新一行点评
        sql = "select top 6 * from zenravel_review where id in (select top 6 max(id) from zenravel_review" + sSqlWhere + " group by mid order by max(id) desc) order by id desc";
        // The inner query takes the highest review id per mid and keeps the six largest. The outer
        // query returns those reviews newest first, so the result is one latest review for each of
        // the six most recently reviewed listings.
        using (myCommand = new SqlCommand(sql, myConnection))
        {
            myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
             
                //显示
                string xxurl = "/" + myReader["mid"].ToString() + ".html";
                //取出关于这条信息的文字
                string messTitle = tools.getMidMess(myReader["mid"].ToString());
                // The listing title comes from tools.getMidMess and is cut to 13 by
                // tools.valiStrCount, the review text to 30; each entry links to /{mid}.html.
                iblist.InnerHtml += "<div class=\"divbox\"><div class=\"dbt01\"><a href=\"" + xxurl + "\" target=\"_blank\">" + tools.valiStrCount(messTitle, 13) + "</a></div>" +
                   "<span class=\"text\">评论：" + tools.valiStrCount(myReader["content"].ToString(), 30) + "</span></div>\n\r";
            }
            myReader.Close();
        }


        //查询分类
        sql = "select * from zenravel_bizsort where sortid=0 order by sortorder desc,id desc";
        // Only rows with sortid=0 are listed, ordered by sortorder and then id, both descending.
        using (myCommand = new SqlCommand(sql, myConnection))
        {
            myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                sBizSortLi += "<li class=\"ibizsort\"><a href=\"/biz/index.aspx?s1=" + myReader["id"].ToString() + "\" target=\"_blank\">" + myReader["sortname"].ToString() + "</a></li>";
            }
            myReader.Close();
            // Appended after the loop, so the "more" link is always last and still appears when
            // there are no category rows.
            sBizSortLi += "<li class=\"ibizsort\"><a href=\"/biz/index.aspx\" target=\"_blank\">更多>></a></li>";
        }

        //查询会员的图片
        sql = "select top 12 * from zenravel_user_list where power=0 and zenravel_num>200 order by zenravel_num desc, zenravel_vip desc,id desc";
        // Takes up to twelve members with power=0 and zenravel_num above 200, ranked by
        // zenravel_num, then VIP flag, then id, all descending.
        using (myCommand = new SqlCommand(sql, myConnection))
        {
            myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                string imgurl;
                // An empty picture field falls back to the placeholder image.
                if (myReader["zenravel_pic"].ToString() == "")
                {
                    imgurl = "/images/nopic.gif";
                }
                else
                {
                    imgurl = myReader["zenravel_pic"].ToString();
                }
                string gotourl = "/biz/show-" + myReader["id"].ToString() + ".html";

                if (myReader["zenravel_vip"].ToString() == "1")
                {
                    if (u_url == "0")
                    {
                        gotourl = "/company/company_" + myReader["id"].ToString() + ".html";
                    }
                    else
                    {
                        gotourl = "http://www." + myReader["zenravel_user_name"].ToString() + "." + sWebDomain;
                    }
                }
                if (myReader["zenravel_url"].ToString() != "")
                {
                    gotourl = myReader["zenravel_url"].ToString();
                }
                string tel = "";
                if (myReader["zenravel_tel"].ToString() != "")
                {
                    tel = myReader["zenravel_tel"].ToString();
                }
                // When both numbers are present, zenravel_phone overwrites zenravel_tel, so only
                // one number is shown.
                if (myReader["zenravel_phone"].ToString() != "")
                {
                    tel = myReader["zenravel_phone"].ToString();
                }

                // Each member becomes one table cell; the image and the name, cut to 11
                // characters, both use the same link.
                sBizDiv += "<td class=\"ibizbox\"><a href=\"" + gotourl + "\" target=\"_blank\"><img src=\"" + imgurl + "\" class=\"pic\" alt=\"" + myReader["zenravel_name"].ToString() + "的图标\" /></a>" +
                    "<div class=\"ibizname\"><a href=\"" + gotourl + "\" target=\"_blank\">" + tools.valiStrCount(myReader["zenravel_name"].ToString(), 11) + "</a><div>"
                    + "<div class=\"ibiztel\">" + tel + "</div></td>";
            }
            myReader.Close();
        }

        
        
        
        //显示信息
        int m_num = 48;
        // TryParse sets m_num to 0 on failure, so a non-numeric, zero or negative setting is reset
        // to 48 here.
        if (!int.TryParse(messno, out m_num) || m_num <= 0)
        {
            m_num = 48;
        }

        int pageTotal;
        // Counts every message, without the power or topstate filters used by the queries below.
        sql = "select count(*) from zenravel_mess";
        using (myCommand = new SqlCommand(sql, myConnection))
        {
            pageTotal = Convert.ToInt32(myCommand.ExecuteScalar());
        }
        // Ceiling division. With 100 rows and 48 per page, 100/48 is 2 with remainder 4, giving 3
        // pages; 96 rows give exactly 2, and 0 rows give 0.
        if (pageTotal % m_num == 0)
        {
            pageTotal = pageTotal / m_num;
        }
        else
        {
            pageTotal = pageTotal / m_num + 1;
        }

        sSqlWhere = "";
        // Both branches select pinned messages only (topstate>0); messCheck "0" also requires
        // power=1.
        if (messCheck == "0")//是否允许游客点评
        {
            sSqlWhere = " where power=1 and topstate>0";
        }
        else
        {
            sSqlWhere = " where topstate>0";
        }
        //查询置顶的
        int num = 0;
        // num counts layout slots, not rows. Topstate 4 takes four slots, 2 takes two, and any
        // other value takes one. Because the loop stops once num reaches m_num, a wide item can
        // push num past it: with m_num 48 and num 46, a topstate-4 row makes it 50.
        sql = "select top " + m_num.ToString() + " * from zenravel_mess" + sSqlWhere + " order by topstate desc, id desc";
        using (myCommand = new SqlCommand(sql, myConnection))
        {
            myReader = myCommand.ExecuteReader();
            while (myReader.Read() && num < m_num)
            {
                // Price "0" shows the negotiable label, values under 10000 are shown as stored,
                // and larger ones are divided into units of 万, so 25000 becomes 2.5万.
                string price = "<span>面议</span>";
                if (myReader["price"].ToString() != "0")
                {
                    if (Convert.ToDouble(myReader["price"].ToString()) < 10000)
                    {
                        price = myReader["price"].ToString();
                    }
                    else
                    {
                        price = Convert.ToDouble(myReader["price"].ToString()) / 10000 + "<span>万</span>";
                    }
                }
                // Category text comes from the sortname columns. Rows with a picture rebuild it
                // from the sort ids through tool.idToName and add the 图 marker.
                string class_name = "[" + myReader["sortname"].ToString() + "/" + myReader["sortname1"].ToString() + "]<br />";
                if (myReader["pic"].ToString() != "")
                {
                    class_name = "[" + tool.idToName(myReader["sort"].ToString(),ref sortid) + "/" + tool.idToName(myReader["sort1"].ToString(),ref sortid) + "]" + "<span class=\"tu\">图</span><br />";
                }

               string topStateString = "messbox";
                // Topstates 2 and 4 get wide boxes with full, unconverted content and no contact
                // block; every other pinned value gets a normal box like an unpinned message.
                if (myReader["topstate"].ToString() != "2" && myReader["topstate"].ToString() != "4")
                {
                    string contact_tel_2 = "";
                    string contact_qq = "";
                    string contact_tel = "";
                    string name = "<span>联系人：</span>匿名<br />";
                    // Both fields are reset here because they outlive the row.
                    contactCount = 0;
                    contentCount = contentCount1;
                    if (myReader["name"].ToString() != "")
                    {
                        name = "<span>联系人：</span>" + myReader["name"].ToString() + "<br />";
                    }
                    if (myReader["tel"].ToString() != "")
                    {
                        contactCount++;
                        contact_tel = "<span>手&nbsp;&nbsp;机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + myReader["tel"].ToString() + "')\">" + myReader["tel"].ToString() + "</span><br />";
                    }
                    if (myReader["qq"].ToString() != "")
                    {
                        contactCount++;
                        contact_qq = "<span>&nbsp;&nbsp;Q&nbsp;Q：</span><a href=\"tencent://message/?uin=" + myReader["qq"].ToString() + "&Site=" + sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + myReader["qq"].ToString() + ":41\" /></a><br />";
                    }
                    if (myReader["phone"].ToString() != "")
                    {
                        contactCount++;
                        contact_tel_2 = "<span>电&nbsp;&nbsp;话：</span><span class=\"num\">" + myReader["phone"].ToString() + "</span><br />";
                    }

                    // Both checks run in order, giving three contacts 36 characters and two
                    // contacts 48; zero or one contact keeps 60.
                    if (contactCount > 1)
                    {
                        contentCount = 48;
                    }
                    if (contactCount > 2)
                    {
                        contentCount = 36;
                    }
                    
                    // Tags are stripped before measuring, so the cut and the appended ".." apply
                    // to plain text only.
                    string cont = tools.htmlToText(myReader["content"].ToString());
                    if (cont.Length > contentCount)
                    {
                        cont = cont.Substring(0, contentCount) + "..";
                    }
                    // At most 12 title characters are appended after the category text.
                    if (myReader["title"].ToString().Length > 12)
                    {
                        class_name += myReader["title"].ToString().Substring(0, 12);
                    }
                    else
                    {
                        class_name += myReader["title"].ToString();
                    }

                    // Topstate 1 gets its own style. Other one-slot items alternate styles by rows
                    // of four slots: num 0–3 gives messbox10 and num 4–7 gives messbox11, because
                    // num is read before it is incremented.
                    if (myReader["topstate"].ToString() != "1")
                    {
                        if (num / 4 % 2 != 1)
                        {
                            topStateString = "messbox10";
                        }
                        else
                        {
                            topStateString = "messbox11";
                        }
                    }
                    else
                    {
                        topStateString = "messboxv10";
                    }
                    // The date shows as month and day with 月, followed by the comment count and a
                    // delete link to /delinfo with the message id.
                    messlist.InnerHtml += "<div class=\"" + topStateString + "\">\n" +
                            "<div class=\"boxTitle\"><a href=\"/" + myReader["id"].ToString() + ".html\" target=\"_blank\">" + class_name + "</a></div>\n" +
                            "<div class=\"boxPrice\"><strong>￥</strong>" + price + "</div>\n" +
                            "<div class=\"boxContent\">&nbsp;&nbsp;" + cont + "</div>\n" +
                            "<div class=\"boxContact\">" + name + contact_tel + contact_tel_2 + contact_qq + "</div>\n" +
                            "<div class=\"boxDate\">" + System.Convert.ToDateTime(myReader["date"].ToString()).ToString("MM月dd") + "/评论" + myReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + myReader["id"].ToString() + "\" target=\"_blank\">删除</a></div></div>\n";
                    num += 1;
                }
                else
                {
                    class_name += myReader["title"].ToString();

                    if (myReader["topstate"].ToString() == "4")
                    {
                        topStateString = "messboxv40";
                        // num advances by four before rendering, so this item counts as a full row
                        // of four slots in the stripe and limit arithmetic.
                        num += 4;
                        messlist.InnerHtml += "<div class=\"" + topStateString + "\">\n" +
                            "<div class=\"boxTitle\"><a href=\"/" + myReader["id"].ToString() + ".html\" target=\"_blank\">" + class_name + "</a></div>\n" +
                            "<div class=\"boxPrice\"><strong>￥</strong>" + price + "</div>\n" +
                            "<div class=\"boxContent\">" + myReader["content"].ToString() + "</div>\n" +
                            "<div class=\"boxDate\">" + System.Convert.ToDateTime(myReader["date"].ToString()).ToString("MM月dd") + "/评论" + myReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + myReader["id"].ToString() + "\" target=\"_blank\">删除</a></div></div>\n";
                    }
                    if (myReader["topstate"].ToString() == "2")
                    {
                        topStateString = "messboxv20";
                        // A topstate-2 item counts as two slots.
                        num += 2;
                        messlist.InnerHtml += "<div class=\"" + topStateString + "\">\n" +
                            "<div class=\"boxTitle\"><a href=\"/" + myReader["id"].ToString() + ".html\" target=\"_blank\">" + class_name + "</a></div>\n" +
                            "<div class=\"boxPrice\"><strong>￥</strong>" + price + "</div>\n" +
                            "<div class=\"boxContent\">" + myReader["content"].ToString() + "</div>\n" +
                            "<div class=\"boxDate\">" + System.Convert.ToDateTime(myReader["date"].ToString()).ToString("MM月dd") + "/评论" + myReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + myReader["id"].ToString() + "\" target=\"_blank\">删除</a></div></div>\n";
                    }
                }
            }
            myReader.Close();
        }
        //显示不置顶的
        if (m_num - num > 0)
        {
            // The same visibility rule is used for the unpinned query, limited to topstate=0.
            if (messCheck == "0")//是否允许游客点评
            {
                sSqlWhere = " where power=1 and topstate=0";
            }
            else
            {
                sSqlWhere = " where topstate=0";
            }
            // This runs only while slots remain and asks for exactly that many rows; with m_num 48
            // and 10 slots used, it selects the top 38.
            sql = "select top " + Convert.ToString(m_num - num) + " * from zenravel_mess" + sSqlWhere + " order by topstate desc, id desc";
            using (myCommand = new SqlCommand(sql, myConnection))
            {
                myReader = myCommand.ExecuteReader();
                // The loop has no num check because TOP already limits the row count.
                while (myReader.Read())
                {
                    string price = "<span>面议</span>";
                    if (myReader["price"].ToString() != "0")
                    {
                        if (Convert.ToDouble(myReader["price"].ToString()) < 10000)
                        {
                            price = myReader["price"].ToString();
                        }
                        else
                        {
                            price = Convert.ToDouble(myReader["price"].ToString()) / 10000 + "<span>万</span>";
                        }
                    }
                    string class_name = "[" + myReader["sortname"].ToString() + "/" + myReader["sortname1"].ToString() + "]<br />";
                    if (myReader["pic"].ToString() != "")
                    {
                        class_name = "[" + tool.idToName(myReader["sort"].ToString(), ref sortid) + "/" + tool.idToName(myReader["sort1"].ToString(), ref sortid) + "]" + "<span class=\"tu\">图</span><br />";
                    }

                    string contact_tel_2 = "";
                    string contact_qq = "";
                    string contact_tel = "";
                    string name = "<span>联系人：</span>匿名<br />";
                    contactCount = 0;
                    contentCount = contentCount1;
                    if (myReader["name"].ToString() != "")
                    {
                        name = "<span>联系人：</span>" + myReader["name"].ToString() + "<br />";
                    }
                    if (myReader["tel"].ToString() != "")
                    {
                        contactCount++;
                        contact_tel = "<span>手&nbsp;&nbsp;机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + myReader["tel"].ToString() + "')\">" + myReader["tel"].ToString() + "</span><br />";
                    }
                    if (myReader["qq"].ToString() != "")
                    {
                        contactCount++;
                        contact_qq = "<span>&nbsp;&nbsp;Q&nbsp;Q：</span><a href=\"tencent://message/?uin=" + myReader["qq"].ToString() + "&Site=" + sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + myReader["qq"].ToString() + ":41\" /></a><br />";
                    }
                    if (myReader["phone"].ToString() != "")
                    {
                        contactCount++;
                        contact_tel_2 = "<span>电&nbsp;&nbsp;话：</span><span class=\"num\">" + myReader["phone"].ToString() + "</span><br />";
                    }

                    if (contactCount > 1)
                    {
                        contentCount = 48;
                    }
                    if (contactCount > 2)
                    {
                        contentCount = 36;
                    }

                    string cont = tools.htmlToText(myReader["content"].ToString());
                    if (cont.Length > contentCount)
                    {
                        cont = cont.Substring(0, contentCount) + "..";
                    }
                    if (myReader["title"].ToString().Length > 12)
                    {
                        class_name += myReader["title"].ToString().Substring(0, 12);
                    }
                    else
                    {
                        class_name += myReader["title"].ToString();
                    }

                    string topStateString = "messbox";
                    // num continues from the pinned section, so the four-slot stripe pattern
                    // carries on without restarting.
                    if (num / 4 % 2 != 1)
                    {
                        topStateString = "messbox10";
                    }
                    else
                    {
                        topStateString = "messbox11";
                    }

                    messlist.InnerHtml += "<div class=\"" + topStateString + "\">\n" +
                           "<div class=\"boxTitle\"><a href=\"/" + myReader["id"].ToString() + ".html\" target=\"_blank\">" + class_name + "</a></div>\n" +
                           "<div class=\"boxPrice\"><strong>￥</strong>" + price + "</div>\n" +
                           "<div class=\"boxContent\">&nbsp;&nbsp;" + cont + "</div>\n" +
                           "<div class=\"boxContact\">" + name + contact_tel + contact_tel_2 + contact_qq + "</div>\n" +
                           "<div class=\"boxDate\">" + System.Convert.ToDateTime(myReader["date"].ToString()).ToString("MM月dd") + "/评论" + myReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + myReader["id"].ToString() + "\" target=\"_blank\">删除</a></div></div>\n";
                    num += 1;
                }
                myReader.Close();
            }
        }

        // Appended after both message sections, including when neither returned any rows.
        messlist.InnerHtml += "<div class=\"clear\"></div>";
        //显示页码
        string url;
        string pageCount;
        url = "s0_a0_m0_";
        pageCount = pageTotal.ToString();
        string sq;
        // Page 1 is always marked as current; the links use the fixed s0_a0_m0_ prefix with the
        // page number, as in /s0_a0_m0_p1.html.
        sq = "<div class=\"pageNum\">第1/" + pageCount + "页</div><div class=\"pageNum\"><a href=\"/" + url + "p1.html\">首页</a></div><div class=\"pageNum check\"><a href=\"/" + url + "p1.html\">1</a></div>";
        // Links for pages 2 through 12 are always written, whatever pageTotal is.
        for (int i = 2; i <= 12; i++)
        {
            sq = sq + "<div class=\"pageNum\"><a href=\"/" + url + "p" + i + ".html\">" + i + "</a></div>";
        }
        // The last-page link uses the computed pageTotal.
        sq += "<div class=\"pageNum\"><a href=\"/" + url + "p" + pageCount + ".html\">尾页</a></div>";
        pagelist.InnerHtml = sq;


        // The shared connection is closed and disposed only here, after every query has finished.
        myConnection.Close();
        myConnection.Dispose();
    }
}
