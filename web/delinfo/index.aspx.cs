/*
 * Loads one zenravel_mess row chosen by the numeric id query value into public fields the page can
 * show, then checks the pass query value against that row's adminpassword. With no pass it sets a
 * prompt in sDelInfoPs. With a hash that does not match it sets an error message. With a match it
 * deletes the row and its zenravel_review rows by mid, then writes a script that alerts and goes
 * to the site root.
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

public partial class delinfo_index : System.Web.UI.Page
{
    public string id = "";
    public string title = "";
    public string content = "";
    public string tel = "";
    public string phone = "";
    public string qq = "";

    public string sDelInfoPs = "";
    public string sInfoPass = "";
    public string sWebName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        id = tool.requestStr("id");

        webinfo getWebinfo = new webinfo();
        sWebName = getWebinfo.name;

        string pass = tool.requestStr("pass");
        int ID;
        // A missing or non-numeric id parses to 0, so the lookup is skipped and every field stays
        // empty.
        int.TryParse(id, out ID);
        if (ID != 0)
        {
            SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
            SqlDataReader dr;
            SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_mess where id=@id", conn);
            cmd.Parameters.AddWithValue("@id", ID);
            conn.Open();
            dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                title = dr["title"].ToString();
                content = dr["content"].ToString();
                tel = dr["tel"].ToString();
                phone = dr["phone"].ToString();
                qq = dr["qq"].ToString();
                sInfoPass = dr["adminpassword"].ToString();
            }
            else
            {
                dr.Close();
                conn.Close();
                // Response.Redirect with one argument ends the response, so later lines do not run
                // for a missing row.
                Response.Redirect("/notfound.aspx");
            }
            dr.Close();
            if (pass == "")
            {
                sDelInfoPs = "请输入密码！";
            }
            else
            {
                // The supplied password is hashed with tool.md5 at length 16 before the compare,
                // so adminpassword is held in that hashed form.
                pass = tool.md5(pass, 16);
                if (pass != sInfoPass)
                {
                    sDelInfoPs = "密码错误，如果忘记密码请与本站联系！";
                }
                else
                {
                    cmd = new SqlCommand("delete zenravel_mess where id=@id", conn);
                    cmd.Parameters.AddWithValue("@id", ID);
                    cmd.ExecuteNonQuery();
                    // Reviews point to their message through mid, so they are removed by the same
                    // ID.
                    cmd = new SqlCommand("delete zenravel_review where mid=@mid", conn);
                    cmd.Parameters.AddWithValue("@mid", ID);
                    cmd.ExecuteNonQuery();
                    Response.Write("<script type=\"text/javascript\" language=\"javascript\">\n\ralert(\"信息删除成功！\")\n\rwindow.location.replace(\"/\")</script>");
                }
            }

            cmd.Dispose();
            conn.Close();
            conn.Dispose();
        }
    }
}
