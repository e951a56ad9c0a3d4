/*
 * Loads the site's settings from the database into one object. The constructor reads the first row
 * of the web configuration table and copies its columns into the public string fields. Pages then
 * read names, text, contact details, advert slots and other values from that instance. Each new
 * instance runs the query again.
 */
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class webinfo
{
    /// <summary>
    /// Every field starts as an empty string and stays empty when the table has no row; a NULL
    /// column also reads as an empty string, since DBNull converts to "".
    /// </summary>
    public string name = "";
    public string title = "";
    public string link = "";
    public string domain = "";
    public string city = "";
    public string keywords = "";
    public string description = "";
    public string sitesay = "";
    public string sitesay1 = "";
    public string ad1 = "";
    public string ad2 = "";
    public string ad3 = "";
    public string ad4 = "";
    public string ad5 = "";
    public string ad6 = "";
    public string ad7 = "";
    public string ad8 = "";
    public string ad9 = "";
    public string tel = "";
    public string qq = "";
    public string ipc = "";
    public string about = "";
    public string stat = "";
    public string email = "";
    public string address = "";
    public string s1 = "";
    public string s2 = "";
    public string s3 = "";
    public string s4 = "";
    public string s5 = "";
    public string s6 = "";
    public string s7 = "";
    public string s8 = "";
    public string link1 = "";
    /// <summary>
    /// Only the first row returned is read, and the using block disposes the connection even if a
    /// column lookup throws because a column is missing.
    /// </summary>
    public webinfo()
    {
        using (SqlConnection mycon = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString()))
        {
            SqlCommand mycmd = new SqlCommand("select top 1 * from zenravel_webconfig", mycon);
            mycon.Open();
            SqlDataReader r = mycmd.ExecuteReader();
            // Each field takes the column named with the qth8 prefix, and link1 comes from the
            // second link column.
            if (r.Read())
            {
                name = r["qth8Name"].ToString();
                title = r["qth8Title"].ToString();
                link = r["qth8Link"].ToString();
                link1 = r["qth8Link1"].ToString();
                domain = r["qth8Domain"].ToString();
                city = r["qth8City"].ToString();
                keywords = r["qth8Keywords"].ToString();
                description = r["qth8Description"].ToString();
                sitesay = r["qth8sitesay"].ToString();
                sitesay1 = r["qth8sitesay1"].ToString();
                qq = r["qth8qq"].ToString();
                tel = r["qth8tel"].ToString();
                stat = r["qth8stat"].ToString();
                about = r["qth8about"].ToString();
                ipc = r["qth8ipc"].ToString();
                address = r["qth8Address"].ToString();
                email = r["qth8Email"].ToString();
                ad1 = r["qth8ad1"].ToString();
                ad2 = r["qth8ad2"].ToString();
                ad3 = r["qth8ad3"].ToString();
                ad4 = r["qth8ad4"].ToString();
                ad5 = r["qth8ad5"].ToString();
                ad6 = r["qth8ad6"].ToString();
                ad7 = r["qth8ad7"].ToString();
                ad8 = r["qth8ad8"].ToString();
                ad9 = r["qth8ad9"].ToString();
                s1 = r["qth8s1"].ToString();
                s2 = r["qth8s2"].ToString();
                s3 = r["qth8s3"].ToString();
                s4 = r["qth8s4"].ToString();
                s5 = r["qth8s5"].ToString();
                s6 = r["qth8s6"].ToString();
                s7 = r["qth8s7"].ToString();
                s8 = r["qth8s8"].ToString();
            }
            r.Close(); r.Dispose(); mycon.Close(); mycon.Dispose();
        }
    }
}
