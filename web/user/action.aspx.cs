/*
 * Carries out the member-area actions for the user whose id is in the qth8User cookie. Work
 * happens only when tools.valiUser and tools.valiRefer both pass. The "s" request value picks the
 * branch, and each branch runs parameterized SQL on a fresh connection from connStr. It then
 * leaves a message in alertStr and a target path in replaceStr. Products keep their order in the
 * num column, and a user's links live in zenravel_Link as one string of "name|url\n" entries,
 * newest first.
 */
using System;
using System.Configuration;
using System.Web.Security;
using System.Web.SessionState;
using System.Data.SqlClient;

public partial class user_action : System.Web.UI.Page
{
    /// <summary>
    /// Stays empty when s matches no branch, and the linkUp and linkDown branches set it to empty
    /// on purpose.
    /// </summary>
    public string alertStr = "";
    /// <summary>
    /// Set to "/login/" when validation fails; several branches take it from the jump cookie
    /// instead of a fixed path.
    /// </summary>
    public string replaceStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
		// Each branch below compares s to a different literal, so one request takes at most one of
		// them. If either check fails, only the else branch at the end runs.
		if(tools.valiUser() && tools.valiRefer())
		{
			//更新资料
			if (tools.requestDate("s") == "usermess")
			{
				string pic=tools.requestForm("pic");//图片
				// sort and sort_1 go through tools.sortNameToId before storage. The fabu and edit
				// branches store the posted sort as it is.
				string sort = tools.sortNameToId(tools.requestForm("sort"));//商品属性
				string sort_1 = tools.sortNameToId(tools.requestForm("sort_1"));//商品类别1
				string address = tools.requestForm("address");//所在地（省）
				string city = tools.requestForm("city");//地市
				string name = tools.requestForm("name");//公司名称
				string qq = tools.requestForm("qq").ToString();//QQ
				string phone = tools.requestForm("phone");//公司电话
				string faxes = tools.requestForm("faxes");//传真
				string tel = tools.requestForm("tel");//手机
				string address_1 = tools.requestForm("address_1");//具体地址
				string businesshours = tools.requestForm("businesshours");//营业时间
				// Full-width commas become ASCII commas, so "a，b" is stored as "a,b" and every
				// keyword list has one separator.
				string keysword = tools.requestForm("keysword").Replace("，",",");//关键字
				// about is read with the extra argument 1 and stored through textToHtml;
				// myWebsite.aspx turns it back with htmlToText.
				string about = tools.textToHtml(tools.requestForm("about",1));//网站简介
				// Every statement below is scoped by this cookie id, so a user can only change
				// rows tied to their own id.
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// Overwrites all fourteen profile columns at once, so a field left blank on the
				// form is stored as an empty string. zenravel_about is also written by the website
				// branch.
				string Sql = "update zenravel_user_list set zenravel_pic=@pic,zenravel_sort=@sort,zenravel_sort_1=@sort_1,zenravel_address=@address,zenravel_city=@city,zenravel_name=@name,zenravel_qq=@qq,zenravel_phone=@phone,zenravel_tel=@tel,zenravel_faxes=@faxes,zenravel_keysword=@keysword,zenravel_address_1=@address_1,zenravel_about=@about,zenravel_businesshours=@businesshours where id=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@pic", pic);
				Command.Parameters.AddWithValue("@sort", sort);
				Command.Parameters.AddWithValue("@sort_1", sort_1);
				Command.Parameters.AddWithValue("@address", address);
				Command.Parameters.AddWithValue("@city", city);
				Command.Parameters.AddWithValue("@name", name);
				Command.Parameters.AddWithValue("@qq", qq);
				Command.Parameters.AddWithValue("@phone", phone);
				Command.Parameters.AddWithValue("@tel", tel);
				Command.Parameters.AddWithValue("@faxes", faxes);
				Command.Parameters.AddWithValue("@keysword", keysword);
				Command.Parameters.AddWithValue("@address_1", address_1);
				Command.Parameters.AddWithValue("@about", about);
				Command.Parameters.AddWithValue("@businesshours", businesshours);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
				
				// Runs only after the update succeeds. The keyword list goes to
				// tools.updateKeysword with sort_1 as the second argument, and the company name
				// with "0", the value also used for product titles.
				tools.updateKeysword(keysword,sort_1);
				tools.updateKeysword(name,"0");
				alertStr = "修改成功";
				replaceStr = "/user/index.aspx";
				
			}
			
