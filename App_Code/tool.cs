/*
 * Static helpers for an ASP.NET site: reading request values, checking the Referer, rendering a
 * two-level category dropdown, hashing, truncating text, looking up category names and ids, and
 * managing the pinned ("top") state of messages through visitor votes. Every database helper
 * builds its own SqlConnection from the "connstr" connection string. The helpers keep no state
 * between calls. The mail class is used by setting to, subject and body, then calling mailStart.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
/// <summary>
/// 通用工具函数库
/// </summary>

public class tool
{
	public tool()
	{
	}
    //GET POST数据,单引号过滤。
    public static string requestStr(string name)
    {
        // A name missing from both collections yields an empty string, not null.
        String str = "";
        if (HttpContext.Current.Request.QueryString[name] != null)
        {
            str = HttpContext.Current.Request.QueryString[name].ToString();
        }
        // When both the query string and the form carry the name, the form value wins because it
        // is assigned last.
        if (HttpContext.Current.Request.Form[name] != null)
        {
            str = HttpContext.Current.Request.Form[name].ToString();
        }
        // Single quotes are removed before HTML-encoding, so "a'<b" becomes "a&lt;b".
        str = HttpContext.Current.Server.HtmlEncode(str.Replace("'", ""));
        return str;
    }
    public static bool valiRefer()
    {
        string webRefer, serverName;
        Uri referUri;
        if (HttpContext.Current.Request.ServerVariables["HTTP_REFERER"] != null)
        {
            serverName = HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToString();
            string fullRefer = HttpContext.Current.Request.ServerVariables["HTTP_REFERER"].ToString();
            if (!Uri.TryCreate(fullRefer, UriKind.Absolute, out referUri))
            {
                return false;
            }
            webRefer = referUri.Host;
            if (string.Equals(serverName, webRefer, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// 生成网站分类菜单
    /// </summary>
    /// <param name="sortname">表单名称</param>
    public static void showSort(string sortname)
    {
        // Builds the whole select element as one string. The first option has an empty value and
        // acts as the placeholder.
        string str = "<select name=\"" + sortname + "\">\r\n" + "<option value=\"\">请选择&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</option>\r\n";
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        DataSet ds = new DataSet();
        // Top-level categories are the rows with sortid=0. Their children are the rows whose
        // sortid equals the parent's id.
        SqlDataAdapter thisAdapter = new SqlDataAdapter("select * from zenravel_sort where sortid=0 order by sortorder desc", conn);
        thisAdapter.Fill(ds, "mainSort");
        DataTable dt = ds.Tables["mainSort"];
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            thisAdapter = new SqlDataAdapter("select * from zenravel_sort where sortid=" + dt.Rows[i]["id"].ToString() + " order by sortorder desc", conn);
            // Fill appends to the existing "tempSort" table. The Clear after each parent stops
            // earlier children from being listed again under later parents.
            thisAdapter.Fill(ds, "tempSort");
            DataTable dt2 = ds.Tables["tempSort"];
            for (int j = 0; j < dt2.Rows.Count; j++)
            {
                // Each option value is "parentId,childId", for example "3,17". The first child
                // shows the parent name joined with ┼; later children are indented with ├. A
                // parent with no children produces no option at all.
                if (j == 0)
                {
                    str = str + "<option value=\"" + dt.Rows[i]["id"].ToString() + "," + dt2.Rows[j]["id"] + "\">" + dt.Rows[i]["sortname"] + "┼" + dt2.Rows[j]["sortname"] + "</option>\r\n";
                }
                else
                {
                    str = str + "<option value=\"" + dt.Rows[i]["id"].ToString() + "," + dt2.Rows[j]["id"] + "\">　　├" + dt2.Rows[j]["sortname"] + "</option>\r\n";
                }
            }
            ds.Tables["tempSort"].Clear();
        }
        str = str + "</select>";
        // The markup is written straight into the response rather than returned, so it appears
        // wherever in the page output this is called.
        HttpContext.Current.Response.Write(str);
    }
    /// <summary>
    /// MD5加密编码，code=32|16
    /// </summary>
    /// <param name="str"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public static string md5(string str, int code)
    {
        // The 16-character form is characters 8 through 23 of the lowercase 32-character hex
        // digest. Any code other than 16 returns the full 32 characters.
        if (code == 16)
        {
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower().Substring(8, 16);
        }
        return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower();
    }
    /// <summary>
    /// 检查字符，超出指定长度则用三个点显示。
    /// </summary>
    /// <param name="str"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public static string checkStr(string str, int code)
    {
        string tempstr = "";
        // The limit is applied before the dots are added, so the result can be up to code+3
        // characters long; for example, ("abcdef", 4) gives "abcd...".
        if (str.Length > code)
        {
            tempstr = str.Substring(0, code) + "...";
        }
        else
        {
            tempstr = str;
        }
        return tempstr;
    }
    /// <summary>
    /// 检查是否置顶，如果过期，则取消置顶
    /// </summary>
    /// <param name="id"></param>
    public static void checkTop(string id)
    {
        // Clears topstate when the message's topoverdate is earlier than now. An unknown id
        // changes nothing. An empty topoverdate converts to "", which Convert.ToDateTime rejects
        // with a FormatException.
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand command = new SqlCommand("select * from zenravel_mess where id=@id", conn);
        command.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
        conn.Open();
        SqlDataReader dr = command.ExecuteReader();
        bool needtg = false;
        if (dr.Read() && Convert.ToDateTime(dr["topoverdate"].ToString()) < System.DateTime.Now)
        {
            needtg = true;
        }
        // The reader must be closed before the update runs on the same connection, since that
        // connection can only have one open reader here.
        dr.Close();
        if (needtg)
        {
            command = new SqlCommand("update zenravel_mess set topstate=0 where id=@id", conn);
            command.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
            command.ExecuteNonQuery();
        }
        command.Dispose();
        conn.Close();
        conn.Dispose();
    }
    /// <summary>
    /// Returns the category's sortname and passes back its parent sortid through the ref argument.
    /// Both are reset first, so an unknown id yields "" and 0.
    /// </summary>
    public static string idToName(string id, ref int sortid)
    {
        string sName = "";
        sortid = 0;
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand command = new SqlCommand("select * from zenravel_sort where id=@id", conn);
        command.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
        conn.Open();
        SqlDataReader dr = command.ExecuteReader();
        if (dr.Read())
        {
            sName = dr["sortname"].ToString();
            sortid = Convert.ToInt32(dr["sortid"].ToString());
        }
        dr.Close();
        command.Dispose();
        conn.Close();
        conn.Dispose();
        return sName;
    }
    /// <summary>
    /// Looks up a category by name within one parent. Only the first row read is used, and "" is
    /// returned when nothing matches.
    /// </summary>
    public static string nameToId(string sName, string sSortId)
    {
        string id = "";
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand command = new SqlCommand("select top 1 * from zenravel_sort where sortname=@sortname and sortid=@sortid", conn);
        command.Parameters.AddWithValue("@sortname", (object)sName ?? DBNull.Value);
        command.Parameters.AddWithValue("@sortid", (object)sSortId ?? DBNull.Value);
        conn.Open();
        SqlDataReader dr = command.ExecuteReader();
        if (dr.Read())
        {
            id = dr["id"].ToString();
        }
        dr.Close();
        command.Dispose();
        conn.Close();
        conn.Dispose();
        return id;
    }
    /// <summary>
    /// Same lookup as idToName but against zenravel_bizsort, returning only the name, or "" when
    /// the id is not found.
    /// </summary>
    public static string bizIdToName(string id)
    {
        string sName = "";
        SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand command = new SqlCommand("select * from zenravel_bizsort where id=@id", conn);
        command.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
        conn.Open();
        SqlDataReader dr = command.ExecuteReader();
        if (dr.Read())
        {
            sName = dr["sortname"].ToString();
        }
        dr.Close();
        command.Dispose();
        conn.Close();
        conn.Dispose();
        return sName;
    }
    /// <summary>
    /// Records one vote for pinning a message, limited to one per browser per day by a cookie named
    /// with the message id. It increments tpoint and reads the count back. With a threshold of 10,
    /// the 9th vote gets the thank-you text, the 10th pins the message for seven days, and the 11th
    /// reports it as pinned without extending the date.
    /// </summary>
    public static string tpoint(int messid)
    {
        bool isadd = true;
        string outMess = "";
        if (HttpContext.Current.Request.Cookies["qth8tpoint" + messid.ToString()] != null)
        {
            isadd = false;
        }
        if (isadd)
        {
            int topCount = 10;
            webinfo webEnity = new webinfo();
            // The threshold falls back to 10 when webEnity.s2 is not an integer.
            if (!int.TryParse(webEnity.s2, out topCount)) { topCount = 10; }
            SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
            SqlCommand command = new SqlCommand("update zenravel_mess set tpoint=tpoint+1 where id=" + messid, conn);
            conn.Open();
            command.ExecuteNonQuery();
            command.Dispose();
            command = new SqlCommand("select top 1 tpoint,title from zenravel_mess where id=" + messid, conn);
            SqlDataReader dr = command.ExecuteReader();
            if (dr.Read())
            {
                string messTitle = dr["title"].ToString();
                if (Convert.ToInt16(dr["tpoint"].ToString()) >= topCount)
                {
                    if (Convert.ToInt16(dr["tpoint"].ToString()) == topCount)
                    {
                        // A second connection is used because the reader on the first connection
                        // is still open while this update runs.
                        SqlConnection conn2 = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
                        conn2.Open();
                        SqlCommand command2 = new SqlCommand("update zenravel_mess set topstate=1,topoverdate='" + DateTime.Now.AddDays(7) + "' where id=" + messid, conn2);
                        command2.ExecuteNonQuery();
                        command2.Dispose();
                        conn2.Close();
                        conn2.Dispose();
                    }
                    // When no row matches the id, neither branch runs and an empty message is
                    // returned.
                    outMess = "您支持的信息“" + dr["title"].ToString() + "”已经成功置顶一周，谢谢您的支持。";
                }
                else
                {
                    outMess = "您成功支持了信息“" + dr["title"].ToString() + "”的置顶行动 ^_^";
                }
            }
            dr.Close();
            command.Dispose();
            conn.Close(); conn.Dispose();
            // The cookie is set only on a counted vote and expires one day later, after which the
            // same browser can vote again.
            HttpContext.Current.Response.Cookies["qth8tpoint" + messid.ToString()].Value = "1";
            HttpContext.Current.Response.Cookies["qth8tpoint" + messid.ToString()].Expires = DateTime.Now.AddDays(1);
        }
        else
        {
            outMess = "您已经支持过了，把链接发给其它的好友吧 ^_^";
        }
        return outMess;
    }
}
/// <summary>
/// Sends a single HTML email from the configured sender address through the configured SMTP server.
/// to, subject and body must all be set before mailStart is called.
/// </summary>
public class VallatroMail
{
    /// <summary>
    /// Both settings are read when the object is constructed, so a missing MailServer or
    /// MailAddress setting makes construction throw.
    /// </summary>
    private string mailServer = System.Configuration.ConfigurationManager.AppSettings["MailServer"].ToString();
    private string mailName = System.Configuration.ConfigurationManager.AppSettings["MailAddress"].ToString();
    private string recipients, MailSubject, Mailbody;
    public string body { set { Mailbody = value; } }
    public string subject { set { MailSubject = value; } }
    public string to { set { recipients = value; } }
    public bool mailStart()
    {
        System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(mailServer);
        System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage(mailName, recipients);
        msg.Body = Mailbody;
        msg.Subject = MailSubject;
        msg.IsBodyHtml = true;
        // Send failures surface as exceptions, so mailStart never returns false.
        smtp.Send(msg);
        return true;
    }
}
