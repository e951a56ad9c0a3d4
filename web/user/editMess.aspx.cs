/*
 * Loads one commodity row owned by the logged-in user so an edit page can show it. The page markup
 * reads the public string fields filled here. Visitors who are not logged in are sent to the login
 * page. The row is found by the id taken from the request together with the user id taken from the
 * login cookie, so a row owned by another user is treated as not found. If nothing matches, the
 * page writes a message and ends the response.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class user_editMess : System.Web.UI.Page
{
    protected inc_userManageTop userManageTop;
    protected inc_userManageLeft userManageLeft;

    public string sWebName = "";
    public string price = "", id = "", title = "", sort = "", sort2="";
    public string pic_path = "", pic_path1 = "", pic_path2 = "", pic_path3 = "";
    public string content = "", uid = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        string jumpUrl = "/login/";

        // The redirect and end happen before any cookie read or database access.
        if (!tools.valiUser())
        {
            Response.Redirect(jumpUrl);
            Response.End();
            return;
        }
        webinfo site = new webinfo();
        this.sWebName = site.name;

        id = tools.requestDate("id");
        // The user id comes from the login cookie, not the request, and both values are bound as
        // SQL parameters.
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());

        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand command = new SqlCommand("select * from zenravel_commodity where uid=@uid and id=@id", conn);
        command.Parameters.AddWithValue("@uid", uid);
        command.Parameters.AddWithValue("@id", id);
        conn.Open();
        SqlDataReader sdr = command.ExecuteReader();
        // Only the first matching row is read.
        if (sdr.Read())
        {
            title = sdr["title"].ToString();
            sort = sdr["sort"].ToString();
            sort2 = sdr["sort2"].ToString();
            // sort2 is turned into attribute text for a checkbox: "1" becomes checked="checked"
            // and any other value becomes an empty string, so the markup can insert it into the
            // tag directly.
            if (sort2 == "1")
            {
                sort2 = "checked=\"checked\"";
            }
            else
            {
                sort2 = "";
            }
            // The stored content is passed through tools.htmlToText before the markup shows it.
            content = tools.htmlToText(sdr["content"].ToString());

            pic_path = sdr["pic_path"].ToString();
            pic_path1 = sdr["pic_path1"].ToString();
            pic_path2 = sdr["pic_path2"].ToString();
            pic_path3 = sdr["pic_path3"].ToString();
            price = sdr["price"].ToString();
            sdr.Close();
            conn.Close();
            conn.Dispose();
        }
        else
        {
            Response.Write("没有这条信息");
            sdr.Close();
            conn.Close();
            conn.Dispose();
            // Ending here stops the edit form from rendering with empty fields.
            Response.End();
        }
    }
}
