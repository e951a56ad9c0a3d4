/*
 * Checks the administrator login and deletes reviews on the administrator's behalf. Both valiAdmin
 * overloads read the userName and code values of the xtAdmin cookie and clean them with
 * tools.valiString. They then look for a row that matches both. One overload returns the result
 * and the other redirects on failure. showMessBox builds an alert script string for a page to
 * write out, and delReview removes one review and rewrites its owner's stored count.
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

public class admin
{
    //验证超级管理员
    public static Boolean valiAdmin()
    {
        Boolean flag;
        if (HttpContext.Current.Request.Cookies["xtAdmin"] != null)
        {
            string userName = tools.valiString(HttpContext.Current.Request.Cookies["xtAdmin"]["userName"].ToString());
            string code = tools.valiString(HttpContext.Current.Request.Cookies["xtAdmin"]["code"].ToString());
            SqlConnection myconn=new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand mycmd=new SqlCommand("select top 1 * from zenravel_admin where username=@userName and password=@code",myconn);
            mycmd.Parameters.AddWithValue("@userName", userName);
            mycmd.Parameters.AddWithValue("@code", code);
            myconn.Open();
            SqlDataReader r=mycmd.ExecuteReader();
            if(r.Read())
            {
                flag=true;
            }
            else
            {
                flag=false;
            }
            r.Close();r.Dispose();myconn.Close();myconn.Dispose();
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    //调用验证超级管理员
    public static void valiAdmin(string reUrl)
    {
        // Sends the browser to reUrl when the cookie is absent or no row matches; on success it
        // just returns and the page continues.
        if (HttpContext.Current.Request.Cookies["xtAdmin"] != null)
        {
            string userName = tools.valiString(HttpContext.Current.Request.Cookies["xtAdmin"]["userName"].ToString());
            string code = tools.valiString(HttpContext.Current.Request.Cookies["xtAdmin"]["code"].ToString());
            SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand mycmd = new SqlCommand("select top 1 * from zenravel_admin where username=@userName and password=@code", myconn);
            mycmd.Parameters.AddWithValue("@userName", userName);
            mycmd.Parameters.AddWithValue("@code", code);
            myconn.Open();
            SqlDataReader r = mycmd.ExecuteReader();
            if (r.Read())
            {
                r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
            }
            else
            {
                // Reader and connection are closed before Redirect, because Redirect(string) ends
                // the response and code after it does not run.
                r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
                HttpContext.Current.Response.Redirect(reUrl);
            }
        }
        else
        {
            HttpContext.Current.Response.Redirect(reUrl);
        }
    }

		//返回JavaScript消息框
	public static string showMessBox(string mess)
	{
		// mess is placed between double quotes unescaped, so a double quote or line break in it
		// would end the script string.
		string sHtml="<script language=\"javascript\" type=\"text/javascript\">\r\nalert(\""+mess+"\")\r\n</script>";
		return sHtml;
	}

    //删除评论
    public static void delReview(string id,string uid,string reviewSort)
    {
        // One connection serves all three steps: delete the review, count what remains for the
        // same owner and reviewSort, then store that count.
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("delete from zenravel_bizreview where id=@id", myconn);
        mycmd.Parameters.AddWithValue("@id", id);
        myconn.Open();
        mycmd.ExecuteNonQuery();
        mycmd = new SqlCommand("select count(id) from zenravel_bizreview where reviewBizId=@uid and reviewSort=@reviewSort", myconn);
        mycmd.Parameters.AddWithValue("@uid", uid);
        mycmd.Parameters.AddWithValue("@reviewSort", reviewSort);
        // Convert.ToInt16 throws an OverflowException once the count passes 32767.
        int c = Convert.ToInt16(mycmd.ExecuteScalar());
        // reviewSort "1" writes the count to the review-count column; any other value writes it to
        // the second counter column.
        if(reviewSort=="1"){
		    mycmd = new SqlCommand("update zenravel_user_list set zenravel_reviewcount=" + c + " where id=@uid", myconn);
        }
        else
        {
            mycmd = new SqlCommand("update zenravel_user_list set zenravel_kill=" + c + " where id=@uid", myconn);
        }
        mycmd.Parameters.AddWithValue("@uid", uid);
        mycmd.ExecuteNonQuery();
        myconn.Close(); myconn.Dispose();
    }
}
