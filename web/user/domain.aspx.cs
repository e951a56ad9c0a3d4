/*
 * Shows a VIP user's domains. After the login and VIP checks, Page_Load reads the user's
 * comma-separated domain list and domain date. It builds one table row per domain into
 * domainTableStr. It also derives two default subdomains of the site domain, one from the user
 * name and one from the uid.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class user_domain : System.Web.UI.Page
{
    public int pageSize = 12;
    public int pageCount;
    public string sWebName = "";
    public string messStr = "";
    public string uid = "";
    public string user_name = "";
    public string defaultDomain = "";
    public string defaultDomain1 = "";
    public string domainListStr = "";
    public string domainTableStr = "";
    public string domainDate = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string jump = "/login/?jump=" + Server.UrlEncode("/user/domain.aspx");
        if (!tools.valiUser())
        {
            Response.Redirect(jump);//否则跳转到登陆页面，由于url里面带有当前页面，那么登陆后会跳回到当前也面
            Response.End();
            return;
        }
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        // Response.Redirect ends the request here, so non-VIP users never reach the query.
        if (!tools.valiVip(uid))
        {
            Response.Redirect("vip.aspx");
            Response.End();
        }
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand com = new SqlCommand("select id,zenravel_Domain,zenravel_DomainDate,zenravel_user_name from zenravel_user_list where id=@id", conn);
        com.Parameters.AddWithValue("@id", uid);
        conn.Open();
        SqlDataReader dr = com.ExecuteReader();
        if (dr.Read())
        {
            user_name = dr["zenravel_user_name"].ToString();
            domainListStr = dr["zenravel_Domain"].ToString();
            domainDate = dr["zenravel_DomainDate"].ToString();
        }
        // Empty entries are dropped, so "a.com,,b.com," yields two rows. With no matching user row
        // the list is empty and no rows are built.
        string[] domainLis = domainListStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        for(int i=0;i<domainLis.Length;i++){
            // Every row shows the same domainDate, which is stored once per user.
            domainTableStr += "<tr><td><a href=\"http://" + domainLis[i] + "\" target=\"_blank\">" + domainLis[i] + "</a></td><td>" + domainDate + "</td></tr>";
        }
        dr.Close();
        com.Dispose();
        conn.Close();
        conn.Dispose();
        webinfo web = new webinfo();
        // For user name "shop" and site domain "example.com" this gives "shop.example.com";
        // defaultDomain1 uses the uid instead.
        defaultDomain = user_name + "." + web.domain;
        defaultDomain1 = uid + "." + web.domain;
        sWebName = web.name;
    }
}
