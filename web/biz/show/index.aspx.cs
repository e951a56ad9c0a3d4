using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Text;

public class biz_show_index : System.Web.UI.Page
{
    protected inc_top top;
    protected HtmlGenericControl review1;
    protected inc_foot foot;

    public string title = "";
    public string pic = "";
    public string phone = "";
    public string tel = "";
    public string qq = "";
    public string faxes = "";
    public string businesshours = "";
    public string address = "";
    public string bizSite = "";
    public string about = "";
    public string keysWord = "";
    public string sRandom = "";
    public string reviewcount = "";
    public string reviewcount1 = "";
    public string sInfoLink = "";
    public string id = "";
    public string reviewContent = "";
    public string username = "";
    public string vip="";
    public string aboutBiz="";

    public string sWebName = "";
    public string sAd = "";
    public string sWebDomain = "";
    public string sUrl = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        
        Random rnd = new Random();
        sRandom = rnd.Next().ToString();
        id = tools.requestDate("id");
        if (id != "")
        {
            webinfo info = new webinfo();
            sWebName = info.name;
            sWebDomain = info.domain;
            sAd = info.ad6;
            string s5 = info.s5;
            string s7 = info.s7;

            SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            SqlCommand cm = new SqlCommand("select top 1 * from zenravel_user_list where id=@id", cn);
            cm.Parameters.AddWithValue("@id", id);
            cn.Open();
            SqlDataReader dr = cm.ExecuteReader();
            if (dr.Read())
            {
                if (dr["power"].ToString() == "0")
                {
                    string sortId = dr["zenravel_sort_1"].ToString();
                    title = dr["zenravel_name"].ToString();
                    username = dr["zenravel_user_name"].ToString();
                    vip = dr["zenravel_vip"].ToString();
                    sInfoLink = "<a href=\"/biz/\" target=\"_blank\">全部商家</a><span>&gt;</span><a href=\"/biz/index.aspx?s1=" + dr["zenravel_sort"].ToString() + "&ct=\" target=\"_blank\">" + tools.sortIdToName(dr["zenravel_sort"].ToString()) + "</a><span>&gt;</span><a href=\"/biz/index.aspx?s1=" + dr["zenravel_sort_1"].ToString() + "&ct=\" target=\"_blank\">" + tools.sortIdToName(dr["zenravel_sort_1"].ToString()) + "</a></div>";                    
                    if (dr["zenravel_pic"].ToString() != "")
                    {
                        pic = "<img style=\"border:8px solid #eeeeee\" src=\"/" + dr["zenravel_pic"].ToString() + "\" width=\"400\" alt=\"" + title + "的图标\" />";
                    }
                    else
                    {
                        pic = "<img style=\"border:8px solid #eeeeee\" src=\"/images/nopic.gif\" width=\"400\" alt=\"没有上传图标\" />";
                    }
                    if (dr["zenravel_phone"].ToString() != "")
                    {
                        phone = dr["zenravel_phone"].ToString();
                        phone = phone.Replace("86 ", "");
                    }
                    else
                    {
                        phone = "无";
                    }
                    if (dr["zenravel_tel"].ToString() != "")
                    {
                        tel = dr["zenravel_tel"].ToString();
                    }
                    else
                    {
                        tel = "无";
                    }
                    if (dr["zenravel_qq"].ToString() != "")
                    {
                        qq = dr["zenravel_qq"].ToString();
                    }
                    else
                    {
                        qq = "无";
                    }
                    if (dr["zenravel_businesshours"].ToString() != "")
                    {
                        businesshours = dr["zenravel_businesshours"].ToString();
                    }
                    else
                    {
                        businesshours = "无";
                    }

                    address = tools.idToAddress(dr["zenravel_address"].ToString()) + dr["zenravel_address_1"].ToString();
                    about = dr["zenravel_about"].ToString();
                    keysWord = dr["zenravel_keysword"].ToString();
                    reviewcount = dr["zenravel_reviewcount"].ToString();
                    reviewcount1 = dr["zenravel_kill"].ToString();

                    if (dr["zenravel_url"].ToString() != "")
                    {
                        sUrl = dr["zenravel_url"].ToString();
                    }
                    else if (s7 == "0")
                    {
                        sUrl = "http://www." + sWebDomain + "/company/company_" + dr["id"].ToString() + ".html";
                    }
                    else
                    {
                        sUrl = "http://www." + username + "." + sWebDomain;
                    }
                    
                    
                    dr.Close();

                    //显示评论
                    DataSet ds = new DataSet();
                    SqlDataAdapter myda = new SqlDataAdapter();
                    string sql2 = " where reviewBizId=@id";
                    if (s5 == "0")
                    {
                        sql2 = sql2 + " and power=1";
                    }
                    myda.SelectCommand = new SqlCommand("select top 100 * from zenravel_bizreview" + sql2 + " order by id desc", cn);
                    myda.SelectCommand.Parameters.AddWithValue("@id", id);
                    myda.Fill(ds, "review");
                    DataTable dt = ds.Tables["review"];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string revert = dt.Rows[i]["reviewRevert"].ToString();
                        if (revert == "")
                        {
                            revert = "无";
                        }
                        string replayType = "<span class=\"color01\">[举报]&nbsp;</span>";
                        if (dt.Rows[i]["reviewSort"].ToString() == "1")
                        {
                            replayType = "<span class=\"color02\">[评论]&nbsp;</span>";
                        }
                        string sComment = "<div class=\"reviewBox\">\n<div class=\"ipdate\">IP：" + dt.Rows[i]["reviewIp"].ToString() + "&nbsp;&nbsp;日期：" + dt.Rows[i]["reviewDate"].ToString() + "</div>\n" + replayType + dt.Rows[i]["reviewContent"].ToString() + "\n<div class=\"revert\">商家回复：" + revert + "</div></div>";
                        review1.InnerHtml = review1.InnerHtml + sComment;

                    }
                    ds.Tables["review"].Clear();
                    //显示评论结束 

                    //显示邻近商家
                    cm = new SqlCommand("select top 8 * from zenravel_user_list where zenravel_sort_1=@sortId and id<>@id and power=0 order by zenravel_vip desc,id desc", cn);
                    cm.Parameters.AddWithValue("@sortId", sortId);
                    cm.Parameters.AddWithValue("@id", id);
                    dr = cm.ExecuteReader();
                    while(dr.Read())
                    {
                        string sPic;
                        if(dr["zenravel_pic"].ToString() != "")
                        {
                            sPic = "<img src=\"/"+dr["zenravel_pic"].ToString()+"\" border=\"0\" alt=\""+dr["zenravel_name"].ToString()+"的图标\" />";
                        }
                        else
                        {
                            sPic = "<img src=\"/images/nopic.gif\" border=\"0\" alt=\"没有上传图标\" />";
                        }
                        aboutBiz = aboutBiz + "<li><a href=\"/biz/show-" + dr["id"].ToString() + ".html\">" + sPic + dr["zenravel_name"].ToString() + "</a></li>";                        
                    }
                    dr.Close();
                    dr.Dispose();
                    cn.Close();
                    cn.Dispose();
                    //显示邻近商家结束

                    

                    if (Request.Cookies["reviewCookie"] != null)
                    {
                        reviewContent = Server.UrlDecode(Request.Cookies["reviewCookie"]["content"].ToString());
                    }
                    //对商家的访问数加1
                    tools.userVisitCount(id);

                }
                else
                {
                    dr.Close();
                    dr.Dispose();
                    cn.Close();
                    cn.Dispose();
                    string sNotFound = "";
                    StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath("/template/error01.html"), System.Text.Encoding.GetEncoding("GB2312"));
                    sNotFound = sr.ReadToEnd();
                    sr.Close();
                    Response.Write(sNotFound);
                    Response.End();

                }
            }
            else
            {
                dr.Close();
                dr.Dispose();
                cn.Close();
                cn.Dispose();
                Response.Redirect("/notfound.aspx");
                Response.End();
            }
        }
        else
        {
            Response.End();
        }


    }
}
