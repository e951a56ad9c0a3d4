/*
 * Lists every top-level category (sortid=0) and, under it, its child categories. Each child is a
 * link to post.aspx?s=parentId,childId, and all the HTML is appended to the msort control.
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


public partial class postsort : System.Web.UI.Page
{
    public string sWebName;
    public string sWebCity;

    protected inc_top top;
    protected HtmlGenericControl msort;
    protected inc_foot foot;

    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo info = new webinfo();
        sWebName = info.name;
        sWebCity = info.city;

        SqlConnection mycon = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        // A second connection is needed because each child query runs while the outer reader is
        // still open on mycon, and a connection holds one open reader at a time.
        SqlConnection mycon1 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());

        SqlCommand comm = new SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc",mycon);

        mycon.Open();
        mycon1.Open();

        SqlDataReader dataRead = comm.ExecuteReader();

        while (dataRead.Read())
        {
            msort.InnerHtml += "<div class=\"msortt\">" + dataRead["sortname"].ToString() + "</div>";
            // The children of the current parent are selected by its id, highest sortorder first.
            // Their reader is closed at the end of each iteration, before the next parent is read.
            SqlCommand comm1 = new SqlCommand("select * from zenravel_sort where sortid=" + dataRead["id"].ToString() + " order by sortorder desc", mycon1);
            SqlDataReader dataRead1 = comm1.ExecuteReader();
            msort.InnerHtml += "<div class=\"dsort\"><ul class=\"ssort\">";
            while (dataRead1.Read())
            {
                msort.InnerHtml += "<li><a href=\"post.aspx?s=" + dataRead["id"].ToString() + "," + dataRead1["id"].ToString() + "\">" + dataRead1["sortname"].ToString() + "</a></li>";
            }
            // The closing tags are appended even when a parent has no children, which leaves an
            // empty list under its heading.
            msort.InnerHtml += "</ul><div class=\"clear\"></div></div>";
            dataRead1.Close();
        }

        dataRead.Close();
        mycon1.Close();
        mycon1.Dispose();
        mycon.Close();
        mycon.Dispose();

    }
}
