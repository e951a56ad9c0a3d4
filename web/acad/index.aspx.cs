/*
 * Gathers server details and record counts for an admin page. Page_Load first calls
 * admin.valiAdmin, then copies four server variables into public string fields. It then runs six
 * count queries over one connection, three on zenravel_mess and three on zenravel_user_list, and
 * stores each result as a string. For each table it records the total, the rows dated after
 * today's date, and the rows matching one value of its power column.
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

public partial class acad_index : System.Web.UI.Page
{
    /// <summary>
    /// All ten fields start as empty strings, so a missing server variable leaves its field empty
    /// rather than null.
    /// </summary>
    public string sServerName = "";
    public string sIp = "";
    public string sPort = "";
    public string sIis = "";
    public string sMessCount = "";
    public string sMessToday = "";
    public string sMessPower = "";
    public string sCompanyCount = "";
    public string sCompanyToday = "";
    public string sCompanyPower = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called before any server variable is read or any query runs.
        admin.valiAdmin("login.aspx");
        if (Request.ServerVariables["SERVER_NAME"] != null)
        {
            sServerName = Request.ServerVariables["SERVER_NAME"].ToString();
        }
        if (Request.ServerVariables["LOCAL_ADDR"] != null)
        {
            sIp = Request.ServerVariables["LOCAL_ADDR"].ToString();
        }
        if (Request.ServerVariables["SERVER_PORT"] != null)
        {
            sPort = Request.ServerVariables["SERVER_PORT"].ToString();
        }
        if (Request.ServerVariables["SERVER_SOFTWARE"] != null)
        {
            sIis = Request.ServerVariables["SERVER_SOFTWARE"].ToString();
        }
        // One connection serves all six queries in order, and each new command replaces the last
        // in cmd.
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        conn.Open();
        SqlCommand cmd = new SqlCommand("select count(*) from zenravel_mess", conn);
        sMessCount = cmd.ExecuteScalar().ToString();
        cmd = new SqlCommand("select count(*) from zenravel_mess where date>@date", conn);
        // Today's date is sent as a yyyy-MM-dd string, so SQL Server converts it to the column's
        // type. The strict greater-than leaves out rows equal to that value.
        cmd.Parameters.AddWithValue("@date", DateTime.Now.ToString("yyyy-MM-dd"));
        sMessToday = cmd.ExecuteScalar().ToString();
        cmd = new SqlCommand("select count(*) from zenravel_mess where power=0", conn);
        sMessPower = cmd.ExecuteScalar().ToString();
        cmd = new SqlCommand("select count(*) from zenravel_user_list", conn);
        sCompanyCount = cmd.ExecuteScalar().ToString();
        cmd = new SqlCommand("select count(*) from zenravel_user_list where zenravel_date>@date", conn);
        cmd.Parameters.AddWithValue("@date", DateTime.Now.ToString("yyyy-MM-dd"));
        sCompanyToday = cmd.ExecuteScalar().ToString();
        cmd = new SqlCommand("select count(*) from zenravel_user_list where power=1", conn);
        sCompanyPower = cmd.ExecuteScalar().ToString();
        conn.Close();
        conn.Dispose();
    }
    protected acad_inc_adminTop AdminTop1;
}
