/*
 * Loads the logged-in user's profile for display. Page_Load sends anonymous visitors to /login/.
 * It then reads the user's row by the uid from the login cookie and copies its columns into the
 * public string fields that the page markup reads. The fields stay empty strings when no row
 * matches.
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

public partial class user_index : System.Web.UI.Page
{
    public string sWebName = "";
    public string pic = "";
    public string sort = "";
    public string sort_1 = "";
    public string address = "";
    public string city = "";
    public string name = "";
    public string url = "";
    public string phone = "";
    public string faxes = "";
    public string tel = "";
    public string address_1 = "";
    public string keysword = "";
    public string about = "";
    public string email = "";
    public string uid = "";
    public string qq = "";
    public string businesshours = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        string jump = "/login/";
            if (!tools.valiUser())
            {
                Response.Redirect(jump);
                Response.End();
                return;
            }
            webinfo web = new webinfo();
            sWebName = web.name;
            // uid comes from the id value of the qth8User cookie after tools.valiString, and it
            // keys the lookup below.
            uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
            SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand com = new SqlCommand("select * from zenravel_user_list where id=@id", conn);
            com.Parameters.AddWithValue("@id", uid);
            conn.Open();
            SqlDataReader dr = com.ExecuteReader();
            if (dr.Read())
            {
                pic = dr["zenravel_pic"].ToString();
                // Both category columns hold ids, which tools.sortIdToName turns into display
                // names.
                sort = tools.sortIdToName(dr["zenravel_sort"].ToString());
                sort_1 = tools.sortIdToName(dr["zenravel_sort_1"].ToString());
                address = dr["zenravel_address"].ToString();
                city = dr["zenravel_city"].ToString();
                name = dr["zenravel_name"].ToString();
                phone = dr["zenravel_phone"].ToString();
                faxes = dr["zenravel_faxes"].ToString();
                tel = dr["zenravel_tel"].ToString();
                email = dr["zenravel_email"].ToString();
                address_1 = dr["zenravel_address_1"].ToString();
                keysword = dr["zenravel_keysword"].ToString();
                // The about text passes through tools.htmlToText before display, while the other
                // columns are copied as read.
                about = tools.htmlToText(dr["zenravel_about"].ToString());
                qq = dr["zenravel_qq"].ToString();
                businesshours = dr["zenravel_businesshours"].ToString();
            }
            // The reader is closed before the connection it belongs to, and then the connection is
            // disposed.
            dr.Close();
            conn.Close();
            conn.Dispose();
    }
}
