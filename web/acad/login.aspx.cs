/// <summary>
/// Handles the admin login form. When the form is posted, the ps field is hashed with tools.md5,
/// and zenravel_admin is queried for a row matching both the username and that hash. On a match,
/// the xtAdmin cookie gets state, userName and the stored hash for one day, and a script sends the
/// browser to index.aspx. Otherwise sPs holds a failure message and the cookie is expired.
/// </summary>
public class acad_login : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    public string sPs = "";
    #region
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    protected void Page_Load(object sender, System.EventArgs e) {
        // A plain GET has no form fields, so it only renders the empty form.
        if ((Request.Form.Count != 0)) {
            string username = tools.requestForm("us");
            // The stored password column must hold the same tools.md5(...,16) output for a match;
            // a missing ps field is hashed as an empty string.
            string password = tools.md5(Request.Form["ps"] ?? "", 16);
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
            System.Data.SqlClient.SqlCommand comm = new System.Data.SqlClient.SqlCommand("select * from zenravel_admin where [username]=@username and [password]=@password", conn);
            comm.Parameters.AddWithValue("@username", username);
            comm.Parameters.AddWithValue("@password", password);
            conn.Open();
            System.Data.SqlClient.SqlDataReader dr;
            dr = comm.ExecuteReader();
            // Only the first matching row is read.
            if (dr.Read()) {
                Response.Cookies["xtAdmin"]["state"] = "true";
                Response.Cookies["xtAdmin"]["userName"] = dr["username"].ToString();
                // code holds the password column value exactly as stored.
                Response.Cookies["xtAdmin"]["code"] = dr["password"].ToString();
                Response.Cookies["xtAdmin"].Expires = System.DateTime.Now.AddDays(1);
                dr.Close();
                conn.Close();
                conn.Dispose();
                // The redirect is done with client script; the return skips the shared cleanup
                // below because the reader and connection are already closed.
                Response.Write("<script type=\"text/javascript\" language=\"javascript\">\n");
                Response.Write("window.location.replace(\"index.aspx\")\n");
                Response.Write("</script>");
                return;
            } else {
                this.sPs = "登录失败！请检查用户名和密码是否正确";
                // Blank values plus an expiry one day in the past make the browser drop the
                // cookie.
                Response.Cookies["xtAdmin"]["state"] = "";
                Response.Cookies["xtAdmin"]["userName"] = "";
                Response.Cookies["xtAdmin"]["code"] = "";
                Response.Cookies["xtAdmin"].Expires = System.DateTime.Now.AddDays(-1);
            }
            dr.Close();
            conn.Close();
            conn.Dispose();
        }
    }
}
