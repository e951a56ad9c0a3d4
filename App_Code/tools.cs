/*
 * Shared static helpers for the pages: request and string cleaning, HTML conversion, hashing,
 * cookie-based user checks, visit counting, name and id lookups in the category, user and city
 * tables, and option-list and select-box builders. Most lookups open a connection from the connStr
 * setting, run one query and close it before returning a string. md5 feeds both valiHash, which
 * compares a hash of the server's domain with the rCode setting, and valiUser. domainToUid reads
 * the u query value, and indexDomainJump uses it to choose between serving a fetched merchant page
 * and redirecting.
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
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Text;

public class tools
{
    public tools()
    {
    }
    /**********************验证域名许可证********************************/
    public static string valiHash()
    {
        // Returns an empty string when the host is accepted and a fixed URL-decoded HTML fragment
        // otherwise, so callers can write the result straight to the page.
        string serverName = HttpContext.Current.Request.ServerVariables["server_name"].ToString();
        string rCode = ConfigurationManager.AppSettings["rCode"].ToString();
        Boolean flag = false;
        // Host names that begin with four groups of one to three digits are accepted with no hash
        // check.
        if (Regex.IsMatch(serverName, @"^[\d]{1,3}.[\d]{1,3}.[\d]{1,3}.[\d]{1,3}"))
        { flag = true; }
        else
        {
            string[] spServerName = serverName.Split('.');
            int l = spServerName.Length;
            // A single-label host such as localhost leaves flag false and gets the fragment.
            if (l > 1)
            {
                // The key domain is the last two labels; for the four listed endings the label
                // before them is prepended with no dot, so shop.example.com.cn gives
                // examplecom.cn.
                string top = spServerName[l - 2] + "." + spServerName[l - 1];
                if(top=="org.cn"||top=="gov.cn"||top=="com.cn"||top=="net.cn")
                {
                    top = spServerName[l-3]+top;
                }
                // The expected code has 20 characters: the first 12 of the key domain's
                // 16-character hash, with the first 8 of the last label's 16-character hash
                // inserted after its fourth character.
                string domainCode = md5(top, 16).Substring(0, 12);
                string countryCode = md5(spServerName[l - 1], 16).Substring(0, 8);
                string dSecCode = domainCode.Insert(4, countryCode);
                if (rCode != dSecCode)
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
            }
        }
        if (!flag)
        {
            return HttpContext.Current.Server.UrlDecode("%3c!DOCTYPE+html+PUBLIC+%22-%2f%2fW3C%2f%2fDTD+XHTML+1.0+Transitional%2f%2fEN%22+%22http%3a%2f%2fwww.w3.org%2fTR%2fxhtml1%2fDTD%2fxhtml1-transitional.dtd%22%3e%3cscript+type%3d%22text%2fjavascript%22+language%3d%22javascript%22%3ealert(%22%c4%fa%d5%fd%d4%da%ca%b9%d3%c3%b5%c4%ca%c7Zenravel%b7%d6%c0%e0%d0%c5%cf%a2%cf%b5%cd%b3(%ce%b4%ca%da%c8%a8)%5cn%c7%eb%b5%c7%c2%bc+http%3a%2f%2fe.zenravel.com+%bb%f1%c8%a1%ca%da%c8%a8%c2%eb%22)%3c%2fscript%3e");
        }
        return "";
    }
    //读取模板文件
    public static string getTemplate(string sPath)
    {
        // sPath is a virtual path mapped to disk; the file is read as GB2312.
        StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath(sPath), Encoding.GetEncoding("GB2312"));
        string str = sr.ReadToEnd();
        sr.Close(); sr.Dispose();
        return str;
    }
    //去掉html标签输出
    public static string noHtml(string str)
    {
        // The lazy match removes every run from a < to the next >, across line breaks too, and
        // keeps the text between tags.
        return Regex.Replace(str, "<[\\S\\s]*?>", "");
    }
    //获取Get数据值
    public static string requestDate(string str)
    {
        if (HttpContext.Current.Request.QueryString[str] != null)
        {
            // A missing key gives an empty string; a present value loses every single quote, is
            // trimmed and then HTML-encoded, so " O'Neil & co " becomes "ONeil &amp; co".
            return HttpContext.Current.Server.HtmlEncode(HttpContext.Current.Request.QueryString[str].ToString().Replace("'", "").Trim());
        }
        return "";
    }
    //获取Post
    public static string requestForm(string str)
    {
        if (HttpContext.Current.Request.Form[str] != null)
        {
            return HttpContext.Current.Server.HtmlEncode(HttpContext.Current.Request.Form[str].ToString().Replace("'", "").Trim());
        }
        return "";
    }
    //Post不去除首尾空格
    public static string requestForm(string str, int state)
    {
        // state is not read; this overload differs only in keeping leading and trailing spaces.
        if (HttpContext.Current.Request.Form[str] != null)
        {
            return HttpContext.Current.Server.HtmlEncode(HttpContext.Current.Request.Form[str].ToString().Replace("'", ""));
        }
        return "";
    }
    //获取字符串值
    public static string valiString(string str)
    {
        // Applies the requestDate cleaning to any string; a null str throws.
        return HttpContext.Current.Server.HtmlEncode(str.Replace("'", "").Trim()).ToString();
    }
    //验证转换数据库数据
    public static string valiSqlStr(string str)
    {
        // Doubles each single quote for use inside an SQL string literal, then trims.
        return str.Replace("'", "''").Trim().ToString();
    }
    //字符串截取
    public static string valiStrCount(string str, int strcount)
    {
        // Longer strings are cut to strcount characters plus "..", e.g. "abcdef" with 4 gives
        // "abcd..", so the result is two characters over the limit.
        if (str.Length > strcount)
        {
            return str.Substring(0, strcount) + "..";
        }
        return str;
    }
    //MD5加密
    public static string md5(string str, int code)
    {
        // The MD5 hex digest has 32 characters; code 16 returns its middle 16 (characters 8 to 23)
        // in lower case, and any other code returns the whole lower-case digest.
        if (code == 16){return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower().Substring(8, 16);}
        return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5").ToLower();
    }
    //验证用户
    public static bool valiUser()
    {
        // True only when the qth8User cookie's key equals the 32-character MD5 of the stored
        // password value for the row with the cookie's id; a missing cookie or row gives false.
        Boolean flag=false;
        if (HttpContext.Current.Request.Cookies["qth8User"] != null)
        {
            SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            string userID = valiString(HttpContext.Current.Request.Cookies["qth8User"]["id"].ToString());
            // The key is compared raw, without the cleaning applied to the id.
            string userPassWord = HttpContext.Current.Request.Cookies["qth8User"]["key"].ToString();	
            SqlCommand mycmd = new SqlCommand("select top 1 id,zenravel_pass_word from zenravel_user_list where id=@id", myconn);
            mycmd.Parameters.AddWithValue("@id", userID);
            myconn.Open();
            SqlDataReader r = mycmd.ExecuteReader();
            if (r.Read())
            {
                if (userPassWord == md5(r["zenravel_pass_word"].ToString(),32)) { flag = true; }
            }
            r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        }
        return flag;
    }
    //商家中心访问量
    public static void userVisitCount(string id)
    {
        // The qth8UserVisit cookie for this id limits counting to once per browser per day: it is
        // set after the update and expires at the next local midnight.
        if (HttpContext.Current.Request.Cookies["qth8UserVisit" + id] == null)
        {
            SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand mycmd = new SqlCommand("select top 1 zenravel_today_Date from zenravel_user_list where id=@id", myconn);
            mycmd.Parameters.AddWithValue("@id", id);
            myconn.Open();
            string dt;
            dt = DateTime.Today.ToString("yyyyMMdd");
            // When the stored day differs from today's yyyyMMdd value, the day is replaced and the
            // daily count reset to 1; otherwise the daily count grows. The point column grows by
            // one either way.
            if (Convert.ToString(mycmd.ExecuteScalar()) != dt)
            {
                mycmd = new SqlCommand("update zenravel_user_list set zenravel_today_Date=" + dt + ",zenravel_today_Point=1,point=point+1 where id=@id", myconn);
            }
            else
            {
                mycmd = new SqlCommand("update zenravel_user_list set zenravel_today_Point=zenravel_today_Point+1,point=point+1 where id=@id", myconn);
            }
            mycmd.Parameters.AddWithValue("@id", id);
            mycmd.ExecuteNonQuery();
            HttpContext.Current.Response.Cookies["qth8UserVisit" + id].Value = DateTime.Now.ToString();
            HttpContext.Current.Response.Cookies["qth8UserVisit" + id].Expires = DateTime.Today.AddDays(1);
            myconn.Close(); myconn.Dispose();
        }
    }

    //选择城市列表
    //formName--表单名称  formName2--hide表单名称
    public static string showCitySelect(string formName1,string formName2)
    {
        //配置城市列表
        StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath("/inc/city.txt"), Encoding.GetEncoding("UTF-8"));
        StreamReader sr1 = new StreamReader(HttpContext.Current.Server.MapPath("/inc/citySelect.txt"), Encoding.GetEncoding("UTF-8"));
        string cityStr = sr.ReadToEnd();
        string cityStr1 = sr1.ReadToEnd();
        sr.Close(); sr1.Close();
        //分割字符串
        string[] queryStr = cityStr.Split('|');
        string addressList="";
        for (int i = 0; i < queryStr.Length; i++)
        {
                string addressTitle = Regex.Match(queryStr[i], "[\\S\\s]*?[,]").ToString().Replace(",", "");
                addressList += "<option value=\"" + addressTitle + "\">" + addressTitle + "</option>";
        }
        // Fills the four placeholders of citySelect.txt, and {cityStr} receives the whole raw city
        // text.
        cityStr1 = cityStr1.Replace("{formName1}", formName1).Replace("{formName2}", formName2).Replace("{addressList}", addressList).Replace("{cityStr}", cityStr).ToString();
        return cityStr1;
    }
    //选择小类列表
    //formName--表单名称  formName2--hide表单名称
    public static string showSortSelect(string formName1, string formName2)
    {
        StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath("/template/sortselect.html"), Encoding.GetEncoding("GB2312"));
        string sortSelect = sr.ReadToEnd();
        sr.Close();
        // Only the two form-name placeholders are replaced in the template.
        return sortSelect.Replace("{formName1}", formName1).Replace("{formName2}", formName2).ToString();
    }
    //验证顶部提交
    public static Boolean valiRefer()
    {
        Uri referUri;
        // Accepts only a Referer that parses as an absolute URI whose host equals SERVER_NAME
        // ignoring case; port and path are not compared, and a missing or malformed Referer gives
        // false.
        if (HttpContext.Current.Request.ServerVariables["HTTP_REFERER"] != null && Uri.TryCreate(HttpContext.Current.Request.ServerVariables["HTTP_REFERER"].ToString(), UriKind.Absolute, out referUri))
        {
            string url = HttpContext.Current.Request.ServerVariables["SERVER_NAME"].ToString();
            string nowUrl = referUri.Host;
            if (string.Equals(url, nowUrl, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
        return false;
    }
    //传入小类名称返回ID
    public static string sortNameToId(string sortName)
    {
        // Returns "0" when no category has exactly this name.
        string sortId="0";
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_bizsort where sortname=@sortName", myconn);
        mycmd.Parameters.AddWithValue("@sortName", sortName);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        if (r.Read()) { sortId = r["id"].ToString(); }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        return sortId;
    }
    //传入分类ID返回名称
    public static string sortIdToName(string sortId)
    {
        string sortName = "";
        int si = 0;
        // A non-numeric sortId leaves si at 0, so id 0 is looked up; an empty string is returned
        // when no row matches.
        int.TryParse(sortId, out si);

        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_bizsort where id='" + si + "'", myconn);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        if (r.Read()) { sortName = r["sortname"].ToString(); }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        return sortName;
    }
    //用户ID取名称
    public static string uidToUserName(string uid)
    {
        string userName = "";
        int ui = 0;
        // A non-numeric uid is looked up as 0, as in sortIdToName.
        int.TryParse(uid, out ui);
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_user_list where id='" + ui + "'", myconn);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        if (r.Read()) { userName = r["zenravel_user_name"].ToString(); }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        return userName;
    }
    //转换存储文字
    public static string textToHtml(string str)
    {
        // Spaces become &nbsp; and CRLF pairs become <br />, while a lone \n is left as it is;
        // with htmlToText, "a b\r\nc" becomes "a&nbsp;b<br />c" and back.
        return str.Replace(" ", "&nbsp;").Replace("\r\n", "<br />").ToString();
    }
    //转换文本
    public static string htmlToText(string str)
    {
        // Any tag beginning with <br, in any case and with or without a slash, becomes CRLF.
        return Regex.Replace(str, @"<br[\s\S]*?>", "\r\n", RegexOptions.IgnoreCase).Replace("&nbsp;", " ").ToString();
    }
    //用户分类
    public static string getUserSort(string uid)
    {
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select top 1 zenravel_sort_2 from zenravel_user_list where id=@id", myconn);
        mycmd.Parameters.AddWithValue("@id", uid);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        string str = "";
        if (r.Read()) { str = r["zenravel_sort_2"].ToString(); }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        // The stored value is comma-separated, and each item becomes one option with the same
        // value and text; an empty value returns an empty string.
        if (str != "")
        {
            string[] queryStr = str.Split(',');
            str = "";
            for (int i = 0; i < queryStr.Length; i++)
            {
                str += "<option value=\"" + queryStr[i] + "\">" + queryStr[i] + "</option>\r\n";
            }
        }
        return str;
    }
    //从主域名获取商家ID
    public static string domainToUid(out string pageStyle,out string power)
    {
        // Returns "" when the u query value is absent and "-1" when no user has that id. Otherwise
        // it returns the stored id and sets pageStyle and power from the row; pageStyle defaults
        // to "0" and power to "1".
        string uid = requestDate("u");
        pageStyle="0";
        power = "1";
        if (uid == "") { return uid; }
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select top 1 * from zenravel_user_list where id=@id", myconn);
        mycmd.Parameters.AddWithValue("@id", uid);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        if (r.Read()) { uid = r["id"].ToString(); pageStyle = r["zenravel_page_style"].ToString(); power = r["zenravel_vip"].ToString(); }
        else { uid = "-1"; }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        return uid;
    }
    //远程获取页面
    public static void getBizSiteMess(string url)
    {
        // Fetches the page with the process's default credentials and a fixed user agent, decodes
        // it as GB2312 and writes it into the current response; an error status makes GetResponse
        // throw a WebException.
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
        httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;";
        using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
        {
            StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.GetEncoding("GB2312"));
            string sHTML = streamReader.ReadToEnd();
            HttpContext.Current.Response.Write(sHTML);
            streamReader.Close();
            httpWebResponse.Close();
        }
    }
	//判断域名跳转
    public static void indexDomainJump()
    {
        string pageStyle;
        string power;
        string uid = domainToUid(out pageStyle,out power);
        // With no u value the page continues. A known user whose power is not "0" gets the
        // merchant page for its pageStyle, fetched from the server's own local address, and the
        // response ends. An unknown id or power "0" is redirected to tishi.htm.
        if (uid != "")
        {
            if (uid != "-1")
            {
                if (power != "0")
                {
                    getBizSiteMess("http://" + HttpContext.Current.Request.ServerVariables["LOCAL_ADDR"].ToString() + "/company/a/" + pageStyle + "/index.asp?id=" + uid);
                    HttpContext.Current.Response.End();
                }
                else
                {
                    HttpContext.Current.Response.Redirect("http://" + HttpContext.Current.Request.ServerVariables["server_name"].ToString() + "/tishi.htm");
                    HttpContext.Current.Response.End();
                }
            }
            else {
                HttpContext.Current.Response.Redirect("http://" + HttpContext.Current.Request.ServerVariables["server_name"].ToString() + "/tishi.htm");
                HttpContext.Current.Response.End();
            }
        }
    }

    //更新关键字数据库
    public static void updateKeysword(string keysword, string sort)
    {
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        myconn.Open();
        int si = 0;
        // Nothing is stored unless sort parses as an integer; its value is not used otherwise.
        if (int.TryParse(sort, out si))
        {
            // Each comma-separated keyword not yet in the table is inserted with the client
            // address. A repeat within the same input is skipped because its first copy is already
            // stored, and an empty piece from ",," is stored once as an empty keyword.
            string[] queryStr = keysword.Split(',');
            for (int i = 0; i < queryStr.Length; i++)
            {
                SqlCommand mycmd = new SqlCommand("select count(*) from zenravel_keysword where zenravel_Keysword=@keysword", myconn);
                mycmd.Parameters.AddWithValue("@keysword", queryStr[i]);
                //判断词组是否已经存在
                int c = Convert.ToInt16(mycmd.ExecuteScalar());
                //获取远程IP地址
                string ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
                //记录为数据表全新关键词记录
                if (c == 0)
                {
                    mycmd = new SqlCommand("insert zenravel_keysword(zenravel_Keysword,zenravel_ip) values(@keysword,@ip)", myconn);
                    mycmd.Parameters.AddWithValue("@keysword", queryStr[i]);
                    mycmd.Parameters.AddWithValue("@ip", ip);
                    mycmd.ExecuteNonQuery();
                    mycmd.Dispose();
                }
                mycmd.Dispose();
            }
        }
        myconn.Close(); myconn.Dispose();
    }
    //判断权限[1服务类 2vip类 3资讯会员类],传入用户ID
    public static Boolean valiVip(string uid)
    {
        Boolean flag = true;
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_user_list where id=@id", myconn);
        mycmd.Parameters.AddWithValue("@id", uid);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        // A missing user keeps the default "1", so only a stored value of "0" makes the result
        // false.
        string str="1";
        if (r.Read()) { str=r["zenravel_vip"].ToString(); }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        if (str != "0")
        {

            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }
    //获取商家评价及回复
    public static void getBizPs(string id, out string ps, out string review)
    {
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_bizreview where reviewBizId=@id order by id desc", myconn);
        mycmd.Parameters.AddWithValue("@id", id);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        // Rows run newest id first, so only the latest review is read. An empty reply gets the
        // fixed no-reply text, and with no review at all the content is "无" and the reply is the
        // same fixed text.
        if (r.Read())
        {
            ps = r["reviewContent"].ToString();
            review = r["reviewRevert"].ToString();
            if (review == "") { review = "商家没有回复"; }
        }
        else
        {
            ps = "无";
            review = "商家没有回复";
        }
        r.Close(); r.Dispose();
        mycmd.Dispose(); myconn.Close(); myconn.Dispose();
    }
    //INDEX 网站资讯中间数据 
    public static string getMidMess(string id)
    {
        string str = "";
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_mess where id=@id", myconn);
        mycmd.Parameters.AddWithValue("@id", id);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        // Returns the title of the message row with this id, or "" when there is none.
        if (r.Read()) { str = r["title"].ToString(); }
        r.Close(); r.Dispose(); mycmd.Dispose(); myconn.Close(); myconn.Dispose();
        return str;
    }
    //循环获取设置的城市热点列表
    public static string getCityStr()
    {
        string str = "";
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        myconn.Open();
        // Lists each top-level area in descending order followed by its children, as name.id pairs
        // joined by commas, with groups joined by |. Top A (1) with children B (3) and C (4), then
        // D (2), gives "A.1,B.3,C.4|D.2".
        SqlCommand mycmd = new SqlCommand("select * from zenravel_city where qth8TopId=0 order by qth8Order desc", myconn);
        SqlDataReader r = mycmd.ExecuteReader();
        while (r.Read())
        {
            //主地区
            str += r["qth8Name"].ToString() + "." + r["id"].ToString() + ",";
            // A second connection is needed because the outer reader still holds the first one
            // open.
            SqlConnection myconn1 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            myconn1.Open();
            SqlCommand mycmd1 = new SqlCommand("select * from zenravel_city where qth8TopId=" + r["id"].ToString() + " order by qth8Order desc", myconn1);
            SqlDataReader r1 = mycmd1.ExecuteReader();
            while (r1.Read())
            {
                str += r1["qth8Name"].ToString() + "." + r1["id"].ToString() + ",";
            }
            str = str.Substring(0, str.Length - 1) + "|";
            r1.Close(); r1.Dispose(); myconn1.Close(); myconn1.Dispose();
        }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        // With no top-level rows str is empty, and this Substring throws
        // ArgumentOutOfRangeException.
        str = str.Substring(0, str.Length - 1);
        return str;
    }
    //展示地区下拉列表
    public static void vShowAddressSelect(string sortname)
    {
        // The first option has an empty value and a padded caption, followed by every top-level
        // area with its id as value; the markup is written to the response, not returned.
        string sHTML = "<select name=\"" + sortname + "\">\r\n<option value=\"\">请选择&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</option>\r\n";
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_city where qth8TopId=0 order by qth8Order desc", myconn);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        while (r.Read())
        {
            sHTML += "<option value=\"" + r["id"].ToString() + "\">" + r["qth8Name"].ToString() + "</option>\r\n";
        }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        sHTML += "</select>";
        HttpContext.Current.Response.Write(sHTML);
    }
    //展示地区下拉列表
    public static void vShowAddressSelect1(string sortname)
    {
        // Builds the same list as vShowAddressSelect, without the padded caption.
        string sHTML = "<select name=\"" + sortname + "\">\r\n<option value=\"\">请选择</option>\r\n";
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand mycmd = new SqlCommand("select * from zenravel_city where qth8TopId=0 order by qth8Order desc", myconn);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        while (r.Read())
        {
            sHTML = sHTML + "<option value=\"" + r["id"].ToString() + "\">" + r["qth8Name"].ToString() + "</option>\r\n";
        }
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        sHTML = sHTML + "</select>";
        HttpContext.Current.Response.Write(sHTML);
    }
    //ID转地区
    public static string idToAddress(string id)
    {
        // An empty id is looked up as 0; "" is returned when no area matches.
        if(id==""){id="0";}
        string str;
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select top 1 * from zenravel_city where id=@id", myconn);
        mycmd.Parameters.AddWithValue("@id", id);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        if (r.Read()) { str = r["qth8Name"].ToString(); }else{str="";};
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        return str;
    }
    //地区转ID
    public static string addressToId(string sName)
    {
        string str;
        SqlConnection myconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand mycmd = new SqlCommand("select top 1 * from zenravel_city where qth8Name=@name", myconn);
        mycmd.Parameters.AddWithValue("@name", sName);
        myconn.Open();
        SqlDataReader r = mycmd.ExecuteReader();
        // Returns "" when no area has exactly this name.
        if (r.Read()) { str = r["id"].ToString(); }else{str="";};
        r.Close(); r.Dispose(); myconn.Close(); myconn.Dispose();
        return str;
    }
}
