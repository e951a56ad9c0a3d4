/*
 * Builds the admin member list from the query values: w picks a status filter, k a name search and
 * a the sort order. After the admin check it loads every matching row of zenravel_user_list. It
 * then renders only the requested page, 20 rows at a time, into sList. Each row links to the
 * member's edit page and to review.aspx for that member id.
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

public partial class acad_biz_user : System.Web.UI.Page
{
    public int iPageIndex = 1;
    public int iRecordCount;
    public int iPageCount;
    public int iPageSize = 20;
    public string a = "";
    public string k = "";
    public string w = "";
    public int iTp;
    public int iNp;
    public string sList = "";
    public string rsstr = "";
    protected acad_inc_adminTop AdminTop1;
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("../login.aspx");
        a = tools.requestDate("a");
        k = tools.requestDate("k");
        w = tools.requestDate("w");
        // Carries only the search and status values; the sort value a is not included.
        rsstr = "k=" + k + "&w=" + w;
        string sSql = "order by id desc";
        string sFilter = "where id<>-1 ";
        // w "1" keeps power 0, "2" any other power, "3" also needs a non-empty zenravel_name, "4"
        // keeps VIPs; other values add nothing.
        switch (w)
        {
            case "1":
                sFilter += "and power=0 ";
                break;
            case "2":
                sFilter += "and power<>0 ";
                break;
            case "3":
                sFilter += "and power<>0 and zenravel_name<>'' ";
                break;
            case "4":
                sFilter += "and zenravel_vip=1 ";
                break;
        }
        if (k != "")
        {
            // One @k parameter serves both LIKE tests, so the text may match either the user name
            // or the name.
            sFilter = sFilter + "and (zenravel_user_name like @k or zenravel_name like @k) ";
        }
        // Values "0" to "8" replace the default newest-first order; the date, kill and num sorts
        // break ties by id descending, and any other value keeps order by id desc.
        switch (a)
        {
            case "0":
                sSql = "order by id";
                break;
            case "1":
                sSql = "order by zenravel_reviewCount desc";
                break;
            case "2":
                sSql = "order by zenravel_reviewCount";
                break;
            case "3":
                sSql = "order by zenravel_over_date desc,id desc";
                break;
            case "4":
                sSql = "order by zenravel_over_date,id desc";
                break;
            case "5":
                sSql = "order by zenravel_kill desc,id desc";
                break;
            case "6":
                sSql = "order by zenravel_kill,id desc";
                break;
            case "7":
                sSql = "order by zenravel_num desc,id desc";
                break;
            case "8":
                sSql = "order by zenravel_num,id desc";
                break;
        }
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlDataAdapter da = new SqlDataAdapter("select * from zenravel_user_list " + sFilter + sSql, conn);
        if (k != "")
        {
            da.SelectCommand.Parameters.AddWithValue("@k", "%" + k + "%");
        }
        DataSet ds = new DataSet();
        da.Fill(ds, "keywords");
        iRecordCount = ds.Tables["keywords"].Rows.Count;
        // Rounds up: 45 rows at 20 per page give 2 remainder 5, so 3 pages.
        iPageCount = iRecordCount / iPageSize;
        if (iRecordCount % iPageSize != 0)
            iPageCount = iPageCount + 1;

        // A failed parse leaves 0, which becomes page 1; only that exact value is reset here.
        Int32.TryParse(tools.requestDate("p"), out iPageIndex);
        if (iPageIndex == 0)
            iPageIndex = 1;
        iTp = iPageIndex - 1;
        iNp = iPageIndex + 1;
        if (iTp < 1)
            iTp = 1;
        if (iNp > iPageCount)
            iNp = iPageCount;
        // Page 2 starts at row 20 and renders up to 20 rows from there.
        int iBegin = (iPageIndex - 1) * iPageSize;
        for (int i = 0; i < iPageSize; i++)
        {
            // Returns from Page_Load rather than breaking; nothing follows the loop, so sList ends
            // the same way.
            if (iBegin >= iRecordCount)
                return;
            DataRow dr = ds.Tables["keywords"].Rows[iBegin];
            string sClass, sVip;
            if (i % 2 == 1)
            {
                sClass = " class=\"bg01\"";
            }
            else
            {
                sClass = "";
            }
            // power 1 shows a cross; any other value shows a check mark, replaced by a VIP label
            // when zenravel_vip is 1.
            if (dr["power"].ToString() == "1")
            {
                sVip = "<strong class=\"color1\">&times;</strong>";
            }
            else
            {
                sVip = "<strong class=\"color2\">&radic;</strong>";
                if (dr["zenravel_vip"].ToString() == "1")
                {
                    sVip = "<strong class=\"color1\">VIP</strong>";
                }
            }
            // User name and name are HTML-encoded; id, both counts and both dates are written as
            // ToString returns them.
            sList = sList + "<tr" + sClass + "><td><input name=\"id\" type=\"checkbox\" value=\"" + dr["id"].ToString() + "\" />" + dr["id"].ToString() + "</td><td>" + sVip + "</td><td><a href=\"editUser.aspx?id=" + dr["id"].ToString() + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(dr["zenravel_user_name"].ToString()) + "</a></td><td>" + HttpUtility.HtmlEncode(dr["zenravel_name"].ToString()) + "&nbsp;<a href=\"review.aspx?id=" + dr["id"].ToString() + "\" target=\"_blank\">评论["
                + dr["zenravel_reviewcount"].ToString() + "] 举报[" + dr["zenravel_kill"].ToString() + "]</a></td><td class=\"datetime\">" + dr["zenravel_over_date"].ToString() + "</td><td class=\"datetime\">" + dr["zenravel_date"].ToString() + "</td>"
                + "<td><a href=\"editUser.aspx?id=" + dr["id"].ToString() + "\" target=\"_blank\">修改</a></td></tr>";
            iBegin++;
        }
    }
}
