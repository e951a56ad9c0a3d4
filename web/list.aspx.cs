/*
 * Builds the classified-listings page: it reads site settings and the s (category), a (city), m
 * (price range) and p (page) query values, then builds HTML for the category, subcategory, city
 * and display-type menus as strings. Pinned messages (topstate ≥ 1) fill the leading slots of the
 * listing; each one occupies topstate slots. Normal messages (topstate 0) fill the rest, so the
 * code works out which pinned and normal rows belong to the requested page. One SqlConnection
 * serves every query in sequence, and each reader is closed before the next command runs. The
 * rendered messages go into messlist, and the same pager HTML goes into pagelist and pagelist1.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Win32;

public partial class list : System.Web.UI.Page
{
    /// <summary>
    /// Starts as city plus "分类信息" and is replaced with a category-based title when a category is
    /// selected.
    /// </summary>
    public string sWebTitle = "";
    public string sWebName = "", sWebDomain = "", sWebCity = "", sReUrl = "";
    /// <summary>
    /// Collects the HTML of every rendered message, pinned rows first and then normal rows, and is
    /// written into messlist at the end.
    /// </summary>
    public string allMessStr = "";
    /// <summary>
    /// Holds one li per top-level city, preceded by a "全部" item.
    /// </summary>
    public string sAddressSort = "";
    /// <summary>
    /// Copied straight from w.ad2 and w.ad9 with no further processing.
    /// </summary>
    public string sAd = "", sAd9 = "";
    /// <summary>
    /// sMSort holds li items for top-level categories. sSSort holds a complete wrapped block of
    /// subcategories and stays empty when no category is selected.
    /// </summary>
    public string sMSort = "", sSSort = "";
    /// <summary>
    /// Receive the two raw parts of a two-part price value, even when they are not numeric.
    /// </summary>
    public string m1 = "", m2 = "";
    /// <summary>
    /// Holds two li items, and the one that matches cs8 carries class "sour".
    /// </summary>
    public string sDisplayTypeSort = "";//输出显示类型菜单
    //信息列表页
    protected void Page_Load(object sender, EventArgs e)
    {
        // This default is overwritten by TryParse further down and only comes back through the
        // fallback there.
        int pageSize=48;//单页信息条数
        // tStateSum starts as the total of pinned slots and is later reused as the number of
        // pinned slots to skip before this page.
        int npageCount = 0, rpageCount = 0, tStateSum = 0;//第N页，第N页条数，置顶信息总条数
        // Filled by reference from tool.idToName; a nonzero result is treated as the parent
        // category id.
        int dNum = 0;
        // Maximum content characters in the box layout; it is cut to 48 or 36 when more contact
        // fields are shown.
        int messNum = 60;
        //读取基本信息：网站标题（标题所在城市），域名，城市名称，单页列表信息数
        webinfo w=new webinfo();
        // cName is used as the city prefix in every title variant.
        string cName = w.city;
        sAd = w.ad2;
        sAd9 = w.ad9;
        // This is the default title, used when no category is selected.
        this.sWebTitle = cName + "分类信息";
        this.sWebName = w.name;
        this.sWebDomain = " www." + w.domain;
        this.sWebCity = w.city;

        // TryParse writes 0 on failure, so the value is reset to 48. Zero and negative values are
        // also rejected, which keeps the later division and modulo by pageSize from dividing by
        // zero.
        if (!int.TryParse(w.s1, out pageSize) || pageSize < 1) { pageSize = 48; }
        // cs3 chooses the power filter further down. cs8 chooses the layout: "0" gives boxes and
        // any other value gives the list layout.
        string cs3 = w.s3;
        string cs8 = w.s8;

        //显示方式
        if (Request.Cookies["displaytype"] != null)
        {
            // The cookie replaces the site default as is, so any value other than "0" selects the
            // list layout.
            cs8 = Request.Cookies["displaytype"].Value;
        }
        //读取当前大类&小类
        //读取地区&价格选项
        string s = tool.requestStr("s");//小类信息
        // The city id is used as is in URLs, and it is quoted as a string in the message filter.
        string a = tool.requestStr("a");//地区信息
        // Expected as "low,high". It is validated only when split further down; elsewhere it is
        // copied into links unchanged.
        string m = tool.requestStr("m");//价格范围

        // "0" stands for no filter throughout the method, so empty values are normalized to it
        // first.
        if (s == "") { s = "0"; }
        if (a == "") { a = "0"; }
        if (m == "") { m = "0"; }
        int iCheck;
        // Only s and a are forced to be integers; a non-numeric value falls back to "0". m is not
        // checked here.
        if (!int.TryParse(s, out iCheck)) { s = "0"; }
        if (!int.TryParse(a, out iCheck)) { a = "0"; }
        //连接数据库
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        /**////连接打开
        conn.Open();
        //读取大类分类信息
        string sCurrMSort = "";//当前大类
        string sCurrSSort = "";//当前小类
        // Resolves the selected id into the main and sub category ids that the menus and the
        // filter choose between.
        if (s != "0")
        {
            sCurrMSort = s;
            dNum = 0;
            // The return value of this first call is discarded; the next line calls it again and
            // keeps the name.
            tool.idToName(s, ref dNum);
            this.sWebTitle = tool.idToName(s, ref dNum);
            // A nonzero dNum makes s a subcategory. For example, if s=12 comes back with dNum=3,
            // then sCurrMSort becomes "3" and sCurrSSort becomes "12".
            if (dNum != 0)
            {
                sCurrSSort = sCurrMSort;
                sCurrMSort = dNum.ToString();
                // The parent's name is placed in front of the subcategory name, giving parent +
                // child.
                this.sWebTitle = tool.idToName(dNum.ToString(), ref dNum) + this.sWebTitle;

               
            }
            // Example result: city + parent + child + "信息", or city + name + "信息" for a top-level
            // category.
            this.sWebTitle = cName + this.sWebTitle + "信息";
        }
        // Rows with sortid 0 are read as top-level categories, with the highest sortorder first.
        SqlCommand cmd = new SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc", conn);
        /**////读取数据库记录
        SqlDataReader DataReader = cmd.ExecuteReader();

        // Reused by every menu loop to hold either an empty string or the class attribute for the
        // selected item.
        string addSortCurrMSort = "";
        // The "全部" item links to s0 and keeps the current city and price; it is highlighted only
        // when no category is selected.
        if (sCurrMSort == "")
        {
            this.sMSort += "<li class=\"sour\"><a href=\"s0_a" + a + "_m" + m + "_p1.html\">全部</a></li>";
        }
        else
        {
            this.sMSort += "<li><a href=\"s0_a" + a + "_m" + m + "_p1.html\">全部</a></li>";
        }
        while (DataReader.Read())
        {
            addSortCurrMSort = "";
            // When a subcategory is selected, sCurrMSort holds its parent id, so the parent stays
            // highlighted in this menu.
            if (DataReader["id"].ToString() == sCurrMSort)
            {
                addSortCurrMSort = " class=\"sour\"";
            }
            // Every category link keeps a and m and resets the page to p1.
            this.sMSort += "<li" + addSortCurrMSort + "><a href=\"s" + DataReader["id"].ToString() + "_a" + a + "_m" + m + "_p1.html\">" + DataReader["sortname"].ToString() + "</a></li>";
        }
        // By default SqlConnection allows only one open reader at a time, so each reader must be
        // closed before the next ExecuteReader on conn.
        DataReader.Close();
        //读取小类
        if (sCurrMSort != "")
        {

            // The subcategory block is built only when a main category is known.
            this.sSSort = "<div class=\"item\"><label>详细：</label><ul class=\"sortul\">";

            if (sCurrSSort == "")
            {
                // "全部" here means the whole main category, so it links to sCurrMSort rather than
                // s0.
                this.sSSort += "<li class=\"sour\"><a href=\"/s" + sCurrMSort + "_a" + a + "_m" + m + "_p1.html\">全部</a></li>";
            }
            else
            {
                this.sSSort += "<li><a href=\"/s" + sCurrMSort + "_a" + a + "_m" + m + "_p1.html\">全部</a></li>";
            }


            // sCurrMSort comes either from the integer-checked s or from dNum.ToString(), so the
            // id placed in this query is numeric.
            cmd = new SqlCommand("select * from zenravel_sort where sortid=" + sCurrMSort + " order by sortorder desc", conn);
            /**////读取数据库记录
            DataReader = cmd.ExecuteReader();

            addSortCurrMSort = "";
            while (DataReader.Read())
            {
                addSortCurrMSort = "";
                // This highlights the chosen subcategory; when only a main category is selected,
                // sCurrSSort is empty and no child matches.
                if (DataReader["id"].ToString() == sCurrSSort)
                {
                    addSortCurrMSort = " class=\"sour\"";
                }
                this.sSSort += "<li" + addSortCurrMSort + "><a href=\"/s" + DataReader["id"].ToString() + "_a" + a + "_m" + m + "_p1.html\">" + DataReader["sortname"].ToString() + "</a></li>";
            }
            this.sSSort += "</ul><div class=\"clear\"></div></div>";
            DataReader.Close();
        }

        //bind address sort menu
        if (a == "0")
        {
            // City links keep s as it came in, which may be a subcategory id, so the category
            // choice survives a change of city.
            this.sAddressSort += "<li class=\"sour\"><a href=\"/s" + s + "_a0_m" + m + "_p1.html\">全部</a></li>";
        }
        else
        {
            this.sAddressSort += "<li><a href=\"/s" + s + "_a0_m" + m + "_p1.html\">全部</a></li>";
        }
        // Rows with qth8topid 0 are read as top-level cities, with the highest qth8order first.
        cmd = new SqlCommand("select * from zenravel_city where qth8topid=0 order by qth8order desc", conn);
        /**////读取数据库记录
        DataReader = cmd.ExecuteReader();
        addSortCurrMSort = "";
        while (DataReader.Read())
        {
            addSortCurrMSort = "";
            // a was normalized to "0" or an integer string earlier, so this string comparison
            // matches the row id text.
            if (DataReader["id"].ToString() == a)
            {
                addSortCurrMSort = " class=\"sour\"";
            }
            this.sAddressSort += "<li" + addSortCurrMSort + "><a href=\"/s" + s + "_a" + DataReader["id"].ToString() + "_m" + m + "_p1.html\">" + DataReader["qth8Name"].ToString() + "</a></li>";
        }
        DataReader.Close();
        // This is the last reader used for the menus; message readers are opened later on the same
        // connection.
        DataReader.Dispose();

        //显示方式菜单
        if (cs8 == "0")
        {
            // Each item calls changedisplaytype with 0 (方框, boxes) or 1 (列表, list), and the
            // highlight follows cs8, including a cookie override.
            this.sDisplayTypeSort = "<li class=\"sour\" onclick=\"changedisplaytype(0)\">方框</li><li onclick=\"changedisplaytype(1)\">列表</li>";
        }
        else
        {
            this.sDisplayTypeSort = "<li onclick=\"changedisplaytype(0)\">方框</li><li class=\"sour\" onclick=\"changedisplaytype(1)\">列表</li>";
        }

        //bind sql
        string sMessSqlWhere = "";//信息查询条件
        // This clause is the base of every message query: cs3 "0" allows only power=1, and any
        // other value excludes only power -1.
        if (cs3 == "0")
        {
            sMessSqlWhere = "power=1";
        }
        else
        {
            sMessSqlWhere = "power<>-1";
        }
        // s is already "0" or an integer string at this point, so this branch only decides which
        // sort column to filter on.
        if (s == "" || s == "0")
        {
            s = "0";
        }
        else if (sCurrSSort == "")
        {
            // A top-level category filters on the sort column.
            sMessSqlWhere += " and sort=" + s;
        }
        else
        {
            // A subcategory filters on the sort1 column.
            sMessSqlWhere += " and sort1=" + s;
        }
        if (a == "" || a == "0")
        {
            a = "0";
        }
        else
        {
            // The city id is compared as a quoted string value.
            sMessSqlWhere += " and address='" + a + "'";
        }
        if (m == "" || m == "0")
        {
            m = "0";
        }
        else
        {
            // A price filter is added only when m splits into exactly two parts and both parse as
            // numbers.
            string[] ms = m.Split(',');
            if (ms.Length == 2)
            {
                this.m1 = ms[0].ToString();
                this.m2 = ms[1].ToString();
                double price1, price2;
                // Invariant culture means '.' is the decimal separator whatever the server culture
                // is, both when parsing and when writing the numbers back.
                if (double.TryParse(this.m1, NumberStyles.Float, CultureInfo.InvariantCulture, out price1) && double.TryParse(this.m2, NumberStyles.Float, CultureInfo.InvariantCulture, out price2))
                {
                    // Both bounds are exclusive. For example, m="100,500" appends " and (price>100
                    // and price<500)", and a row priced exactly 100 is left out.
                    sMessSqlWhere += " and (price>" + price1.ToString(CultureInfo.InvariantCulture) + " and price<" + price2.ToString(CultureInfo.InvariantCulture) + ")";
                }
            }
        }
        // This is the only URL built with the literal MU as its price segment.
        this.sReUrl = "/s" + s + "_a" + a + "_mMU_p1.html";
        // Shared prefix for the pager links; "p" + page number + ".html" is appended to it later.
        string p_sMessUrl = "s" + s + "_a" + a + "_m" + m + "_";

        //分页状态初始化
        int currentPage = 1;
        int pageIndex = 0;//第N页
        int indexpage = 0;
        int rindexpage = 0;
        // A missing or bad p makes TryParse write 0, and the next line turns that into page 1.
        int.TryParse(tool.requestStr("p"), out currentPage);
        if (currentPage <= 0) { currentPage = 1; }


        // Each pinned row counts for topstate slots, so this sum is the number of slots pinned
        // rows take. With no matching rows, SUM returns DBNull, whose text is "", so TryParse
        // leaves 0.
        cmd = new SqlCommand("select sum(topstate) from zenravel_mess where topstate>=1 and " + sMessSqlWhere, conn);
        int.TryParse(cmd.ExecuteScalar().ToString(), out tStateSum);
        cmd = new SqlCommand("select count(*) from zenravel_mess where topstate=0 and " + sMessSqlWhere, conn);
        int messCount;
        int.TryParse(cmd.ExecuteScalar().ToString(), out messCount);
        // messCount is now the total number of slots (normal rows plus pinned slots), and the page
        // count is derived from it.
        messCount += tStateSum;

        // Pinned slots fill pages first. pageIndex is the last page holding pinned slots,
        // indexpage is how many it holds, and rindexpage is what remains there. Example: pageSize
        // 48 and 100 pinned slots give indexpage 4, pageIndex 3 and rindexpage 44.
        indexpage = tStateSum % pageSize;
        if (indexpage > 0)
        {
            pageIndex = tStateSum / pageSize + 1;
        }
        else
        {
            // An exact multiple fills that page completely: 96 slots give pageIndex 2, indexpage
            // 48 and rindexpage 0. With no pinned slots, pageIndex is 0, so every page takes the
            // normal-only path.
            pageIndex = tStateSum / pageSize;
            indexpage = pageSize;
        }
        rindexpage = pageSize - indexpage;
        int npageSize;
        // There are three cases: past the pinned pages, on the boundary page, or on a page made up
        // only of pinned slots.
        if (currentPage >= pageIndex)
        {
            if (currentPage > pageIndex)
            {
                // A page that is all normal rows skips the normal rows already shown: rindexpage
                // on the boundary page plus full pages after it. With the 100-slot example, page 5
                // skips 44 + (5-3-1)*48 = 92.
                npageSize = pageSize;
                npageCount = rindexpage + (currentPage - pageIndex - 1) * pageSize;
                rpageCount = 0;

            }
            else
            {
                // On the boundary page, the last indexpage pinned slots come first, then
                // rindexpage normal rows from the newest. tStateSum becomes the pinned slots to
                // skip, for example 100 - 4 = 96.
                npageSize = rindexpage;
                npageCount = 0;
                rpageCount = indexpage;
                tStateSum = tStateSum - indexpage;

            }
        }
        else
        {
            // A page made up only of pinned slots shows pageSize of them after skipping the
            // earlier pages; page 2 skips 48.
            npageSize = 0;
            npageCount = 0;
            rpageCount = pageSize;
            tStateSum = (currentPage - 1) * pageSize;

        }

        // bind rsql

        string rsql;
        if (rpageCount > 0)
        {
            // All pinned rows are fetched in display order, and the skipping happens while
            // reading, not in SQL.
            rsql = "select * from zenravel_mess where topstate>=1 and " + sMessSqlWhere + " order by topstate desc,id desc";
        }
        else
        {
            rsql = "";
        }

        //bind sql
        string nsql;
        if (npageSize > 0)
        {
            if (npageCount == 0)
            {
                // With nothing to skip, the newest npageSize normal rows fill the page.
                nsql = "select top " + npageSize.ToString() + " * from zenravel_mess where topstate=0 and " + sMessSqlWhere + " order by id desc";
            }
            else
            {
                // Finds the smallest id among the npageCount newest normal rows, which is the last
                // one already shown. The page then continues with ids strictly below it, in the
                // same id-descending order.
                string minInfo = "select min(id) from zenravel_mess where id in(select top " + npageCount.ToString() + " id from zenravel_mess where topstate=0 and " + sMessSqlWhere + " order by id desc)";
                SqlCommand cmdn = new SqlCommand(minInfo, conn);
                string maxId = cmdn.ExecuteScalar().ToString();
                // With maxId "0", the condition id<0 selects no rows, so the page shows no normal
                // items.
                if (maxId == "") { maxId = "0"; }//超出页数时没有记录
                nsql = "select top " + npageSize.ToString() + " * from zenravel_mess where id<" + maxId + " and topstate=0 and " + sMessSqlWhere + " order by id desc";
            }
        }
        else
        {
            nsql = "";
        }


        //bind rec
        if (rsql != "")
        {
            cmd = new SqlCommand(rsql, conn);
            DataReader = cmd.ExecuteReader();

            if (tStateSum > 0)
            {

                // Reads pinned rows and adds each row's topstate (1, 2 or 4) to i until the
                // skipped slots reach tStateSum. A row with any other topstate value adds nothing.
                for (int i = 0; i < tStateSum; )
                {
                    DataReader.Read();
                    if (DataReader["topstate"].ToString() == "4")
                    {
                        i = i + 4;
                    }
                    if (DataReader["topstate"].ToString() == "2")
                    {
                        i = i + 2;
                    }
                    if (DataReader["topstate"].ToString() == "1")
                    {
                        i = i + 1;
                    }
                }
            }

            if (cs8 == "0")
            {
                // i counts slots rather than rows; each branch below adds the slot size of the row
                // it renders.
                for (int i = 0; i < rpageCount; )
                {
                    DataReader.Read();
                    // Price text: "0" shows 面议; values below 10000 are shown as stored; larger
                    // values are divided by 10000 and followed by 万, so 25000 shows as 2.5万.
                    string sPrice = "<span>面议</span>";
                    if (DataReader["price"].ToString() != "0")
                    {
                        if (Convert.ToDouble(DataReader["price"].ToString()) < 10000)
                        {
                            sPrice = DataReader["price"].ToString();
                        }
                        else
                        {
                            sPrice = (Convert.ToDouble(DataReader["price"].ToString()) / 10000) + "<span>万</span>";
                        }
                    }
                    // The prefix is [sortname/sortname1]; rows with a picture also get the 图
                    // marker before the line break.
                    string virTitle = "[" + DataReader["sortname"].ToString() + "/" + DataReader["sortname1"].ToString() + "]<br />";
                    if (DataReader["pic"].ToString() != "")
                    {
                        virTitle = "[" + DataReader["sortname"].ToString() + "/" + DataReader["sortname1"].ToString() + "]" + "<span class=\"tu\">图</span><br />";
                    }
                    // Single-slot pinned rows use the compact box with contact details; two- and
                    // four-slot rows use larger boxes further down.
                    if ((DataReader["topstate"].ToString() != "2") && (DataReader["topstate"].ToString() != "4"))
                    {

                        string contact_tel = "";
                        string contact_qq = "";
                        string contact_tel_2 = "";
                        string contact_name = "<span>联系人：</span>匿名<br />";
                        int contactStatus = 0;
                        // Content length shrinks as contact fields are added: 60 characters with
                        // none or one field, 48 with two, 36 with all three. The name line does
                        // not count.
                        int smessNum = messNum;
                        if (DataReader["name"].ToString() != "")
                        {
                            contact_name = "<span>联系人：</span>" + DataReader["name"].ToString() + "<br />";
                        }

                        if (DataReader["tel"].ToString() != "")
                        {
                            contactStatus = contactStatus + 1;
                            // Clicking the number calls checktel with the raw tel value.
                            contact_tel = "<span>手&nbsp;&nbsp;机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + DataReader["tel"].ToString() + "')\">" + DataReader["tel"].ToString() + "</span><br />";
                        }
                        if (DataReader["qq"].ToString() != "")
                        {
                            contactStatus = contactStatus + 1;
                            contact_qq = "<span>&nbsp;&nbsp;Q&nbsp;Q：</span><a href=\"tencent://message/?uin=" + DataReader["qq"].ToString() + "&Site=" + this.sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + DataReader["qq"].ToString() + ":41\" /></a><br />";
                        }
                        if (DataReader["phone"].ToString() != "")
                        {
                            contactStatus = contactStatus + 1;
                            contact_tel_2 = "<span>电&nbsp;&nbsp;话：</span><span class=\"num\">" + DataReader["phone"].ToString() + "</span><br />";
                        }
                        if (contactStatus > 1)
                        {
                            smessNum = 48;
                        }
                        if (contactStatus > 2)
                        {
                            smessNum = 36;
                        }
                        // Content is converted from HTML to text, then cut to smessNum characters
                        // with ".." added.
                        string mess_content = tools.htmlToText(DataReader["content"].ToString());
                        if (mess_content.Length > smessNum)
                        {
                            mess_content = mess_content.Substring(0, smessNum) + "..";
                        }
                        // Titles are cut to their first 11 characters, with no ellipsis.
                        if (DataReader["title"].ToString().Length > 11)
                        {
                            virTitle += DataReader["title"].ToString().Substring(0, 11);
                        }
                        else
                        {
                            virTitle += DataReader["title"].ToString();
                        }
                        this.allMessStr = this.allMessStr + "<div class=\"messboxv10\">\n"

                            + "<div class=\"boxTitle\"><a href=\"/" + DataReader["id"].ToString() + ".html\" target=\"_blank\">" + virTitle + "</a></div>\n"

                            + "<div class=\"boxPrice\"><strong>￥</strong>" + sPrice + "</div>\n"

                            + "<div class=\"boxContent\">&nbsp;&nbsp;" + mess_content + "</div>\n"

                            + "<div class=\"boxContact\">" + contact_name + contact_tel + contact_tel_2 + contact_qq + "</div>\n"

                            + "<div class=\"boxDate\">" + Convert.ToDateTime(DataReader["date"].ToString()).ToString("MM月dd") + "/评论" + DataReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + DataReader["id"].ToString() + "\" target=\"_blank\">删除</a></div>"
                            + "</div>\n";
                        // A topstate-1 row uses one slot.
                        i = i + 1;
                    }
                    else
                    {
                        // Larger pinned boxes show the full title and the content without
                        // conversion, and they have no contact block.
                        virTitle = virTitle + DataReader["title"].ToString();
                        if (DataReader["topstate"].ToString() == "4")
                        {
                            // A four-slot box advances i by 4.
                            i = i + 4;
                            //bind rec
                            this.allMessStr = this.allMessStr + "<div class=\"messboxv40\">\n"
                                + "<div class=\"boxTitle\"><a href=\"/" + DataReader["id"].ToString() + ".html\" target=\"_blank\">" + virTitle + "</a></div>\n"
                                + "<div class=\"boxPrice\"><strong>￥</strong>" + sPrice + "</div>\n"
                                + "<div class=\"boxContent\">" + DataReader["content"].ToString() + "</div>\n"
                                + "<div class=\"boxDate\">" + Convert.ToDateTime(DataReader["date"].ToString()).ToString("MM月dd") + "/评论" + DataReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + DataReader["id"].ToString() + "\" target=\"_blank\">删除</a></div>"
                                + "</div>\n";
                        }
                        if (DataReader["topstate"].ToString() == "2")
                        {
                            // A two-slot box advances i by 2.
                            i = i + 2;
                            this.allMessStr = this.allMessStr + "<div class=\"messboxv20\">\n"
                                + "<div class=\"boxTitle\"><a href=\"/" + DataReader["id"].ToString() + ".html\" target=\"_blank\">" + virTitle + "</a></div>\n"
                                + "<div class=\"boxPrice\"><strong>￥</strong>" + sPrice + "</div>\n"
                                + "<div class=\"boxContent\">" + DataReader["content"].ToString() + "</div>\n"
                                + "<div class=\"boxDate\">" + Convert.ToDateTime(DataReader["date"].ToString()).ToString("MM月dd") + "/评论" + DataReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + DataReader["id"].ToString() + "\" target=\"_blank\">删除</a></div>"
                                + "</div>\n";
                        }
                    }

                }
            }
            else
            {
                // The loop's own +1 plus the adjustments below advance i by 1 for topstate 1, by 4
                // for topstate 4 and by 2 for any other value.
                for (int i = 0; i < rpageCount; i = i + 1)
                {
                    DataReader.Read();
                    if (DataReader["topstate"].ToString() == "1")
                    {

                    }
                    else if (DataReader["topstate"].ToString() == "4")
                    {
                        i = i + 3;
                    }
                    else
                    {
                        i = i + 1;

                    }
                    string sPrice = "<span>面议</span>";
                    if (DataReader["price"].ToString() != "0")
                    {
                        if (Convert.ToDouble(DataReader["price"].ToString()) < 10000)
                        {
                            sPrice = DataReader["price"].ToString();
                        }
                        else
                        {
                            sPrice = (Convert.ToDouble(DataReader["price"].ToString()) / 10000) + "<span>万</span>";
                        }
                    }
                    // In the list layout the category prefix has no line break and no 图 marker;
                    // the picture is shown as an image instead.
                    string virTitle = "[" + DataReader["sortname"].ToString() + "/" + DataReader["sortname1"].ToString() + "]";
                    if (DataReader["title"].ToString().Length > 11)
                    {
                        virTitle += DataReader["title"].ToString().Substring(0, 11);
                    }
                    else
                    {
                        virTitle += DataReader["title"].ToString();
                    }

                    // Rows without a pic value use the placeholder image.
                    string addSrc = "<img src=\"/images/nopic.gif\" alt=\"无图\" />";
                    if (DataReader["pic"].ToString() != "")
                    {
                        addSrc = "<img src=\"/" + DataReader["pic"].ToString() + "\" alt=\"" + DataReader["title"].ToString() + "\" />";
                    }
                    string contact_tel = "";
                    string contact_qq = "";
                    string contact_tel_2 = "";
                    // The list layout puts the contact fields on one line, separated by "/".
                    string contact_name = "<span>联系人：</span>匿名";
                    int contactStatus = 0;
                    int smessNum = messNum;
                    if (DataReader["name"].ToString() != "")
                    {
                        contact_name = "<span>联系人：</span>" + DataReader["name"].ToString();
                    }

                    if (DataReader["tel"].ToString() != "")
                    {
                        contact_tel = "&nbsp;<span>/</span>&nbsp;<span>手机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + DataReader["tel"].ToString() + "')\">" + DataReader["tel"].ToString() + "</span>";

                    }
                    if (DataReader["qq"].ToString() != "")
                    {
                        contact_qq = "&nbsp;<span>/</span>&nbsp;<a href=\"tencent://message/?uin=" + DataReader["qq"].ToString() + "&Site=" + this.sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + DataReader["qq"].ToString() + ":41\" /></a>";
                    }
                    if (DataReader["phone"].ToString() != "")
                    {

                        contact_tel_2 = "&nbsp;<span>/</span>&nbsp;<span>电话：</span><span class=\"num\">" + DataReader["phone"].ToString() + "</span>";
                    }


                    // This branch uses tools.noHtml and a fixed limit of 76 characters, whatever
                    // contacts are shown.
                    string mess_content = tools.noHtml(DataReader["content"].ToString());
                    if (mess_content.Length > 76)
                    {
                        mess_content = mess_content.Substring(0, 76) + "..";
                    }

                    // All pinned rows in the list layout use the mblv style and get ding.gif after
                    // the title.
                    string thisclass = "mblv";


                    this.allMessStr = this.allMessStr + "<div class=\"" + thisclass + "\">"
                        + "<div class=\"mblvPic\">" + addSrc + "</div>"
                        + "<div class=\"mblvTitle\"><a href=\"/" + DataReader["id"].ToString() + ".html\" target=\"_blank\">" + virTitle + "</a><img src=\"/images/ding.gif\" /></div>"
                        + "<div class=\"mblvPrice\"><strong>￥</strong>" + sPrice + "</div>\n"
                        + "<div class=\"mblvContent\">" + mess_content + "</div>"
                        + "<div class=\"mblvContact\">" + contact_name + contact_tel + contact_tel_2 + contact_qq + "</div>"
                        + "<div class=\"mblvDate\">" + Convert.ToDateTime(DataReader["date"].ToString()).ToString("MM月dd") + "/评论" + DataReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + DataReader["id"].ToString() + "\" target=\"_blank\">删除</a></div>"
                        + "</div>\n";
                }

            }
            // The reader is closed before the normal-row query opens a new one on conn.
            DataReader.Close();

        }
        //列出信息
        if (npageSize > 0)
        {
            cmd = new SqlCommand(nsql, conn);
            DataReader = cmd.ExecuteReader();
            // Starts at the number of pinned slots on this page, so the alternating styles
            // continue from where the pinned rows stopped.
            int virPageCount = rpageCount;

            if (cs8 == "0")
            {
                // Rows arrive already limited to npageSize by the top clause, so no slot counting
                // is needed here.
                while (DataReader.Read())
                {
                    string sPrice = "<span>面议</span>";
                    if (DataReader["price"].ToString() != "0")
                    {
                        if (Convert.ToDouble(DataReader["price"].ToString()) < 10000)
                        {
                            sPrice = DataReader["price"].ToString();
                        }
                        else
                        {
                            sPrice = (Convert.ToDouble(DataReader["price"].ToString()) / 10000) + "<span>万</span>";
                        }
                    }
                    string virTitle = "[" + DataReader["sortname"].ToString() + "/" + DataReader["sortname1"].ToString() + "]<br />";
                    if (DataReader["pic"].ToString() != "")
                    {
                        virTitle = "[" + DataReader["sortname"].ToString() + "/" + DataReader["sortname1"].ToString() + "]" + "<span class=\"tu\">图</span><br />";
                    }
                    string thisclass = "messbox";


                    string contact_tel = "";
                    string contact_qq = "";
                    string contact_tel_2 = "";
                    string contact_name = "<span>联系人：</span>匿名<br />";
                    int contactStatus = 0;
                    // The same contact-based length rules as the pinned compact box apply: 60, 48
                    // or 36 characters.
                    int smessNum = messNum;
                    if (DataReader["name"].ToString() != "")
                    {
                        contact_name = "<span>联系人：</span>" + DataReader["name"].ToString() + "<br />";
                    }

                    if (DataReader["tel"].ToString() != "")
                    {
                        contactStatus = contactStatus + 1;
                        contact_tel = "<span>手&nbsp;&nbsp;机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + DataReader["tel"].ToString() + "')\">" + DataReader["tel"].ToString() + "</span><br />";
                    }
                    if (DataReader["qq"].ToString() != "")
                    {
                        contactStatus = contactStatus + 1;
                        contact_qq = "<span>&nbsp;&nbsp;Q&nbsp;Q：</span><a href=\"tencent://message/?uin=" + DataReader["qq"].ToString() + "&Site=" + this.sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + DataReader["qq"].ToString() + ":41\" /></a><br />";
                    }
                    if (DataReader["phone"].ToString() != "")
                    {
                        contactStatus = contactStatus + 1;
                        contact_tel_2 = "<span>电&nbsp;&nbsp;话：</span><span class=\"num\">" + DataReader["phone"].ToString() + "</span><br />";
                    }
                    if (contactStatus > 1)
                    {
                        smessNum = 48;
                    }
                    if (contactStatus > 2)
                    {
                        smessNum = 36;
                    }
                    string mess_content = tools.htmlToText(DataReader["content"].ToString());
                    if (mess_content.Length > smessNum)
                    {
                        mess_content = mess_content.Substring(0, smessNum) + "..";
                    }
                    if (DataReader["title"].ToString().Length > 11)
                    {
                        virTitle += DataReader["title"].ToString().Substring(0, 11);
                    }
                    else
                    {
                        virTitle += DataReader["title"].ToString();
                    }

                    // Styles alternate in groups of four slots: slots 0–3 use messbox10, 4–7 use
                    // messbox11, and so on. With rpageCount 4, the first normal row gets
                    // messbox11.
                    if ((virPageCount / 4) % 2 != 1)
                    {
                        thisclass = "messbox10";
                    }
                    else
                    {
                        thisclass = "messbox11";
                    }

                    this.allMessStr = this.allMessStr + "<div class=\"" + thisclass + "\">\n"

                        + "<div class=\"boxTitle\"><a href=\"/" + DataReader["id"].ToString() + ".html\" target=\"_blank\">" + virTitle + "</a></div>\n"

                        + "<div class=\"boxPrice\"><strong>￥</strong>" + sPrice + "</div>\n"

                        + "<div class=\"boxContent\">&nbsp;&nbsp;" + mess_content + "</div>\n"

                        + "<div class=\"boxContact\">" + contact_name + contact_tel + contact_tel_2 + contact_qq + "</div>\n"

                        + "<div class=\"boxDate\">" + Convert.ToDateTime(DataReader["date"].ToString()).ToString("MM月dd") + "/评论" + DataReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + DataReader["id"].ToString() + "\" target=\"_blank\">删除</a></div>"
                        + "</div>\n";
                    // Advanced once per normal row, since each normal row uses one slot.
                    virPageCount = virPageCount + 1;

                }
            }
            else
            {
                while (DataReader.Read())
                {
                    string sPrice = "<span>面议</span>";
                    if (DataReader["price"].ToString() != "0")
                    {
                        if (Convert.ToDouble(DataReader["price"].ToString()) < 10000)
                        {
                            sPrice = DataReader["price"].ToString();
                        }
                        else
                        {
                            sPrice = (Convert.ToDouble(DataReader["price"].ToString()) / 10000) + "<span>万</span>";
                        }
                    }
                    string virTitle = "[" + DataReader["sortname"].ToString() + "/" + DataReader["sortname1"].ToString() + "]";
                    if (DataReader["title"].ToString().Length > 11)
                    {
                        virTitle += DataReader["title"].ToString().Substring(0, 11);
                    }
                    else
                    {
                        virTitle += DataReader["title"].ToString();
                    }

                    string addSrc = "<img src=\"/images/nopic.gif\" alt=\"无图\" />";
                    if (DataReader["pic"].ToString() != "")
                    {
                        addSrc = "<img src=\"/" + DataReader["pic"].ToString() + "\" alt=\"" + DataReader["title"].ToString() + "\" />";
                    }
                    string contact_tel = "";
                    string contact_qq = "";
                    string contact_tel_2 = "";
                    string contact_name = "<span>联系人：</span>匿名";
                    int contactStatus = 0;
                    int smessNum = messNum;
                    if (DataReader["name"].ToString() != "")
                    {
                        contact_name = "<span>联系人：</span>" + DataReader["name"].ToString();
                    }

                    if (DataReader["tel"].ToString() != "")
                    {
                        contact_tel = "&nbsp;<span>/</span>&nbsp;<span>手机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + DataReader["tel"].ToString() + "')\">" + DataReader["tel"].ToString() + "</span>";

                    }
                    if (DataReader["qq"].ToString() != "")
                    {
                        contact_qq = "&nbsp;<span>/</span>&nbsp;<a href=\"tencent://message/?uin=" + DataReader["qq"].ToString() + "&Site=" + this.sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + DataReader["qq"].ToString() + ":41\" /></a>";
                    }
                    if (DataReader["phone"].ToString() != "")
                    {

                        contact_tel_2 = "&nbsp;<span>/</span>&nbsp;<span>电话：</span><span class=\"num\">" + DataReader["phone"].ToString() + "</span>";
                    }


                    // Unlike the pinned list branch, this one uses htmlToText, with the same fixed
                    // limit of 76 characters.
                    string mess_content = tools.htmlToText(DataReader["content"].ToString());
                    if (mess_content.Length > 76)
                    {
                        mess_content = mess_content.Substring(0, 76) + "..";
                    }

                    string thisclass = "mbl";
                    // The list layout alternates on every row, and odd slot numbers get mbl01.
                    if (virPageCount % 2 == 1)
                    {
                        thisclass = "mbl01";
                    }


                    this.allMessStr = this.allMessStr + "<div class=\"" + thisclass + "\">"
                        + "<div class=\"mblPic\">" + addSrc + "</div>"
                        + "<div class=\"mblTitle\"><a href=\"/" + DataReader["id"].ToString() + ".html\" target=\"_blank\">" + virTitle + "</a></div>"
                        + "<div class=\"mblPrice\"><strong>￥</strong>" + sPrice + "</div>\n"
                        + "<div class=\"mblContent\">" + mess_content + "</div>"
                        + "<div class=\"mblContact\">" + contact_name + contact_tel + contact_tel_2 + contact_qq + "</div>"
                        + "<div class=\"mblDate\">" + Convert.ToDateTime(DataReader["date"].ToString()).ToString("MM月dd") + "/评论" + DataReader["comment"].ToString() + "/<a href=\"/delinfo/index.aspx?id=" + DataReader["id"].ToString() + "\" target=\"_blank\">删除</a></div>"
                        + "</div>\n";
                    // Keeps the odd/even alternation going across rows.
                    virPageCount = virPageCount + 1;

                }
            }
            DataReader.Close();
        }
        // All database reads are done here; the pager below uses only values already computed.
        conn.Close();
        conn.Dispose();

        this.messlist.InnerHtml = this.allMessStr + "<div class=\"clear\"></div>";
        //显示分页
        int addpageCount = messCount / pageSize;
        float addfpageCount = messCount % pageSize;
        if (addfpageCount > 0)
            addpageCount = addpageCount + 1;
        this.messlist.InnerHtml = this.allMessStr + "<div class=\"clear\"></div>";
        // The numbered window starts 6 pages before the current one (never below 1) and runs 11
        // pages further, capped at the last page. Page 10 of 30 gives 4..15, and page 2 gives
        // 1..12.
        int phalfNum = currentPage - 6;
        int phalfNum1 = 0, phalfNum2 = 0;
        if (phalfNum < 1)
        {
            phalfNum1 = 1;
        }
        else
        {
            phalfNum1 = phalfNum;
        }
        // With no messages, addpageCount is 0, so the window runs from 1 to 0 and no numbered
        // links are produced.
        if (phalfNum1 + 11 > addpageCount)
        {
            phalfNum2 = addpageCount;
        }
        else
        {
            phalfNum2 = phalfNum1 + 11;
        }
        // The header shows current/total, and the first-page link always targets p1.
        string listPage = "<div class=\"pageNum\">第" + currentPage + "/" + addpageCount + "页</div>"
            + "<div class=\"pageNum\"><a href=\"/" + p_sMessUrl + "p1.html\">首页</a></div>";
        for (int phalfi = phalfNum1; phalfi <= phalfNum2; phalfi = phalfi + 1)
        {
            if (phalfi == currentPage)
            {
                // Only the current page number gets the extra class "check".
                listPage = listPage + "<div class=\"pageNum check\"><a href=\"/" + p_sMessUrl + "p" + phalfi + ".html\">" + phalfi + "</a></div>";
            }
            else
            {
                listPage = listPage + "<div class=\"pageNum\"><a href=\"/" + p_sMessUrl + "p" + phalfi + ".html\">" + phalfi + "</a></div>";
            }
        }
        // The last-page link targets addpageCount and uses the same prefix, so the filters are
        // kept.
        listPage = listPage + "<div class=\"pageNum\"><a href=\"/" + p_sMessUrl + "p" + addpageCount + ".html\">尾页</a></div>";
        pagelist.InnerHtml = listPage;
        // The same pager HTML is placed in both pager containers.
        pagelist1.InnerHtml = listPage;
        conn.Close();
        conn.Dispose();

    }


}
