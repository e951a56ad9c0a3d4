/*
 * Builds a business-listing page from three query values: s1 (category), ct (area) and pn (page
 * number). It renders a top-level category menu, a sub-category menu and an area menu as HTML
 * strings kept in public fields. It then loads up to showCount matching rows from
 * zenravel_user_list into a DataSet and pages them in memory. The where clause grows step by step:
 * power=0 is always present, a category condition is added when s1 is set and an area condition
 * when ct is set, and the matching @s1/@ct values are bound just before Fill. The listing and
 * pager HTML are written into the bizList, pageList and pageList1 controls.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

public partial class biz_index : System.Web.UI.Page
{
    //分页
    string pn = tools.requestDate("pn");
    //获取URL
    public string s1 = tools.requestDate("s1");
    /// <summary>
    /// Area value from the query. Page_Load later replaces it with its URL-encoded form once an
    /// area is chosen, while cityValue keeps the raw text for the SQL parameter.
    /// </summary>
    public string ct = tools.requestDate("ct");
    public string sWebCity = "";
    public string sWebName = "";
    public string sWebDomain = "";
    /// <summary>
    /// Upper bound on rows fetched. Because paging runs over the fetched rows only, there are at
    /// most ceil(5000 / 21) = 239 pages.
    /// </summary>
    int showCount = 5000;
    int pagesize = 21;//每页显示个数
    public string bizTitle = "商家分类";
    public string bizsortHtml = "";
    public string sMainSort = "";
    public string sSSort = "";
    public string sAddressSort = "";
    public string sAd = "";
    public string sAd2 = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo wi = new webinfo();
        sWebCity = wi.city;
        sWebName = wi.name;
        sWebDomain = wi.domain;
        sAd = wi.ad4;
        sAd2 = wi.ad5;
        string s7 = wi.s7;
        bizsortHtml = tools.getTemplate("/template/bizsort.html");

        // Query-string prefix shared by every pager link; it is built before ct is URL-encoded, so
        // it carries the raw values.
        string pageUrl = "s1=" + s1 + "&ct=" + ct;
        //获取URL分类参数
        string sortid = "0", sortid2 = "0";
        // Further conditions are appended to this with "and", so power=0 is always part of the
        // filter.
        string whereStr = " where power=0";

        //如果是分类获取子类ID
        if (pn == "") { pn = "1"; }

        if (s1 != "")
        {
            sortid = s1;
            bizTitle = tool.bizIdToName(s1);
            // One @s1 placeholder matches either of two category columns; its value is bound to
            // the list query only when s1 is non-empty, just before Fill.
            whereStr += " and (zenravel_sort=@s1 or zenravel_sort_1=@s1)";
            SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand cmdwebinfo = new SqlCommand("select top 1 * from zenravel_bizsort where id=@s1", conn);
            cmdwebinfo.Parameters.AddWithValue("@s1", s1);
            conn.Open();
            SqlDataReader dr = cmdwebinfo.ExecuteReader();
            // A sub-category row's sortid points to its parent. In that case sortid becomes the
            // parent and sortid2 the selected child, so both menus can highlight. For a top-level
            // category (sortid 0) or an unknown id, sortid stays s1 and sortid2 stays 0.
            if (dr.Read())
            {
                if (dr["sortid"].ToString() != "0")
                {
                    sortid2 = sortid;
                    sortid = dr["sortid"].ToString();
                }
            }
            dr.Close();
            conn.Close();
        }

        //获取分类菜单
        SqlConnection conn2 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        conn2.Open();
        // sortid 0 means no category is chosen: the main menu's reset link is highlighted and no
        // sub-menu is built.
        if (sortid == "0")
        {
            sMainSort = sMainSort + "<li class=\"sour\"><a href=\"/biz/index.aspx?s1=&ct=" + ct + "\">全部</a></li>";
        }
        else
        {
            sMainSort = sMainSort + "<li><a href=\"/biz/index.aspx?s1=&ct=" + ct + "\">全部</a></li>";
            sSSort = sSSort + "<div class=\"item\"><label>详细：</label><ul class=\"sortul\">";
            // With no child selected, the sub-menu's leading link (which points at the parent
            // itself) gets the sour class.
            if (sortid2 == "0")
            {
                sSSort = sSSort + "<li class=\"sour\"><a href=\"/biz/index.aspx?s1=" + sortid + "&ct=" + ct + "\">全部</a></li>";
            }
            else
            {
                sSSort = sSSort + "<li><a href=\"/biz/index.aspx?s1=" + sortid + "&ct=" + ct + "\">全部</a></li>";
            }

            // Lists the parent's children, highest sortorder first, and marks the one whose id
            // equals sortid2.
            using (SqlCommand cmd = new SqlCommand("select * from zenravel_bizsort where sortid=@sortid order by sortorder desc", conn2))
            {
                cmd.Parameters.AddWithValue("@sortid", sortid);
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        string liClass = "";
                        if (sortid2 == dr["id"].ToString())
                        {
                            liClass = " class=\"sour\"";
                        }
                        sSSort = sSSort + "<li" + liClass + "><a href=\"/biz/index.aspx?s1=" + dr["id"].ToString() + "&ct=" + ct + "\">" + dr["sortname"].ToString() + "</a></li>";
                    }
                    dr.Close();
                }
            }
            sSSort = sSSort + "</ul><div class=\"clear\"></div></div>";
        }

        // Top-level categories have sortid 0. They are appended after the reset link, and the one
        // equal to sortid (the parent when a child was chosen) is highlighted.
        using (SqlCommand cmd = new SqlCommand("select * from zenravel_bizsort where sortid=0 order by sortorder desc", conn2))
        using (SqlDataReader dr = cmd.ExecuteReader())
        {
            while (dr.Read())
            {
                string liClass = "";
                if (sortid == dr["id"].ToString())
                {
                    liClass = " class=\"sour\"";
                }
                sMainSort = sMainSort + "<li" + liClass + "><a href=\"/biz/index.aspx?s1=" + dr["id"].ToString() + "&ct=" + ct + "\">" + dr["sortname"].ToString() + "</a></li>";
            }
            dr.Close();
        }
        conn2.Close();

        //获取区域菜单
        string cityStr = tools.getCityStr();
        string[] citySortArr;
        // Entries are separated by '|'. Each entry is split on ',', and its first part is split on
        // '.', giving index 0 as the label and index 1 as the ct value. Every entry's first part
        // must therefore contain a '.'.
        citySortArr = cityStr.Split('|');

        // Raw area text is kept for the @ct parameter before ct is encoded below.
        string cityValue = ct;
        if (ct == "")
        {
            sAddressSort = sAddressSort + "<li class=\"sour\"><a href=\"/biz/index.aspx?s1=" + s1 + "&ct=\">全部</a></li>";
        }
        else
        {
            sAddressSort = sAddressSort + "<li><a href=\"/biz/index.aspx?s1=" + s1 + "&ct=\">全部</a></li>";
            whereStr += " and (zenravel_city=@ct or zenravel_address=@ct)";
            // Code after this point sees the encoded ct, but the category menus above were already
            // built with the raw value.
            ct = Server.UrlEncode(ct);
        }
        for (int i = 0; i < citySortArr.Length; i++)
        {
            string liClass = "";
            string[] arrP;
            string[] arrp1;
            arrP = citySortArr[i].Split(',');
            arrp1 = arrP[0].ToString().Split('.');
            if (ct == arrp1[1].ToString())
            {
                liClass = " class=\"sour\"";
            }
            // The area link keeps the current s1, so choosing an area does not drop the category;
            // the reset link above keeps s1 the same way.
            sAddressSort = sAddressSort + "<li" + liClass + "><a href=\"/biz/index.aspx?s1=" + s1 + "&ct=" + Server.UrlEncode(arrp1[1].ToString()) + "\">" + arrp1[0].ToString() + "</a></li>";
        }

        //获取数据库数据
        string sqlstr = " order by zenravel_vip desc, zenravel_up_date desc, id desc";

        SqlDataAdapter ada = new SqlDataAdapter();
        DataSet ds = new DataSet();
        // TOP takes the integer showCount, and whereStr carries only placeholders. The ordering
        // sorts VIP rows first, then the most recently updated, then the highest id.
        ada.SelectCommand = new SqlCommand("select top " + showCount + " id,zenravel_user_name,zenravel_url,zenravel_city,zenravel_address_1,zenravel_pic,zenravel_vip,zenravel_keysword,zenravel_name,zenravel_address_1,zenravel_about,zenravel_reviewcount,zenravel_kill from zenravel_user_list" + whereStr + sqlstr, conn2);
        // Each parameter is bound only when its clause was appended above, so the parameter list
        // always matches whereStr.
        if (s1 != "") { ada.SelectCommand.Parameters.AddWithValue("@s1", s1); }
        if (cityValue != "") { ada.SelectCommand.Parameters.AddWithValue("@ct", cityValue); }
        ada.Fill(ds, "bizList");
        ada.Dispose();

        //分页参数
        int pageIndex = 0;
        // An empty or non-numeric pn parses to 0 and, like negatives, is raised to 1. A page past
        // the end skips the loop and leaves an empty list rather than the no-entries text.
        int.TryParse(pn, out pageIndex);
        if (pageIndex < 1) { pageIndex = 1; }
        int recordCount = ds.Tables["bizList"].Rows.Count;
        //输出简介
        string bizListStr = "";

        if (recordCount < 1) { bizListStr = "暂无企业"; }
        else
        {
            // The page is cut from the DataSet in memory. rowIndex starts at (pageIndex - 1) *
            // pagesize, and n stops it after pagesize rows. For example, page 3 of 50 rows starts
            // at row 42 and ends after row 49, showing 8 rows.
            for (int rowIndex = ((pageIndex - 1) * pagesize), n = 0; n < pagesize && rowIndex < recordCount; n++, rowIndex++)
            {
                DataRow row = ds.Tables["bizList"].Rows[rowIndex];
                string logo = "";   //logo
                // Rows with no picture get a placeholder image.
                if (row["zenravel_pic"].ToString() != "")
                {
                    logo = "<img src=\"/" + row["zenravel_pic"].ToString() + "\" alt=\"" + row["zenravel_name"].ToString() + "的图标\" />";
                }
                else
                {
                    logo = "<img src=\"/images/nopic.gif\" alt=\"没有上传图片\" />";
                }

                // url is the outgoing link, while vurl always points at the local detail page. For
                // VIP rows, url becomes a company page when s7 is "0", otherwise a host built from
                // the user name and sWebDomain. A non-empty zenravel_url then overrides either
                // choice.
                string url = "/biz/show-" + row["id"].ToString() + ".html";
                string vurl = "/biz/show-" + row["id"].ToString() + ".html";
                if (row["zenravel_vip"].ToString() == "1")
                {
                    if (s7 == "0")
                    {
                        url = "/company/company_" + row["id"].ToString() + ".html";
                    }
                    else
                    {
                        url = "http://www." + row["zenravel_user_name"].ToString() + "." + sWebDomain;
                    }
                }
                if (row["zenravel_url"].ToString() != "")
                {
                    url = row["zenravel_url"].ToString();
                }
                // VIP entries pass larger limits to valiStrCount (36 and 14 against 26 and 10),
                // link reviews to vurl and add a vip badge. Non-VIP entries use url for both the
                // title and the details link.
                if (row["zenravel_vip"].ToString() == "1")
                {
                    string bizContent = tools.valiStrCount(tools.htmlToText(row["zenravel_about"].ToString()), 36);   //简介
                    // An empty summary is replaced with fixed placeholder text.
                    if (bizContent == "")
                    {
                        bizContent = "商家没有填写简介";
                    }
                    string address = "<div class=\"address\">地址：" + tools.valiStrCount(row["zenravel_address_1"].ToString(), 14) + "</div>";
                    bizListStr = bizListStr + "<div class=\"vbizList_box\"><div class=\"pic\"><a href=\"" + url + "\" target=\"_blank\">" + logo + "</a></div>\n" +
                                                           "<div class=\"bizList_box_mess\"><div class=\"title\"><a href=\"" + url + "\" target=\"_blank\">" + row["zenravel_name"] + "</a></div>" +
                                                           "<div class=\"mess\">" + bizContent + "</div>" + address + "</div>\n" +
                                                           "<div class=\"bizurl\">&gt;&gt;<a href=\"" + vurl + "\" target=\"_blank\">查看/提交评论</a>" +
                                                           "<div class=\"review\"><span class=\"color01\">评论[" + row["zenravel_reviewcount"].ToString() + "]</span> <span class=\"color02\">举报[" + row["zenravel_kill"].ToString() + "]</span></div></div><img src=\"/biz/images/vip.gif\" alt=\"vip\" class=\"vip\" /></div>\n";
                }
                else
                {
                    string bizContent = tools.valiStrCount(tools.htmlToText(row["zenravel_about"].ToString()), 26);
                    if (bizContent == "")
                    {
                        bizContent = "商家没有填写简介";
                    }
                    string address = "<div class=\"address\">地址：" + tools.valiStrCount(row["zenravel_address_1"].ToString(), 10) + "</div>";

                    bizListStr = bizListStr + "<div class=\"bizList_box\"><div class=\"pic\"><a href=\"" + url + "\" target=\"_blank\">" + logo + "</a></div>\n" +
                                                           "<div class=\"bizList_box_mess\"><div class=\"title\"><a href=\"" + url + "\" target=\"_blank\">" + row["zenravel_name"] + "</a></div>" +
                                                           "<div class=\"mess\">" + bizContent + "</div>" + address + "</div>\n" +
                                                           "<div class=\"bizurl\">&gt;&gt;<a href=\"" + url + "\" target=\"_blank\">查看详细信息</a>" +
                                                           "<div class=\"review\"><span class=\"color01\">评论[" + row["zenravel_reviewcount"].ToString() + "]</span> <span class=\"color02\">举报[" + row["zenravel_kill"].ToString() + "]</span></div></div></div>\n";
                }
            }
        }
        bizList.InnerHtml = bizListStr;

        //分页代码
        int pageCount = Convert.ToInt32(Math.Ceiling(ds.Tables["bizList"].Rows.Count / (double)pagesize));
        int iFirst;
        // pageCount is rows divided by pagesize, rounded up (50 rows gives 3). The window starts
        // six pages before the current one, never below 1, and ends eleven pages after its start,
        // capped at pageCount. At page 10 of 30 it lists pages 4 to 15.
        if (pageIndex - 6 < 1)
        {
            iFirst = 1;
        }
        else
        {
            iFirst = pageIndex - 6;
        }
        int iSumBut;
        // With no rows pageCount is 0, so no numbered links are written and the last-page link
        // carries pn=0, which is raised back to 1 when followed.
        if (iFirst + 11 > pageCount)
        {
            iSumBut = pageCount;
        }
        else
        {
            iSumBut = iFirst + 11;
        }
        // The first-page and last-page links wrap the numbered window, and every link adds &.html
        // after pn.
        string pageListStr = "<div class=\"pageNum\"><a href=\"/biz/index.aspx?" + pageUrl + "&pn=1&.html\">首页</a></div>";
        for (int pageNum = iFirst; pageNum <= iSumBut; pageNum++)
        {
            if (pageNum == pageIndex)
            {
                pageListStr = pageListStr + "<div class=\"pageNum pageNumCheck\"><a href=\"/biz/index.aspx?" + pageUrl + "&pn=" + pageNum + "&.html\">" + pageNum + "</a></div>";
            }
            else
            {
                pageListStr = pageListStr + "<div class=\"pageNum\"><a href=\"/biz/index.aspx?" + pageUrl + "&pn=" + pageNum + "&.html\">" + pageNum + "</a></div>";
            }
        }
        pageListStr = pageListStr + "<div class=\"pageNum\"><a href=\"/biz/index.aspx?" + pageUrl + "&pn=" + pageCount + "&.html\">尾页</a></div>";
        pageList.InnerHtml = pageListStr;
        // The same pager markup is placed in two controls.
        pageList1.InnerHtml = pageListStr;
        ada.Dispose();
        conn2.Dispose();
    }
}
