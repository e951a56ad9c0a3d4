/*
 * Handles two form posts chosen by the "s" parameter: "postMess" saves a new listing and
 * "postReview" saves a comment on a listing. Both branches compare the submitted "validate" code
 * with the one kept in Session["VallatroValidate"], check the other fields, and return error text
 * and entered values to the browser in cookies. A valid listing is written to zenravel_mess, its
 * new id is read back, and the user is redirected to /postok.aspx. A valid review is written to
 * zenravel_review, and the parent row's comment column is reset to the current review count.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
/// <summary>
/// IRequiresSessionState gives the page read-write access to Session, which both branches need for
/// the stored verification code.
/// </summary>
public class action_index : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Casts the context's profile to DefaultProfile, so the cast fails at runtime if a different
    /// profile type is configured.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any value other than the two handled below leaves the response empty.
        string s = tool.requestStr("s");
        if (s == "postMess")
        {
            //--------发信息
            string Session_validate = ""; if (Session["VallatroValidate"] != null) { Session_validate = Session["VallatroValidate"].ToString().ToUpper(); }
            string validate = tool.requestStr("validate").ToUpper();
            // Every field except adminpassword is URL-encoded into the "zenravel" cookie before
            // any check runs, so the values reach the browser even when the post is rejected.
            string title = tool.requestStr("u0d7su"); Response.Cookies["zenravel"]["title"] = Server.UrlEncode(title);
            string content = tool.requestStr("c"); Response.Cookies["zenravel"]["content"] = Server.UrlEncode(content);
            // The password comes straight from the form rather than through tool.requestStr, and
            // its cookie slot is set to empty so it is never echoed back.
            string adminpassword = Request.Form["adminpassword"] ?? ""; Response.Cookies["zenravel"]["adminpassword"] = "";
            string sort = tool.requestStr("sort"); Response.Cookies["zenravel"]["sort"] = Server.UrlEncode(sort);
            string tel = tool.requestStr("tel"); Response.Cookies["zenravel"]["tel"] = Server.UrlEncode(tel);
            string phone = tool.requestStr("phone"); Response.Cookies["zenravel"]["phone"] = Server.UrlEncode(phone);
            string address = tool.requestStr("address"); Response.Cookies["zenravel"]["address"] = Server.UrlEncode(address);
            string address1 = tool.requestStr("address1"); Response.Cookies["zenravel"]["address1"] = Server.UrlEncode(address1);
            string pic = tool.requestStr("pic"); Response.Cookies["zenravel"]["pic"] = Server.UrlEncode(pic);
            string qq = tool.requestStr("qq"); Response.Cookies["zenravel"]["qq"] = Server.UrlEncode(qq);
            string overdate = tool.requestStr("overdate"); Response.Cookies["zenravel"]["overdate"] = Server.UrlEncode(overdate);
            // A non-numeric or missing overdate parses to 0, which the overDays check below
            // rejects; "7" gives an expiry seven days from now.
            int overDays = 0; int.TryParse(overdate, out overDays); DateTime NewDate = DateTime.Now.AddDays(overDays);
            string searchText = title + content + tel + phone + qq + address + address1;
            // The combined text is cut to 400 characters; for example, 380 characters of title and
            // content plus a 30-character address keep only the first 400.
            if (searchText.Length > 400) { searchText = searchText.Substring(0, 400); }
            string sort1 = ""; string[] ss = sort.Split(','); string sor_name = ""; string sor_name1 = ""; int level = 0;
            // "12,34" gives sort "12" and sort1 "34". Without a comma sort stays whole and sort1
            // stays empty, which fails the int parse further down. Both lookups share level by
            // ref, so the second lookup's value is what remains.
            if (ss.Length > 1)
            {
                sort = ss[0].ToString();
                sort1 = ss[1].ToString();
                if (sort != "") { sor_name = tool.idToName(sort, ref level); }
                if (sort1 != "") { sor_name1 = tool.idToName(sort1, ref level); }
            }
            // An unparsable price becomes 0, and the cookie stores that 0 rather than the raw
            // input.
            float price = 0; float.TryParse(tool.requestStr("price"), out price); Response.Cookies["zenravel"]["price"] = Server.UrlEncode(price.ToString());
            string name = tool.requestStr("name"); Response.Cookies["zenravel"]["name"] = Server.UrlEncode(name);
            string ip = Request.ServerVariables["REMOTE_ADDR"].ToString();
            //------------- 检测
            bool state = true; string stateStr = "";
            // Each failing check overwrites stateStr, so only the last failure in this order is
            // reported. An empty title together with a wrong code reports the title message.
            if (validate != Session_validate || Session_validate == "") { state = false; stateStr = "验证码错误！"; }
            if ((adminpassword.Length > 16) || (adminpassword.Length < 6)) { state = false; stateStr = "请输入6-16位的管理密码，删除信息时会用到！"; }
            if (phone == "" && tel == "" && qq == "") { state = false; stateStr = "请至少输入一个联系方式！"; }
            if (address == "") { state = false; stateStr = "请选择地区！"; }
            if (overDays < 1) { state = false; stateStr = "请选择有效期！"; }
            if (tel.Length > 11) { state = false; stateStr = "手机号码 － 请输入11位数字！"; }
            if (phone.Length > 20) { state = false; stateStr = "电话号码 － 请输入小于20位的数字！"; }
            if (qq.Length > 30) { state = false; stateStr = "qq号码过长！"; }
            if (content.Length > 1000 || content == "") { state = false; stateStr = "请输入内容，不要超过一千字！"; }
            if (title.Length > 50 || title == "") { state = false; stateStr = "请输入50字以内的标题！"; }
            Response.Cookies["zenravel"]["stateStr"] = Server.UrlEncode(stateStr);
            //----------------- 提交
            if (state)
            {
                int o = 0;
                // Response.Redirect(string) ends the response, so a non-numeric sort or sort1
                // stops the request before anything is written to the database.
                if (!int.TryParse(sort, out o)) { Response.Redirect("/postsort.aspx"); }
                if (!int.TryParse(sort1, out o)) { Response.Redirect("/postsort.aspx"); }
                // The id lookup below filters on this transformed value, so it must be computed
                // before both queries.
                adminpassword = tool.md5(adminpassword, 16);
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
                SqlCommand myCommand1 = new SqlCommand("insert zenravel_mess(title,content,ip,adminpassword,sort,sort1,price,name,tel,phone,qq,pic,address,address1,searchText,overdate,sortname,sortname1) values(@title,@content,@ip,@adminpassword,@sort,@sort1,@price,@name,@tel,@phone,@qq,@pic,@address,@address1,@searchText,@overdate,@sortname,@sortname1)", conn);
                myCommand1.Parameters.AddWithValue("@title", title);
                myCommand1.Parameters.AddWithValue("@content", content);
                myCommand1.Parameters.AddWithValue("@ip", ip);
                myCommand1.Parameters.AddWithValue("@adminpassword", adminpassword);
                myCommand1.Parameters.AddWithValue("@sort", sort);
                myCommand1.Parameters.AddWithValue("@sort1", sort1);
                myCommand1.Parameters.AddWithValue("@price", price);
                myCommand1.Parameters.AddWithValue("@name", name);
                myCommand1.Parameters.AddWithValue("@tel", tel);
                myCommand1.Parameters.AddWithValue("@phone", phone);
                myCommand1.Parameters.AddWithValue("@qq", qq);
                myCommand1.Parameters.AddWithValue("@pic", pic);
                myCommand1.Parameters.AddWithValue("@address", address);
                myCommand1.Parameters.AddWithValue("@address1", address1);
                myCommand1.Parameters.AddWithValue("@searchText", searchText);
                myCommand1.Parameters.AddWithValue("@overdate", NewDate);
                myCommand1.Parameters.AddWithValue("@sortname", sor_name);
                myCommand1.Parameters.AddWithValue("@sortname1", sor_name1);
                conn.Open();
                myCommand1.ExecuteNonQuery(); myCommand1.Dispose();
                tools.updateKeysword(title, "0");
                // Takes the highest id among rows with the same title, ip and password value,
                // which is used as the id of the row just inserted.
                myCommand1 = new SqlCommand("select top 1 id from zenravel_mess where title=@title and ip=@ip and adminpassword=@adminpassword order by id desc", conn);
                myCommand1.Parameters.AddWithValue("@title", title); myCommand1.Parameters.AddWithValue("@ip", ip); myCommand1.Parameters.AddWithValue("@adminpassword", adminpassword);
                string id = myCommand1.ExecuteScalar().ToString();
                myCommand1.Dispose(); conn.Close(); conn.Dispose();
                // Expiring the cookie clears the saved form values on success; on failure they
                // stay set, along with stateStr.
                Response.Cookies["zenravel"].Expires = DateTime.Now.AddDays(-10);
                // Replaces the stored code after a successful post.
                Session["VallatroValidate"] = "....";
                Response.Redirect("/postok.aspx?"+id);
            }
            else
            {
                // Rejected posts return to the referring page, or to /postsort.aspx when no
                // Referer header is present.
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "/postsort.aspx");
            }
        }
        else if (s == "postReview")
        {
            // - - - 发评论
            string Session_validate = ""; if (Session["VallatroValidate"] != null) { Session_validate = Session["VallatroValidate"].ToString().ToUpper(); }
            string content = tool.requestStr("content");
            string validate = tool.requestStr("validate").ToUpper();
            string id = tool.requestStr("id");
            string ip = Request.ServerVariables["REMOTE_ADDR"].ToString(); string ps = "";
            // - - - - 验证
            bool check = true;
            // The verification-code check runs second, so when both checks fail the code message
            // replaces the content message.
            if (content == "" || content.Length > 1000) { ps = "请输入1000字以内的评论信息！"; check = false; }
            if (Session_validate != validate || Session_validate == "") { ps = "验证码错误！"; check = false; }
            // These cookies are written whether or not the checks pass; on success the cookie is
            // expired again further down.
            Response.Cookies["review"]["content"] = Server.UrlEncode(content);
            Response.Cookies["review"]["ps"] = Server.UrlEncode(ps);
            if (check)
            {
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
                SqlCommand myCommand1 = new SqlCommand("insert zenravel_review(mid,ip,content) values(@mid,@ip,@content)", conn);
                myCommand1.Parameters.AddWithValue("@mid", id);
                myCommand1.Parameters.AddWithValue("@ip", ip);
                myCommand1.Parameters.AddWithValue("@content", content);
                conn.Open(); myCommand1.ExecuteNonQuery();
                // Counts every review row for this mid after the insert, so the stored comment
                // total is recalculated from the table rather than incremented.
                myCommand1 = new SqlCommand("select count(*) from zenravel_review where mid=@mid", conn);
                myCommand1.Parameters.AddWithValue("@mid", id);
                // If the count cannot be parsed, comment falls back to 0.
                int comment = 0; int.TryParse(myCommand1.ExecuteScalar().ToString(), out comment);
                myCommand1 = new SqlCommand("update zenravel_mess set comment=@comment where id=@id", conn);
                myCommand1.Parameters.AddWithValue("@comment", comment);
                myCommand1.Parameters.AddWithValue("@id", id);
                myCommand1.ExecuteNonQuery(); myCommand1.Dispose();
                conn.Close(); conn.Dispose();
                Response.Cookies["review"].Expires = DateTime.Now.AddDays(-1);
                webinfo web = new webinfo();
                string webinfo_s5 = web.s5;
                // When web.s5 is "0" the alert says the comment awaits approval; otherwise it just
                // reports success.
                if (webinfo_s5 == "0") { ps = "评论成功，请等待审核。"; } else { ps = "评论成功"; }
            }
            // Clearing the code on both paths means the next review fails the empty-session check
            // until a new code is stored.
            Session["VallatroValidate"] = "";
            // Because ?? binds looser than +, the whole "/" + id + ".html" is the fallback; with
            // id 25 and no Referer the browser goes to "/25.html".
            Response.Write("<script type=\"text/javascript\" language=\"javascript\">\nalert(\""+ ps + "\")\nwindow.location.replace(\"" + System.Web.HttpUtility.JavaScriptStringEncode(Request.ServerVariables["HTTP_REFERER"] ?? "/" + id + ".html") + "\")\n</script>");
        }
    }
}
