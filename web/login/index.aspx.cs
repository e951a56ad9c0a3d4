/*
 * Runs the login page: it picks a site-internal return path, sends visitors who are already signed
 * in there, and on a posted form checks the name and hashed password against zenravel_user_list. A
 * match writes the qth8User cookie, prepares a login-time update and redirects; a miss leaves a
 * message in prompt.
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
using System.Data.SqlTypes;

public partial class login_index : System.Web.UI.Page
{
    public string username = "";
    public string prompt = "";
    public string formProperty = "";
    public string sWebName = "";
    protected inc_top top;
    protected inc_foot foot;
    protected void Page_Load(object sender, EventArgs e)
    {
        //禁止客户端缓存，确保退出后按返回跳回登录页
        Response.Expires = -100;
        string sJump = "";
        //只跳转到站内路径（以单个“/”开头；浏览器会去掉网址里的制表符，所以不收含制表符的）
        string sReq = tools.requestDate("jump").ToString();
        // For example, "/news/1" is kept, while "//host/x" and "/\host" fall back to "/user/"
        // because browsers read them as another host.
        if (sReq.StartsWith("/") && !sReq.StartsWith("//") && !sReq.StartsWith("/\\") && sReq.IndexOf('\t') < 0)
        {
            sJump = sReq;
        }
        else
        {
            sJump = "/user/";
        }
        // Server.UrlEncode escapes the path for the form action, so "/user/" becomes
        // "?jump=%2fuser%2f".
        formProperty = "?jump=" + Server.UrlEncode(sJump);

        // Redirect ends the response, so visitors who are already signed in never reach the form
        // handling below.
        if (tools.valiUser() == true) Response.Redirect(sJump);
        else
        {
            webinfo web = new webinfo();
            sWebName = web.name;
        }

        if (Request.Form.Count > 0)
        {
            bool loggedIn = false;
            string name = tools.requestForm("userName");
            username = name;
            string pass = "";
            // The query matches the stored column against this 16-character MD5 form; if the field
            // is missing, pass stays empty.
            if (Request.Form["passWord"] != null) pass = tools.md5(Request.Form["passWord"].ToString(), 16);
            if (name != "")
            {
                SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_user_list where zenravel_user_name=@name and zenravel_pass_word=@pass", con);
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@pass", pass);
                con.Open();
                SqlDataReader sdr = cmd.ExecuteReader();
                if (sdr.Read())
                {
                    Response.Cookies["qth8User"]["id"] = sdr["id"].ToString();
                    Response.Cookies["qth8User"]["username"] = sdr["zenravel_user_name"].ToString();
                    //把加密的密码存进cookie
                    Response.Cookies["qth8User"]["key"] = tools.md5(sdr["zenravel_pass_word"].ToString(), 32);
                    //设置cookie过期是一天后
                    Response.Cookies["qth8User"].Expires = DateTime.Now.AddDays(1);
                    //更新用户登录时间
                    cmd = new SqlCommand("update zenravel_user_list set zenravel_over_date=@overDate where id=@id", con);
                    cmd.Parameters.AddWithValue("@overDate", DateTime.Now.ToString());
                    cmd.Parameters.AddWithValue("@id", sdr["id"].ToString());
                    loggedIn = true;
                }
                else
                {
                    prompt = "用户名或密码错误";
                }
                sdr.Close();
                // This runs only after the reader is closed, because an open reader normally
                // blocks other commands on the same connection.
                cmd.ExecuteNonQuery();
                con.Close();
                con.Dispose();
                if (loggedIn)
                {
                    // The redirect comes after the connection is closed because Redirect ends the
                    // response and would skip the cleanup above.
                    Response.Redirect(sJump);
                    return;
                }
            }
            else
            {
                prompt = "请输入用户名";
            }

        }
    }
}
