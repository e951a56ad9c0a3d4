/*
 * Builds the admin list of business reviews. After the admin check, it turns the s, id and k query
 * values into a parameterized WHERE clause and loads every matching row. It then renders only the
 * requested page as table rows in sList and leaves the paging numbers in public fields.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class acad_biz_review : System.Web.UI.Page
{
    public int iPageIndex = 1;
    public int iRecordCount;
    public int iPageCount;
    public int iPageSize = 10;
    public string s = "";
    public string k = "";
    public int iTp;
    public int iNp;
    public string sList = "";
    public string sUid = "";
    public string sPageStr = "";
    protected acad_inc_adminTop AdminTop1;
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("../login.aspx");
        s = tools.requestDate("s");
        sUid = tools.requestDate("id");
        k = tools.requestDate("k");
        // Joins the three filter values into a query-string fragment kept in a public field.
        sPageStr = "s=" + s + "&k=" + k + "&id=" + sUid;
        string sSql="order by id desc";
        // The base clause lets each optional condition below begin with and, whichever of them are
        // added.
        string sFilter = "where id<>-1 ";
        if (k != "")
        {
            sFilter = sFilter + "and reviewContent like @k ";
        }
        if (sUid != "")
        {
            sFilter = sFilter + "and reviewbizid=@uid ";
        }
        // Only s values "0" and "1" add a power filter; any other value, including empty, lists
        // both states.
        switch (s)
        {
            case "0":
                sFilter += "and power=0 ";
                break;
            case "1":
                sFilter += "and power=1 ";
                break;
        }
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        // Only fixed text is joined into the SQL; the search text and business id reach it through
        // the @k and @uid parameters added next.
        SqlDataAdapter da = new SqlDataAdapter("select * from zenravel_bizreview " + sFilter + sSql, conn);
        if (k != "")
        {
            // Wraps the search text for a contains match: k "abc" becomes "%abc%".
            da.SelectCommand.Parameters.AddWithValue("@k", "%" + k + "%");
        }
        if (sUid != "")
        {
            da.SelectCommand.Parameters.AddWithValue("@uid", sUid);
        }
        DataSet ds = new DataSet();
        da.Fill(ds, "keywords");
        iRecordCount = ds.Tables["keywords"].Rows.Count;
        // Rounds up: 25 rows at 10 per page give 2 remainder 5, so 3 pages; no rows give 0 pages.
        iPageCount = iRecordCount / iPageSize;
        if (iRecordCount % iPageSize != 0)
            iPageCount = iPageCount + 1;

        // A missing or non-numeric p makes TryParse write 0, which the check below lifts to page
        // 1.
        Int32.TryParse(tools.requestDate("p"), out iPageIndex);
        if (iPageIndex < 1)
            iPageIndex = 1;
        // Previous and next are clamped to 1 and iPageCount; with no rows iNp ends at 0.
        iTp = iPageIndex - 1;
        iNp = iPageIndex + 1;
        if (iTp < 1)
            iTp = 1;
        if (iNp > iPageCount)
            iNp = iPageCount;
        // Page 3 starts at row 20, and the loop stops at the end, so with 25 rows it shows rows 20
        // to 24.
        int iBegin = (iPageIndex - 1) * iPageSize;
        for (int i = 0; i < iPageSize; i++)
        {
            if (iBegin >= iRecordCount)
                break;
            DataRow dr = ds.Tables["keywords"].Rows[iBegin];
            string sFeng = "", sSortname, sRevert;
            if (dr["reviewSort"].ToString() == "1")
            {
                sSortname = "[评论]";
            }
            else
            {
                sSortname = "[举报]";
            }
            string sRowClass = "";
            // Odd positions within the page get bg01, so shading restarts on every page.
            if (i % 2 == 1)
            {
                sRowClass = " class=\"bg01\"";
            }
            if (dr["power"].ToString() == "0")
            {
                sFeng = "<strong class=\"color1\">&times;</strong>";
            }
            else
            {
                sFeng = "<strong class=\"color2\">&radic;</strong>";
            }
            if (dr["reviewRevert"].ToString() != "")
                sRevert = HttpUtility.HtmlEncode(dr["reviewRevert"].ToString());
            else
                sRevert = "无";
            // Content, reply, business id and IP are HTML-encoded, while id and reviewDate are
            // written as ToString returns them.
            sList = sList + "<tr" + sRowClass + "><td><input name=\"id\" type=\"checkbox\" value=\"" + dr["id"].ToString() + "\" />" + dr["id"].ToString() + "</td><td>" + sFeng + "</td><td><a href=\"editUser.aspx?id=" + HttpUtility.UrlEncode(dr["reviewBizId"].ToString()) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(dr["reviewBizId"].ToString()) + "</a></td><td>" + sSortname + HttpUtility.HtmlEncode(dr["reviewContent"].ToString()) + "<br />[回复]" + sRevert + "</td><td>" + dr["reviewDate"].ToString()
                + "<br />" + HttpUtility.HtmlEncode(dr["reviewIp"].ToString()) + "<br /><a href=\"action.aspx?id=" + dr["id"].ToString() + "&a=2&s=delReview\">删除此IP今天所有的评论]</a></td></tr>";
            iBegin++;
        }
        da.Dispose();
        conn.Dispose();
    }
}
