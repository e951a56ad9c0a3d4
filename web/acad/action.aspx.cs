/*
 * Runs the admin back-office actions behind one page. Once admin.valiAdmin() passes, it reads an
 * action key through tools.requestDate("s") and runs the branch whose literal matches. The
 * branches update or delete rows in the message, review, keyword, city and two category tables,
 * reorder tree rows by swapping order values with a sibling, edit two link lists stored as HTML in
 * zenravel_webconfig, and regenerate two template files. safeIds is the one shared helper; it
 * turns a posted id list into the body of a SQL IN list. Each branch opens and disposes its own
 * connection, then replies with a redirect, a short alert-and-navigate script, or plain text.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class acad_action : System.Web.UI.Page
{
    //只保留数字和逗号，未选中任何项时为0（不匹配任何记录）
    private static string safeIds(string ids)
    {
        // Every character other than a digit or comma is dropped, so "12, 15;x" becomes "12,15". A
        // null argument is treated as the empty string.
        string s = System.Text.RegularExpressions.Regex.Replace(ids ?? "", "[^0-9,]", "");
        // Callers paste this string straight into "in (...)", so returning "0" keeps the statement
        // complete when nothing usable was sent; for example, "abc" produces "in (0)".
        return s == "" ? "0" : s;
    }

    /// <summary>
    /// Single entry point for every action. The branches are separate ifs, but their literals are
    /// distinct, so at most one runs per request. Response.Redirect(string) ends the response, so
    /// branches that finish with it stop there.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // When this check fails, no branch runs and this method writes nothing to the response.
        if (admin.valiAdmin())
        {
            // Selects the action. A value that matches none of the literals below reaches no
            // branch and produces no output from this method.
            string path = tools.requestDate("s");
            
            //删除过期的置顶信息
            if (path == "delTopMess")
            {
                // Every branch except updateHotKeys reads the connection string under the key
                // "connStr".
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Collects every message currently flagged topstate=1, which is the flag the
                // "mess" branch sets with action 2.
                SqlCommand cmd = new SqlCommand("select * from zenravel_mess where topstate=1",conn);
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                while (rs.Read())
                { 
                    // tool.checkTop receives only the id as a string while this reader stays open
                    // on the connection. Any change to the row is made inside that method.
                    tool.checkTop(rs["id"].ToString());
                }
                rs.Close();
                conn.Close();
                conn.Dispose();
                // Replies with plain text instead of redirecting back.
                Response.Write("检测完毕，过期的置顶信息已被取消！");
            }

            //热门关键字
            if (path == "keywords")
            {

                string a = tools.requestForm("a");
                string id = tools.requestForm("id");
                // Form values take precedence. When a or id is empty, the same key is read through
                // tools.requestDate instead, so the action accepts either source.
                if (a == "") { a = tools.requestDate("a"); }
                if (id == "") { id = tools.requestDate("id"); }
                
                string sql = "";
                //删除
                if (a == "1")
                {
                    // Action "1" deletes the listed keywords.
                    sql = "delete zenravel_keysword where id in (" + safeIds(id) + ")";
                }
                //启用
                else
                {
                    // Any other value of a, including an empty one, sets zenravel_u=1.
                    // updateHotKeys filters on that flag, so only keywords set here can reach the
                    // header template.
                    sql = "update zenravel_keysword set zenravel_u=1 where id in (" + safeIds(id) + ")";
                }
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                SqlCommand cmd = new SqlCommand(sql, conn);
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                // Sends the admin back to the page named in the Referer header.
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"].ToString());
            }

            //信息管理
            if (path == "mess")
            {
                // The id list is cleaned once and reused by each statement below.
                string id = safeIds(tools.requestForm("id"));
                string a = tools.requestForm("a");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // The connection opens before a is inspected. An unrecognised a therefore opens
                // and closes a connection, runs nothing and still redirects.
                conn.Open();
                //删除
                if (a == "0")
                {
                    // Messages are deleted first.
                    SqlCommand cmd = new SqlCommand("delete zenravel_mess where id in (" + id + ")", conn);
                    cmd.ExecuteNonQuery();
                    // Reviews whose mid is in the same id list are then removed, so no reviews are
                    // left pointing at the deleted messages.
                    cmd = new SqlCommand("delete zenravel_review where mid in (" + id + ")", conn);
                    cmd.ExecuteNonQuery();
                }

                //审核
                if (a == "1")
                {
                    // Sets power to 1, which the comment above marks as approval.
                    SqlCommand cmd = new SqlCommand("update zenravel_mess set power=1 where id in (" + id + ")", conn);
                    cmd.ExecuteNonQuery();
                }

                //置顶
                if (a == "2")
                {
                    int day;
                    // A missing or non-integer day falls back to 7. "3" pins the message for three
                    // days. A negative number also parses and gives an expiry in the past.
                    if (!int.TryParse(tools.requestForm("day"), out day)) { day = 7; }
                    // The expiry is now plus day days, formatted with DateTime's default string
                    // conversion and quoted as a SQL literal. Setting topstate=1 puts the row in
                    // the set that delTopMess later walks.
                    SqlCommand cmd = new SqlCommand("update zenravel_mess set topstate=1,topoverdate='" + DateTime.Now.AddDays(day) + "' where id in (" + id + ")", conn);
                    cmd.ExecuteNonQuery();

                }
                //取消置顶
                if (a == "3")
                {
                    // Clears only the topstate flag; topoverdate keeps its old value.
                    SqlCommand cmd = new SqlCommand("update zenravel_mess set topstate=0 where id in (" + id + ")", conn);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
                conn.Dispose();
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"].ToString());

            }
            //留言管理
            if (path == "delComments")
            {
                // The action codes here run opposite to the "mess" branch: 0 approves and 1
                // deletes.
                string id = safeIds(tools.requestForm("id"));
                string a = tools.requestForm("a");
                //审核
                if (a == "0")
                {
                    // The connection is created inside each case, so any other value of a reaches
                    // no database and only redirects.
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    SqlCommand cmd = new SqlCommand("update zenravel_review set power=1 where id in (" + id + ")", conn);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    conn.Dispose();
                }
                //删除
                if (a == "1")
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    SqlCommand cmd = new SqlCommand("delete zenravel_review where id in (" + id + ")", conn);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect(Request.ServerVariables["HTTP_REFERER"].ToString());
            }

            //修改城市
            if (path == "cityedit")
            {
                // id and name are read raw and bound as parameters. A null value is sent as the
                // empty string.
                string id = tools.requestForm("id");
                string name = tools.requestForm("name");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Only the display name changes; the parent link and the order are left as they
                // are.
                SqlCommand cmd = new SqlCommand("update zenravel_city set qth8name=@name where id =@id", conn);
                cmd.Parameters.AddWithValue("@name", name ?? "");
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                // The reply is a script that shows an alert and then calls location.replace with
                // the Referer. replace does not add a history entry, so the back button skips this
                // action URL.
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"修改成功！\")\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }
            //删除城市
            if (path == "citydel")
            {
                // id comes through tools.requestDate here, whereas the edit branch reads it from
                // the form.
                string id = tools.requestDate("id");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // Deletes the city row itself.
                SqlCommand cmd = new SqlCommand("delete zenravel_city where id =@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                cmd.ExecuteNonQuery();
                // Then deletes the rows whose qth8topid is that id. This reaches one level down
                // only, so rows below those children keep a qth8topid pointing at a deleted row.
                cmd = new SqlCommand("delete zenravel_city where qth8topid =@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                // Returns to city.aspx instead of the Referer.
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"删除成功！\")\nwindow.location.replace(\"city.aspx\")</script>");
            }

            //上移
            if (path == "cityup")
            {
                // fid, forder and bf hold the chosen row's id, order and parent. nfid and nforder
                // hold the sibling it trades places with. An empty string means "not found".
                string id = tools.requestDate("id");
                string fid = "", forder = "";
                string nfid = "", nforder = "";
                string bf = "";


                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Loads the row to move.
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_city where id=@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    fid = rs["id"].ToString();
                    forder = rs["qth8Order"].ToString();
                    // A NULL column reads back as the empty string through ToString. So a missing
                    // row or a NULL parent leaves bf empty, and the guard below then skips the
                    // swap.
                    bf = rs["qth8TopId"].ToString();
                }
                rs.Close();
                // Finds the sibling under the same qth8Topid with the smallest qth8order above
                // this row's. For example, with orders 5, 8 and 12 under one parent, moving the
                // row at 8 picks the row at 12.
                cmd = new SqlCommand("select top 1 * from zenravel_city where qth8order>@order and qth8Topid=@topid order by qth8order", conn);
                cmd.Parameters.AddWithValue("@order", forder);
                cmd.Parameters.AddWithValue("@topid", bf);
                rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    nfid = rs["id"].ToString();
                    nforder = rs["qth8Order"].ToString();
                }
                rs.Close();

                // Swaps only when both rows were found and the parent is known. A row that already
                // has the largest order in its group finds no sibling, so nothing changes. The
                // final & is the non-short-circuit operator on bools and gives the same truth
                // value as &&.
                if (fid != "" && nfid != "" && forder != "" && nforder != "" & bf != "")
                {
                    // The two orders are exchanged. In the example, the row at 8 becomes 12 and
                    // the row at 12 becomes 8. Every value spliced in here was read back from the
                    // table.
                    cmd = new SqlCommand("update zenravel_city set qth8order=" + nforder + " where id=" + fid, conn);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand("update zenravel_city set qth8order=" + forder + " where id=" + nfid, conn);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
                conn.Dispose();
                // Navigates back to the Referer without an alert.
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }

            //下移
            if (path == "citydown")
            {
                string id = tools.requestDate("id");
                string fid = "", forder = "";
                string nfid = "", nforder = "";
                string bf = "";


                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_city where id=@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    fid = rs["id"].ToString();
                    forder = rs["qth8Order"].ToString();
                    bf = rs["qth8TopId"].ToString();
                }
                rs.Close();
                // Mirror of the move above: it takes the sibling with the largest qth8order below
                // this row's. With orders 5, 8 and 12, moving the row at 8 picks the row at 5.
                cmd = new SqlCommand("select top 1 * from zenravel_city where qth8order<@order and qth8Topid=@topid order by qth8order desc", conn);
                cmd.Parameters.AddWithValue("@order", forder);
                cmd.Parameters.AddWithValue("@topid", bf);
                rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    nfid = rs["id"].ToString();
                    nforder = rs["qth8Order"].ToString();
                }
                rs.Close();

                // The row with the smallest order in its group has no such sibling, so it stays
                // where it is.
                if (fid != "" && nfid != "" && forder != "" && nforder != "" & bf != "")
                {
                    // Exchanges the two orders. In the example, the rows at 8 and 5 trade values.
                    cmd = new SqlCommand("update zenravel_city set qth8order=" + nforder + " where id=" + fid, conn);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand("update zenravel_city set qth8order=" + forder + " where id=" + nfid, conn);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }

            //添加城市
            if (path == "cityadd")
            {
                string Topid = tools.requestForm("topid");
                string Name = tools.requestForm("name");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // The new city gets a parent and a name only; no order is supplied.
                SqlCommand cmd = new SqlCommand("insert zenravel_city(qth8topid,qth8Name) values(@topid,@name)", conn);
                cmd.Parameters.AddWithValue("@topid", Topid ?? "");
                cmd.Parameters.AddWithValue("@name", Name ?? "");
                cmd.ExecuteNonQuery();
                // Any row whose order is NULL or 0 takes its own id as its order, so a new row
                // with id 42 gets order 42. This statement covers the whole table, not only the
                // row just inserted.
                cmd = new SqlCommand("update zenravel_city set qth8order=id where qth8Order is null or qth8Order=0", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                // Alerts, then returns to the city list.
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"添加成功！\")\nwindow.location.replace(\"city.aspx\")</script>");
            }

            //修改信息分类
            if (path == "sortedit")
            {
                string id = tools.requestForm("id");
                string name = tools.requestForm("name");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Same pattern as the city edit, applied to a category's sortname.
                SqlCommand cmd = new SqlCommand("update zenravel_sort set sortname=@name where id =@id", conn);
                cmd.Parameters.AddWithValue("@name", name ?? "");
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"修改成功！\")\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }
            //删除信息分类
            if (path == "sortdel")
            {
                string id = tools.requestDate("id");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // Deletes the category row itself.
                SqlCommand cmd = new SqlCommand("delete zenravel_sort where id =@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                cmd.ExecuteNonQuery();
                // sortid is the parent column in this table, so this removes the direct
                // subcategories only.
                cmd = new SqlCommand("delete zenravel_sort where sortid =@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"删除成功！\")\nwindow.location.replace(\"sort.aspx\")</script>");
            }

            //上移
            if (path == "sortup")
            {
                string id = tools.requestDate("id");
                string fid = "", forder = "";
                string nfid = "", nforder = "";
                string bf = "";


                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Same sibling swap as the city moves, using sortorder within one sortid group.
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_sort where id=@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    fid = rs["id"].ToString();
                    forder = rs["sortOrder"].ToString();
                    bf = rs["sortId"].ToString();
                }
                rs.Close();
                // Picks the nearest sibling with a larger sortorder. updateSort lists categories
                // by sortorder descending, so after the swap this category appears one place
                // earlier on the generated page.
                cmd = new SqlCommand("select top 1 * from zenravel_sort where sortorder>@order and sortid=@topid order by sortorder", conn);
                cmd.Parameters.AddWithValue("@order", forder);
                cmd.Parameters.AddWithValue("@topid", bf);
                rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    nfid = rs["id"].ToString();
                    nforder = rs["sortOrder"].ToString();
                }
                rs.Close();

                // A category that already has the largest order in its group finds no sibling and
                // stays put.
                if (fid != "" && nfid != "" && forder != "" && nforder != "" & bf != "")
                {
                    cmd = new SqlCommand("update zenravel_sort set sortorder=" + nforder + " where id=" + fid, conn);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand("update zenravel_sort set sortorder=" + forder + " where id=" + nfid, conn);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }

            //下移
            if (path == "sortdown")
            {
                string id = tools.requestDate("id");
                string fid = "", forder = "";
                string nfid = "", nforder = "";
                string bf = "";


                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_sort where id=@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    fid = rs["id"].ToString();
                    forder = rs["sortOrder"].ToString();
                    bf = rs["sortId"].ToString();
                }
                rs.Close();
                // Picks the nearest sibling with a smaller sortorder, which moves this category
                // one place later in updateSort's descending listing.
                cmd = new SqlCommand("select top 1 * from zenravel_sort where sortorder<@order and sortid=@topid order by sortorder desc", conn);
                cmd.Parameters.AddWithValue("@order", forder);
                cmd.Parameters.AddWithValue("@topid", bf);
                rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    nfid = rs["id"].ToString();
                    nforder = rs["sortOrder"].ToString();
                }
                rs.Close();

                // The category with the smallest order in its group has no sibling below it and is
                // left unchanged.
                if (fid != "" && nfid != "" && forder != "" && nforder != "" & bf != "")
                {
                    cmd = new SqlCommand("update zenravel_sort set sortorder=" + nforder + " where id=" + fid, conn);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand("update zenravel_sort set sortorder=" + forder + " where id=" + nfid, conn);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }

            //添加信息分类
            if (path == "sortadd")
            {
                string Topid = tools.requestForm("topid");
                string Name = tools.requestForm("name");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // A topid of "0" makes a top-level category, since updateSort selects top-level
                // rows with sortid=0.
                SqlCommand cmd = new SqlCommand("insert zenravel_sort(sortid,sortName) values(@topid,@name)", conn);
                cmd.Parameters.AddWithValue("@topid", Topid ?? "");
                cmd.Parameters.AddWithValue("@name", Name ?? "");
                cmd.ExecuteNonQuery();
                // Seeds a missing or zero sortorder from the id, for every such row in the table.
                cmd = new SqlCommand("update zenravel_sort set sortorder=id where sortOrder is null or sortOrder=0", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"添加成功！\")\nwindow.location.replace(\"sort.aspx\")</script>");
            }

            //修改商铺分类
            if (path == "bizsortedit")
            {
                string id = tools.requestForm("id");
                string name = tools.requestForm("name");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Renames a shop category; parent and order are unchanged.
                SqlCommand cmd = new SqlCommand("update zenravel_bizsort set sortname=@name where id =@id", conn);
                cmd.Parameters.AddWithValue("@name", name ?? "");
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"修改成功！\")\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }
            //删除商铺分类
            if (path == "bizsortdel")
            {
                string id = tools.requestDate("id");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // Deletes the shop category itself.
                SqlCommand cmd = new SqlCommand("delete zenravel_bizsort where id =@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                cmd.ExecuteNonQuery();
                // Removes its direct children only, matched through the sortid parent column.
                cmd = new SqlCommand("delete zenravel_bizsort where sortid =@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"删除成功！\")\nwindow.location.replace(\"bizsort.aspx\")</script>");
            }

            //上移
            if (path == "bizsortup")
            {
                string id = tools.requestDate("id");
                string fid = "", forder = "";
                string nfid = "", nforder = "";
                string bf = "";


                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                // Sibling swap for shop categories, using sortorder within one sortid group.
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_bizsort where id=@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    fid = rs["id"].ToString();
                    forder = rs["sortOrder"].ToString();
                    bf = rs["sortId"].ToString();
                }
                rs.Close();
                // Nearest sibling with a larger sortorder. With orders 3, 6 and 9 under one
                // parent, moving the row at 6 trades with the row at 9.
                cmd = new SqlCommand("select top 1 * from zenravel_bizsort where sortorder>@order and sortid=@topid order by sortorder", conn);
                cmd.Parameters.AddWithValue("@order", forder);
                cmd.Parameters.AddWithValue("@topid", bf);
                rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    nfid = rs["id"].ToString();
                    nforder = rs["sortOrder"].ToString();
                }
                rs.Close();

                // Only runs when both rows and the parent were found.
                if (fid != "" && nfid != "" && forder != "" && nforder != "" & bf != "")
                {
                    cmd = new SqlCommand("update zenravel_bizsort set sortorder=" + nforder + " where id=" + fid, conn);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand("update zenravel_bizsort set sortorder=" + forder + " where id=" + nfid, conn);
                    cmd.ExecuteNonQuery();
                }

                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");
            }

            //下移
            if (path == "bizsortdown")
            {
                string id = tools.requestDate("id");
                string fid = "", forder = "";
                string nfid = "", nforder = "";
                string bf = "";


                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                SqlCommand cmd = new SqlCommand("select top 1 * from zenravel_bizsort where id=@id", conn);
                cmd.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    fid = rs["id"].ToString();
                    forder = rs["sortOrder"].ToString();
                    bf = rs["sortId"].ToString();
                }
                rs.Close();
                // Nearest sibling with a smaller sortorder. With the same orders, moving the row
                // at 6 trades with the row at 3.
                cmd = new SqlCommand("select top 1 * from zenravel_bizsort where sortorder<@order and sortid=@topid order by sortorder desc", conn);
                cmd.Parameters.AddWithValue("@order", forder);
                cmd.Parameters.AddWithValue("@topid", bf);
                rs = cmd.ExecuteReader();
                if (rs.Read())
                {
                    nfid = rs["id"].ToString();
                    nforder = rs["sortOrder"].ToString();
                }
                rs.Close();

                // The lowest-ordered row in a group has no sibling below it and is left as is.
                if (fid != "" && nfid != "" && forder != "" && nforder != "" & bf != "")
                {
                    cmd = new SqlCommand("update zenravel_bizsort set sortorder=" + nforder + " where id=" + fid, conn);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand("update zenravel_bizsort set sortorder=" + forder + " where id=" + nfid, conn);
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nwindow.location.replace(\"" + Request.ServerVariables["HTTP_REFERER"].ToString() + "\")</script>");

            }

            //添加商铺分类
            if (path == "bizsortadd")
            {
                string Topid = tools.requestForm("topid");
                string Name = tools.requestForm("name");
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // Inserts a shop category under the given parent.
                SqlCommand cmd = new SqlCommand("insert zenravel_bizsort(sortid,sortName) values(@topid,@name)", conn);
                cmd.Parameters.AddWithValue("@topid", Topid ?? "");
                cmd.Parameters.AddWithValue("@name", Name ?? "");
                cmd.ExecuteNonQuery();
                // Gives every row with a NULL or 0 sortorder its own id as its order, including
                // the row just added.
                cmd = new SqlCommand("update zenravel_bizsort set sortorder=id where sortOrder is null or sortOrder=0", conn);
                cmd.ExecuteNonQuery();
                conn.Close();
                conn.Dispose();
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">\nalert(\"添加成功！\")\nwindow.location.replace(\"bizsort.aspx\")</script>");
            }

            //添加常用链接
            if (path == "addLink")
            {
                string linkName = tools.requestForm("linkName");
                string linkUrl = tools.requestForm("linkUrl");
                // Both fields must be non-empty. Otherwise nothing is stored, but the redirect
                // below still happens.
                if (linkName != "" && linkUrl != "")
                {
                    // Builds the item in the exact layout that the move and delete branches parse
                    // back: an href, then target="_blank", then the name.
                    string strLink = "<li><a href=\"" + linkUrl + "\" target=\"_blank\">" + linkName + "</a></li>";
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link from zenravel_webconfig", conn);
                    // ExecuteScalar's result is joined as an object, and a null or DBNull becomes
                    // empty text. So the first link added to an empty column becomes the whole
                    // list, and later links are appended at the end.
                    strLink = cmd.ExecuteScalar() + strLink;
                    // The update has no where clause, so every zenravel_webconfig row receives the
                    // list read from the top row plus the new item.
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link=@link", conn);
                    cmd.Parameters.AddWithValue("@link", strLink);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link.aspx");
            }

            //上移
            if(path=="linkUp")
            {
                // url and name are parallel lists, and position i in each describes the i-th link.
                ArrayList url = new ArrayList();
                ArrayList name = new ArrayList();
                string id = tools.requestDate("id");
                int intId=0;
                // id is a zero-based position in the stored list, not a database key. A
                // non-integer value skips all the work but still redirects.
                if (int.TryParse(id, out intId))
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link from zenravel_webconfig", conn);
                    string content = cmd.ExecuteScalar().ToString();
                    // Splitting on "</li>" turns n items into n+1 pieces. The last piece is
                    // whatever follows the final "</li>" (empty for a list built by addLink),
                    // which is why the loop stops one short.
                    string[] links = content.Split(new string[] { "</li>" }, StringSplitOptions.None);
                    for (int i = 0; i < links.Length - 1; i++)
                    {
                        // Takes the opening anchor tag and strips its fixed wrapper text. For
                        // example, <li><a href="/a.html" target="_blank">Home gives "/a.html". The
                        // lazy match ends at the first ">", so this relies on the exact layout
                        // addLink writes.
                        string u = System.Text.RegularExpressions.Regex.Match(links[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
                        // Removes the opening anchor tag, <li> and </a> from the same piece,
                        // leaving "Home" in the example.
                        string n = System.Text.RegularExpressions.Regex.Replace(links[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
                        url.Add(u);
                        name.Add(n);
                    }
                    // Swaps the item with the one before it. With four items, id 2 swaps positions
                    // 1 and 2. id 0 and any position past the end leave the order unchanged.
                    if (url.Count >= 2 && intId>0 && intId < url.Count)
                    {
                        string a = "";
                        a = url[intId].ToString();
                        url[intId] = url[intId - 1].ToString();
                        url[intId - 1] = a;
                        a = name[intId].ToString();
                        name[intId] = name[intId - 1].ToString();
                        name[intId - 1] = a;
                    }
                    // The list is rebuilt from the two lists even when nothing was swapped, which
                    // rewrites every item into addLink's layout.
                    content = "";
                    for (int i = 0; i < url.Count; i++)
                    {
                        content = content + "<li><a href=\"" + url[i] + "\" target=\"_blank\">" + name[i] + "</a></li>";
                    }
                    // Like addLink, this writes the rebuilt list to every row of
                    // zenravel_webconfig.
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link=@link", conn);
                    cmd.Parameters.AddWithValue("@link", content);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link.aspx");
            }

            //下移
            if (path == "linkDown")
            {
                ArrayList url = new ArrayList();
                ArrayList name = new ArrayList();
                string id = tools.requestDate("id");
                int intId = 0;
                if (int.TryParse(id, out intId))
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link from zenravel_webconfig", conn);
                    string content = cmd.ExecuteScalar().ToString();
                    // Same split as the move-up branch: the piece after the last "</li>" is
                    // ignored.
                    string[] links = content.Split(new string[] { "</li>" }, StringSplitOptions.None);
                    for (int i = 0; i < links.Length - 1; i++)
                    {
                        string u = System.Text.RegularExpressions.Regex.Match(links[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
                        string n = System.Text.RegularExpressions.Regex.Replace(links[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
                        url.Add(u);
                        name.Add(n);
                    }

                    // Swaps the item with the one after it. With four items, id 1 swaps positions
                    // 1 and 2; id 3, the last item, stays.
                    if (url.Count >= 2 && intId < url.Count-1)
                    {
                        string a = "";
                        a = url[intId].ToString();
                        url[intId] = url[intId + 1].ToString();
                        url[intId + 1] = a;
                        a = name[intId].ToString();
                        name[intId] = name[intId + 1].ToString();
                        name[intId + 1] = a;
                    }
                    // Rebuilds the stored HTML in list order, in the same item layout that addLink
                    // writes.
                    content = "";
                    for (int i = 0; i < url.Count; i++)
                    {
                        content = content + "<li><a href=\"" + url[i] + "\" target=\"_blank\">" + name[i] + "</a></li>";
                    }
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link=@link", conn);
                    cmd.Parameters.AddWithValue("@link", content);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link.aspx");
            }

            //删除常用链接
            if (path == "delLink")
            {
                ArrayList url = new ArrayList();
                ArrayList name = new ArrayList();
                string id = tools.requestDate("id");
                int intId = 0;
                if (int.TryParse(id, out intId))
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link from zenravel_webconfig", conn);
                    string content = cmd.ExecuteScalar().ToString();
                    string[] links = content.Split(new string[] { "</li>" }, StringSplitOptions.None);
                    for (int i = 0; i < links.Length - 1; i++)
                    {
                        // The piece at position intId is simply not copied. With three items and
                        // id 1, items 0 and 2 remain. A position past the end removes nothing, and
                        // the list is written back whole.
                        if (i != intId)
                        {
                            string u = System.Text.RegularExpressions.Regex.Match(links[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
                            string n = System.Text.RegularExpressions.Regex.Replace(links[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
                            url.Add(u);
                            name.Add(n);
                        }

                    }

                    // An empty result list writes an empty string to the column.
                    content = "";

                    for (int i = 0; i < url.Count; i++)
                    {
                        content = content + "<li><a href=\"" + url[i] + "\" target=\"_blank\">" + name[i] + "</a></li>";
                    }
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link=@link", conn);
                    cmd.Parameters.AddWithValue("@link", content);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link.aspx");
            }


            //添加常用链接
            if (path == "addLink1")
            {
                string linkName = tools.requestForm("linkName");
                string linkUrl = tools.requestForm("linkUrl");
                if (linkName != "" && linkUrl != "")
                {
                    // Same as addLink, but for the second list stored in qth8Link1.
                    string strLink = "<li><a href=\"" + linkUrl + "\" target=\"_blank\">" + linkName + "</a></li>";
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link1 from zenravel_webconfig", conn);
                    // Appends the new item to the end of the current qth8Link1 value; a null or
                    // DBNull value counts as empty.
                    strLink = cmd.ExecuteScalar() + strLink;
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link1=@link", conn);
                    cmd.Parameters.AddWithValue("@link", strLink);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                // Returns to link1.aspx, the page that pairs with this column.
                Response.Redirect("link1.aspx");
            }

            //上移
            if (path == "link1Up")
            {
                ArrayList url = new ArrayList();
                ArrayList name = new ArrayList();
                string id = tools.requestDate("id");
                int intId = 0;
                if (int.TryParse(id, out intId))
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link1 from zenravel_webconfig", conn);
                    string content = cmd.ExecuteScalar().ToString();
                    // Same parsing as the first list's move-up branch, applied to qth8Link1.
                    string[] links = content.Split(new string[] { "</li>" }, StringSplitOptions.None);
                    for (int i = 0; i < links.Length - 1; i++)
                    {
                        string u = System.Text.RegularExpressions.Regex.Match(links[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
                        string n = System.Text.RegularExpressions.Regex.Replace(links[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
                        url.Add(u);
                        name.Add(n);
                    }
                    // Swaps the item at intId with the previous one, only when intId is between 1
                    // and the last index.
                    if (url.Count >= 2 && intId > 0 && intId < url.Count)
                    {
                        string a = "";
                        a = url[intId].ToString();
                        url[intId] = url[intId - 1].ToString();
                        url[intId - 1] = a;
                        a = name[intId].ToString();
                        name[intId] = name[intId - 1].ToString();
                        name[intId - 1] = a;
                    }
                    content = "";
                    for (int i = 0; i < url.Count; i++)
                    {
                        content = content + "<li><a href=\"" + url[i] + "\" target=\"_blank\">" + name[i] + "</a></li>";
                    }
                    // Writes the reordered second list to every zenravel_webconfig row.
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link1=@link", conn);
                    cmd.Parameters.AddWithValue("@link", content);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link1.aspx");
            }

            //下移
            if (path == "link1Down")
            {
                ArrayList url = new ArrayList();
                ArrayList name = new ArrayList();
                string id = tools.requestDate("id");
                int intId = 0;
                if (int.TryParse(id, out intId))
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link1 from zenravel_webconfig", conn);
                    string content = cmd.ExecuteScalar().ToString();
                    string[] links = content.Split(new string[] { "</li>" }, StringSplitOptions.None);
                    for (int i = 0; i < links.Length - 1; i++)
                    {
                        string u = System.Text.RegularExpressions.Regex.Match(links[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
                        string n = System.Text.RegularExpressions.Regex.Replace(links[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
                        url.Add(u);
                        name.Add(n);
                    }
                    // Swaps the item with the next one; the last item stays in place.
                    if (url.Count >= 2 && intId < url.Count - 1)
                    {
                        string a = "";
                        a = url[intId].ToString();
                        url[intId] = url[intId + 1].ToString();
                        url[intId + 1] = a;
                        a = name[intId].ToString();
                        name[intId] = name[intId + 1].ToString();
                        name[intId + 1] = a;
                    }
                    content = "";
                    for (int i = 0; i < url.Count; i++)
                    {
                        content = content + "<li><a href=\"" + url[i] + "\" target=\"_blank\">" + name[i] + "</a></li>";
                    }
                    // Saves the rebuilt second list to every row of the table.
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link1=@link", conn);
                    cmd.Parameters.AddWithValue("@link", content);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link1.aspx");
            }

            //删除常用链接
            if (path == "delLink1")
            {
                ArrayList url = new ArrayList();
                ArrayList name = new ArrayList();
                string id = tools.requestDate("id");
                int intId = 0;
                if (int.TryParse(id, out intId))
                {
                    SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("select top 1 qth8Link1 from zenravel_webconfig", conn);
                    string content = cmd.ExecuteScalar().ToString();
                    string[] links = content.Split(new string[] { "</li>" }, StringSplitOptions.None);
                    for (int i = 0; i < links.Length - 1; i++)
                    {
                        // Drops the item at position intId from the second list and keeps all the
                        // others in order.
                        if (i != intId)
                        {
                            string u = System.Text.RegularExpressions.Regex.Match(links[i].ToString(), "<a href=[\\s\\S]*?>").ToString().Replace("<a href=\"", "").Replace(" target=\"_blank\"", "").Replace("\">", "");
                            string n = System.Text.RegularExpressions.Regex.Replace(links[i].ToString(), "<a href=[\\s\\S]*?>", "").ToString().Replace("<li>", "").Replace("</a>", "");
                            url.Add(u);
                            name.Add(n);
                        }
                    }
                    content = "";
                    for (int i = 0; i < url.Count; i++)
                    {
                        content = content + "<li><a href=\"" + url[i] + "\" target=\"_blank\">" + name[i] + "</a></li>";
                    }
                    // Saves the shortened second list.
                    cmd = new SqlCommand("update zenravel_webconfig set qth8Link1=@link", conn);
                    cmd.Parameters.AddWithValue("@link", content);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }
                Response.Redirect("link1.aspx");
            }

            //更新信息分类模板
            if (path == "updateSort")
            {
                string html = "";
                webinfo w = new webinfo();
                // The city text is read once and prefixed to every top-level heading.
                string cityName = w.city;
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                conn.Open();
                // Top-level categories have sortid 0 and are listed by sortorder descending, then
                // by id descending for equal orders.
                SqlCommand cmd = new SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc,id desc",conn);
                SqlDataReader rs = cmd.ExecuteReader();
                while (rs.Read())
                {
                    // Each heading links to /s{id}_a0_m0_p1.html, so id 3 gives
                    // "/s3_a0_m0_p1.html". The <ul> opened here is closed after the child loop.
                    html = html + "<h2 class=\"ist\"><a href=\"/s" + rs["id"].ToString() + "_a0_m0_p1.html\">" + cityName + rs["sortname"].ToString() + "</a></h2>\n<ul>";

                    // A second connection is needed because the outer reader still holds the first
                    // one open, and a SqlConnection allows only one open reader unless MARS is
                    // enabled.
                    SqlConnection conn2 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                    // Children of the current top-level category, in the same descending order.
                    SqlCommand cmd2 = new SqlCommand("select * from zenravel_sort where sortid=" + rs["id"].ToString() + " order by sortorder desc,id desc", conn2);
                    conn2.Open();
                    SqlDataReader rs2 = cmd2.ExecuteReader();
                    while (rs2.Read())
                    {
                        // The count runs on a third connection, opened and closed once per child.
                        SqlConnection conn3 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
                        conn3.Open();
                        // Counts every message whose sort1 equals the child id, with no filter on
                        // power or topstate.
                        SqlCommand cmd3 = new SqlCommand("select count(*) from zenravel_mess where sort1=" + rs2["id"].ToString(), conn3);
                        string allCount = cmd3.ExecuteScalar().ToString();
                        conn3.Close();
                        conn3.Dispose();
                        html = html + "<li><a href=\"/s" + rs2["id"].ToString() + "_a0_m0_p1.html\">" + rs2["sortname"].ToString() + "</a>(" + allCount + ")</li>\n";
                    }
                    // The list is closed and a clearing div added even when a category has no
                    // children, which leaves an empty <ul></ul>.
                    html = html + "</ul><div class=\"clear\"></div>";
                    rs2.Close();
                    conn2.Close();
                    conn2.Dispose();
                }
                rs.Close();
                conn.Close();
                conn.Dispose();

         
                // Overwrites the file (append is false) with the generated fragment, encoded as
                // GB2312.
                System.IO.StreamWriter seft = new System.IO.StreamWriter(Server.MapPath("/template/messSortList.html"), false, System.Text.Encoding.GetEncoding("GB2312"));
                seft.Write(html);
                seft.Close();
              
                Response.Write("更新完成");
            }

            //更新头部模板热门关键字
            if (path == "updateHotKeys")
            {
                
                // The label is written ahead of the links inside the replaced block.
                string html = "热门搜索：";
                SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["connstr"].ToString());
                // Takes the five enabled keywords with the highest zenravel_num.
                SqlCommand cmd = new SqlCommand("select top 5 * from zenravel_keysword where zenravel_u=1 order by zenravel_num desc", conn);
                conn.Open();
                SqlDataReader rs = cmd.ExecuteReader();
                while (rs.Read())
                {
                    // Each keyword is HTML-decoded first, then URL-encoded for the link and
                    // HTML-encoded again for the text. A stored "a&amp;b" therefore becomes href
                    // w=a%26b with text "a&amp;b", instead of being encoded twice.
                    html = html + @"<a href=""/search/index.aspx?w=" + Server.UrlEncode(HttpUtility.HtmlDecode(rs["zenravel_keysword"].ToString())) + @""">" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(rs["zenravel_keysword"].ToString())) + "</a>&nbsp;";
                }
                rs.Close();
                conn.Close();
                conn.Dispose();
                // Reads the current header template through tools.getTemplate.
                string temp = tools.getTemplate("/template/top.html");
                // Regex.Replace rewrites every hotkeysword div. Each match ends at the first
                // </div> after its opening tag, so the block must not contain a nested div.
                temp = System.Text.RegularExpressions.Regex.Replace(temp, "<div class=\"hotkeysword\">[\\s\\S]*?</div>", "<div class=\"hotkeysword\">" + html + "</div>");


                // Writes the updated header back over the same file in GB2312.
                System.IO.StreamWriter seft = new System.IO.StreamWriter(Server.MapPath("/template/top.html"), false, System.Text.Encoding.GetEncoding("GB2312"));
                seft.Write(temp);
                seft.Close();
                Response.Write("更新完成");
            }


            if (path == "quit")
            {
                // Blanks each of the three values stored in the xtAdmin cookie.
                Response.Cookies["xtAdmin"]["state"] = "";
                Response.Cookies["xtAdmin"]["userName"] = "";
                Response.Cookies["xtAdmin"]["code"] = "";
                // An expiry one day in the past tells the browser to discard the cookie.
                Response.Cookies["xtAdmin"].Expires = DateTime.Now.AddDays(-1);
                // Alerts, then replaces the location with index.aspx.
                Response.Write("<script type=\"text/javascript\" language=\"javascript\">\nalert(\"退出成功\")\nwindow.location.replace(\"index.aspx\")\n</script>");
            }


        }
    }
}
