/// <summary>
/// Lists rows from zenravel_review for an admin, filtered by an optional content keyword (k) and a
/// power flag (s), twenty per page. Page_Load checks the admin login first. It then loads every
/// matching row into a DataSet and works out the page count and the neighbouring page numbers. For
/// each record on the requested page it appends one HTML table row to sList. The markup reads the
/// public fields: sList, the counters, and sPageStr, which carries the current filters into paging
/// links.
/// </summary>
public class acad_comments : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected acad_inc_adminTop AdminTop1;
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
    public int iPageIndex = 1;
    public int iPageSize = 20;
    public int iRecordCount;
    public int iPageCount;
    public string s = "";
    public string k = "";
    public string sList = "";
    public string sPageStr = "";
    public int iTp;
    public int iNp;
    protected void Page_Load(object sender, System.EventArgs e) {
        admin.valiAdmin("login.aspx");
        this.s = tools.requestDate("s");
        this.k = tools.requestDate("k");
        // Paging links keep both filters through this string; for example k=abc and s=1 give
        // "k=abc&s=1".
        this.sPageStr = "k=" + this.k + "&s=" + this.s;
        string orderby = "order by id desc";
        // "id<>-1" is a base condition so that every later clause can begin with "and".
        string where = "where id<>-1 ";
        //选择关键字
        if (this.k != "") {
            where = where + "and content like @k ";
        }
        // Any s other than "", "0" or "1" adds no power filter and so acts like "".
        switch (this.s) {
            case "":
                break;
            case "0":
                where = where + "and power=0 ";
                break;
            case "1":
                where = where + "and power=1 ";
                break;
        }
        //分页结果循环输出部分
        System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connstr"].ToString());
        System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("select * from zenravel_review " + (where + orderby), conn);
        if (this.k != "") {
            // The keyword is wrapped for a substring match, so "abc" becomes "%abc%".
            da.SelectCommand.Parameters.AddWithValue("@k", "%" + this.k + "%");
        }
        System.Data.DataSet ds = new System.Data.DataSet();
        // Every matching row is loaded and paging happens in memory afterwards, so the row count
        // is the total number of matches.
        da.Fill(ds, "keywords");
        this.iRecordCount = ds.Tables["keywords"].Rows.Count;
        // Ceiling division: 45 records give 45/20 = 2, and the remainder 5 adds a third page. 0
        // records give 0 pages.
        this.iPageCount = this.iRecordCount / this.iPageSize;
        if ((this.iRecordCount % this.iPageSize) != 0) {
            this.iPageCount += 1;
        }
        // A missing or non-numeric p leaves 0, which the next check turns into page 1.
        int.TryParse(tools.requestDate("p"), out this.iPageIndex);
        if (this.iPageIndex == 0) {
            this.iPageIndex = 1;
        }
        // iTp and iNp are the previous and next page numbers, clamped to the range. On page 1 iTp
        // stays 1, and on the last page iNp equals iPageCount. With no records iNp becomes 0.
        this.iTp = (this.iPageIndex - 1);
        this.iNp = (this.iPageIndex + 1);
        if (this.iTp < 1) {
            this.iTp = 1;
        }
        if (this.iNp > this.iPageCount) {
            this.iNp = this.iPageCount;
        }
        // j is the index of the first row on the page; page 3 starts at (3-1)*20 = 40.
        int j = ((this.iPageIndex - 1) * this.iPageSize);
        for (int q = 0; q < this.iPageSize; q++) {
            // This stops early on a partly filled last page; with 45 rows, page 3 shows rows 40 to
            // 44.
            if (j >= this.iRecordCount) {
                break;
            }
            string state = "";
            System.Data.DataRow dr;
            dr = ds.Tables["keywords"].Rows[j];
            // A power of "0" shows a cross and any other value shows a tick.
            if ((dr["power"].ToString() == "0")) {
                state = "<strong class=\"color1\">&times;</strong>";
            } else {
                state = "<strong class=\"color2\">&radic;</strong>";
            }
            string list_class = "";
            // Odd positions within the page get class bg01, so rows alternate in style.
            if (((q % 2) == 1)) {
                list_class = " class=\"bg01\"";
            } else {
                list_class = "";
            }
            // Each row holds a checkbox valued with id, then id, the state mark, mid linked to
            // edit.aspx in a new window, content, date and ip.
            this.sList = (
                        this.sList + ("<tr" + (
                        list_class + ("><td><input name=\"id\" type=\"checkbox\" value=\"" + (
                        dr["id"].ToString() + ("\" />" + (
                        dr["id"].ToString() + ("</td><td>" + (
                        state + ("</td><td><a href=\"edit.aspx?id=" + (
                        dr["mid"].ToString() + ("\" target=\"_blank\">" + (
                        dr["mid"].ToString() + ("</a></td><td>" + (
                        dr["content"].ToString() + ("</a></td><td class=\"datetime\">" + (
                        dr["date"].ToString() + ("</td><td class=\"datetime\">" + (
                        dr["ip"].ToString() + "</td></tr>")))))))))))))))))));
            j = (j + 1);
        }
    }
}
