/*
 * Builds a two-level listing of business categories as HTML strings. Each top-level row (sortid 0)
 * is followed by its child rows (sortid equal to the parent's id), and both levels are ordered by
 * sortorder descending. sSortList collects one table row per category, holding a name box, up/down
 * links to action.aspx and edit/delete buttons. sSelect gets an option only for top-level
 * categories. Categories deeper than the second level are never read.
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

public partial class acad_bizsort : System.Web.UI.Page
{
    public string sSortList = "";
    public string sSelect = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");
        SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand myComm = new SqlCommand("select * from zenravel_bizsort where sortid=0 order by sortorder desc", myConn);
        myConn.Open();
        SqlDataReader myRead = myComm.ExecuteReader();
        while (myRead.Read())
        {
            
            
            sSortList = sSortList + "<tr><td><input type=\"text\" class=\"text02\" id=\"i"+myRead["id"].ToString()+"\" value=\"" + myRead["sortName"].ToString() + "\" /></td><td><a href=\"action.aspx?s=bizsortup&id=" + myRead["id"].ToString() + "\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=bizsortdown&id=" + myRead["id"].ToString() + "\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><input type=\"button\" onclick=\"edit('"+myRead["id"].ToString()+"')\" value=\"修改\" /><input type=\"button\" onclick=\"del('" + myRead["id"].ToString() + "')\" value=\"删除\" /></td></tr>";
            sSelect = sSelect + "<option value=\"" + myRead["id"] + "\">" + myRead["sortname"].ToString() + "</option>";
            // A second connection is opened for the child query because the outer reader is still
            // open on myConn, and a plain SqlConnection allows only one active reader at a time.
            SqlConnection zConn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand zComm = new SqlCommand("select * from zenravel_bizsort where sortid=" + myRead["id"].ToString() + " order by sortorder desc", zConn);
            zConn.Open();
            SqlDataReader zRead = zComm.ExecuteReader();
            while (zRead.Read())
            {
               
                // Child rows reuse the parent row markup, indented by six non-breaking spaces, so
                // their up/down links send the same action.aspx commands with the child's id.
                sSortList = sSortList + "<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"text\" class=\"text02\" id=\"i" + zRead["id"].ToString() + "\" value=\"" + zRead["sortName"].ToString() + "\" /></td><td><a href=\"action.aspx?s=bizsortup&id=" + zRead["id"].ToString() + "\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=bizsortdown&id=" + zRead["id"].ToString() + "\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><input type=\"button\" onclick=\"edit('" + zRead["id"].ToString() + "')\" value=\"修改\" /><input type=\"button\" onclick=\"del('" + zRead["id"].ToString() + "')\" value=\"删除\" /></td></tr>";
            }
            zRead.Close();
            zRead.Dispose();
            zConn.Close();
            zConn.Dispose();
        }
        // Each child reader and connection is released inside the loop, before the next parent row
        // is read. Here the outer reader is closed before its connection.
        myRead.Close();
        myRead.Dispose();
        myConn.Close();
        myConn.Dispose();
    }
}
