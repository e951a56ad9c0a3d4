/// <summary>
/// Builds a two-level category list from zenravel_sort. Top-level rows (sortid 0) are read in
/// descending sortorder. Each one adds a table row to sSortList and an option to sSelect, and then
/// a second query adds its children as indented rows directly after it. Each row has a name textbox
/// with id "i"+id, up and down links to action.aspx, and buttons that call the page's edit and del
/// script functions with the id.
/// </summary>
public class acad_sort : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected acad_inc_adminTop AdminTop1;
    public string sSortList = "";
    public string sSelect = "";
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
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
        // sortid holds a parent's id, and 0 marks a top-level category.
        System.Data.SqlClient.SqlCommand comm = new System.Data.SqlClient.SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc", conn);
        conn.Open();
        System.Data.SqlClient.SqlDataReader dr = comm.ExecuteReader();
        while (dr.Read()) {
            // The textbox id "i"+id lets the edit script find the name typed for that row.
            this.sSortList = (
                        this.sSortList + ("<tr><td><input type=\"text\" class=\"text02\" id=\"i" + (
                            dr["id"].ToString() + ("\" value=\"" + (
                            dr["sortName"].ToString() + ("\" /></td><td><a href=\"action.aspx?s=sortup&id=" + (
                            dr["id"].ToString() + ("\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=sortdown&id=" + (
                            dr["id"].ToString() + ("\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><input type=\"button\" onclick=\"edit(\'" + (
                            dr["id"].ToString() + ("\')\" value=\"修改\" /><input type=\"button\" onclick=\"del(\'" + (
                                dr["id"].ToString() + "\')\" value=\"删除\" /></td></tr>")))))))))))));
            // Only top-level categories become options, so the select offers parents only.
            this.sSelect = (
                        this.sSelect + ("<option value=\"" + (
                        dr["id"] + ("\">" + (dr["sortname"].ToString() + "</option>")))));
            // dr is still open on conn, and a SqlConnection without MARS allows only one open
            // reader, so children are read through a second connection.
            System.Data.SqlClient.SqlConnection conn2 = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
            System.Data.SqlClient.SqlCommand comm2 = new System.Data.SqlClient.SqlCommand("select * from zenravel_sort where sortid=@sortid order by sortorder desc", conn2);
            comm2.Parameters.AddWithValue("@sortid", dr["id"]);
            conn2.Open();
            System.Data.SqlClient.SqlDataReader dr2 = comm2.ExecuteReader();
            while (dr2.Read()) {
                // Six non-breaking spaces indent a child row. Categories nested under a child are
                // not read here.
                this.sSortList = (
                            this.sSortList + ("<tr><td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<input type=\"text\" class=\"text02\" id=\"i" + (
                                dr2["id"].ToString() + ("\" value=\"" + (
                                dr2["sortName"].ToString() + ("\" /></td><td><a href=\"action.aspx?s=sortup&id=" + (
                                dr2["id"].ToString() + ("\"><img src=\"images/up.gif\" border=\"0\" /></a>&nbsp;<a href=\"action.aspx?s=sortdown&id=" + (
                                dr2["id"].ToString() + ("\"><img src=\"images/down.gif\" border=\"0\" /></a></td><td><input type=\"button\" onclick=\"edit(\'" + (
                                dr2["id"].ToString() + ("\')\" value=\"修改\" /><input type=\"button\" onclick=\"del(\'" + (
                                    dr2["id"].ToString() + "\')\" value=\"删除\" /></td></tr>")))))))))))));
            }
            // The child reader and connection are closed on every pass, before the next parent row
            // is read.
            dr2.Close();
            dr2.Dispose();
            conn2.Close();
            conn2.Dispose();
        }
        dr.Close();
        dr.Dispose();
        conn.Close();
        conn.Dispose();
    }
}
