/*
 * Reads one commodity row chosen by the "id" request value, after an admin check, and copies its
 * columns into public string fields on the page. Each picture path is stored twice: once exactly
 * as read from the database, and once with an empty value swapped for a placeholder image. If no
 * row matches, every field except sId stays null.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class acad_biz_chanpinxiugai : System.Web.UI.Page
{
    public string id, ip, msDate, sort, uid, sort2, price, title;
    public string picpath, picpath1, picpath2, picpath3;
    public string pic, pic1, pic2, pic3, content;
    public string sId = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("../login.aspx");
        sId = tools.requestDate("id");
        SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
        SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_commodity where id=@id", con);
        // A null sId is sent as DBNull.Value. Under default SQL settings, "id = NULL" matches no
        // row, so nothing is loaded.
        cmd.Parameters.AddWithValue("@id", (object)sId ?? DBNull.Value);
        try
        {
            con.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                id = dr["id"].ToString();
                ip = dr["ip"].ToString();
                msDate = dr["ms_date"].ToString();
                sort = dr["sort"].ToString();
                uid = dr["uid"].ToString();
                sort2 = dr["sort2"].ToString();
                price = dr["price"].ToString();
                title = dr["title"].ToString();
                // The picpath fields keep the stored values unchanged, including empty strings,
                // while the pic fields are given a fallback below.
                picpath = dr["pic_path"].ToString();
                picpath1 = dr["pic_path1"].ToString();
                picpath2 = dr["pic_path2"].ToString();
                picpath3 = dr["pic_path3"].ToString();
                pic = dr["pic_path"].ToString();
                pic1 = dr["pic_path1"].ToString();
                pic2 = dr["pic_path2"].ToString();
                pic3 = dr["pic_path3"].ToString();
                // For example, an empty pic_path1 leaves picpath1 as "" but sets pic1 to
                // /images/nopic.gif.
                if (pic == "")
                {
                    pic = "/images/nopic.gif";
                }
                if (pic1 == "")
                {
                    pic1 = "/images/nopic.gif";
                }
                if (pic2 == "")
                {
                    pic2 = "/images/nopic.gif";
                }
                if (pic3 == "")
                {
                    pic3 = "/images/nopic.gif";
                }
                content = dr["content"].ToString();
            }
            // If reading throws, this line is skipped, and closing the connection in finally also
            // ends the open reader.
            dr.Close();
        }
        finally
        {
            //查询出错时也释放连接
            con.Close();
            con.Dispose();
        }
    }
}
