/*
 * Lets the administrator change the admin username and password. The first load shows the username
 * of the first zenravel_admin row. The button handler requires a non-empty password typed the same
 * twice, then stores its tools.md5 value and reports the outcome through sJs.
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


public partial class acad_password : System.Web.UI.Page
{
    public String sJs = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");

        if (Page.IsPostBack == false)
        {



            String sConnstring = ConfigurationManager.ConnectionStrings["connStr"].ToString();
            SqlConnection sqlconn = new SqlConnection(sConnstring);
            SqlCommand sqlcomm = new SqlCommand("select top 1 * from zenravel_admin", sqlconn);
            sqlconn.Open();
            SqlDataReader sqldr = sqlcomm.ExecuteReader();
            if (sqldr.Read())
            {
                tUserName.Value = sqldr["username"].ToString();
            }

            sqldr.Close();
            sqlconn.Close();
            sqlconn.Dispose();


        }

    }


    protected void bnRePassWord_ServerClick(object sender, EventArgs e)
    {
        if (tPassWord.Value == "")
        {
            sJs = "<script>alert(\"密码不能为空!\")</script>";
            return;
        }


        if (tPassWord.Value != tPassWord1.Value)
        {
            sJs = "<script>alert(\"两次密码不同，请重新输入！\")</script>";
            return;
        }



        String sConnstring = ConfigurationManager.ConnectionStrings["connStr"].ToString();
        SqlConnection sqlconn = new SqlConnection(sConnstring);
        // The update has no WHERE clause, so it writes the same username and password to every row
        // of zenravel_admin.
        SqlCommand sqlcomm = new SqlCommand("update zenravel_admin set username=@username,password=@password", sqlconn);
        sqlcomm.Parameters.AddWithValue("@username", tUserName.Value ?? "");
        // The value returned by tools.md5 with argument 16 is stored instead of the typed
        // password; a null result becomes an empty string.
        sqlcomm.Parameters.AddWithValue("@password", tools.md5(tPassWord.Value, 16) ?? "");
        sqlconn.Open();
        sqlcomm.ExecuteNonQuery();
        sqlconn.Close();
        sqlconn.Dispose();

        sJs = "<script>alert(\"修改成功！请退出重新登录\")</script>";

    }
}
