/*
 * Builds an admin listing of message rows. After the admin check, it reads c (rows per page), k
 * (search text) and p (page number), and loads all matching rows. It then computes the page count
 * and neighbouring page numbers, and appends one HTML table row per message on the requested page
 * to sList.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class acad_biz_liuyan : System.Web.UI.Page
{
    public int iPageIndex = 1;
    public int iPageSize = 20;
    public string c = "";
    public string k = "";
    public int iRecordCount, iPageCount, iTp, iNp;

    public string sList = "";

  
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("../login.aspx");/////判断是否为管理员,否则跳转到登录页面
        c = tools.requestDate("c");
        k = tools.requestDate("k");
        string sSql = "order by id desc";
        string sFilter = "";
        if (k != "")
        {
            // A non-empty k filters on the mess column only, matched as a substring through the @k
            // parameter set below.
            sFilter = "where mess like @k ";
        }

        if (c != "")
        {
            // c overrides the page size; a non-numeric value makes TryParse give 0, and 0 or any
            // negative value falls back to 20.
            int.TryParse(c, out iPageSize);
            if (iPageSize < 1)
            {
                iPageSize = 20;
            }
        }
        SqlConnection Conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlDataAdapter objAdapter = new SqlDataAdapter("select * from zenravel_user_mess " + sFilter + sSql + "", Conn);
        if (k != "")
        {
            objAdapter.SelectCommand.Parameters.AddWithValue("@k", "%" + k + "%");
        }
        DataSet objDataSet = new DataSet();
        objAdapter.Fill(objDataSet, "keywords");
        iRecordCount = objDataSet.Tables["keywords"].Rows.Count;
        // Rounded up, so with c=10 and 25 records there are 3 pages.
        iPageCount = iRecordCount / iPageSize;
        if (iRecordCount % iPageSize != 0)
        {
            iPageCount = iPageCount + 1;
        }
        // A failed parse gives 0, which is raised to page 1.
        int.TryParse(tools.requestDate("p"), out iPageIndex);
        if (iPageIndex < 1)
        {
            iPageIndex = 1;
        }
        iTp = iPageIndex - 1;       //上一页编号
        iNp = iPageIndex + 1;       //下一页编号
        if (iTp < 1)
        {
            iTp = 1;
        }
        // With no records iPageCount is 0, which leaves iNp at 0.
        if (iNp > iPageCount)
        {
            iNp = iPageCount;
        }
        // First row index for this page, e.g. page 3 at 10 per page starts at row 20; running out
        // of rows ends Page_Load early.
        int n = (iPageIndex - 1) * iPageSize;
        for (int i = 0; i < iPageSize; i++)
        {
            if (n >= iRecordCount)
            {
                return;
            }
            DataRow dr = objDataSet.Tables["keywords"].Rows[n];

            // Rows here have no striping or status column; the uid, mess, date and ip values are
            // HTML-encoded, while id is written as-is.
            sList += 
                "<tr><td><input name=\"id\" type=\"checkbox\" value=\"" + dr["id"].ToString() + "\" />" + dr["id"].ToString() + "</td>" +

                        "<td><a href=\"editUser.aspx?id=" + HttpUtility.UrlEncode(dr["uid"].ToString()) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(dr["uid"].ToString()) + "</a></td>" +
                        "<td>" + HttpUtility.HtmlEncode(dr["mess"].ToString()) + "</td>" +
                        "<td>" + HttpUtility.HtmlEncode(dr["msdate"].ToString()) + "<br />" + HttpUtility.HtmlEncode(dr["ip"].ToString()) + "</td>" +
                        "</tr>";
            n = n + 1;
        }
    }
}
