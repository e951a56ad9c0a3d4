/*
 * Lets an administrator edit one zenravel_mess record chosen by the id request value. On the first
 * load it fills the form controls from that record and builds two click-to-pick panels: categories
 * from zenravel_sort and top-level cities from zenravel_city. On postback, btEdit_Click reads the
 * controls back, maps category and address names to ids, and writes all columns in one update. sJs
 * then holds an alert script.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


public partial class acad_edit : System.Web.UI.Page
{
    public String sJs = "";
    public String sPicPath = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        admin.valiAdmin("login.aspx");

        // Data is loaded only on the first request; on postback the controls keep what the user
        // typed, which btEdit_Click then reads.
        if (Page.IsPostBack == false)
        {
            String sId = tools.requestDate("id");
            SqlConnection sqlconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand sqlcomm = new SqlCommand("select top 1 * from zenravel_mess where id=@id", sqlconn);
            // A null id becomes DBNull so the parameter is still sent; no row then matches and the
            // form stays empty.
            sqlcomm.Parameters.AddWithValue("@id", (object)sId ?? DBNull.Value);
            sqlconn.Open();
            SqlDataReader sqldr = sqlcomm.ExecuteReader();
            if (sqldr.Read())
            {
                // power is cast straight to Boolean, so a NULL in that column throws here.
                if ((Boolean)sqldr["power"] == true)
                {
                    rbPowerTrue.Checked = true;
                }
                else
                {
                    rbPowerFalse.Checked = true;
                }

                // The "not on top" button is checked first as the default; a topstate of 1, 2 or 4
                // then checks the matching button, and any other value leaves the default.
                rbTopFalse.Checked = true;
                if (sqldr["topstate"].ToString() == "1") { rbTopTrue.Checked = true; }
                if (sqldr["topstate"].ToString() == "2") { rbTopTrue2.Checked = true; }
                if (sqldr["topstate"].ToString() == "4") { rbTopTrue4.Checked = true; }


                tbTitle.Text = sqldr["title"].ToString();
                tbContent.Text = sqldr["content"].ToString();
                tbName.Text = sqldr["name"].ToString();
                tbPrice.Text = sqldr["price"].ToString();
                tbPic.Text = sqldr["pic"].ToString();
                sPicPath = sqldr["pic"].ToString();
                tbTel.Text = sqldr["tel"].ToString();
                tbPhone.Text = sqldr["Phone"].ToString();
                tbQq.Text = sqldr["qq"].ToString();
                tbTopOverDate.Text = sqldr["topoverdate"].ToString();
                tbDate.Text = sqldr["date"].ToString();
                tbOverDate.Text = sqldr["overdate"].ToString();
                tbTpoint.Text = sqldr["tpoint"].ToString();
                tbUrl.Text = sqldr["url"].ToString();
                // The stored address is an id shown here as text; btEdit_Click turns the text back
                // into an id with tools.addressToId.
                tbAddress.Text = tools.idToAddress(sqldr["address"].ToString());

                // Clicking the category or address box calls the client function dis with the id
                // of the panel built below.
                tbSort.Attributes.Add("onclick", "dis('msort')");
                tbAddress.Attributes.Add("onclick", "dis('divAddress')");


                Int32 iTemp = 0;
                // The box shows "category,subcategory" names from the sort and sort1 ids, which
                // btEdit_Click later splits on the comma; iTemp only receives the ref output and
                // is not used afterwards.
                tbSort.Text = tool.idToName(sqldr["sort"].ToString(), ref iTemp) + "," + tool.idToName(sqldr["sort1"].ToString(), ref iTemp);


            }
            sqldr.Close();
            //分类数据
            SqlConnection sqlconn1 = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            // The top-level category reader runs on sqlconn, so each subcategory query goes
            // through sqlconn1; sqlconn is free here because the record reader was closed above.
            sqlcomm = new SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc", sqlconn);
            sqlconn1.Open();
            sqldr = sqlcomm.ExecuteReader();

            while (sqldr.Read())
            {
                msort.InnerHtml += "<div class=\"msortt\">" + sqldr["sortname"].ToString() + "</div>";

                SqlCommand sqlcomm1 = new SqlCommand("select * from zenravel_sort where sortid=@sortid order by sortorder desc", sqlconn1);
                sqlcomm1.Parameters.AddWithValue("@sortid", sqldr["id"].ToString());
                SqlDataReader sqldr1 = sqlcomm1.ExecuteReader();
                msort.InnerHtml += "<ul class=\"ssort\">";

                while (sqldr1.Read())
                {
                    // Each subcategory item passes "parent,child" names to changesort, the same
                    // comma format that btEdit_Click splits.
                    msort.InnerHtml += "<li onclick=\"changesort('" + sqldr["sortname"].ToString() + "," + sqldr1["sortname"].ToString() + "')\">" + sqldr1["sortname"].ToString() + "</li>";
                }

                msort.InnerHtml += "</ul><div class=\"clear\"></div>";

                sqldr1.Close();
            }
            sqldr.Close();
            //城市数据
            sqlcomm = new SqlCommand("select * from zenravel_city where qth8topid=0 order by qth8order desc", sqlconn);
            sqldr = sqlcomm.ExecuteReader();
            divAddress.InnerHtml += "<div class=\"msortt\">所在地</div>";
            divAddress.InnerHtml += "<ul class=\"ssort\">";
            while (sqldr.Read())
            {
                divAddress.InnerHtml += "<li onclick=\"changeaddress('" + sqldr["qth8name"].ToString() + "')\">" + sqldr["qth8name"].ToString() + "</li>";
            }
            divAddress.InnerHtml += "</ul>";


            sqlconn1.Close();
            sqlconn1.Dispose();

            sqlconn.Close();
            sqlconn.Dispose();
        }

    }

    /// <summary>
    /// Reads every control back, resolves the category names and address into ids, builds a search
    /// text and overwrites the record whose id is in the request.
    /// </summary>
    protected void btEdit_Click(object sender, EventArgs e)
    {
        //权
        String sId = tools.requestDate("id");
        String sPower;
        if (rbPowerTrue.Checked == true) { sPower = "1"; } else { sPower = "0"; }
        //置顶
        String sTopState = "0";
        // The checks run in order, so if more than one button were checked the last one wins; with
        // none checked the state stays "0".
        if (rbTopTrue.Checked == true) { sTopState = "1"; }
        if (rbTopTrue2.Checked == true) { sTopState = "2"; }
        if (rbTopTrue4.Checked == true) { sTopState = "4"; }
        //标题
        String sTitle = tbTitle.Text;
        //分类
        String sSort = tbSort.Text.ToString();
        String[] sSort1 = sSort.Split(',');

        String sSortId = "0";
        String sSort1Id = "0";
        String sSortName = "";
        String sSort1Name = "";
        // Text without a comma (empty text gives one element) leaves both ids "0" and both names
        // empty. With "A,B", A is looked up under parent "0" and B under A's id, so the
        // subcategory is resolved inside its parent.
        if (sSort1.Length > 1)
        {
            sSortId = tool.nameToId(sSort1[0], "0");
            sSort1Id = tool.nameToId(sSort1[1], sSortId);
            sSortName = sSort1[0];
            sSort1Name = sSort1[1];
        }

        //内容
        String sContent = tbContent.Text;
        //所在地
        String sAddress = tools.addressToId(tbAddress.Text);
        //联系人
        String sName = tbName.Text ;
        //价格
        String sPrice = tbPrice.Text;
        //图片
        String sPic = tbPic.Text;
        sPicPath = sPic;
        //电话
        String sTel = tbTel.Text;
        //手机
        String sPhone = tbPhone.Text;
        //qq
        String sQq = tbQq.Text;
        //置顶过期时间
        String sTopOverDate = tbTopOverDate.Text;
        //时间
        String sDatea = tbDate.Text;
        //过期时间
        String sOverDate = tbOverDate.Text;
        //扣分数
        String sTpoint = tbTpoint.Text;
        //链接
        String sUrl = tbUrl.Text;
        //搜索文本
        String sSearchText = sTitle + sContent + sTel + sPhone + sQq + sAddress;
        // The search text joins title, content, tel, phone, qq and the address id, then keeps only
        // the first 400 characters; a 450-character join keeps characters 0 to 399.
        if (sSearchText.Length > 400)
        {
            sSearchText = sSearchText.Substring(0, 400);
        }
            

        //执行修改
        SqlConnection sqlconn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
        SqlCommand sqlcomm = new SqlCommand("update zenravel_mess set power=@power,topstate=@topstate,title=@title,sort=@sort,sort1=@sort1,sortname=@sortname,sortname1=@sortname1,content=@content,address=@address,name=@name,price=@price,pic=@pic,tel=@tel,phone=@phone,qq=@qq,topoverdate=@topoverdate,date=@date,overdate=@overdate,tpoint=@tpoint,url=@url,searchText=@searchText where id=@id", sqlconn);
        sqlcomm.Parameters.AddWithValue("@power", sPower);
        sqlcomm.Parameters.AddWithValue("@topstate", sTopState);
        sqlcomm.Parameters.AddWithValue("@title", sTitle);
        sqlcomm.Parameters.AddWithValue("@sort", (object)sSortId ?? DBNull.Value);
        sqlcomm.Parameters.AddWithValue("@sort1", (object)sSort1Id ?? DBNull.Value);
        sqlcomm.Parameters.AddWithValue("@sortname", sSortName);
        sqlcomm.Parameters.AddWithValue("@sortname1", sSort1Name);
        sqlcomm.Parameters.AddWithValue("@content", sContent);
        // A null address id is replaced with an empty string so the parameter always carries a
        // value.
        sqlcomm.Parameters.AddWithValue("@address", sAddress ?? "");
        sqlcomm.Parameters.AddWithValue("@name", sName);
        sqlcomm.Parameters.AddWithValue("@price", sPrice);
        sqlcomm.Parameters.AddWithValue("@pic", sPic);
        sqlcomm.Parameters.AddWithValue("@tel", sTel);
        sqlcomm.Parameters.AddWithValue("@phone", sPhone);
        sqlcomm.Parameters.AddWithValue("@qq", sQq);
        sqlcomm.Parameters.AddWithValue("@topoverdate", sTopOverDate);
        sqlcomm.Parameters.AddWithValue("@date", sDatea);
        sqlcomm.Parameters.AddWithValue("@overdate", sOverDate);
        sqlcomm.Parameters.AddWithValue("@tpoint", sTpoint);
        sqlcomm.Parameters.AddWithValue("@url", sUrl);
        sqlcomm.Parameters.AddWithValue("@searchText", sSearchText);
        sqlcomm.Parameters.AddWithValue("@id", (object)sId ?? DBNull.Value);
        sqlconn.Open();
        sqlcomm.ExecuteNonQuery();
        sqlconn.Close();
        sqlconn.Dispose();
        // The success alert is set only after ExecuteNonQuery returns, so an exception from the
        // update skips it.
        sJs = "<script>alert(\"修改成功\")</script>";
    }
}
