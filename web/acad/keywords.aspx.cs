/*
 * Lists search keywords a hundred per page, optionally filtered by a substring k and sorted by the
 * mode in a. All matching rows are loaded into a DataSet, and paging is done in memory by indexing
 * into that table, so the count and the page come from the same query. Each keyword becomes a list
 * item appended to divKList, with a checkbox, a search link, its count, date, IP and a review
 * mark.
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
public partial class acad_keywords : System.Web.UI.Page
{
        public int iPageIndex = 1;  //当前页码
        public int iRecordCount;     //记录总条数
        public int iPageSize = 100; //每页容纳数
        public int iPageCount;          //共有页数
        public int iNp;
        public int iTp;

        public string a = "";
        public string k = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");
        a = tools.requestDate("a");
        k = tools.requestDate("k");
        string a2 = "order by id desc"; //排序
        string ak = "";

        if (k != "")
        {
            ak = "where zenravel_keysword like @k ";
        }
        // Values other than 0 to 4 keep the default order by id descending. Every other mode ends
        // with id desc, so ties keep a fixed order.
        switch (a)
        {
            case "0":
                a2 = "order by id desc";
                break;
            case "1":
                a2 = "order by zenravel_num desc, id desc";
                break;
            case "2":
                a2 = "order by len(zenravel_keysword) desc, id desc";
                break;
            case "3":
                a2 = "order by len(zenravel_keysword), id desc";
                break;
            case "4":  //未审核完成的
                a2 = "order by zenravel_u, id desc";
                break;
        }

        SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlDataAdapter myCommand = new SqlDataAdapter("select * from zenravel_keysword " + ak + a2, myConn);
        // The parameter is added even when ak is empty. k is wrapped in percent signs so it
        // matches anywhere in the keyword.
        myCommand.SelectCommand.Parameters.AddWithValue("@k", "%" + k + "%");
        DataSet ds = new DataSet();
        myCommand.Fill(ds, "keywords");

        iRecordCount = ds.Tables["keywords"].Rows.Count;

        // Example: 250 rows give 250/100 = 2 pages, plus one for the remainder of 50, so 3.
        iPageCount = iRecordCount / iPageSize; //取得总页数.
        if (iRecordCount % iPageSize != 0)
            iPageCount++; //余数不为0,则页数加1.

        int.TryParse(tools.requestDate("p"), out iPageIndex);
        if (iPageIndex == 0)
            iPageIndex = 1;

        iTp = iPageIndex - 1;
        iNp = iPageIndex + 1;
        if (iTp < 1)
        {
            iTp = 1;
        }
        if (iNp > iPageCount)
        {
            iNp = iPageCount;
        }




        // Example: page 3 starts at row 200. With 250 rows the loop shows 50 items and stops when
        // startindex reaches 250.
        int startindex = (iPageIndex - 1) * iPageSize;
        for (var i = 0; i < iPageSize; i++)
        {
            if (startindex >= iRecordCount) //当数据小于10条显示时，会出现索引越界异常
                break;
            DataRow dr = ds.Tables["keywords"].Rows[startindex];
            string listate = "";
            // Rows whose zenravel_u is 0 get a cross linking to action.aspx with a=2; all others
            // get a tick.
            if (dr["zenravel_u"].ToString() == "0")
            {
                listate = "<div class=\"listate\"><a href=\"action.aspx?s=keywords&id=" + dr["id"].ToString() + "&a=2\"><strong class=\"color1\">&times;</strong></a></div>";

            }
            else
            {
                listate = "<div class=\"listate\"><strong class=\"color2\">&radic;</strong></div>";
            }
            // The stored keyword is HTML-decoded before it is URL-encoded or HTML-encoded, so
            // entities kept in the table are not encoded twice.
            divKList.InnerHtml = divKList.InnerHtml + "<li><input type=\"checkbox\" name=\"id\" value=\"" + dr["id"].ToString() + "\" /><a href=\"/search/?w=" + Server.UrlEncode(HttpUtility.HtmlDecode(dr["zenravel_keysword"].ToString())) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(tools.valiStrCount(dr["zenravel_keysword"].ToString(), 10))) + "</a>[" + dr["zenravel_num"].ToString() + "]<br />" + dr["zenravel_date"].ToString() + "<br />" + dr["zenravel_ip"].ToString() + listate + "</li>";
            startindex++;
        }
    }
}
