/*
 * Builds the home page's content in a single Page_Load. Site settings come from a webinfo
 * instance, and then one SQL connection serves a sequence of queries. The rows from each query are
 * concatenated into HTML strings, which go either into the InnerHtml of the iblist and link
 * controls or into public string fields that the markup can read. Each reader is closed before the
 * next command runs, because the shared connection carries one open reader at a time. The message
 * list is filled in two passes, pinned rows first and then the newest unpinned rows, and one
 * counter drives row styling across both passes.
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
using System.IO;
using System.Text;

public partial class index_1 : System.Web.UI.Page
{
    /// <summary>
    /// The value 75 is copied into contentCount at the start of every message row in both passes.
    /// </summary>
    private int contentCount1 = 75;
    private int contentCount = 0;
    private int contactCount = 0;

    private int sortid = 0;

    protected inc_top top;
    protected HtmlGenericControl iblist;
    protected HtmlGenericControl link;
    protected inc_foot foot;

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

    public string sMessList = "";
    public string sSortList = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo info = new webinfo();
        sWebTitle = info.title;
        sWebKeywords = info.keywords;
        sWebDescription = info.description;
        sWebSitesay = info.sitesay;
        sAd = info.ad1;
        sAd1 = info.ad8;
        sWebCity = info.city;
        sWebDomain = info.domain;

        sWebName = info.name;
        // These settings are read as strings and compared or parsed below. messno sets how many
        // messages are listed, messCheck and reviewCheck switch the power=1 filter on when they
        // equal "0", and u_url picks the link form for VIP businesses.
        string messno = info.s4;
        string messCheck = info.s3;
        string reviewCheck = info.s5;
        string u_url = info.s7;

        link.InnerHtml = info.link;

        // The whole query string is parsed as one integer, so only a bare number such as
        // index_1.aspx?3 yields i1 = 3. A key=value query fails to parse and leaves i1 at 0, so no
        // alert is produced.
        if (Request.QueryString != null)
        {
            int i1=0;
            int.TryParse(Request.QueryString.ToString(), out i1);
            if (i1 > 0)
            {
                string s1 = tool.tpoint(i1);
                // A non-empty result from tool.tpoint becomes a script alert. The C# "\\n" is a
                // backslash followed by n, which the JavaScript string literal turns into a line
                // break before the site name and domain.
                if (s1 != "")
                {
                    s1 = s1 + "\\n" + sWebName + "(www." + sWebDomain + ")";
                    sJS = "alert(\"" + s1 + "\")";
                }
            }
        }

        // This one connection is shared by every query below and is closed only at the end of
        // Page_Load.
        SqlConnection mycon = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        mycon.Open();

        int iMess = 48;
        // TryParse sets iMess to 0 when it fails, so the default has to be assigned again here.
        // For example, "abc" yields 48 and "30" yields 30.
        if (!int.TryParse(messno, out iMess)) { iMess = 48; }

        string sSql1 = "";
        // When reviewCheck is "0", only power=1 reviews are considered; any other value shows all
        // reviews.
        if (reviewCheck == "0")
        {
            sSql1 = " where power=1";
        }

        // The inner query takes the highest review id for each mid and keeps the six newest of
        // those. Each mid therefore contributes at most one review, and the outer query returns
        // those rows newest first.
        using (SqlCommand mycom = new SqlCommand("select top 6 * from zenravel_review where id in (select top 6 max(id) from zenravel_review" + sSql1 + " group by mid order by max(id) desc) order by id desc", mycon))
        {
            SqlDataReader dataRead = mycom.ExecuteReader();

            string act_url = "";
            string act_name = "";
            while (dataRead.Read())
            {
                // The link and display name come from the row's mid rather than from the review's
                // own id.
                act_url = "/" + dataRead["mid"].ToString() + ".html";
                act_name = tools.getMidMess(dataRead["mid"].ToString());

                // The name is passed to tools.valiStrCount with 13 and the review content with 30
                // before both are placed in the box markup.
                iblist.InnerHtml += "<div class=\"divbox\"><div class=\"dbt01\"><a href=\"" + act_url + "\" target=\"_blank\">" + tools.valiStrCount(act_name, 13) + "</a></div><span class=\"text\">评论：" + tools.valiStrCount(dataRead["content"].ToString(), 30) + "</span></div>\n\r";
            }

            dataRead.Close();
        }


        // Rows with sortid=0 are the top-level categories, and each one becomes a list item
        // linking to /biz/index.aspx?s1={id}.
        using (SqlCommand mycom = new SqlCommand("select * from zenravel_bizsort where sortid=0 order by sortorder desc,id desc", mycon))
        {
            SqlDataReader dataRead = mycom.ExecuteReader();

            while (dataRead.Read())
            {
                sBizSortLi += "<li class=\"ibizsort\"><a href=\"/biz/index.aspx?s1=" + dataRead["id"].ToString() + "\" target=\"_blank\">" + dataRead["sortname"].ToString() + "</a></li>";
            }

            dataRead.Close();
            // The "more" item is appended after the loop, so it ends the list even when no
            // category rows exist.
            sBizSortLi += "<li class=\"ibizsort\"><a href=\"/biz/index.aspx\" target=\"_blank\">更多>></a></li>";
        }

        // The template is read with the GB2312 encoding and its text is assigned unchanged to
        // sSortList.
        StreamReader sr1 = new StreamReader(Server.MapPath("/template/messSortList.html"), Encoding.GetEncoding("GB2312"));
        sSortList = sr1.ReadToEnd();
        sr1.Close();
        sr1.Dispose();

        // This selects up to 12 rows with power=0 and zenravel_num above 200, highest num first,
        // with ties broken by vip and then by newest id.
        using (SqlCommand mycom = new SqlCommand("select top 12 * from zenravel_user_list where power=0 and zenravel_num>200 order by zenravel_num desc, zenravel_vip desc,id desc", mycon))
        {
            SqlDataReader dataRead = mycom.ExecuteReader();

            string picc = "";
            string url1 = "";
            string tel = "";
            while (dataRead.Read())
            {
                // An empty picture column falls back to the placeholder image.
                if (dataRead["zenravel_pic"].ToString() == "")
                {
                    picc = "/images/nopic.gif";
                }
                else
                {
                    picc = dataRead["zenravel_pic"].ToString();
                }

                url1 = "/biz/show-" + dataRead["id"].ToString() + ".html";
                if (dataRead["zenravel_vip"].ToString() == "1")
                {
                    if (u_url == "0")
                    {
                        url1 = "/company/company_" + dataRead["id"].ToString() + ".html";
                    }
                    else
                    {
                        url1 = "http://www." + dataRead["zenravel_user_name"].ToString() + "." + sWebDomain;
                    }
                }

                if (dataRead["zenravel_url"].ToString() != "")
                {
                    url1 = dataRead["zenravel_url"].ToString();
                }

                // tel is reset for every row so that a number from the previous row does not carry
                // over. When zenravel_phone is present, it replaces zenravel_tel.
                tel = "";
                if (dataRead["zenravel_tel"].ToString() != "")
                {
                    tel = dataRead["zenravel_tel"].ToString();
                }

                if (dataRead["zenravel_phone"].ToString() != "")
                {
                    tel = dataRead["zenravel_phone"].ToString();
                }
                // Each business becomes one table cell. The full name goes into the image alt
                // text, while the visible link text is the name passed to tools.valiStrCount with
                // 11.
                sBizDiv += "<td class=\"ibizbox\"><a href=\"" + url1 + "\" target=\"_blank\"><img src=\"" + picc + "\" class=\"pic\" alt=\"" + dataRead["zenravel_name"].ToString() + "的图标\" /></a><div class=\"ibizname\"><a href=\"" + url1 + "\" target=\"_blank\">" + tools.valiStrCount(dataRead["zenravel_name"].ToString(), 11) + "</a><div><div class=\"ibiztel\">" + tel + "</div></td>";
            }

            dataRead.Close();

        }

        // 定义信息位置
        string sSqlWhere = "";
        // Both variants select only pinned rows (topstate>0) for the first pass; messCheck "0"
        // additionally requires power=1.
        if (messCheck == "0")
        {
            sSqlWhere = " where power=1  and topstate>0";
        }
        else
        {
            sSqlWhere = " where topstate>0";
        }

        int iMessCount = 0;

        // Pinned rows come highest topstate first and then newest id first, limited to iMess rows.
        using (SqlCommand com = new SqlCommand("select top " + iMess + " * from zenravel_mess" + sSqlWhere + " order by topstate desc, id desc", mycon))
        {
            SqlDataReader dataRead = com.ExecuteReader();

            while (dataRead.Read())
            {
                // The counter starts at 1 for the first row and keeps counting through the second
                // pass.
                iMessCount++;

                string sName = "[" + dataRead["sortname"].ToString() + "]";
                string sName1 = "";

                // Rows are striped in groups of three. Counts 1–3 give (0/3)+1 = 1, which is odd,
                // so they get i2mt02. Counts 4–6 give 2, which is even, so they get i2mt01. Counts
                // 7–9 return to i2mt02.
                if ((((iMessCount - 1) / 3) + 1) % 2 == 0)
                {
                    sName1 = "i2mt01";
                }
                else
                {
                    sName1 = "i2mt02";
                }

                // The last three positions of the full list also get i2mt03; with iMess 48 these
                // are counts 46, 47 and 48. If fewer rows than iMess exist, those positions are
                // never reached.
                if (iMessCount > iMess - 3)
                {
                    sName1 = sName1 + " i2mt03";
                }

                contactCount = 0;
                contentCount = contentCount1;

                string cs1 = "";

                // Each later non-empty field overwrites cs1, so only one contact is shown: tel
                // wins over phone, which wins over qq.
                if (dataRead["qq"].ToString() != "")
                {
                    cs1 = "<span>QQ：</span><a href=\"tencent://message/?uin=" + dataRead["qq"].ToString() + "&Site=" + sWebName + "&Menu=yes\">" + dataRead["qq"].ToString() + "</a><br />";
                }

                if (dataRead["phone"].ToString() != "")
                {
                    cs1 = "<span>电话：</span><span class=\"num\">" + dataRead["phone"].ToString() + "</span><br />";
                }

                if (dataRead["tel"].ToString() != "")
                {
                    cs1 = "<span>手机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + dataRead["tel"].ToString() + "')\">" + dataRead["tel"].ToString() + "</span><br />";
                }


                string sTitle = "";
                // The title is cut so that the bracketed sort name plus the title fit in 15
                // characters. A 4-character sort name makes sName 6 characters long, leaving 9 for
                // the title. When sName is 15 characters or longer, Math.Max keeps the length at 0
                // and the title becomes empty.
                if (dataRead["title"].ToString().Length > 15 - sName.Length)
                {
                    sTitle = dataRead["title"].ToString().Substring(0, Math.Max(0, 15 - sName.Length));
                }
                else
                {
                    sTitle = dataRead["title"].ToString();
                }

                // Each message item links to /{id}.html, followed by the chosen contact line.
                sMessList += "<li class=\"" + sName1 + "\"><span class=\"i2sortname\">" + sName + "</span><a href=\"/" + dataRead["id"].ToString() + ".html\" target=\"_blank\">" + sTitle + "</a><br />&nbsp;" + cs1 + "</li>";

            }

            dataRead.Close();

        }


        // The second pass runs only when pinned rows left slots free. With iMess 48 and 10 pinned
        // rows, it requests the top 38 unpinned rows, newest first.
        if (iMess - iMessCount>0)
        {
            if (messCheck == "0")
            {
                sSqlWhere = " where power=1  and topstate=0";
            }
            else
            {
                sSqlWhere = " where topstate=0";
            }

            using (SqlCommand com = new SqlCommand("select top " + (iMess - iMessCount).ToString() + " * from zenravel_mess" + sSqlWhere + " order by id desc", mycon))
            {
                SqlDataReader dataRead = com.ExecuteReader();

                while (dataRead.Read())
                {
                    // The row is built the same way as in the first pass. Because iMessCount
                    // continues from the first pass, the three-row stripes and the i2mt03 tail
                    // stay aligned across both lists.
                    iMessCount++;

                    string sName = "[" + dataRead["sortname"].ToString() + "]";
                    string sName1 = "";

                    if ((((iMessCount - 1) / 3) + 1) % 2 == 0)
                    {
                        sName1 = "i2mt01";
                    }
                    else
                    {
                        sName1 = "i2mt02";
                    }

                    if (iMessCount > iMess - 3)
                    {
                        sName1 = sName1 + " i2mt03";
                    }

                    contactCount = 0;
                    contentCount = contentCount1;

                    string cs1 = "";

                    if (dataRead["qq"].ToString() != "")
                    {
                        cs1 = "<span>QQ：</span><a href=\"tencent://message/?uin=" + dataRead["qq"].ToString() + "&Site=" + sWebName + "&Menu=yes\">" + dataRead["qq"].ToString() + "</a><br />";
                    }

                    if (dataRead["phone"].ToString() != "")
                    {
                        cs1 = "<span>电话：</span><span class=\"num\">" + dataRead["phone"].ToString() + "</span><br />";
                    }

                    if (dataRead["tel"].ToString() != "")
                    {
                        cs1 = "<span>手机：</span><span class=\"num\"title=\"点击号码，查看手机号码所在地。\" onclick=\"checktel('" + dataRead["tel"].ToString() + "')\">" + dataRead["tel"].ToString() + "</span><br />";
                    }


                    string sTitle = "";
                    if (dataRead["title"].ToString().Length > 15 - sName.Length)
                    {
                        sTitle = dataRead["title"].ToString().Substring(0, Math.Max(0, 15 - sName.Length));
                    }
                    else
                    {
                        sTitle = dataRead["title"].ToString();
                    }

                    sMessList += "<li class=\"" + sName1 + "\"><span class=\"i2sortname\">" + sName + "</span><a href=\"/" + dataRead["id"].ToString() + ".html\" target=\"_blank\">" + sTitle + "</a><br />&nbsp;" + cs1 + "</li>";

                }

                dataRead.Close();

            }
        }

        // The shared connection is released only after every reader above has been closed.
        mycon.Close();
        mycon.Dispose();
    }
}