			//更新页面设置
			if (tools.requestDate("s") == "website")
			{
				string top_pic = tools.requestForm("top_pic"); //头部图片
				string bg_pic = tools.requestForm("bg_pic"); //背景图片
				// Same comma normalization as the keywords, e.g. "x，y" becomes "x,y".
				string sort_2 = tools.requestForm("sort_2").Replace("，", ","); //二级分类
				string style = tools.requestForm("style"); //版面样式
				// An empty style is stored as "0" rather than as an empty string.
				if (style == "") { style = "0"; }
				string about = tools.textToHtml(tools.requestForm("about", 1)); //网站简介
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString()); //ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// Touches only the page-appearance columns and about; the other profile fields
				// stay as they were.
				string Sql = "update zenravel_user_list set zenravel_top_pic=@top_pic,zenravel_bg_pic=@bg_pic,zenravel_sort_2=@sort_2,zenravel_page_style=@style,zenravel_about=@about where id=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@top_pic", top_pic);
				Command.Parameters.AddWithValue("@bg_pic", bg_pic);
				Command.Parameters.AddWithValue("@sort_2", sort_2);
				Command.Parameters.AddWithValue("@style", style);
				Command.Parameters.AddWithValue("@about", about);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
				
				alertStr = "修改成功";
				replaceStr= "/user/myWebsite.aspx";
			}
			
			//删除商品
			if (tools.requestDate("s") == "delmess")
			{
				// The product id comes from requestDate, the same source as s, not from the form.
				string id = tools.requestDate("id");
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString()); //ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// Matching on uid as well as id means an id owned by another user deletes nothing.
				string Sql = "delete zenravel_commodity where id=@id and uid=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@id", id);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();

				alertStr = "删除成功";
				// When the jump cookie is present, it replaces the default return page. The edit,
				// changePrice, messUp, messDown and delly branches do the same.
				if (Request.Cookies["jump"] != null)
				{
					replaceStr = Request.Cookies["jump"].Value.ToString();
				}
				else
				{
					replaceStr = "/user/messManage.aspx";
				}
			}				
			
			
			//发布商品
			if (tools.requestDate("s") == "fabu")
			{
				string title=tools.requestForm("title");//商品标题
				string sort2=tools.requestForm("sort2");//产品分类
				// An empty category is stored as "0".
				if (sort2=="") { sort2="0";}
				string sort = tools.requestForm("sort"); //商品属性
				string pic_path=tools.requestForm("pic_path");//图片地址1
				string pic_path1=tools.requestForm("pic_path1");//图片地址2
				string pic_path2 = tools.requestForm("pic_path2");//图片地址3
				string pic_path3 = tools.requestForm("pic_path3");//图片地址4
				// Records the client address for the new product.
				string ip = Request.ServerVariables["REMOTE_ADDR"].ToString();//ip
				float price;
				// An empty or unparseable price is stored as 0, e.g. "abc" gives 0 and "12.5"
				// gives 12.5; parsing follows the current culture.
				if (!float.TryParse(tools.requestForm("price"), out price))
				{
					price = 0;//价格
				}
				string content = tools.textToHtml(tools.requestForm("content"));//内容

				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// The insert does not set num; the next statement fills it in.
				string Sql = "insert into zenravel_commodity(uid,title,sort,sort2,pic_path,pic_path1,pic_path2,pic_path3,content,ip,price) values(@uid,@title,@sort,@sort2,@pic_path,@pic_path1,@pic_path2,@pic_path3,@content,@ip,@price)";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@uid", uid);
				Command.Parameters.AddWithValue("@title", title);
				Command.Parameters.AddWithValue("@sort", sort);
				Command.Parameters.AddWithValue("@sort2", sort2);
				Command.Parameters.AddWithValue("@pic_path", pic_path);
				Command.Parameters.AddWithValue("@pic_path1", pic_path1);
				Command.Parameters.AddWithValue("@pic_path2", pic_path2);
				Command.Parameters.AddWithValue("@pic_path3", pic_path3);
				Command.Parameters.AddWithValue("@content", content);
				Command.Parameters.AddWithValue("@ip", ip);
				Command.Parameters.AddWithValue("@price", price);
				Connection.Open();
				Command.ExecuteNonQuery();
				//更新num值为id
				Command = new SqlCommand("update zenravel_commodity set num=id where num=0", Connection);
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
				
				// Only the title goes to updateKeysword here, with "0" as the second argument.
				tools.updateKeysword(title, "0");
				alertStr = "发布成功";
				replaceStr = "/user/messManage.aspx";
			}
			
			
			//修改商品
			if (tools.requestDate("s") == "edit")
			{
				// Unlike delmess, the id comes from the posted form.
				string id = tools.requestForm("id");
				string title = tools.requestForm("title");//商品标题
				string sort2 = tools.requestForm("sort2");//产品分类
				if (sort2 == "") { sort2 = "0"; }
				string sort = tools.requestForm("sort"); //商品属性
				string pic_path = tools.requestForm("pic_path");//图片地址1
				string pic_path1 = tools.requestForm("pic_path1");//图片地址2
				string pic_path2 = tools.requestForm("pic_path2");//图片地址3
				string pic_path3 = tools.requestForm("pic_path3");//图片地址4
				float price;
				if (!float.TryParse(tools.requestForm("price"), out price))
				{
					price = 0;//价格
				}
				string content = tools.textToHtml(tools.requestForm("content"));//内容
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// Each edit also sets sort1 to 1, while ip, uid and num keep their stored values.
				string Sql = "update zenravel_commodity set sort1=1,title=@title,sort=@sort,sort2=@sort2,pic_path=@pic_path,pic_path1=@pic_path1,pic_path2=@pic_path2,pic_path3=@pic_path3,content=@content,price=@price where id=@id and uid=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@title", title);
				Command.Parameters.AddWithValue("@sort", sort);
				Command.Parameters.AddWithValue("@sort2", sort2);
				Command.Parameters.AddWithValue("@pic_path", pic_path);
				Command.Parameters.AddWithValue("@pic_path1", pic_path1);
				Command.Parameters.AddWithValue("@pic_path2", pic_path2);
				Command.Parameters.AddWithValue("@pic_path3", pic_path3);
				Command.Parameters.AddWithValue("@content", content);
				Command.Parameters.AddWithValue("@price", price);
				Command.Parameters.AddWithValue("@id", id);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
				
				tools.updateKeysword(title, "0");
				alertStr = "修改成功";
				if (Request.Cookies["jump"] != null)
				{
					replaceStr = Request.Cookies["jump"].Value.ToString();
				}
				else
				{
					replaceStr = "/user/messManage.aspx";
				}
			}
			
			
			//修改商品
			if (tools.requestDate("s") == "changePrice")
			{
				string id = tools.requestForm("id");

				float price;
				if (!float.TryParse(tools.requestForm("price"), out price))
				{
					price = 0;//价格
				}
				string content = tools.textToHtml(tools.requestForm("content"));//内容
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// Only the price column changes; a bad price string stores 0, as in fabu.
				string Sql = "update zenravel_commodity set price=@price where id=@id and uid=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@price", price);
				Command.Parameters.AddWithValue("@id", id);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
				
				alertStr = "修改成功";
				if (Request.Cookies["jump"] != null)
				{
					replaceStr = Request.Cookies["jump"].Value.ToString();
				}
				else
				{
					replaceStr = "/user/messManage.aspx";
				}
			}			
			
			
			
			 //商品排序，向上
			if (tools.requestDate("s") == "messUp")
			{
				// Moves a product one step toward higher num by swapping num values with its
				// nearest neighbour among the same user's products.
				string id = tools.requestDate("id");
				string content = tools.textToHtml(tools.requestForm("content"));//内容
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				
				// If the id is not this user's product, the reader finds nothing and no row
				// changes.
				string Sql = "select top 1 id,num from zenravel_commodity where id=@id and uid=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@id", id);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				System.Data.SqlClient.SqlDataReader qth8Reader = Command.ExecuteReader();
				if (qth8Reader.Read())
				{
					string num = qth8Reader["num"].ToString();
					// The reader is closed before the next command, because SqlClient by default
					// allows only one open reader per connection.
					qth8Reader.Close();
					//检测num下的一个数
					Command = new SqlCommand("select top 1 id,num from zenravel_commodity where num>@num and uid=@uid order by num" , Connection);
					Command.Parameters.AddWithValue("@num", num);
					Command.Parameters.AddWithValue("@uid", uid);
					qth8Reader = Command.ExecuteReader();
					if (qth8Reader.Read())
					{
						//互换num值
						string id1 = qth8Reader["id"].ToString();
						string num1 = qth8Reader["num"].ToString();
						qth8Reader.Close();
						//把自身更新为后一个num值
						Command = new SqlCommand("update zenravel_commodity set num=@num where id=@id and uid=@uid", Connection);
						Command.Parameters.AddWithValue("@num", num1);
						Command.Parameters.AddWithValue("@id", id);
						Command.Parameters.AddWithValue("@uid", uid);
						Command.ExecuteNonQuery();
						//把对方更新为自身Num值
						Command = new SqlCommand("update zenravel_commodity set num=@num where id=@id and uid=@uid", Connection);
						Command.Parameters.AddWithValue("@num", num);
						Command.Parameters.AddWithValue("@id", id1);
						Command.Parameters.AddWithValue("@uid", uid);
						Command.ExecuteNonQuery();
					}
					else
					{ qth8Reader.Close(); }
				}
				else
				{ qth8Reader.Close(); }
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
				
				// alertStr is not set here, so it stays empty.
				if (Request.Cookies["jump"] != null)
				{
					replaceStr = Request.Cookies["jump"].Value.ToString();
				}
				else
				{
					replaceStr = "/user/messManage.aspx";
				}
			}
			
			
			//商品排序,向下
			if (tools.requestDate("s") == "messDown")
			{
				// Mirror of messUp: swaps with the nearest lower num instead.
				string id = tools.requestDate("id");
				string content = tools.textToHtml(tools.requestForm("content"));//内容
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				
				string Sql = "select top 1 id,num from zenravel_commodity where id=@id and uid=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@id", id);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				System.Data.SqlClient.SqlDataReader qth8Reader = Command.ExecuteReader();
				if (qth8Reader.Read())
				{
					string num = qth8Reader["num"].ToString();
					qth8Reader.Close();
					//检测num下的一个数
					Command = new SqlCommand("select top 1 id,num from zenravel_commodity where num<@num and uid=@uid order by num desc" , Connection);
					Command.Parameters.AddWithValue("@num", num);
					Command.Parameters.AddWithValue("@uid", uid);
					qth8Reader = Command.ExecuteReader();
					if (qth8Reader.Read())
					{
						//互换num值
						string id1 = qth8Reader["id"].ToString();
						string num1 = qth8Reader["num"].ToString();
						qth8Reader.Close();
						//把自身更新为后一个num值
						Command = new SqlCommand("update zenravel_commodity set num=@num where id=@id and uid=@uid", Connection);
						Command.Parameters.AddWithValue("@num", num1);
						Command.Parameters.AddWithValue("@id", id);
						Command.Parameters.AddWithValue("@uid", uid);
						Command.ExecuteNonQuery();
						//把对方更新为自身Num值
						Command = new SqlCommand("update zenravel_commodity set num=@num where id=@id and uid=@uid", Connection);
						Command.Parameters.AddWithValue("@num", num);
						Command.Parameters.AddWithValue("@id", id1);
						Command.Parameters.AddWithValue("@uid", uid);
						Command.ExecuteNonQuery();
					}
					else
					{ qth8Reader.Close(); }
				}
				else
				{ qth8Reader.Close(); }
				Command.Dispose();
				Connection.Close();
				Connection.Dispose();
				
				if (Request.Cookies["jump"] != null)
				{
					replaceStr = Request.Cookies["jump"].Value.ToString();
				}
				else
				{
					replaceStr = "/user/messManage.aspx";
				}
			}			
			
			
			//删除留言
			if (tools.requestDate("s") == "delly")
			{
				string id = tools.requestDate("id");
				string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString()); //ID
				System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
				// Deletes from zenravel_user_mess, again only when the row's uid matches the
				// cookie id.
				string Sql = "delete zenravel_user_mess where id=@id and uid=@uid";
				System.Data.SqlClient.SqlCommand Command = new SqlCommand(Sql, Connection);
				Command.Parameters.AddWithValue("@id", id);
				Command.Parameters.AddWithValue("@uid", uid);
				Connection.Open();
				Command.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
				
				alertStr = "删除成功";
				if (Request.Cookies["jump"] != null)
				{
					replaceStr = Request.Cookies["jump"].Value.ToString();
				}
				else
				{
					replaceStr = "/user/messManage.aspx";
				}
			}
			
			
			 //添加链接
			if (tools.requestDate("s") == "addLink")
			{
				string linkName = tools.requestForm("linkName");//链接名
				string linkUrl = tools.requestForm("linkUrl");//链接URL
				// When either field is empty nothing is written, yet the message and target below
				// are still set.
				if (linkName!="" && linkUrl!="")
				{
					string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
					// Entries are kept as "name|url" with a trailing newline, e.g. "A|u\n".
					string otherLink = linkName +"|"+ linkUrl +"\n";//链接新加内容
					System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
					Connection.Open();
					System.Data.SqlClient.SqlCommand Command = new SqlCommand("select top 1 zenravel_Link from zenravel_user_list where id=@uid", Connection);
					Command.Parameters.AddWithValue("@uid", uid);
					// The new entry is put before the stored string, so the list runs newest
					// first. A null or DBNull result adds nothing, so the first link gives
					// "A|u\n".
					otherLink = otherLink + Command.ExecuteScalar(); //插入
					Command = new SqlCommand("update zenravel_user_list set zenravel_Link=@link where id=@uid", Connection);
					Command.Parameters.AddWithValue("@link", otherLink);
					Command.Parameters.AddWithValue("@uid", uid);
					Command.ExecuteNonQuery();
					Command.Dispose();
					Connection.Close();
					Connection.Dispose();
				}
				alertStr = "添加成功！";
				replaceStr = "/user/link.aspx";
			}
			
			//链接向上
			if (tools.requestDate("s") == "linkUp")
			{
				// id is a zero-based index into the newline-split link list.
				string id = tools.requestDate("id");
				//检测合法
				int id_int = 0;
				// A non-numeric id skips all database work.
				if (int.TryParse(id,out id_int))
				{
					string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
					System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
					Connection.Open();
					System.Data.SqlClient.SqlCommand Command = new SqlCommand("select top 1 zenravel_Link from zenravel_user_list where id=@uid", Connection);
					Command.Parameters.AddWithValue("@uid", uid);
					string linkStr = Command.ExecuteScalar().ToString();
					//分割链接
					string[] linkArray = linkStr.Split('\n');
					// Allows ids 1 through Length-1, and entry id swaps with entry id-1. In the
					// example, id 1 gives "B|v\nA|u\n", while id 2 builds a pair ending in "\n\n"
					// that is not in the text, so nothing changes.
					if(linkArray.Length >=2 && id_int >0 && id_int < linkArray.Length)
					{
						// Replace works on text, not on position, so every occurrence of the same
						// adjacent pair is swapped.
						linkStr = linkStr.Replace(linkArray[id_int-1].ToString() + "\n" + linkArray[id_int].ToString() + "\n", linkArray[id_int].ToString() + "\n" + linkArray[id_int-1].ToString() + "\n");
					}
					// The write-back runs even when no swap happened and stores the unchanged
					// string.
					Command = new SqlCommand("update zenravel_user_list set zenravel_Link=@link where id=@uid", Connection);
					Command.Parameters.AddWithValue("@link", linkStr);
					Command.Parameters.AddWithValue("@uid", uid);
					Command.ExecuteNonQuery();
					Command.Dispose();
					Connection.Close();
					Connection.Dispose();
				}
				alertStr = "";
				replaceStr = "/user/link.aspx";
			}			
			
			
			//链接向下
			if (tools.requestDate("s") == "linkDown")
			{
				string id = tools.requestDate("id");
				//检测合法
				int id_int = 0;
				if (int.TryParse(id, out id_int))
				{
					string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
					System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
					Connection.Open();
					System.Data.SqlClient.SqlCommand Command = new SqlCommand("select top 1 zenravel_Link from zenravel_user_list where id=@uid", Connection);
					Command.Parameters.AddWithValue("@uid", uid);
					string linkStr = Command.ExecuteScalar().ToString();
					//分割链接
					string[] linkArray = linkStr.Split('\n');
					// Allows ids 0 through Length-2, and entry id swaps with entry id+1. For
					// "A|u\nB|v\n", id 0 gives "B|v\nA|u\n", while id 1 pairs with the trailing
					// empty element and matches nothing.
					if (linkArray.Length >= 2 && id_int >= 0 && id_int < linkArray.Length-1)
					{
						linkStr = linkStr.Replace(linkArray[id_int].ToString() + "\n" + linkArray[id_int + 1].ToString() + "\n", linkArray[id_int + 1].ToString() + "\n" + linkArray[id_int].ToString() + "\n");
					}
					Command = new SqlCommand("update zenravel_user_list set zenravel_Link=@link where id=@uid", Connection);
					Command.Parameters.AddWithValue("@link", linkStr);
					Command.Parameters.AddWithValue("@uid", uid);
					Command.ExecuteNonQuery();
					Command.Dispose();
					Connection.Close();
					Connection.Dispose();
				}
				alertStr = "";
				replaceStr = "/user/link.aspx";
			}			
			
						
			 //删除链接
			if (tools.requestDate("s") == "delLink")
			{
				string id = tools.requestDate("id");
				int id_int = 0;
				if (int.TryParse(id, out id_int))
				{
					string uid = tools.valiString(Request.Cookies["qth8User"]["id"].ToString());//ID
					System.Data.SqlClient.SqlConnection Connection = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
					Connection.Open();
					System.Data.SqlClient.SqlCommand Command = new SqlCommand("select top 1 zenravel_Link from zenravel_user_list where id=@uid", Connection);
					Command.Parameters.AddWithValue("@uid", uid);
					string linkStr = Command.ExecuteScalar().ToString();
					//分割链接
					string[] linkArray = linkStr.Split('\n');
					//空项（末尾换行后的空串）不能删，否则会去掉所有换行
					if (id_int >= 0 && id_int < linkArray.Length && linkArray[id_int] != "")
					{
						// Removes the entry's text together with its newline, e.g. id 0 on
						// "A|u\nB|v\n" leaves "B|v\n". Every identical entry is removed.
						linkStr = linkStr.Replace(linkArray[id_int].ToString() + "\n", "");
					}
					Command = new SqlCommand("update zenravel_user_list set zenravel_Link=@link where id=@uid", Connection);
					Command.Parameters.AddWithValue("@link", linkStr);
					Command.Parameters.AddWithValue("@uid", uid);
					Command.ExecuteNonQuery();
					Command.Dispose();
					Connection.Close();
					Connection.Dispose();
				}
				alertStr = "删除成功！";
				replaceStr = "/user/link.aspx";
			}
			
			
			//退出系统
			if (tools.requestDate("s") == "quit")
			{
				// Emptying the cookie and dating its expiry a day back makes the browser drop it.
				// This branch sits inside the validation check, so only a validated request
				// reaches it.
				Response.Cookies["qth8User"].Value = "";
				Response.Cookies["qth8User"].Expires = DateTime.Now.AddDays(-1);
				alertStr = "退出成功！";
				replaceStr= "/";
			}
			
		}
		else
		{
			// Reached when either check at the top fails; no branch runs.
			alertStr = "登录以过期！";
			replaceStr = "/login/";
		}
    }
}
