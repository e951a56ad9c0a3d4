/*
 * Lists a VIP user's posted items, twelve per page, with controls for ordering, price, view, edit
 * and delete. Page_Load checks login and VIP status and loads all of the user's zenravel_commodity
 * rows, ordered by num descending. It writes the requested page's rows into messStr and the pager
 * links into pageStr. The site's s7 setting decides whether the view link goes to a static company
 * page or to the user's own subdomain. When there are rows, it stores the current page in the jump
 * cookie, the same cookie actionRevert reads to choose its redirect.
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

public partial class user_messManage : System.Web.UI.Page
{
    public int pageSize = 12;
    public string messStr = "";
    public string uid = "";
    public int pageCount;
    public string pageStr = "";
    public string user_name = "";
    public string sWebName = "";
    public string sWebDomain = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        string jump = "/login/?jump=" + Server.UrlEncode("/user/messManage.aspx");
        if (!tools.valiUser())
        {
            Response.Redirect(jump);//否则跳转到登陆页面，由于url里面带有当前页面，那么登陆后会跳回到当前也面
            Response.End();
            return;
        }
        webinfo web = new webinfo();
        sWebDomain = web.domain;
        sWebName = web.name;
        string se = web.s7;
        int p = 1;
        // A missing or non-numeric p makes TryParse yield 0, and the check below raises that
        // value, and any negative value, to 1.
        int.TryParse(tools.requestDate("p"), out p);
        if (p < 1)
        {
            p = 1;
        }
        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        if (!tools.valiVip(uid))
        {
            Response.Redirect("vip.aspx");
            Response.End();
        }
        string webUrl = "http://" + Request.Cookies["qth8User"]["username"].ToString() + "." + sWebDomain;
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        DataSet ds = new DataSet();
        SqlDataAdapter sda = new SqlDataAdapter();
        sda.SelectCommand = new SqlCommand("select * from zenravel_commodity where uid=@uid order by num desc", conn);
        sda.SelectCommand.Parameters.AddWithValue("@uid", uid);
        // Fill opens and closes the connection itself, so conn.Open is never called on this page.
        sda.Fill(ds, "mess");
        if (ds.Tables["mess"].Rows.Count > 0)
        {
            DataTable dt = ds.Tables["mess"];
            // Rounds up: 25 rows give 25/12 = 2.08, which makes 3 pages.
            pageCount = System.Convert.ToInt32(Math.Ceiling((double)(dt.Rows.Count) / (double)(pageSize)));
            // This is the row offset of the page. Page 3 starts at row 24 and, with 25 rows, the
            // loop shows one row and then breaks. A p past the last page shows no rows but still
            // gets the pager.
            int temp = (p - 1) * pageSize;
            for (int i = 0; i < pageSize; i++)
            {
                if (temp + i >= dt.Rows.Count)
                {
                    break;
                }
                else
                {
                    string tdStyle = "";
                    // Odd positions within the page get the messTd class, which stripes every
                    // second row.
                    if (i % 2 != 0)
                    {
                        tdStyle = "class=\"messTd\"";
                    }
                    string messId = dt.Rows[temp + i]["id"].ToString();
                    string title = "";
                    if (dt.Rows[temp + i]["sort2"].ToString() == "1")
                    {
                        title = " style=\"color:#ff0000\"";
                    }
                    string linkHref = "";
                    // An s7 value of "0" selects the static /company/show_{uid}_{id}.html link;
                    // any other value links to show.aspx on the user's subdomain.
                    if (se == "0")//静态
                    {
                        linkHref = "/company/show_" + uid + "_" + dt.Rows[temp + i]["id"].ToString() + ".html";
                    }
                    else
                    { //动态
                        linkHref = webUrl + "/show.aspx?mid=" + messId;
                    }
                    messStr += "<tr " + tdStyle + "><td>" + dt.Rows[temp + i]["sort"].ToString() + "</td><td" + title + ">" + dt.Rows[temp + i]["title"].ToString() + "</td><td><a href=\"action.aspx?s=messUp&id=" + messId + "\" title=\"上移\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=messDown&id=" + messId + "\" title=\"下移\"><img src=\"images/down.gif\" border=\"0\" /></a></td>" +
                       "<td><form action=\"action.aspx?s=changePrice\" name=\"changePrice" + messId + "\" method=\"post\"><input type=\"hidden\" name=\"id\" value=\"" + messId + "\" /> <input type=\"text\" class=\"inputText\" value=\"" + dt.Rows[temp + i]["price"].ToString() + "\" size=\"8\" name=\"price\" /> <input type=\"submit\" value=\"修改\" /></form></td>" +
                       "<td class=\"operation\"><a href=\"" + linkHref + "\" target=\"_blank\">[查看]</a>&nbsp;&nbsp;<a href=\"editMess.aspx?id=" + messId + "\">[修改]</a>&nbsp;&nbsp;<a href=\"action.aspx?s=delmess&id=" + messId + "\">[删除]</a></td></tr>\n";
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
            // Clamps next to the last page, so with p beyond pageCount it points back to the last
            // page.
            if (p >= pageCount)
            {
                next = pageCount;
            }
            else
            {
                next = p + 1;
            }
            pageStr += "共" + pageCount + "页/当前" + p + "页&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"messManage.aspx?p=1\">首页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"messManage.aspx?p=" + per + "\">上一页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"messManage.aspx?p=" + next + "\">下一页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"messManage.aspx?p=" + pageCount + "\">尾页</a>";
            Response.Cookies["jump"].Value = "/user/messManage.aspx?p=" + p;
            Response.Cookies["jump"].Expires = DateTime.Now.AddDays(1);
        }
        else
        {
            messStr = "<div style=\" line-height:40px; border:1px solid #eeeeee; padding:5px;\">没有信息</div>";
        }
    }
}
