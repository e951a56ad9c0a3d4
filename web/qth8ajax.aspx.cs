/*
 * Returns up to 15 keyword suggestions as XML for the text in parameter s. It first takes keywords
 * that start with s; if there are fewer than 15, it adds keywords that contain s anywhere,
 * excluding those already returned. Each suggestion is a message element, numbered from 1 in
 * output order.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class qth8ajax : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = 0;
        Response.ContentType = "text/xml";

        string s = tools.requestDate("s").Trim();
        string dbc="";
        List<string> keys = new List<string>();
        string xml="<?xml version=\"1.0\" encoding=\"gb2312\"?><root>";

        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        // Matches are ordered shortest keyword first, and among equal lengths by highest
        // zenravel_num.
        SqlCommand comm = new SqlCommand("select top 15 * from zenravel_keysword where zenravel_keysword like @s + '%' order by len(zenravel_keysword) ,zenravel_num desc", conn);
        comm.Parameters.AddWithValue("@s", s);
        conn.Open();
        SqlDataReader dataRead = comm.ExecuteReader();
        int i = 0;

        while (dataRead.Read())
        {
            i++;
            // Decoding before encoding means a keyword stored with HTML entities is emitted
            // encoded once rather than twice.
            xml = xml + "<message id=\"" + i + "\"><text>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(dataRead["zenravel_keysword"].ToString())) + "</text></message>";
            // Each returned keyword gets a placeholder name (@k1, @k2 and so on), kept in step
            // with the keys list for the exclusion below.
            dbc += ",@k" + i;
            keys.Add(dataRead["zenravel_keysword"].ToString());
        }

        dataRead.Close();

        // For example, 4 prefix matches make dbc ",@k1,@k2,@k3,@k4"; dropping the leading comma
        // gives "not in (@k1,@k2,@k3,@k4)", and n = 11 more rows are requested. With no prefix
        // matches, dbc is empty, so the exclusion is left out and 15 rows are requested.
        if (i < 15)
        {
            int n=15 - i;
            string sql = "";
            if (dbc == "")
            {
                sql = "select top 15 * from zenravel_keysword where zenravel_keysword like '%' + @s + '%' order by len(zenravel_keysword) ,zenravel_num desc";
            }
            else
            {
                dbc = dbc.Substring(1, dbc.Length - 1);
                sql = "select top " + n + " * from zenravel_keysword where zenravel_keysword like '%' + @s + '%' and zenravel_keysword not in (" + dbc + ") order by len(zenravel_keysword) ,zenravel_num desc";
            }

            comm = new SqlCommand(sql, conn);
            comm.Parameters.AddWithValue("@s", s);
            for (int k = 0; k < keys.Count; k++)
            {
                // Parameters are added in the same order their names were built, so @k(k+1) binds
                // keys[k].
                comm.Parameters.AddWithValue("@k" + (k + 1), keys[k]);
            }
            dataRead = comm.ExecuteReader();

            while (dataRead.Read())
            {
                // i keeps counting from the prefix results, so the ids of the added suggestions
                // follow on from them.
                i++;
                xml = xml + "<message id=\"" + i + "\"><text>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(dataRead["zenravel_keysword"].ToString())) + "</text></message>";
            }

            dataRead.Close();
        }

        xml += "</root>";

        conn.Close();
        conn.Dispose();

        Response.Write(xml);
    }
}
