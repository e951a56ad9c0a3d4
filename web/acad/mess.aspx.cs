/*
 * Lists classified messages for administration, c per page (20 by default), with an optional
 * filter chosen by w and a substring search k on searchtext. A count query sets the page totals,
 * and then the page itself is fetched without skipping rows in SQL. For pages past the first, the
 * smallest id shown on earlier pages is found, and the next c rows below it are taken; this
 * depends on the fixed id-descending order. Each row becomes a table row in sList with open and
 * top marks, a text excerpt, contact fields, dates and an edit link.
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
public partial class acad_mess : System.Web.UI.Page
{
    public int iPageIndex = 1;  //当前页码
    public int iRecordCount;     //记录总条数
    public int iPageSize = 20; //每页容纳数
    public int iPageCount;          //共有页数
    public int iNp;
    public int iTp;

    public string k = "";
    public string w = "";
    public string c = "";

    public string sList = "";

    public string rsstr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");
        k = tools.requestDate("k");
        w = tools.requestDate("w");
        c = tools.requestDate("c");
        if (c == "")
        { c = "20"; }
        int.TryParse(c, out iPageSize);
        // rsstr carries the current k, w and c in query-string form.
        rsstr = "k=" + k + "&w=" + w+"&c="+c;
        string a2 = "order by id desc"; //排序
        // The always-true id<>-1 lets every later condition begin with and, whichever filters are
        // added.
        string ak = "where id<>-1 ";  //条件


        switch (w)
        {           
            case "1":  //关闭的
                ak = ak + "and power=0 ";
                break;
            case "2":  //置顶的
                ak = ak + "and TopState<>0 ";
                break;
            case "3":  //置顶过期的
                // Dates are compared against today's date as a yyyy-MM-dd string, so rows expiring
                // before today match.
                ak = ak + "and TopState<>0 and topoverdate<'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'";
                break;
            case "4":  //过期的
                ak = ak + "and overdate<'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'";
                break;
        }
        if (k != "")
        {
            ak = ak + "and searchtext like @k ";
        }
        SqlConnection myConn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        myConn.Open();
        SqlCommand myComm = new SqlCommand("select count(*) from zenravel_mess " + ak, myConn);
        // Each new SqlCommand needs its own @k parameter, which is added even when the condition
        // does not use it.
        myComm.Parameters.AddWithValue("@k", "%" + k + "%");
        int.TryParse(myComm.ExecuteScalar().ToString(), out iRecordCount);
        // Example: 45 matches at 20 per page give 2 pages, plus one for the remainder of 5, so 3.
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

        string sqlselect = "";
        if (iPageIndex > 1)
        {
            int topcount = (iPageIndex - 1) * System.Convert.ToInt32(c);
            // Example: c of 20 and page 3 give a topcount of 40. The min(id) of the first 40 ids
            // in descending order is the last id on page 2, and the next query takes the top 20
            // rows with a smaller id.
            myComm = new SqlCommand("select min(id) from zenravel_mess where id in(select top " + topcount + " id from zenravel_mess " + ak + a2 + ")", myConn);
            myComm.Parameters.AddWithValue("@k", "%" + k + "%");
            string keyID = myComm.ExecuteScalar().ToString();//获取最小Id
            // When no rows fall in that range, min returns NULL, whose string form is empty. keyID
            // then becomes 0, so only ids below 0 can match.
            if (keyID == "") { keyID = "0"; }//超出页数或没有记录时
            sqlselect = "select top " + c + " * from zenravel_mess " + ak + " and id<" + keyID + " " + a2;
        }
        else
        {
            sqlselect = "select top " + c + " * from zenravel_mess " + ak + a2;
        }
        myComm = new SqlCommand(sqlselect, myConn);
        myComm.Parameters.AddWithValue("@k", "%" + k + "%");
        SqlDataReader myRead = myComm.ExecuteReader();
        int icount = 0;
        while (myRead.Read())
        {
            icount = icount + 1;
            string co = "";
            string pa = "";
            // Odd rows (first, third, and so on) get the bg01 class, which stripes the table.
            if (icount % 2 == 1)
            {
                co = " class=\"bg01\"";
            }
            else
            {
                co = "";
            }
            // power is cast to bool, so the column has to hold a bit value. True shows a tick and
            // false shows a cross.
            if ((bool)myRead["power"] == true)
            {
                pa = "<strong class=\"color2\">&radic;</strong>";
            }
            else
            {
                pa = "<strong class=\"color1\">&times;</strong>";
            }
            string top = "";
            if (myRead["topstate"].ToString() != "0")
            {
                top = "<strong class=\"color2\">&radic;</strong>";
            }
            else
            {
                top = "<strong class=\"color1\">&times;</strong>";
            }

            // The message body goes through tools.htmlToText before it is placed under the title
            // link.
            string stext = tools.htmlToText(myRead["content"].ToString());
            sList = sList + "<tr" + co + "><td><input name=\"id\" type=\"checkbox\" value=\"" + myRead["id"].ToString() + "\" />"
            + myRead["id"].ToString() + "</td><td>" + pa + "</td><td>" + top + "</td><td><a href=\"/" + myRead["id"].ToString() + ".html\" target=\"_blank\">" + myRead["sortname"].ToString() + "/" + myRead["sortname1"].ToString() + "/" + myRead["title"].ToString() + "</a><br />"

            + "<div style=\"font-size:12px; line-height:20px;\">" + stext + "<br />TEL:<span onclick=\"checktel('" + myRead["tel"].ToString() + "')\">" + myRead["tel"].ToString() + "</span>/PHONE:" + myRead["phone"].ToString() + "/QQ:" + myRead["qq"].ToString() + "</div>"

            + "</td><td class=\"datetime\">日期：" + myRead["date"].ToString() + "<br />"
            + "ＩＰ：" + myRead["ip"].ToString() + "<br />"
            + "过期：" + myRead["overdate"].ToString() + "</td>"
            + "<td><a href=\"edit.aspx?id=" + myRead["id"].ToString() + "\" target=\"_blank\">修改</a></td>";
            sList = sList + "</tr>";
        }
        myRead.Close();
        myConn.Close();
        myConn.Dispose();


    }
}
