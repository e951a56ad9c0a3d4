/*
 * Lets an administrator view and edit nine text settings stored in the zenravel_webconfig table.
 * Page_Load first calls admin.valiAdmin with "login.aspx". On the first request it copies one
 * table row into the inputs ad1 to ad9. btPost_ServerClick passes each input through
 * tools.valiSqlStr, writes all nine values back in a single parameterized update, and puts a
 * success script into sJs.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
public partial class acad_ad : System.Web.UI.Page
{
    /// <summary>
    /// Stays empty until a save finishes; it then holds a script tag that shows a success alert.
    /// </summary>
    public string sJs = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");
        // Reading only on the first request keeps posted edits from being replaced by stored
        // values before the click handler reads them.
        if (Page.IsPostBack == false)
        {
            string sConnectionString;
            sConnectionString = ConfigurationManager.ConnectionStrings["connStr"].ToString();
            SqlConnection myconn = new SqlConnection(sConnectionString);

            string strsql = "select top 1 * from zenravel_webconfig";
            SqlCommand cmd = new SqlCommand(strsql, myconn);//创建命令对象
            myconn.Open();

            SqlDataReader mydata = cmd.ExecuteReader();
            // If the table has no rows, the inputs keep whatever values the markup gives them.
            if (mydata.Read() == true)
            {
                // A database NULL becomes an empty string here, because DBNull.ToString() returns
                // "".
                ad1.Value = mydata["qth8ad1"].ToString();
                ad2.Value = mydata["qth8ad2"].ToString();
                ad3.Value = mydata["qth8ad3"].ToString();
                ad4.Value = mydata["qth8ad4"].ToString();
                ad5.Value = mydata["qth8ad5"].ToString();
                ad6.Value = mydata["qth8ad6"].ToString();
                ad7.Value = mydata["qth8ad7"].ToString();
                ad8.Value = mydata["qth8ad8"].ToString();
                ad9.Value = mydata["qth8ad9"].ToString();

            }
            mydata.Close();
            myconn.Close();
            myconn.Dispose();
        }
    }
    protected void btPost_ServerClick(object sender, EventArgs e)
    {
        string qth8ad1 = tools.valiSqlStr(ad1.Value);
        string qth8ad2 = tools.valiSqlStr(ad2.Value);
        string qth8ad3 = tools.valiSqlStr(ad3.Value);
        string qth8ad4 = tools.valiSqlStr(ad4.Value);
        string qth8ad5 = tools.valiSqlStr(ad5.Value);
        string qth8ad6 = tools.valiSqlStr(ad6.Value);
        string qth8ad7 = tools.valiSqlStr(ad7.Value);
        string qth8ad8 = tools.valiSqlStr(ad8.Value);
        string qth8ad9 = tools.valiSqlStr(ad9.Value);

        string sConnectionString;
        sConnectionString = ConfigurationManager.ConnectionStrings["connStr"].ToString();
        SqlConnection myconn = new SqlConnection(sConnectionString);

        // The update has no WHERE clause, so every row in the table gets the same nine values.
        SqlCommand cmd = new SqlCommand("update zenravel_webconfig set qth8ad1=@qth8ad1,qth8ad2=@qth8ad2,qth8ad3=@qth8ad3,qth8ad4=@qth8ad4,qth8ad5=@qth8ad5,qth8ad6=@qth8ad6,qth8ad7=@qth8ad7,qth8ad8=@qth8ad8,qth8ad9=@qth8ad9", myconn);
        // If valiSqlStr returns null, the ?? sends DBNull.Value, since AddWithValue cannot bind a
        // plain null.
        cmd.Parameters.AddWithValue("@qth8ad1", (object)qth8ad1 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad2", (object)qth8ad2 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad3", (object)qth8ad3 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad4", (object)qth8ad4 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad5", (object)qth8ad5 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad6", (object)qth8ad6 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad7", (object)qth8ad7 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad8", (object)qth8ad8 ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@qth8ad9", (object)qth8ad9 ?? DBNull.Value);

        //打开连接
        myconn.Open();
        cmd.ExecuteNonQuery();

        myconn.Close();
        myconn.Dispose();
        // This is set only after ExecuteNonQuery returns; if the update throws, sJs stays empty.
        sJs = "<script>alert(\"修改成功!\")</script>";
    }
}
