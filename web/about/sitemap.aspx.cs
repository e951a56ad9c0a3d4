using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;

public class Sitemap : System.Web.UI.Page
{
    protected inc_top top;
    protected HtmlGenericControl sitemap;
    protected inc_foot foot;

    public string sWebName = "", sWebDomain = "", sWebCity = "";//网站名称,网站域名,网站城市
    public string sAboutLeft = "";//单页左边分类模块
    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo webinfo = new webinfo();
        sWebName = webinfo.name;
        sWebDomain = webinfo.domain;
        sWebCity = webinfo.city;

        sAboutLeft = tools.getTemplate("/template/aboutLeft.html");

        // Fill opens and closes this connection itself when it is closed, so it is never opened
        // explicitly here.
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        DataSet ds = new DataSet();
        SqlDataAdapter adp = new SqlDataAdapter();
        //分类信息网站地图
        adp.SelectCommand = new SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc", conn);
        adp.Fill(ds, "sort");
        sitemap.InnerHtml += "<h2 class=\"sm01\"><a href=\"http://www." + sWebDomain + "/s0_a0_m0_p1.html\" target=\"_blank\">分类信息</a></h2>\r\n";
        for (int i = 0; i < ds.Tables["sort"].Rows.Count; i++)
        {
            sitemap.InnerHtml += "<h3 class=\"sm02\"><a href=\"http://www." + sWebDomain + "/s" + ds.Tables["sort"].Rows[i]["id"].ToString() + "_a0_m0_p1.html\" target=\"_blank\">" + sWebCity + ds.Tables["sort"].Rows[i]["sortname"].ToString() + "信息</a></h3>";
            // A new command is built for each parent so that only one @sortid parameter is ever
            // attached.
            adp.SelectCommand = new SqlCommand("select * from zenravel_sort where sortid=@sortid order by sortorder desc", conn);
            adp.SelectCommand.Parameters.AddWithValue("@sortid", ds.Tables["sort"].Rows[i]["id"]);
            adp.Fill(ds, "sortTemp");
            sitemap.InnerHtml += "<ul class=\"sm03\">\r\n";
            for (int j = 0; j < ds.Tables["sortTemp"].Rows.Count; j++)
            {
                // The link text joins city, parent name and child name. For example, city "A",
                // parent "B" and child "C" give "ABC信息".
                sitemap.InnerHtml += "<li><a href=\"http://www." + sWebDomain + "/s" + ds.Tables["sortTemp"].Rows[j]["id"].ToString() + "_a0_m0_p1.html\" target=\"_blank\">" + sWebCity + ds.Tables["sort"].Rows[i]["sortname"].ToString() + ds.Tables["sortTemp"].Rows[j]["sortname"].ToString() + "信息</a></li>\r\n";
            }
            // Fill appends rows to an existing table. Without this, each parent's list would also
            // repeat the children of every earlier parent.
            ds.Tables["sortTemp"].Clear();
            sitemap.InnerHtml += "<div class=\"clear\"></div></ul>";
        }
        //商家名录网站地图
        sitemap.InnerHtml += "<h2><a href=\"http://www." + sWebDomain + "/biz/\" target=\"_blank\">商家名录</a></h2>\r\n";
        adp.SelectCommand = new SqlCommand("select * from zenravel_bizsort where sortid=0 order by sortorder desc", conn);
        // The table must be emptied before it is refilled, or the classified top-level rows would
        // be looped over again as business categories.
        ds.Tables["sort"].Clear();
        adp.Fill(ds, "sort");
        for (int i = 0; i < ds.Tables["sort"].Rows.Count; i++)
        {
            sitemap.InnerHtml += "<h3><a href=\"http://www." + sWebDomain + "/biz/?s1=" + ds.Tables["sort"].Rows[i]["id"].ToString() + "&ct=\" target=\"_blank\">" + sWebCity + ds.Tables["sort"].Rows[i]["sortname"].ToString() + "商家信息</a></h3>";
            adp.SelectCommand = new SqlCommand("select * from zenravel_bizsort where sortid=@sortid order by sortorder desc", conn);
            adp.SelectCommand.Parameters.AddWithValue("@sortid", ds.Tables["sort"].Rows[i]["id"]);
            adp.Fill(ds, "sortTemp");
            sitemap.InnerHtml += "<ul>";
            for (int j = 0; j < ds.Tables["sortTemp"].Rows.Count; j++)
            {
                // Unlike the classified section, business child links leave out the parent name.
                sitemap.InnerHtml += "\r\n<li><a href=\"http://www." + sWebDomain + "/biz/?s1=" + ds.Tables["sortTemp"].Rows[j]["id"].ToString() + "&ct=\" target=\"_blank\">" + sWebCity + ds.Tables["sortTemp"].Rows[j]["sortname"].ToString() + "商家信息</a></li>";
            }
            ds.Tables["sortTemp"].Clear();
            sitemap.InnerHtml += "<div class=\"clear\"></div></ul>";
        }
        sitemap.InnerHtml += "<h2><a href=\"http://www." + sWebDomain + "/register/\" target=\"_blank\">注册加入商家</a></h2><h2><a href=\"http://www." + sWebDomain + "/about/index.aspx\" target=\"_blank\">关于我们</a></h2>";
    }
}
