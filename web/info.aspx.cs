/*
 * Fills the public fields that an item detail page renders, using site settings from webinfo and
 * one row of zenravel_mess picked by the "id" query value. A single SQL connection runs four
 * queries in order: the item itself, its reviews, up to 20 items from the same second-level sort,
 * and the sort rows used for quick links. Each reader is closed before the next command runs on
 * the same connection. Most fields end up holding finished HTML fragments. If no item row matches,
 * the request is redirected to /notfound.aspx.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class info : System.Web.UI.Page
{
    /// <summary>
    /// Item id from the query string; it stays 0 when the value does not parse as an integer.
    /// </summary>
    public int id;

    public string title = "";
    public string content = "";
    public string price = "";
    public string tel = "";
    public string phone = "";
    public string qq = "";
    public string date = "";
    public string name = "";

    public string sRandom = "";
    public string reviewStr = "";  //评论显示
    public string infolink = "";  //当前位置
    public string reviewContent = "";  //最近回帖cookie
    public string sort = "";
    public string sSort1Name = "";
    public string sSort2Name = "";
    public string sQlink = "";
    public string aboutMess = ""; //相关信息
    public string aboutLink = ""; //相关信息链接
    public string pic = "";

    public string sWebName = "";
    public string sWebDomain = "";
    public string sAd = "";
    public string sDescription = "";
    public string sWebCity = "";
    public string sKeywords = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        // A negative expiry makes the response expire at once, so browsers refetch the page on
        // each visit.
        Response.Expires = -1;
        Random rd = new Random();
        sRandom = rd.Next().ToString();

        webinfo a = new webinfo();
        sWebName = a.name;
        sWebDomain = "www." + a.domain;
        sAd = a.ad3;
        sWebCity = a.city;
        // When s5 is "0", only reviews whose power column is 1 are listed further down.
        string s5 = a.s5;   //用来决定是否需要审核

        int.TryParse(tool.requestStr("id"), out id);

        if (Request.Cookies["review"] != null)
        {
            // Reads the "content" subkey of the "review" cookie and URL-decodes it.
            reviewContent = Server.UrlDecode(Request.Cookies["review"]["content"].ToString());
        }

        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand sc = new SqlCommand("select * from zenravel_mess where id=@id", conn);
        sc.Parameters.AddWithValue("@id", id);
        conn.Open();
        SqlDataReader sdr = sc.ExecuteReader();
        string sort2 = "";
        if (sdr.Read())
        {
            sort = sdr["sort"].ToString();
            int cont = 0;
            // The same cont variable is passed by ref to both idToName calls.
            sSort1Name = tool.idToName(sdr["sort"].ToString(), ref cont);
            sSort2Name = tool.idToName(sdr["sort1"].ToString(), ref cont);
            infolink = "当前位置：<a href=\"http://" + sWebDomain + "\">" + sWebName + "</a><span>&gt;</span><a href=\"/s0_a0_m0_p1.html\">全部信息</a><span>&gt;</span><a href=\"/s" + sdr["sort"].ToString() + "_a0_m0_p1.html\">" + sSort1Name + "</a><span>&gt;</span><a href=\"/s" + sdr["sort1"].ToString() + "_a0_m0_p1.html\">" + sSort2Name + "</a></div>";
            sKeywords = sWebCity + sSort1Name + sSort2Name;
            aboutLink = "/s" + sdr["sort1"].ToString() + ".html";

            // Holds the second-level sort id so the related-items query can run after this reader
            // is closed.
            sort2 = sdr["sort1"].ToString();

            title = sdr["title"].ToString();
            content = sdr["content"].ToString();
            // Builds the description from the content: tools.htmlToText, then CRLF pairs removed,
            // then any remaining <...> tags stripped (the [\s\S] pattern also matches tags that
            // span lines), then tools.valiStrCount with 50.
            sDescription = tools.valiStrCount(System.Text.RegularExpressions.Regex.Replace(tools.htmlToText(sdr["content"].ToString()).Replace("\r\n", ""), "<[\\s\\S]*?>", ""), 50);

            price = sdr["price"].ToString();
            tel = sdr["tel"].ToString();
            phone = sdr["phone"].ToString();
            qq = sdr["qq"].ToString();
            date = Convert.ToDateTime(sdr["date"].ToString()).ToString("yyyy-MM-dd");

            pic = sdr["pic"].ToString();
            if (pic != "") pic = "<br /><img src=\"/" + pic + "\" width=\"360\" alt=\"" + title + "\" />";
            name = sdr["name"].ToString();
            if (name == "") name = "匿名";

            // Price display: "0" becomes 面议, 8000 becomes "8000元", and 25000 becomes 25000 / 10000
            // = 2.5, shown as "2.5万".
            if (price == "0") price = "面议";
            else if (Convert.ToDouble(price) < 10000) price += "元";
            else price = Convert.ToDouble(price) / 10000 + "万";

            if (tel != "") tel = "<strong>手&nbsp;&nbsp;机：</strong>" + tel + "<a href=\"#nogo\" title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + tel + "')\"><img src=\"/images/cha.gif\" border=\"0\" alt=\"查\" /></a><br />";
            if (qq != "") qq = "<strong>Ｑ&nbsp;&nbsp;Ｑ：</strong><a href=\"tencent://message/?uin=" + qq + "&Site=" + sWebName + "&Menu=yes\"><img border=\"0\" align=\"absmiddle\" alt=\"点击这里给我发消息\" src=\"http://wpa.qq.com/pa?p=2:" + qq + ":41\" /></a>";
            if (phone != "") phone = "<strong>电&nbsp;&nbsp;话：</strong>" + phone + "<br />";
        }
        else
        {
            sort2 = "0";
            sdr.Close();
            sdr.Dispose();
            conn.Close();
            conn.Dispose();
            // Response.Redirect with one argument ends the request, so the review and related
            // queries below never run for a missing item.
            Response.Redirect("/notfound.aspx");
            Response.End();
        }
        sdr.Close();

        string str = " where mid=@mid";
        if (s5 == "0") str = str + " and power=1";

        // Takes at most the 100 newest reviews, by descending id, for this item.
        sc = new SqlCommand("select top 100 * from zenravel_review" + str + " order by id desc", conn);
        sc.Parameters.AddWithValue("@mid", id);
        sdr = sc.ExecuteReader();
        int cou = 0;
        // The first row is read separately so that an empty result shows the no-review
        // placeholder; the while loop then continues from the second row, and cou keeps the
        // numbering running.
        if (sdr.Read())
        {
            cou++;
            reviewStr = reviewStr + "<div class=\"reviewBox\"><strong>" + cou.ToString() + "、</strong>" + sdr["content"].ToString() + "<div class=\"date\">IP：" + sdr["ip"].ToString() + " 日期：" + sdr["date"].ToString() + "</div></div>";
        }
        else
        {
            reviewStr = reviewStr + "<div class=\"reviewBox\"><strong>·</strong>还没有人评论此条信息！<div class=\"date\">留下您的保贵评论&darr;&darr;&nbsp;</div></div>";
        }
        while (sdr.Read())
        {
            cou++;
            reviewStr = reviewStr + "<div class=\"reviewBox\"><strong>" + cou.ToString() + "、</strong>" + sdr["content"].ToString() + "<div class=\"date\">IP：" + sdr["ip"].ToString() + " 日期：" + sdr["date"].ToString() + "</div></div>";
        }
        sdr.Close();


        //相关信息
        sc = new SqlCommand("select top 20 * from zenravel_mess where sort1=@sort1 order by comment desc", conn);
        sc.Parameters.AddWithValue("@sort1", sort2);
        sdr = sc.ExecuteReader();
        while (sdr.Read())
        {
            aboutMess = aboutMess + "<li><a href=\"/" + sdr["id"].ToString() + ".html\">" + tools.valiStrCount(sdr["title"].ToString(), 7) + "</a>&nbsp;&nbsp;" + Convert.ToDateTime(sdr["date"]).ToString("MM-dd") + "</li>";
        }
        sdr.Close();


        //添加当前站的首页链接
        int sortid = 0;
        // If sort does not parse, sortid stays 0.
        int.TryParse(sort, out sortid);
        sc = new SqlCommand("select * from zenravel_sort where sortid=@sortid order by sortorder desc", conn);
        sc.Parameters.AddWithValue("@sortid", sortid);
        sdr = sc.ExecuteReader();
        // The site home link always comes first, followed by one link per matching zenravel_sort
        // row in descending sortorder.
        sQlink = sQlink + "<li><a href=\"http://" + sWebDomain + "\">" + sWebName + "</a></li>";
        while (sdr.Read())
        {
            sQlink = sQlink + "<li><a href=\"/s" + sdr["id"].ToString() + "_a0_m0_p1.html\">" + sWebCity + sSort1Name + sdr["sortname"].ToString() + "</a></li>";
        }
        sdr.Close();
        sdr.Dispose();
        conn.Close();
        conn.Dispose();
    }
}
