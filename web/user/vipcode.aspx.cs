/*
 * Shows a VIP user's membership details. Page_Load checks login and VIP status. It then reads the
 * user's display name, user name and VIP start and end dates by the uid from the login cookie.
 * Both dates are formatted as yyyy-MM-dd for the page markup.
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

public partial class user_vipcode : System.Web.UI.Page
{
    public int pageSize = 10;
    public string sWebName = "";
    public string sWebDomain = "";
    public string reviewStr = "";
    public string uid = "";
    public int pageCount;
    public string pageStr = "";
    public string name="";
    public string username="";
    public string vipdate1="";
    public string vipdate2="";
    protected void Page_Load(object sender, EventArgs e)
    {
        string jump = "/login/?jump=" + Server.UrlEncode("/user/vipcode.aspx");
        if (!tools.valiUser())
        {
            Response.Redirect(jump);//否则跳转到登陆页面，由于url里面带有当前页面，那么登陆后会跳回到当前也面
            Response.End();
            return;
        }
        int p = 1;
        int.TryParse(tools.requestDate("p"), out p);
        if (p == 0)
        {
            p = 1;
        }
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        // Non-VIP users are redirected to vip.aspx, and the redirect ends the request before the
        // lookup.
        if (!tools.valiVip(uid))
        {
            Response.Redirect("vip.aspx");
            Response.End();
        }
        webinfo web = new webinfo();
        sWebName = web.name;
        sWebDomain = web.domain;
        // uid is read again from the same cookie value, so it matches the one checked above.
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand com = new SqlCommand("select * from zenravel_user_list where id=@id", conn);
        com.Parameters.AddWithValue("@id", uid);
        conn.Open();
        SqlDataReader dr = com.ExecuteReader();
        // With no matching row, all four fields stay empty strings.
        if (dr.Read())
        {
            name = dr["zenravel_name"].ToString();
            username = dr["zenravel_user_name"].ToString();
            // Each date goes through its string form and Convert.ToDateTime, then out as
            // yyyy-MM-dd, so month and day are zero-padded.
            vipdate1 = System.Convert.ToDateTime(dr["zenravel_vstart_date"].ToString()).ToString("yyyy-MM-dd");
            vipdate2 = System.Convert.ToDateTime(dr["zenravel_vover_date"].ToString()).ToString("yyyy-MM-dd");
        }
        dr.Close();
        conn.Close();
        conn.Dispose();
    }
}
