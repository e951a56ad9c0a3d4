/*
 * Lets a logged-in user change their password. Page_Load sends anonymous visitors to the login
 * page and otherwise takes uid from the login cookie. action_change_Click runs after it on
 * postback and validates the new password. It also checks the old one against the stored hash for
 * that uid. On success it saves the new hash and redirects to action.aspx?s=quit; otherwise it
 * shows the last error message in changePs.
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

public partial class user_changePassWord : System.Web.UI.Page
{
    public string reviewStr = "";
    public string uid = "";
    public string pageStr = "";
    public string sWebName = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string jump = "/login/?jump=";
        if (!tools.valiUser())
        {
            Response.Redirect(jump);
            Response.End();
            return;
        }
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        webinfo web = new webinfo();
        sWebName = web.name;
    }
    protected void action_change_Click(object sender, EventArgs e)
    {
        // Stored passwords are compared as tools.md5(..., 16) output, so the old password is
        // hashed the same way before the lookup.
        string getoldPassword = tools.md5(oldPassword.Text, 16);
        string getnew1 = newPassword.Text;
        string getnew2 = newPassword1.Text;
        string message = "";
        bool vali = true;
        if (getnew1 != getnew2)
        {
            message = "确认密码和新密码不相同";
            vali = false;
        }
        // The checks run in order and each one overwrites message, so only the last failure is
        // shown. A short, mismatched pair reports the length rule, and a wrong old password
        // overrides both.
        if (getnew1.Length>16 || getnew1.Length < 6)
        {
            message = "新密码为6－16位";
            vali = false;
        }
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand com = new SqlCommand("select * from zenravel_user_list where id=@id and zenravel_pass_word=@pass", conn);
        com.Parameters.AddWithValue("@id", uid);
        com.Parameters.AddWithValue("@pass", getoldPassword);
        conn.Open();
        SqlDataReader dr = com.ExecuteReader();
        if (!dr.Read())
        {
            message = "旧密码错误";
            vali = false;
        }
        dr.Close();
        if (vali)
        {
            com = new SqlCommand("update zenravel_user_list set zenravel_pass_word=@pass where id=@id", conn);
            com.Parameters.AddWithValue("@pass", tools.md5(getnew1, 16));
            com.Parameters.AddWithValue("@id", uid);
            com.ExecuteNonQuery();
            conn.Close();
            conn.Dispose();
            Response.Redirect("action.aspx?s=quit");
        }
        else
        {
            changePs.InnerHtml = message;
            conn.Close();
            conn.Dispose();
        }
    }
}
