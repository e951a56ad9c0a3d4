/*
 * Lists reviews and reports about the logged-in business, ten per page, highest id first. Each
 * entry shows its reply and a link to actionRevert.aspx to answer it. Page_Load loads all rows
 * whose reviewBizId is the cookie uid and renders the requested page into reviewStr and the pager
 * links into pageStr. It records the page in the jump cookie so that actionRevert can return here
 * after a reply is saved.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class user_review : System.Web.UI.Page
{
    public int pageSize = 10;
    public string reviewStr = "";
    public string uid = "";
    public int pageCount;
    public string pageStr = "";
    public string sWebName = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string jump = "/login/?jump=" + Server.UrlEncode("/user/review.aspx");
        if (!tools.valiUser())
        {
            Response.Redirect(jump);//否则跳转到登陆页面，由于url里面带有当前页面，那么登陆后会跳回到当前也面
            Response.End();
            return;
        }
        webinfo web = new webinfo();
        sWebName = web.name;
        int p = 1;
        // TryParse leaves 0 for a missing or bad p, and the next check turns that into page 1.
        int.TryParse(tools.requestDate("p"), out p);
        if (p < 1)
        {
            p = 1;
        }
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        DataSet ds = new DataSet();
        SqlDataAdapter sda = new SqlDataAdapter();
        sda.SelectCommand = new SqlCommand("select * from zenravel_bizreview where reviewBizId=@uid order by id desc", conn);
        sda.SelectCommand.Parameters.AddWithValue("@uid", uid);
        // Fill opens and closes the connection on its own, so conn is never opened explicitly.
        sda.Fill(ds, "review");
        if (ds.Tables["review"].Rows.Count > 0)
        {
            DataTable dt = ds.Tables["review"];
            // Pages round up: 21 reviews give 21/10 = 2.1, which makes 3 pages.
            pageCount = System.Convert.ToInt32(Math.Ceiling((double)(dt.Rows.Count) / (double)(pageSize)));
            // Page 2 starts at row 10 and shows rows 10 to 19; on the last page the break stops at
            // the end of the table.
            int temp = (p - 1) * pageSize;
            for (int i = 0; i < pageSize; i++)
            {
                if (temp + i >= dt.Rows.Count)
                {
                    break;
                }
                else
                {
                    string sort;
                    string content = dt.Rows[temp + i]["reviewContent"].ToString();
                    // A reviewSort of 1 is labelled as a review; every other value is labelled as
                    // a report.
                    if (System.Convert.ToInt32(dt.Rows[temp + i]["reviewSort"]) == 1)
                    {
                        sort = "评论";
                    }
                    else
                    {
                        sort = "举报";
                    }
                    string revert;
                    // An empty reviewRevert, including a null column, shows a prompt that no reply
                    // has been written yet.
                    if (dt.Rows[temp + i]["reviewRevert"].ToString() == "")
                    {
                        revert = "您还没有回复这条" + sort;
                    }
                    else
                    {
                        revert = dt.Rows[temp + i]["reviewRevert"].ToString();
                    }
                    reviewStr += "<div class=\"reviewBox\">\n" +
                        "<div class=\"mess\"><strong>" + sort + "：</strong>" + content + "&nbsp;&nbsp;<span class=\"date\">(" + dt.Rows[temp + i]["reviewDate"] + ")</span></div>\n" +
                        "<div class=\"revert\"><strong>回复：</strong>" + revert + "&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"actionRevert.aspx?id=" + dt.Rows[temp + i]["id"] + "\">[回复]</a></div></div>";
                }
            }
            int per;
            int next;
            if (p == 1)
            {
                per = 1;
            }
            else
            {
                per = p - 1;
            }
            // On the first page per stays 1, and on or past the last page next is pageCount.
            if (p >= pageCount)
            {
                next = pageCount;
            }
            else
            {
                next = p + 1;
            }
            pageStr += "共" + pageCount + "页/当前" + p + "页&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"review.aspx?p=1\">首页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"review.aspx?p=" + per + "\">上一页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"review.aspx?p=" + next + "\">下一页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"review.aspx?p=" + pageCount + "\">尾页</a>";
            // Kept for one day; reviewSubmit_Click in actionRevert redirects to this value after
            // saving a reply.
            Response.Cookies["jump"].Value = "/user/review.aspx?p=" + p;
            Response.Cookies["jump"].Expires = DateTime.Now.AddDays(1);
        }
        else
        {
            reviewStr = "<div style=\" line-height:40px; border:1px solid #eeeeee; padding:5px;\">没有信息</div>";
        }
    }
}
