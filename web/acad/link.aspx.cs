/// <summary>
/// Loads one stored HTML list of links from the zenravel_webconfig table and turns each list item
/// into a table row in linkTableStr. Each row shows the link text and URL, plus move-up, move-down
/// and delete links to action.aspx that pass the item's position as id.
/// </summary>
public class acad_link : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public string sJs = "";
    public string linkTableStr = "";

    protected acad_inc_adminTop AdminTop1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        admin.valiAdmin("login.aspx");
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString();
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connStr);
        System.Data.SqlClient.SqlCommand Comm = new System.Data.SqlClient.SqlCommand("select top 1 qth8Link from zenravel_webconfig", conn);
        conn.Open();
        string qth8Link = Comm.ExecuteScalar().ToString();
        // Splitting leaves the text after the last closing tag as a final element, so the loop
        // stops at Length-2; "<li>A</li><li>B</li>" gives ["<li>A","<li>B",""] and i runs 0 to 1.
        string[] arr = qth8Link.Split(new string[] { "</li>" }, System.StringSplitOptions.None);

        for (int i = 0; (i <= (arr.Length - 2)); i = (i + 1))
        {
            // Takes the first opening anchor tag and strips its wrapper text, so <a href="u"
            // target="_blank"> yields u.
            string link = System.Text.RegularExpressions.Regex.Match(arr[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
            // Removing the whole opening tag, <li> and </a> leaves only the visible link text.
            string linkName = System.Text.RegularExpressions.Regex.Replace(arr[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
            // The id is the item's zero-based position in the stored string, not a database key.
            this.linkTableStr = (this.linkTableStr 
                        + ("<tr><td>" 
                        + (linkName + ("</td><td><a href=\"" 
                        + (link + ("\" target=\"_blank\">" 
                        + (link + ("</a></td><td><a href=\"action.aspx?s=linkUp&id=" 
                        + (i + ("\" title=\"上移\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=linkDown&id=" 
                        + (i + ("\" title=\"下移\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><a href=\"action.aspx?s=delLink&id=" 
                        + (i + "\">删除</a></td></tr>")))))))))))));
        }

        conn.Close();
        conn.Dispose();
    }
}
