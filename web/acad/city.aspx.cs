/*
 * Builds two HTML fragments for the admin city page from zenravel_city and leaves them in the two
 * public fields. Top-level cities (qth8topid 0) are read in descending qth8order. For each one, a
 * second query on its own connection fetches its children, which are appended right after their
 * parent. Only top-level cities go into the select options.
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

public partial class acad_city : System.Web.UI.Page
{
    /// <summary>
    /// Gets one &lt;tr&gt; per city, with parents followed by their children; each row puts the
    /// city id into the input id (prefixed "i"), the up/down links to action.aspx and the
    /// edit/delete button handlers.
    /// </summary>
    public String sSortList = "";
    /// <summary>
    /// Holds &lt;option&gt; elements for top-level cities only; child cities are never added here.
    /// </summary>
    public String sSelect = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");

        String sConnstring = ConfigurationManager.ConnectionStrings["connStr"].ToString();
        SqlConnection sqlconn = new SqlConnection(sConnstring);
        SqlCommand sqlcomm = new SqlCommand("select * from zenravel_city where qth8topid=0 order by qth8order desc", sqlconn);

        sqlconn.Open();
        SqlDataReader sqldr = sqlcomm.ExecuteReader();

        while (sqldr.Read())
        {
            sSortList += "<tr><td><input type=\"text\" class=\"text02\" id=\"i" + sqldr["id"].ToString() + "\" value=\"" + sqldr["qth8Name"].ToString() + "\" /></td><td><a href=\"action.aspx?s=cityup&id=" + sqldr["id"].ToString() + "\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=citydown&id=" + sqldr["id"].ToString() + "\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><input type=\"button\" onclick=\"edit('" + sqldr["id"].ToString() + "')\" value=\"修改\" /><input type=\"button\" onclick=\"del('" + sqldr["id"].ToString() + "')\" value=\"删除\" /></td></tr>";
            sSelect += "<option value=\"" + sqldr["id"] + "\">" + sqldr["qth8name"].ToString() + "</option>";

            // A second connection is opened because the outer reader keeps sqlconn busy, and a
            // command on the same connection would fail while that reader is open unless multiple
            // active result sets are enabled.
            SqlConnection sqlconn1 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand sqlcomm1 = new SqlCommand("select * from zenravel_city where qth8topid=@topid order by qth8order desc", sqlconn1);
            sqlcomm1.Parameters.AddWithValue("@topid", sqldr["id"].ToString());

            sqlconn1.Open();
            SqlDataReader sqldr1 = sqlcomm1.ExecuteReader();

            while (sqldr1.Read())
            {
                // Child rows differ from parent rows only by the six leading non-breaking spaces.
                // Only one level of children is fetched, so grandchildren never appear.
                sSortList += "<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"text\" class=\"text02\" id=\"i" + sqldr1["id"].ToString() + "\" value=\"" + sqldr1["qth8Name"].ToString()  + "\" /></td><td><a href=\"action.aspx?s=cityup&id=" + sqldr1["id"].ToString() + "\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=citydown&id=" + sqldr1["id"].ToString() + "\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><input type=\"button\" onclick=\"edit('" + sqldr1["id"].ToString() + "')\" value=\"修改\" /><input type=\"button\" onclick=\"del('" + sqldr1["id"].ToString() + "')\" value=\"删除\" /></td></tr>";
            }
            sqldr1.Close();
            sqldr1.Dispose();
            sqlconn1.Close();
            sqlconn1.Dispose();
        }
        sqldr.Close();
        sqldr.Dispose();
        sqlconn.Close();
        sqlconn.Dispose();
        
    }
}
