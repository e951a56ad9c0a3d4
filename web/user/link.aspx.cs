/*
 * Lists a VIP user's saved links with move and delete actions. The zenravel_Link column holds one
 * "name|url" entry per line. Page_Load splits it and renders one table row per entry into
 * linkTableStr. Each action points at action.aspx with the line's position as its id.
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
using System.Text.RegularExpressions;

public partial class user_link : System.Web.UI.Page
{
    public int pageSize = 12;
    public string sWebName = "";
    public string messStr = "";
    public string uid = "";
    public string user_name = "";
    public string linkStr = "";
    public string domainListStr = "";
    public string linkTableStr = "";
    public int pageCount;
    public string domainDate = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string jump = "/login/?jump=" + Server.UrlEncode("/user/link.aspx");
        if (!tools.valiUser())
        {
            Response.Redirect(jump);//否则跳转到登陆页面，由于url里面带有当前页面，那么登陆后会跳回到当前也面
            Response.End();
            return;
        }
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        if (!tools.valiVip(uid))
        {
            Response.Redirect("vip.aspx");
            Response.End();
        }
        webinfo web = new webinfo();
        sWebName = web.name;
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand com = new SqlCommand("select id,zenravel_Link from zenravel_user_list where id=@id", conn);
        com.Parameters.AddWithValue("@id", uid);
        conn.Open();
        SqlDataReader dr = com.ExecuteReader();
        if (dr.Read())
        {
            linkStr = dr["zenravel_Link"].ToString();
        }
        if (linkStr != "")
        {
            // Lines are split on '\n' only, and each line's index i becomes the id used by linkUp,
            // linkDown and delLink.
            string[] links = linkStr.Split('\n');
            string[] eachLink;
            string linkName="";
            string linkUrl="";
            for (int i = 0; i < links.Length; i++)
            {
                eachLink = links[i].Split('|');
                // Lines with no '|' are skipped but still counted, so "A|/a\nnote\nB|/b" renders
                // rows with ids 0 and 2.
                if (eachLink.Length > 1)
                {
                    linkName = eachLink[0].ToString();
                    linkUrl = eachLink[1].ToString();
                    linkTableStr += "<tr><td>" + linkName + "</td><td><a href=\"" + (Regex.IsMatch(linkUrl, "^(https?://|/|[^:]*$)", RegexOptions.IgnoreCase) ? linkUrl : "#") + "\" target=\"_blank\">" + linkUrl + "</a></td><td><a href=\"action.aspx?s=linkUp&id=" + i + "\" title=\"上移\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=linkDown&id=" + i + "\" title=\"下移\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><a href=\"action.aspx?s=delLink&id=" + i + "\">删除</a></td></tr>";
                }
            }
        }
        dr.Close();
        com.Dispose();
        conn.Close();
        conn.Dispose();
    }
}
