/*
 * Handles a posted review or report for a business. It checks the content, the category (1 or 2)
 * and the captcha against the session value, then inserts the row. Next it recounts that
 * business's rows of the same category and writes the count into zenravel_reviewcount or
 * zenravel_kill. Every request with an id ends by clearing the session code and writing a script
 * that alerts the message and returns to the referrer, or to the business page if there is none.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

public partial class biz_show_actionReview : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String id = tools.requestForm("id");                //企业ID
        //检查参数
        if (id != "")
        {
            // Without a session code this stays empty, and the check below rejects an empty code,
            // so such a request never saves.
            string vallatroValidate = ""; //验证码
            if (Session["VallatroValidate"] != null)
            {
                vallatroValidate = Session["VallatroValidate"].ToString().ToUpper();
            }

            string alertText = "";             //返回信息
            string reviewContent = tools.requestForm("reviewContent");      //提交内容
            string reviewSort = tools.requestForm("reviewSort");            //评论,举报
            // Both codes are upper-cased, so the comparison ignores case.
            string validate = tools.requestForm("validate").ToUpper();              //验证码
            string user_ip = Request.ServerVariables["REMOTE_ADDR"].ToString();     //提交用户IP
            bool saveok = true;

            //记录cookie
            Response.Cookies["reviewCookie"]["content"] = Server.UrlEncode(reviewContent);
            // The content cookie lasts an hour; it is expired again after a successful save.
            Response.Cookies["reviewCookie"].Expires = DateTime.Now.AddHours(1);

            //检查提交内容
            if (reviewContent == "") { saveok = false; alertText = "请输入内容"; }
            // Each failing check overwrites alertText, so only the last failure's message shows: a
            // wrong code outranks a bad category, which outranks empty content.
            if (reviewSort != "1" && reviewSort != "2") { saveok = false; alertText = "请选择类别"; }
            if (validate != vallatroValidate || vallatroValidate == "") { saveok = false; alertText = "验证码错误"; }

            //提交数据库
            if (saveok)
            {
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());        //数据库连接
                SqlCommand cmd = new SqlCommand("insert into zenravel_bizreview(reviewContent,reviewIp,reviewSort,reviewBizId) values(@reviewContent,@reviewIp,@reviewSort,@bizId)", conn);
                cmd.Parameters.AddWithValue("@reviewContent", reviewContent);
                cmd.Parameters.AddWithValue("@reviewIp", user_ip);
                cmd.Parameters.AddWithValue("@reviewSort", reviewSort);
                cmd.Parameters.AddWithValue("@bizId", id);
                conn.Open();
                cmd.ExecuteNonQuery();
                //更新评论
                cmd = new SqlCommand("select count(id) from zenravel_bizreview where reviewBizId=@bizId and reviewSort=@reviewSort", conn);
                cmd.Parameters.AddWithValue("@bizId", id);
                cmd.Parameters.AddWithValue("@reviewSort", reviewSort);
                // The count runs after the insert, so it includes the new row. Convert.ToInt16
                // throws OverflowException for counts above 32767.
                int reviewCount = System.Convert.ToInt16(cmd.ExecuteScalar());
                // Category 1 updates the review count and category 2 the report count. Both also
                // set zenravel_up_date, which the listing uses in its sort order.
                if (reviewSort == "1")
                {
                    cmd = new SqlCommand("update zenravel_user_list set zenravel_reviewcount=" + reviewCount + ",zenravel_up_date=@upDate where id=@bizId", conn);
                }
                else
                {
                    cmd = new SqlCommand("update zenravel_user_list set zenravel_kill=" + reviewCount + ",zenravel_up_date=@upDate where id=@bizId", conn);
                }
                cmd.Parameters.AddWithValue("@upDate", DateTime.Now.ToString());
                cmd.Parameters.AddWithValue("@bizId", id);
                cmd.ExecuteNonQuery();
                conn.Close();

                //销毁cookie
                Response.Cookies["reviewCookie"].Expires = DateTime.Now.AddHours(-1);

                //返回信息
                webinfo wi = new webinfo();     //获取网站内部变量
                string s5 = wi.s5;           //是否审核用户评论
                // An s5 of "0" produces the awaiting-approval message; any other value reports
                // plain success.
                if (s5 == "0")
                {
                    alertText = "评论成功，请等待审核。";
                }
                else
                {
                    alertText = "评论成功";
                }
            }

            // The session code is cleared on every attempt, so each submission needs a fresh
            // captcha.
            Session["VallatroValidate"] = "";
            Response.Write("<script type=\"text/javascript\" language=\"javascript\">\n"
                           + "alert(\"" + alertText + "\")\n"
                           + "window.location.replace(\"" + System.Web.HttpUtility.JavaScriptStringEncode(Request.ServerVariables["HTTP_REFERER"] ?? "/biz/show-" + id + ".html") + "\")\n"
                           + "</script>");
        }
    }
}
