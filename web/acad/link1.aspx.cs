/// <summary>
/// Shows the navigation links, which are stored as one HTML list string in the qth8Link1 column of
/// the first zenravel_webconfig row. The string is split on closing li tags, and each item yields a
/// URL and a display name. Each item becomes a row in linkTableStr with move-up, move-down and
/// delete links to action.aspx. Those links identify the item by its zero-based position i in the
/// list.
/// </summary>
public class acad_link1 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected acad_inc_adminTop AdminTop1;
    public string sJs = "";
    public string linkTableStr = "";
    #region
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion
    protected void Page_Load(object sender, System.EventArgs e) {
        admin.valiAdmin("login.aspx");
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString();
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connStr);
        //提取导航设置
        System.Data.SqlClient.SqlCommand comm = new System.Data.SqlClient.SqlCommand("select top 1 qth8Link1 from zenravel_webconfig", conn);
        conn.Open();
        // Only the first row's value is read; ToString turns it into the string that is parsed
        // below.
        string qth8Link1 = comm.ExecuteScalar().ToString();
        // A piece always remains after the last "</li>", so the loop stops one short of Length.
        // For example, "<li>a</li><li>b</li>" splits into three pieces, two of which are items.
        string[] linkArray = qth8Link1.Split(new string[] { "</li>" }, System.StringSplitOptions.None);
        for (int i = 0; i < linkArray.Length - 1; i++) {
            //<li><a href="http://a.b.c" target="_blank">首页</a></li>
            string linkUrl = System.Text.RegularExpressions.Regex.Match(linkArray[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
            // The name is whatever is left once the opening a tag, the li tag and the closing a
            // tag are removed.
            string linkName = System.Text.RegularExpressions.Regex.Replace(linkArray[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
            // The id sent to action.aspx is the item's position, not a stored key, so it refers to
            // whatever sits at that index when the action runs.
            this.linkTableStr = (
                        this.linkTableStr + ("<tr><td>" + (
                        linkName + ("</td><td><a href=\"" + (
                        linkUrl + ("\" target=\"_blank\">" + (
                        linkUrl + ("</a></td><td><a href=\"action.aspx?s=link1Up&id=" + (
                        i + ("\" title=\"上移\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=link1Down&id=" + (
                        i + ("\" title=\"下移\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><a href=\"action.aspx?s=delLink1&id=" + (
                                  i + "\">删除</a></td></tr>")))))))))))));
        }
        conn.Close();
        conn.Dispose();
    }
}
