/*
 * Runs one administrator action per request for business users, their reviews, messages, products,
 * uploaded images and category templates. The action name comes from the "s" value, and Page_Load
 * compares it against a chain of if blocks; callers that fail admin.valiAdmin() are sent to the
 * login page instead. Every database branch opens its own connection from the "connStr" setting
 * and binds values through AddParameter, NumericValue and AddIdParameters. Most branches end with
 * Response.Redirect, which stops the request, so later blocks do not run. Image cleanup is a
 * two-step sequence: valiPic marks unreferenced files by changing their last-write time, and
 * delPic later deletes the marked files.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


/// <summary>
/// Implementing IRequiresSessionState gives the page read/write session access, which the admin
/// check may depend on.
/// </summary>
public class acad_biz_action :  System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Casts Context.Profile to DefaultProfile; if the configured profile is another type, the cast
    /// throws InvalidCastException.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Returns the HttpApplication serving the current request.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    /// <summary>
    /// Every action shares the locals declared below. Branches that do not redirect (delUser1,
    /// updateSort) fall through to the later if blocks, but no later block matches the same action
    /// string.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        
        // The whole action chain runs only when this check returns true; otherwise the else branch
        // sends the caller to the login page.
        if (admin.valiAdmin()) {
            
            // Action names are case-sensitive string comparisons. An unknown or empty action
            // matches no block and reaches the bare return, so the response is empty.
            string action = tools.requestDate("s");
            
            string idStr;
            
            string mode;
            
            System.Data.SqlClient.SqlConnection Conn;
            
            System.Data.SqlClient.SqlCommand Cmd;
            
            System.Data.SqlClient.SqlDataReader Rs;
            
            string uid;
            
            string ip;
            
            string type;
            
            System.DateTime addtime;
            
            // Deletes either one review (a=1) or every review from the same IP posted on or after
            // that review's day, through admin.delReview.
            if (action == "delReview") {
                
                mode = tools.requestDate("a");
                
                idStr = tools.requestDate("id");
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Cmd = new System.Data.SqlClient.SqlCommand("select * from zenravel_bizreview where id=@id", Conn);
                // A blank id becomes DBNull, so "id=NULL" matches nothing and the not-found branch
                // below redirects back.
                AddParameter(Cmd, "@id", NumericValue(idStr));
                
                Conn.Open();
                
                Rs = Cmd.ExecuteReader();
                
                if (Rs.Read() == false) {
                    
                    //评论不存在（已删除）：释放连接后返回
                    Rs.Close();
                    
                    Conn.Close();
                    
                    Conn.Dispose();
                    
                    Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "review.aspx");
                    
                    return;
                }
                
                // The business id, IP and sort of the selected review are what admin.delReview
                // receives, together with the review id.
                uid = Rs["reviewBizId"].ToString();
                
                ip = Rs["reviewIp"].ToString();
                
                type = Rs["reviewSort"].ToString();
                
                // The date goes through its string form and back with the current culture, so the
                // column must hold a value that Convert.ToDateTime can parse.
                addtime = System.Convert.ToDateTime(Rs["reviewDate"].ToString());
                
                // The reader has to be closed before the second ExecuteReader on the same
                // connection, because a SqlConnection without MARS allows only one open reader.
                Rs.Close();
                
                System.Web.HttpContext.Current.Response.Write(addtime.ToShortDateString());
                
                // Any value of "a" other than "1", including empty, takes the bulk-delete path
                // below.
                if (mode == "1") {
                    
                    admin.delReview(idStr, uid, type);
                }
                else {
                    
                    Cmd = new System.Data.SqlClient.SqlCommand("select * from zenravel_bizreview where reviewIp=@ip and reviewDate>@date", Conn);
                    AddParameter(Cmd, "@ip", ip);
                    // ToShortDateString drops the time. For a review posted at 15:30, the filter
                    // becomes "after midnight of that day", which also catches the selected review
                    // itself and every later one from the same IP.
                    AddParameter(Cmd, "@date", addtime.ToShortDateString());
                    
                    Rs = Cmd.ExecuteReader();
                    
                    // Each matching row is passed to admin.delReview one at a time while this
                    // reader stays open on Conn.
                    while (Rs.Read()) {
                        
                        uid = Rs["reviewBizId"].ToString();
                        
                        idStr = Rs["id"].ToString();
                        
                        type = Rs["reviewSort"].ToString();
                        
                        admin.delReview(idStr, uid, type);
                    }
                    
                    Rs.Close();
                }
                
                Conn.Close();
                
                Conn.Dispose();
                
                if (Request.Cookies["jump"] != null) {
                    
                    Server.UrlDecode(Request.Cookies["jump"].Value.ToString());
                }
                
                // Response.Redirect(url) ends the request, so none of the later action blocks run.
                // The referrer is used when present, otherwise review.aspx.
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "review.aspx");
            }
            
            // Works on a comma-separated id list from the form. a=0 sets power=1 on those reviews,
            // a=1 deletes them, and any other value only redirects.
            if (action == "delBizComments") {
                
                idStr = tools.requestForm("id");
                
                mode = tools.requestForm("a");
                
                if (mode == "0") {
                    
                    Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    
                    Cmd = new System.Data.SqlClient.SqlCommand("", Conn);
                    // AddIdParameters adds one parameter per id and returns their names. For "3,7"
                    // the SQL becomes "id in (@id0,@id1)" with values 3 and 7.
                    Cmd.CommandText = "update zenravel_bizreview set power=1 where id in (" + AddIdParameters(Cmd, idStr) + ")";
                    
                    Conn.Open();
                    
                    Cmd.ExecuteNonQuery();
                    
                    Conn.Close();
                    
                    Conn.Dispose();
                }
                
                if (mode == "1") {
                    
                    Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    
                    Cmd = new System.Data.SqlClient.SqlCommand("", Conn);
                    Cmd.CommandText = "delete zenravel_bizreview where id in (" + AddIdParameters(Cmd, idStr) + ")";
                    
                    Conn.Open();
                    
                    Cmd.ExecuteNonQuery();
                    
                    Conn.Close();
                    
                    Conn.Dispose();
                }
                
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "review.aspx");
            }

            // Deletes every message whose id is in the posted comma-separated list.
            if (action == "delUserMess") {
                
                string idsStr;
                
                idsStr = tools.requestForm("id");

                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());

                Cmd = new System.Data.SqlClient.SqlCommand("", Conn);
                Cmd.CommandText = "delete zenravel_user_mess where id in(" + AddIdParameters(Cmd, idsStr) + ")";

                Conn.Open();

                Cmd.ExecuteNonQuery();

                Conn.Close();

                Conn.Dispose();

                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "liuyan.aspx");
            }
            
            // Looks up one message by id, then deletes every message from its IP dated after
            // midnight of that message's day.
            if (action == "delTodayUserMess") {

                string idsStr;
                
                idsStr = tools.requestDate("id");

                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());

                Cmd = new System.Data.SqlClient.SqlCommand("select top 1 * from zenravel_user_mess where id=@id", Conn);
                AddParameter(Cmd, "@id", NumericValue(idsStr));

                Conn.Open();

                Rs = Cmd.ExecuteReader();

                // These defaults apply when no message has the given id. The delete then targets
                // messages with an empty ip dated after today's midnight.
                addtime = System.DateTime.Now;
                
                ip = "";

                if (Rs.Read()) {
                    
                    addtime = System.Convert.ToDateTime(Rs["msdate"].ToString());
                    
                    ip = Rs["ip"].ToString();
                }

                Rs.Close();

                // The first reader is already closed, so this command can reuse the open
                // connection.
                Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_user_mess where ip=@ip and msdate>@date", Conn);
                AddParameter(Cmd, "@ip", ip);
                AddParameter(Cmd, "@date", addtime.ToShortDateString());

                Cmd.ExecuteNonQuery();

                Conn.Close();

                Conn.Dispose();
                
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "liuyan.aspx");
            }
            
            // For each posted id, a=0 removes the user and that user's products, reviews and
            // messages; a=1 sets power=0 on the user instead.
            if (action == "delUser") {
                
                string idsStr;
                
                idsStr = tools.requestForm("id");
                
                mode = tools.requestForm("a");
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Conn.Open();
                
                // An empty id string splits into one empty element, which NumericValue turns into
                // DBNull, so each statement matches no rows.
                string[] ids = idsStr.Split(",".ToCharArray());
                
                if (mode == "0") {
                    
                    // Product, review and message rows for the user are deleted before the user
                    // row itself, one statement per table, on the shared open connection.
                    for (int i = 0; (i < ids.Length); i = (i + 1)) {
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_commodity where uid=@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_bizreview where reviewBizId=@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_user_mess where uid =@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();

                        Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_user_list where id =@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();
                    }
                }
                
                if (mode == "1") {
                    
                    for (int i = 0; (i < ids.Length); i = (i + 1)) {
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("update zenravel_user_list set power=0 where id=@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();
                    }
                }
                
                Conn.Close();
                
                Conn.Dispose();
                
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "user.aspx");
            }
            
            // Bulk removal of business accounts that have power=1, no zenravel_name and a
            // registration date before three days ago; each one is deleted together with its
            // products, reviews and messages. The page writes a progress report and does not
            // redirect.
            if (action == "delUser1") {
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Cmd = new System.Data.SqlClient.SqlCommand("select * from zenravel_user_list where power=1 and zenravel_date<@date and zenravel_name is null", Conn);
                // The cutoff is midnight three days before today, sent as a culture-formatted
                // string that SQL Server converts when it compares.
                AddParameter(Cmd, "@date", System.DateTime.Now.Date.AddDays(-3).ToString());
                
                Conn.Open();
                
                System.Data.DataSet Ds = new System.Data.DataSet();
                
                System.Data.SqlClient.SqlDataAdapter Da = new System.Data.SqlClient.SqlDataAdapter(Cmd);
                
                // Fill runs on the already-open connection and leaves it open, so the deletes in
                // the loop below can reuse it.
                Da.Fill(Ds, "delUserList");
                
                Response.Write(("一共查找出" + (Ds.Tables["delUserList"].Rows.Count + "个企业用户<br />")));
                
                // The row set is loaded into the DataSet first, so the deletes below do not run
                // against an open reader.
                for (int i = 0; (i < Ds.Tables["delUserList"].Rows.Count); i = (i + 1)) {
                    
                    string id = Ds.Tables["delUserList"].Rows[i]["id"].ToString();
                    
                    string name = Ds.Tables["delUserList"].Rows[i]["zenravel_user_name"].ToString();
                    
                    Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_commodity where uid=@id", Conn);
                    AddParameter(Cmd, "@id", NumericValue(id));
                    
                    Cmd.ExecuteNonQuery();
                    
                    Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_bizreview where reviewBizId=@id", Conn);
                    AddParameter(Cmd, "@id", NumericValue(id));
                    
                    Cmd.ExecuteNonQuery();
                    
                    Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_user_mess where uid =@id", Conn);
                    AddParameter(Cmd, "@id", NumericValue(id));
                    
                    Cmd.ExecuteNonQuery();

                    Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_user_list where id =@id", Conn);
                    AddParameter(Cmd, "@id", NumericValue(id));
                    
                    Cmd.ExecuteNonQuery();
                    
                    Response.Write(("已成功删除“" + (name + "”<br />")));
                }
                
                Conn.Close();
                
                Conn.Dispose();
            }
            
            // For each posted product id, a=0 deletes the product and a=1 sets its sort1 to 0.
            if (action == "delMess") {
                
                string idsStr;
                
                idsStr = tools.requestForm("id");
                
                mode = tools.requestForm("a");
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Conn.Open();
                
                string[] ids = idsStr.Split(",".ToCharArray());
                
                if (mode == "0") {
                    
                    for (int i = 0; (i < ids.Length); i = (i + 1)) {
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("delete zenravel_commodity where id=@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();
                    }
                }
                
                if (mode == "1") {
                    
                    for (int i = 0; (i < ids.Length); i = (i + 1)) {
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("update zenravel_commodity set sort1=0 where id=@id", Conn);
                        AddParameter(Cmd, "@id", NumericValue(ids[i]));
                        
                        Cmd.ExecuteNonQuery();
                    }
                }
                
                Conn.Close();
                
                Conn.Dispose();
                
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "chanpin.aspx");
            }
            
            // Overwrites every editable column of one user row from the posted form; the id comes
            // from "id" read through tools.requestDate.
            if (action == "editUser") {
                
                string id = tools.requestDate("id");
                
                string num = tools.requestForm("num");
                
                string email = tools.requestForm("email");
                
                string tel = tools.requestForm("tel");
                
                // The description goes through tools.textToHtml before storage; the other text
                // fields are stored as posted.
                string about = tools.textToHtml(tools.requestForm("about"));
                
                string phone = tools.requestForm("phone");
                
                string name = tools.requestForm("name");
                
                string address = tools.requestForm("address");
                
                string address_1 = tools.requestForm("address_1");
                
                // Both sort fields are posted as names and mapped to ids by tools.sortNameToId
                // before they are saved.
                string sort_1 = tools.sortNameToId(tools.requestForm("sort_1"));
                
                string sort_2 = tools.requestForm("sort_2");
                
                string pic = tools.requestForm("pic");
                
                string top_pic = tools.requestForm("top_pic");
                
                string bg_pic = tools.requestForm("bg_pic");
                
                string url = tools.requestForm("url");
                
                string page_style = tools.requestForm("page_style");
                
                string city = tools.requestForm("city");
                
                string faxes = tools.requestForm("faxes");
                
                string keysWord = tools.requestForm("keysWord");
                
                string sort = tools.sortNameToId(tools.requestForm("sort"));
                
                string point = tools.requestForm("point");
                
                string kill = tools.requestForm("kill");
                
                string todayPoint = tools.requestForm("todayPoint");
                
                string reviewCount = tools.requestForm("reviewCount");
                
                string domain = tools.requestForm("domain");
                
                string domainDate = tools.requestForm("domainDate");
                
                string vip = tools.requestForm("vip");
                
                string video = tools.requestForm("video");
                
                // Carriage returns are stripped and a trailing newline is added, so "a\r\nb" is
                // stored as "a\nb\n".
                string link = (tools.requestForm("link").Replace("\r", "") + "\n");
                
                string vstartdate = tools.requestForm("vstartdate");
                
                string voverdate = tools.requestForm("voverdate");
                
                // This default is stored when domainDate is blank.
                DateTime tempTime = new DateTime(2010, 1, 1, 0, 0, 0);
                
                if ((domainDate != "")) {
                    
                    // TryParse sets tempTime to DateTime.MinValue when parsing fails, so an
                    // unparsable non-blank date is stored as 0001-01-01.
                    System.DateTime.TryParse(tools.requestForm("domainDate"), out tempTime);
                }
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Cmd = new System.Data.SqlClient.SqlCommand("update zenravel_user_list set zenravel_email=@email,zenravel_num=@num,zenravel_tel=@tel,zenravel_about=@about,zenravel_phone=@phone,zenravel_name=@name,zenravel_address=@address,zenravel_address_1=@address_1,zenravel_sort_1=@sort_1,zenravel_sort_2=@sort_2,zenravel_vip=@vip,zenravel_pic=@pic,zenravel_top_pic=@top_pic,zenravel_bg_pic=@bg_pic,zenravel_url=@url,zenravel_page_style=@page_style,zenravel_city=@city,zenravel_faxes=@faxes,zenravel_keysWord=@keysWord,zenravel_video=@video,zenravel_sort=@sort,point=@point,zenravel_kill=@kill,zenravel_today_Point=@todayPoint,zenravel_reviewCount=@reviewCount,zenravel_Domain=@domain,zenravel_DomainDate=@domainDate,zenravel_Link=@link,zenravel_vstart_date=@vstartdate,zenravel_vover_date=@voverdate where id=@id", Conn);
                AddParameter(Cmd, "@email", email);
                // Columns bound through NumericValue receive NULL when their field is blank; text
                // columns bound directly receive an empty string.
                AddParameter(Cmd, "@num", NumericValue(num));
                AddParameter(Cmd, "@tel", tel);
                AddParameter(Cmd, "@about", about);
                AddParameter(Cmd, "@phone", phone);
                AddParameter(Cmd, "@name", name);
                AddParameter(Cmd, "@address", address);
                AddParameter(Cmd, "@address_1", address_1);
                AddParameter(Cmd, "@sort_1", sort_1);
                AddParameter(Cmd, "@sort_2", sort_2);
                AddParameter(Cmd, "@vip", vip);
                AddParameter(Cmd, "@pic", pic);
                AddParameter(Cmd, "@top_pic", top_pic);
                AddParameter(Cmd, "@bg_pic", bg_pic);
                AddParameter(Cmd, "@url", url);
                AddParameter(Cmd, "@page_style", NumericValue(page_style));
                AddParameter(Cmd, "@city", city);
                AddParameter(Cmd, "@faxes", faxes);
                AddParameter(Cmd, "@keysWord", keysWord);
                AddParameter(Cmd, "@video", video);
                AddParameter(Cmd, "@sort", NumericValue(sort));
                AddParameter(Cmd, "@point", NumericValue(point));
                AddParameter(Cmd, "@kill", NumericValue(kill));
                AddParameter(Cmd, "@todayPoint", NumericValue(todayPoint));
                AddParameter(Cmd, "@reviewCount", NumericValue(reviewCount));
                AddParameter(Cmd, "@domain", domain);
                // Formatted as yyyy-MM-dd so the stored value does not depend on the server
                // culture.
                AddParameter(Cmd, "@domainDate", tempTime.ToString("yyyy-MM-dd"));
                AddParameter(Cmd, "@link", link);
                AddParameter(Cmd, "@vstartdate", vstartdate);
                AddParameter(Cmd, "@voverdate", voverdate);
                AddParameter(Cmd, "@id", NumericValue(id));
                
                Conn.Open();
                
                Cmd.ExecuteNonQuery();
                
                Conn.Close();
                
                Conn.Dispose();
                
                // Falls back to this user's edit page, with the id URL-encoded, when the browser
                // sent no referrer.
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "editUser.aspx?id=" + Server.UrlEncode(id));
            }
            
            if (action == "editPass") {
                
                string id = tools.requestDate("id");
                
                // Only the value returned by tools.md5 for the posted password (second argument
                // 16) is stored, never the password itself.
                string pass = tools.md5(tools.requestForm("password"), 16);
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Cmd = new System.Data.SqlClient.SqlCommand("update zenravel_user_list set zenravel_pass_word=@pass where id=@id", Conn);
                AddParameter(Cmd, "@pass", pass);
                AddParameter(Cmd, "@id", NumericValue(id));
                
                Conn.Open();
                
                Cmd.ExecuteNonQuery();
                
                Conn.Close();
                
                Conn.Dispose();
                
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "editUser.aspx?id=" + Server.UrlEncode(id));
            }
            
            // First step of image cleanup. Every file in the directory mapped from "path" that no
            // user image column or product picture column mentions gets its last-write time set to
            // a fixed marker date.
            if (action == "valiPic") {
                
                string path = tools.requestDate("path");
                
                // Server.MapPath resolves the virtual path, and GetFiles lists only the top level
                // of that folder, not its subfolders.
                System.IO.FileInfo[] fi = new System.IO.DirectoryInfo(Server.MapPath(path)).GetFiles();
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Conn.Open();
                
                for (int i = 0; (i < fi.Length); i = (i + 1)) {
                    
                    string piclink = fi[i].Name;
                    
                    // The left join keeps users that have no products, so user image columns are
                    // checked even when the product columns are NULL.
                    Cmd = new System.Data.SqlClient.SqlCommand("select top 1 zenravel_pic,zenravel_top_pic,zenravel_bg_pic,pic_path,pic_path1,pic_path2,pic_path3 from zenravel_user_list left join zenravel_commodity on zenravel_user_list.id=zenravel_commodity.uid where zenravel_pic like @pic or zenravel_top_pic like @pic or zenravel_bg_pic like @pic or pic_path like @pic or pic_path1 like @pic or pic_path2 like @pic or pic_path3 like @pic ", Conn);
                    // This is a substring match: "1.jpg" counts as used if any path contains
                    // "11.jpg". Underscores and percent signs in a file name also act as LIKE
                    // wildcards.
                    AddParameter(Cmd, "@pic", "%" + piclink + "%");
                    
                    Rs = Cmd.ExecuteReader();
                    
                    if (Rs.Read() == false) {
                        
                        // The marker date is what delPic later tests; referenced files keep their
                        // current timestamp.
                        fi[i].LastWriteTime = new DateTime(1988, 01, 01);
                    }
                    
                    Rs.Close();
                }
                
                Conn.Close();
                
                Conn.Dispose();
                
                // After the work, the request returns to the URL-decoded "jump" cookie when one is
                // present, otherwise to picManage.aspx.
                string jump = "picManage.aspx";
                
                if (Request.Cookies["jump"] != null) {
                    
                    jump = Server.UrlDecode(Request.Cookies["jump"].Value.ToString());
                }
                
                Response.Redirect(jump);
            }
            
            // Second step of image cleanup. Deletes files in the mapped folder whose last-write
            // time is before the day after valiPic's marker, so valiPic must run on the same
            // folder first.
            if (action == "delPic") {
                
                string path = tools.requestDate("path");
                
                System.IO.FileInfo[] fi = new System.IO.DirectoryInfo(Server.MapPath(path)).GetFiles();
                
                // Both conditions must hold: the file carries the marker date and its full path
                // resolves inside /upload/.
                for (int i = 0; (i < fi.Length); i = (i + 1)) {
                    
                    //只删除 /upload/ 下已标记的文件
                    if ((fi[i].LastWriteTime < new DateTime(1988, 01, 02)) && InUpload(fi[i].FullName)) {

                        // The written text is discarded by the redirect below, because Redirect
                        // clears buffered output.
                        Response.Write(("已成功删除“" + (fi[i].Name + "”")));
                        
                        fi[i].Delete();
                    }
                }
                
                string jump = "picManage.aspx";
                
                if (Request.Cookies["jump"] != null) {
                    
                    jump = Server.UrlDecode(Request.Cookies["jump"].Value.ToString());
                }
                
                Response.Redirect(jump);
            }
            
            if (action == "delThisPic") {
                
                // This value is used as a physical file path as given, without MapPath; InUpload
                // resolves a relative value against the process's current directory.
                string path = tools.requestDate("path");
                
                //只删除 /upload/ 下的文件
                if (InUpload(path)) {
                    
                    // File.Delete does not throw when the file does not exist.
                    System.IO.File.Delete(path);
                }
                
                string jump = "picManage.aspx";
                
                if (Request.Cookies["jump"] != null) {
                    
                    jump = Server.UrlDecode(Request.Cookies["jump"].Value.ToString());
                }
                
                Response.Redirect(jump);
            }
            
            // Rebuilds two static template files from the category table. bizsort.html gets one
            // link per top-level sort plus a list of its child sorts with user counts, and
            // sortselect.html gets a filled-in copy of /inc/sortSelect.txt.
            if (action == "updateSort") {
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Conn.Open();
                
                System.Data.SqlClient.SqlDataAdapter Da = new System.Data.SqlClient.SqlDataAdapter();
                
                System.Data.DataSet Ds = new System.Data.DataSet();
                
                // Top-level sorts are the rows with sortid=0; a child's sortid holds its parent's
                // id.
                Da.SelectCommand = new System.Data.SqlClient.SqlCommand("select * from zenravel_bizsort where sortid=0 order by sortorder desc", Conn);
                
                Da.Fill(Ds, "mainSort");
                
                string htmlStr = "";
                
                for (int i = 0; (i < Ds.Tables["mainSort"].Rows.Count); i = (i + 1)) {

                    // Each top-level sort becomes a div link carrying its id as s1; its children
                    // follow inside a ul.
                    htmlStr = (htmlStr + (("<div><a href=\"/biz/?s1=" + (Ds.Tables["mainSort"].Rows[i]["id"].ToString() + ("&.html\">" + (Ds.Tables["mainSort"].Rows[i]["sortname"].ToString() + "</a></div>\r\n")))) + ""));

                    Da.SelectCommand = new System.Data.SqlClient.SqlCommand("select * from zenravel_bizsort where sortid=@sortid order by sortorder desc", Conn);
                    AddParameter(Da.SelectCommand, "@sortid", NumericValue(Ds.Tables["mainSort"].Rows[i]["id"].ToString()));
                    
                    // Fill adds rows to an existing table of the same name, so tempSortMess is
                    // cleared at the end of each pass; without that, later parents would list
                    // earlier parents' children.
                    Da.Fill(Ds, "tempSortMess");
                    
                    htmlStr = (htmlStr + "<ul>\r\n");
                    
                    for (int j = 0; (j < Ds.Tables["tempSortMess"].Rows.Count); j = (j + 1)) {
                        
                        Cmd = new System.Data.SqlClient.SqlCommand("select count(id) from zenravel_user_list where zenravel_sort_1=@sortid", Conn);
                        AddParameter(Cmd, "@sortid", Ds.Tables["tempSortMess"].Rows[j]["id"].ToString());
                        
                        // Convert.ToInt16 throws OverflowException when a count is above 32767.
                        int count = System.Convert.ToInt16(Cmd.ExecuteScalar());
                        
                        htmlStr = (((((htmlStr + (("<li><a href=\"/biz/?s1=" + (Ds.Tables["mainSort"].Rows[i]["id"].ToString() + ("&s2=" + (Ds.Tables["tempSortMess"].Rows[j]["id"].ToString() + ("&.html\">" + (Ds.Tables["tempSortMess"].Rows[j]["sortname"].ToString() + "</a><span>(")))))))) + "")) 
                                    + (count + ")</span></li>\r\n")));
                    }

                    htmlStr = (htmlStr + "</ul>\r\n");

                    // Clears only the rows, so the next Fill reuses the table schema.
                    Ds.Tables["tempSortMess"].Clear();
                }
                
                System.IO.StreamWriter sr;
                
                // With append set to false, the file is overwritten, and it is encoded as GB2312
                // rather than UTF-8.
                sr = new System.IO.StreamWriter(Server.MapPath("/template/bizsort.html"), false, System.Text.Encoding.GetEncoding("GB2312"));

                sr.Write(htmlStr);
                
                sr.Close();
                
                // Builds "Parent,child1,child2|Parent2,child3", with children separated by commas,
                // top-level groups separated by "|", and no trailing "|".
                string citySelectStr = "";
                
                for (int i = 0; (i < Ds.Tables["mainSort"].Rows.Count); i = (i + 1)) {
                    
                    citySelectStr = (citySelectStr + Ds.Tables["mainSort"].Rows[i]["sortname"].ToString());
                    
                    string sortId = Ds.Tables["mainSort"].Rows[i]["id"].ToString();
                    
                    Da.SelectCommand = new System.Data.SqlClient.SqlCommand("select * from zenravel_bizsort where sortid=@sortid order by sortorder desc", Conn);
                    AddParameter(Da.SelectCommand, "@sortid", NumericValue(sortId));
                    
                    Da.Fill(Ds, "tempSort");
                    
                    for (int j = 0; (j < Ds.Tables["tempSort"].Rows.Count); j = (j + 1)) {
                        
                        citySelectStr = ((citySelectStr + ",") 
                                    + Ds.Tables["tempSort"].Rows[j]["sortname"].ToString());
                    }
                    
                    // The separator is skipped after the last group, so Split below yields exactly
                    // one entry per top-level sort.
                    if ((i != (Ds.Tables["mainSort"].Rows.Count - 1))) {
                        
                        citySelectStr = (citySelectStr + "|");
                    }
                    
                    Ds.Tables["tempSort"].Clear();
                }
                
                // The template is read as UTF-8 and written back below as GB2312.
                System.IO.StreamReader reader = new System.IO.StreamReader(System.Web.HttpContext.Current.Server.MapPath("/inc/sortSelect.txt"), System.Text.Encoding.GetEncoding("UTF-8"));
                
                string rStr = reader.ReadToEnd();
                
                reader.Close();
                
                string[] citys = citySelectStr.Split("|".ToCharArray());
                
                string cityStr = "";
                
                for (int i = 0; (i < citys.Length); i = (i + 1)) {
                    
                    // The lazy match takes text up to the first comma, so "A,x,y" gives "A". A
                    // parent with no children has no comma, the match is empty, and its option
                    // gets an empty value and text.
                    string city = System.Text.RegularExpressions.Regex.Match(citys[i], "[\\S\\s]*?[,]").ToString().Replace(",", "");
                    
                    cityStr = (cityStr + (("<option value=\"" + (city + ("\">" + (city + "</option>"))))));
                }

                // {addressList} receives the option tags and {cityStr} receives the raw grouped
                // string; any other placeholders stay as they are.
                rStr = rStr.Replace("{addressList}", cityStr).Replace("{cityStr}", citySelectStr);
                
                sr = new System.IO.StreamWriter(Server.MapPath("/template/sortselect.html"), false, System.Text.Encoding.GetEncoding("GB2312"));

                sr.Write(rStr);
                
                sr.Close();
                
                // Dropping all tables releases the loaded rows before the connection closes.
                Ds.Tables.Clear();
                
                Conn.Close();
                
                Conn.Dispose();
                
                // This branch does not redirect; the confirmation text is the whole response.
                Response.Write("更新完成");
            }
            
            // Updates one product row from the form, then answers with a script that shows an
            // alert and replaces the browser location with the referrer or the product's edit
            // page.
            if (action == "chanpinxiugai") {

                string id = tools.requestDate("id");
                
                string title = tools.requestForm("title");
                
                string sort = tools.requestForm("sort");
                
                string sort2 = tools.requestForm("sort2");
                
                string pic_path = tools.requestForm("pic_path");
                
                string pic_path1 = tools.requestForm("pic_path1");
                
                string pic_path2 = tools.requestForm("pic_path2");
                
                string pic_path3 = tools.requestForm("pic_path3");
                
                string content = tools.requestForm("content");
                
                // The posted "price" field is bound as @price through NumericValue, so a blank
                // price is stored as NULL.
                string jiage = tools.requestForm("price");
                
                uid = tools.requestForm("uid");
                
                Conn = new System.Data.SqlClient.SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ToString());
                
                Conn.Open();
                
                // The owner uid is rewritten too, so a blank uid field sets the product's uid to
                // NULL.
                Cmd = new System.Data.SqlClient.SqlCommand("update zenravel_commodity set uid=@uid,title=@title,content=@content,price=@price,sort=@sort,sort2=@sort2,pic_path=@pic_path,pic_path1=@pic_path1,pic_path2=@pic_path2,pic_path3=@pic_path3  where id=@id", Conn);
                AddParameter(Cmd, "@uid", NumericValue(uid));
                AddParameter(Cmd, "@title", title);
                AddParameter(Cmd, "@content", content);
                AddParameter(Cmd, "@price", NumericValue(jiage));
                AddParameter(Cmd, "@sort", sort);
                AddParameter(Cmd, "@sort2", NumericValue(sort2));
                AddParameter(Cmd, "@pic_path", pic_path);
                AddParameter(Cmd, "@pic_path1", pic_path1);
                AddParameter(Cmd, "@pic_path2", pic_path2);
                AddParameter(Cmd, "@pic_path3", pic_path3);
                AddParameter(Cmd, "@id", NumericValue(id));
                
                Cmd.ExecuteNonQuery();
                
                Conn.Close();
                
                Conn.Dispose();
                
                // The "\n\r" pairs only separate lines of the inline script.
                Response.Write("<script>\n\r");
                
                Response.Write("alert(\"修改成功\")\n\r");
                
                Response.Write(("window.location.replace(\"" + ((Request.ServerVariables["HTTP_REFERER"] ?? "chanpinxiugai.aspx?id=" + Server.UrlEncode(id)) + "\")")));
                
                Response.Write("</script>\n\r");
                
                // Returning here skips the remaining checks and the final return; the script
                // output is the whole response.
                return;
            }
            
            return;
        }
        else {
            
            // Redirect already ends the request, so the calls after it are reached only if that
            // ending is suppressed.
            Response.Redirect("../login.aspx");
            
            Response.End();
            
            return;
        }
    }

    //路径是否在 /upload/ 文件夹内（图片管理只列出这里的文件）
    private bool InUpload(string fullPath) {
        // The root is normalised to end in exactly one separator, so the upload folder and its
        // contents match while a sibling such as "upload2" does not.
        string root = System.IO.Path.GetFullPath(Server.MapPath("/upload/")).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar;
        // GetFullPath resolves ".." segments before the comparison, and the ordinal comparison is
        // case-sensitive, so a path that differs from the mapped root only in letter case is
        // rejected.
        return (System.IO.Path.GetFullPath(fullPath).TrimEnd('/', '\\') + System.IO.Path.DirectorySeparatorChar).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Adds one parameter per comma-separated id and returns their names joined by commas, ready to
    /// place inside an "in (...)" list.
    /// </summary>
    private static string AddIdParameters(System.Data.SqlClient.SqlCommand cmd, string idsStr) {
        // A null or empty list becomes one empty element, giving "@id0" bound to DBNull, so "in
        // (NULL)" matches no rows.
        string[] ids = (idsStr ?? "").Split(",".ToCharArray());
        string names = "";
        for (int i = 0; (i < ids.Length); i = (i + 1)) {
            if (i > 0) {
                names = names + ",";
            }
            names = names + "@id" + i;
            // Parameter names follow the element index, so "3,,7" binds @id0=3, @id1=NULL and
            // @id2=7.
            cmd.Parameters.AddWithValue("@id" + i, NumericValue(ids[i]));
        }
        return names;
    }

    /// <summary>
    /// Returns the trimmed text, not a parsed number; for " 42 " it returns "42", and SQL Server
    /// converts it when it compares with or assigns to a numeric column.
    /// </summary>
    private static object NumericValue(string value) {
        // A null or whitespace-only value becomes DBNull, so blank numeric fields are stored as
        // NULL and never compared as empty strings.
        if (value == null || value.Trim() == "") {
            return System.DBNull.Value;
        }
        return value.Trim();
    }

    private static void AddParameter(System.Data.SqlClient.SqlCommand cmd, string name, object value) {
        // A null value is bound as an empty string, while DBNull from NumericValue passes through
        // unchanged. AddWithValue infers the SQL type from the value, so strings are sent as
        // nvarchar.
        cmd.Parameters.AddWithValue(name, value ?? "");
    }
}
