/*
 * Loads the page-appearance settings that the website branch of action.aspx saves. After the same
 * login and VIP checks as fabu.aspx, it reads the user's row from zenravel_user_list by cookie id
 * and copies its fields into public fields. Every field stays empty when no row matches. about
 * goes through tools.htmlToText, reversing the textToHtml applied when it was saved.
 */
using System;
using System.Data.OleDb;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.SessionState;


public partial class user_myWebsite : System.Web.UI.Page
{
    public string user_name = "";
	public string sWebName = "";
	public string top_pic = "";
	public string bg_pic = "";
	public string sort_2 = "";
	public string about = "";
	public string style = "";
	public string uid = "";
    protected void Page_Load(object sender, EventArgs e)
    {
		string loginFile = "/login/";
		if (!tools.valiUser())
		{
			Response.Redirect(loginFile);
			Response.End();
			return;
		}
		
		
		uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
		if (!tools.valiVip(uid))
		{
			Response.Redirect("vip.aspx");
			Response.End();
			return;
		}
		
		webinfo webData = new webinfo();
		sWebName = webData.name;

		SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
		SqlCommand Command = new SqlCommand("select * from zenravel_user_list where id=@uid", Connection);
		Command.Parameters.AddWithValue("@uid", uid);
		Connection.Open();
		// The reader and the connection are closed after the read whether or not a row was found.
		System.Data.SqlClient.SqlDataReader qth8Reader = Command.ExecuteReader();
		if (qth8Reader.Read())
		{
			user_name = qth8Reader["zenravel_user_name"].ToString();
			top_pic = qth8Reader["zenravel_top_pic"].ToString();
			sort_2 = qth8Reader["zenravel_sort_2"].ToString();
			bg_pic = qth8Reader["zenravel_bg_pic"].ToString();
			about = tools.htmlToText(qth8Reader["zenravel_about"].ToString());
			style = qth8Reader["zenravel_page_style"].ToString();
		}
		qth8Reader.Close();
		Connection.Close();
		Connection.Dispose();
		
    }
}
