/*
 * Lists the logged-in user's messages, newest first, ten per page. The results are built as the
 * HTML strings reviewStr and pageStr, which the page markup writes out. Visitors who are not
 * logged in go to the login page with this page as the return path, and non-VIP users go to
 * vip.aspx. All of the user's rows are loaded into a DataSet and the requested page is sliced out
 * in memory. The current page URL is then remembered in a "jump" cookie.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;


public partial class user_liuyan : System.Web.UI.Page
{
    protected inc_userManageTop userManageTop;
    protected inc_userManageLeft userManageLeft;

    /// <summary>
    /// This is the number of rows shown per page and the divisor used for pageCount.
    /// </summary>
    public int pageSize = 10;
    public string reviewStr = "";
    public string uid = "";
    public string pageStr = "";
    public string sWebName = "";
	
    /// <summary>
    /// 页面加载时事件
    /// </summary>
    /// <param name="sender">实体</param>
    /// <param name="e">Page_Load事件</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login URL carries this page, URL-encoded, as the jump parameter.
        string jumpUrl = "/login/?jump=" + Server.UrlEncode("/user/liuyan.aspx");

        if (!tools.valiUser())
        {
            Response.Redirect(jumpUrl);
            Response.End();
            return;
        }
        webinfo site = new webinfo();
        this.sWebName = site.name;

        int page = 1;
        // TryParse yields 0 when p is missing or not numeric, and the check below turns that into
        // page 1.
        int.TryParse(tools.requestDate("p"), out page);
        if (page <= 0)
        {
            page = 1;
        }

        uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());
        if (!tools.valiVip(uid))
        {
            Response.Redirect("vip.aspx");
            Response.End();
        }
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        DataSet ds = new DataSet();
        SqlDataAdapter sda = new SqlDataAdapter();
        sda.SelectCommand = new SqlCommand("select * from zenravel_user_mess where uid=@uid order by id desc", conn);
        sda.SelectCommand.Parameters.AddWithValue("@uid", uid);
        // Fill loads every message row for the user; the paging below works on this full table.
        sda.Fill(ds, "review");
        if (ds.Tables["review"].Rows.Count > 0)
        {
            DataTable dt = ds.Tables["review"];

             // The row count is divided and rounded up, for example 23 rows / 10 = 2.3, which
             // gives 3 pages.
             this.pageCount=Convert.ToInt32(Math.Ceiling((double)dt.Rows.Count/(double)pageSize));
            
            // start is the index of the page's first row, for example 20 for page 3. A page past
            // the end breaks out at once and leaves reviewStr empty.
            int start = (page - 1) * pageSize, i;
            for (i = 0; i < pageSize; i++)
            {
                if (start + i >= dt.Rows.Count)
                {
                    break;
                }

                string Id = dt.Rows[start + i]["id"].ToString();
                // The message text is HTML-encoded before it goes into the markup. Each entry
                // links to action.aspx with s=delly and the row id.
                string content = HttpUtility.HtmlEncode(dt.Rows[start + i]["mess"].ToString());
                reviewStr = reviewStr + "<div class=\"liuyanBox\">\n" +
                            "<div class=\"mess\">" + content + "&nbsp;&nbsp;<span class=\"date\">(" + dt.Rows[start + i]["msdate"] + ")</span>&nbsp;&nbsp;<a href=\"action.aspx?s=delly&id=" + Id + "\">[删除]</a></div>\n" +
                            "</div>";
            }
            // per and nex keep the previous and next links inside 1..pageCount. For example, page
            // 1 of 3 gives per 1 and nex 2, and page 3 gives per 2 and nex 3.
            int per, nex;
            if (page == 1)
            {
                per = 1;
            }
            else
            {
                per = page - 1;
            }
            if (page>= this.pageCount)
            {
                nex = this.pageCount;
            }
            else
            {
                nex =page + 1;
            }
            this.pageStr = this.pageStr + "共" + this.pageCount + "页/当前" + page + "页" + "&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"liuyan.aspx?p=1\">首页</a>" +
                         "&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"liuyan.aspx?p=" + per + "\">上一页</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"liuyan.aspx?p=" + nex + "\">下一页</a>" +
                         "&nbsp;&nbsp;&nbsp;&nbsp;<a href=\"liuyan.aspx?p=" + this.pageCount + "\">尾页</a>";

            // The current page URL is kept in the jump cookie for one day.
            Response.Cookies["jump"].Value = "/user/liuyan.aspx?p=" + page;
            Response.Cookies["jump"].Expires = DateTime.Now.AddDays(1);
        
        }
        else
        {
            // With no rows, a placeholder box is shown, pageStr stays empty and no cookie is set.
            reviewStr = "<div style=\" line-height:40px; border:1px solid #eeeeee; padding:5px;\">没有信息</div>";
        }
    }
    /// <summary>
    /// pageCount is set only when rows exist and otherwise stays 0.
    /// </summary>
    public int pageCount = 0;
}
