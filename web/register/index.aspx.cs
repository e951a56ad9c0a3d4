using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;

//会员注册：新建 zenravel_user_list 记录（非VIP，等待审核）
public partial class register_index : System.Web.UI.Page
{
    public string username = "";
    public string prompt = "";
    public string sWebName = "";
    protected inc_top top;
    protected inc_foot foot;
    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo web = new webinfo();
        sWebName = web.name;

        if (Request.Form.Count > 0)
        {
            string name = tools.requestForm("userName");
            username = name;
            string pass = "";
            string pass1 = "";
            if (Request.Form["passWord"] != null) pass = Request.Form["passWord"].ToString();
            if (Request.Form["passWord1"] != null) pass1 = Request.Form["passWord1"].ToString();
            if (name == "" || pass == "" || pass1 == "")
            {
                prompt = "请填写用户名、密码和确认密码";
                return;
            }
            if (pass.Length > 16 || pass.Length < 6)
            {
                prompt = "密码为6－16位";
                return;
            }
            if (pass != pass1)
            {
                prompt = "确认密码和密码不相同";
                return;
            }
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString()))
            {
                SqlCommand cmd = new SqlCommand("select count(*) from zenravel_user_list where zenravel_user_name=@name", con);
                cmd.Parameters.AddWithValue("@name", name);
                con.Open();
                //用户名是否已经存在
                if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                {
                    prompt = "用户名已被注册";
                }
                else
                {
                    //zenravel_name 留空（NULL），完善资料后才填写
                    cmd = new SqlCommand("insert into zenravel_user_list(zenravel_user_name,zenravel_pass_word,zenravel_vip,power,zenravel_date,zenravel_Reg_Ip) values(@name,@pass,0,1,@date,@ip)", con);
                    cmd.Parameters.AddWithValue("@name", name);
                    cmd.Parameters.AddWithValue("@pass", tools.md5(pass, 16));
                    cmd.Parameters.AddWithValue("@date", DateTime.Now);
                    cmd.Parameters.AddWithValue("@ip", Request.ServerVariables["REMOTE_ADDR"].ToString());
                    cmd.ExecuteNonQuery();
                    prompt = "注册成功，请<a href=\"/login/\">登录</a>";
                    username = "";
                }
                cmd.Dispose();
                con.Close();
                con.Dispose();
            }
        }
    }
}
