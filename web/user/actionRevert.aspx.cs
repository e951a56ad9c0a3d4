/*
 * Shows one review to the business it was written about and saves that business's reply. Page_Load
 * checks the request and the login, reads the review by id, and renders its content only when
 * reviewBizId equals the uid from the login cookie. Otherwise it writes a not-found message and
 * ends the response. On postback Page_Load runs again before reviewSubmit_Click, so the id it
 * fills is the one the update uses. After saving, the handler redirects to the jump cookie if it
 * is set, else to the review list.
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

public partial class user_actionRevert : System.Web.UI.Page
{
    /// <summary>
    /// Review id from the query string. Page_Load sets it, and reviewSubmit_Click reads it in the
    /// same request.
    /// </summary>
    private string id;
    private string uid;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (tools.valiRefer() && tools.valiUser())
        {
            id = tools.requestDate("id");
            uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
            SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand com = new SqlCommand("select top 1 * from zenravel_bizreview where id=@id", conn);
            com.Parameters.AddWithValue("@id", id);
            conn.Open();
            SqlDataReader dr = com.ExecuteReader();
            if (dr.Read())
            {
                // Ownership check: a review about another business gets the same message as a
                // missing one.
                if (dr["reviewBizId"].ToString() == uid)
                {
                    reviewContent.InnerHtml = "<strong>内容：</strong>" + dr["reviewContent"].ToString();
                }
                else
                {
                    // Response.End stops the page, so the reader and the connection are closed
                    // first.
                    Response.Write("没有这条评论");
                    dr.Close();
                    conn.Close();
                    conn.Dispose();
                    Response.End();
                }
                dr.Close();
                conn.Close();
                conn.Dispose();
            }
            else
            {
                Response.Write("没有这条评论");
                dr.Close();
                conn.Close();
                conn.Dispose();
                Response.End();
            }
        }
        else
        {
            Response.Redirect("/login/");
        }
    }
    protected void reviewSubmit_Click(object sender, EventArgs e)
    {
        string review = tools.valiString(reviewRevert.Text);
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand com = new SqlCommand("update zenravel_bizreview set reviewRevert=@revert where id=@id", conn);
        com.Parameters.AddWithValue("@revert", review);
        com.Parameters.AddWithValue("@id", id);
        conn.Open();
        com.ExecuteNonQuery();
        conn.Close();
        conn.Dispose();
        if (Request.Cookies["jump"] != null)
        {
            Response.Redirect(Request.Cookies["jump"].Value);
        }
        else
        {
            Response.Redirect("/user/review.aspx");
        }
    }
}
