/*
 * Runs a keyword search page that does nothing unless a w query value is given. With one, it
 * records a hit for the keyword and lists up to ten related keywords. It then fills server-side
 * HTML containers with category links, one page of results and pager links. The s value picks the
 * data: "2" searches zenravel_user_list entries, and any other value searches zenravel_mess
 * articles. Both branches page 15 rows at a time in id-descending order, and all queries share one
 * SqlConnection opened and closed inside Page_Load.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

public partial class search_index:System.Web.UI.Page
{
    /// <summary>
    /// Decoded search keyword; while it is empty Page_Load skips every query and leaves the
    /// containers untouched.
    /// </summary>
    public string w="";

    /// <summary>
    /// Filled from webinfo in Page_Load; sWebDoamin is the host part used to build every result
    /// URL.
    /// </summary>
    public string sWebName="";
    public string sAd="";
    public string sWebDoamin="";

    /// <summary>
    /// Search type and category id from the query string, echoed into every category and pager link
    /// so both choices survive navigation.
    /// </summary>
    public string s="";
    public string c="";

    /// <summary>
    /// Total number of matching rows, set by the count query and used to work out the page count.
    /// </summary>
    public int mcount=0;

    protected void Page_Load(object sender, EventArgs e)
    {
        webinfo w1=new webinfo();
        sWebName=w1.name;
        sWebDoamin=w1.domain;
        sAd=w1.ad7;
        string sIsName=w1.s7;

        // The ?? "" keeps w a string when the parameter is absent, so the w!="" test below works.
        w=tools.valiString(Server.UrlDecode(Request.QueryString["w"] ?? ""));
        s=tools.requestDate("s");
        c=tools.requestDate("c");
        if(w!="")
        {
            int iNewsPage=15;

            int p=0;
            // TryParse leaves p at 0 when p is missing or not a number, and the next check turns
            // that into page 1; a negative value is kept but still yields the first page of
            // results, because an offset is only computed for p>1.
            int.TryParse(tool.requestStr("p"),out p);

            // Hands the keyword to the header control.
            top.keysword=w;

            if(p==0)
            {
                p=1;
            }

            // Keywords containing '?' are not passed to tools.updateKeysword.
            if(w.IndexOf('?')==-1)
            {
                tools.updateKeysword(w,"0");
            }


            SqlConnection conn=new SqlConnection(ConfigurationManager.ConnectionStrings["connStr"].ToString());
            conn.Open();
            SqlCommand cmd;
            SqlDataReader sdr;

            // Bumps the hit count and date of an existing keyword row only; if no row matches,
            // nothing changes. The date text comes from DateTime.ToString, so its format follows
            // the server culture.
            cmd=new SqlCommand("update zenravel_keysword set zenravel_date='"+System.DateTime.Now.ToString()+"',zenravel_num=zenravel_num+1 where zenravel_keysword=@w",conn);
            cmd.Parameters.AddWithValue("@w",w);
            cmd.ExecuteNonQuery();

            // Up to ten stored keywords containing w with zenravel_u=1, most searched first, each
            // linking back to this page.
            cmd=new SqlCommand("select top 10 * from zenravel_keysword where zenravel_keysword like '%'+@w+'%' and zenravel_u=1 order by zenravel_num desc,id desc",conn);
            cmd.Parameters.AddWithValue("@w",w);
            sdr=cmd.ExecuteReader();
            while(sdr.Read())
            {
                keyswordlist.InnerHtml+="<li><a href=\"/search/index.aspx?w="+Server.UrlEncode(sdr["zenravel_keysword"].ToString())+"\">"+sdr["zenravel_keysword"].ToString()+"</a></li>";
            }
            // Each reader is closed before the next command runs, because a SqlConnection allows
            // only one open reader unless multiple active result sets are enabled.
            sdr.Close();
            // The "All" link gets the sure class when no category is chosen.
            if(c=="")
            {
                sortlist.InnerHtml+="<li class=\"sure\"><a href=\"/search/index.aspx?s="+s+"&w="+Server.UrlEncode(w)+"\">全部</a></li>";
            }
            else{
                sortlist.InnerHtml+="<li><a href=\"/search/index.aspx?s="+s+"&w="+Server.UrlEncode(w)+"\">全部</a></li>";
            }

            // An empty or unknown s also lands in the article branch; only "2" selects the other
            // one.
            if(s!="2")
            {
                //资讯搜索
                cmd=new SqlCommand("select * from zenravel_sort where sortid=0 order by sortorder desc",conn);
                sdr=cmd.ExecuteReader();
                while(sdr.Read())
                {
                    if(c==sdr["id"].ToString())
                    {
                        sortlist.InnerHtml+="<li class=\"sure\"><a href=\"/search/index.aspx?s=1&c="+sdr["id"].ToString()+"&w="+Server.UrlEncode(w)+"\">"+sdr["sortname"].ToString()+"</a></li>";
                    }
                    else{
                        sortlist.InnerHtml+="<li><a href=\"/search/index.aspx?s=1&c="+sdr["id"].ToString()+"&w="+Server.UrlEncode(w)+"\">"+sdr["sortname"].ToString()+"</a></li>";
                    }
                    
                }
                sdr.Close();
                string sSortid="";
                int iSortid=0;
                // c filters results only when it parses to a positive integer; otherwise all
                // categories are searched.
                int.TryParse(c,out iSortid);
                if(iSortid>0)
                {
                    sSortid=" and sort='"+c+"'";
                }

                // The count uses the same filter as the page query, so the pager matches the
                // listed rows.
                cmd=new SqlCommand("select count(*) from zenravel_mess where searchtext like '%'+@w+'%'"+sSortid,conn);
                cmd.Parameters.AddWithValue("@w",w);
                int.TryParse(cmd.ExecuteScalar().ToString(),out mcount);

                string sSql="";
                int i=0;
                int j=iNewsPage;
                if(p>1)
                {
                    // Number of rows before the requested page, e.g. p=3 gives i=30.
                    i=(p-1)*iNewsPage;
                }
                if(i==0)
                {
                    sSql="select top "+j.ToString()+" * from zenravel_mess where searchtext like '%'+@w+'%'"+sSortid+" order by id desc";
                }else{
                    // Finds the id of the last row on the previous pages: for p=3 this is the
                    // lowest id among the 30 newest matches, so the next query returns rows 31 to
                    // 45.
                    cmd=new SqlCommand("select min(id) from zenravel_mess where id in(select top "+i.ToString()+" id from zenravel_mess where searchtext like '%'+@w+'%'"+sSortid+" order by id desc)",conn);
                    cmd.Parameters.AddWithValue("@w",w);

                    string sid=cmd.ExecuteScalar().ToString();
                    // When nothing matches, MIN returns NULL, which converts to an empty string; 0
                    // is put in its place so the SQL stays valid.
                    if(sid=="")
                    {
                        sid="0";
                    }

                    sSql="select top "+j.ToString()+" * from zenravel_mess where id<"+sid+" and searchtext like '%'+@w+'%'"+sSortid+" order by id desc";
                }
                cmd=new SqlCommand(sSql,conn);
                cmd.Parameters.AddWithValue("@w",w);
                sdr=cmd.ExecuteReader();
                
                while(sdr.Read())
                {
                    string newslink="";
                    string doamin="";

                    //生成静态
                    newslink="/"+sdr["id"].ToString()+".html";
                    
                    doamin="http://www."+sWebDoamin+newslink;
                
                    // Tags are removed with the regex before tool.checkStr is applied with 80.
                    // Every exact, case-sensitive occurrence of w is then wrapped in a span for
                    // highlighting, since String.Replace compares ordinally.
                    string s1=tool.checkStr(Regex.Replace(sdr["content"].ToString(),"<[\\s\\S]*?>",""),80).Replace(w,"<span>"+w+"</span>");
                    string s2=sdr["title"].ToString().Replace(w,"<span>"+w+"</span>");

                    // Appends one result block with title link, snippet, display URL and date.
                    sList.InnerHtml+="<div class=\"s_c_l\"><div class=\"s_c_l_title\"><a href=\""+newslink+"\" target=\"_blank\">"+s2+"</a></div><div class=\"s_c_l_about\">"+s1+"</div><div class=\"s_c_l_link\">"+doamin+"<span>"+sdr["date"].ToString()+"</span></div></div>";
                }
                sdr.Close();
            }else{
                //供求搜索
                cmd=new SqlCommand("select * from zenravel_bizsort where sortid=0 order by sortorder desc",conn);
                sdr=cmd.ExecuteReader();
                while(sdr.Read())
                {
                    if(c==sdr["id"].ToString())
                    {
                        sortlist.InnerHtml+="<li class=\"sure\"><a href=\"/search/index.aspx?s=2&c="+sdr["id"].ToString()+"&w="+Server.UrlEncode(w)+"\">"+sdr["sortname"].ToString()+"</a></li>";
                    }
                    else{
                        sortlist.InnerHtml+="<li><a href=\"/search/index.aspx?s=2&c="+sdr["id"].ToString()+"&w="+Server.UrlEncode(w)+"\">"+sdr["sortname"].ToString()+"</a></li>";
                    }
                    
                }
                sdr.Close();


                string sSortid="";
                int iSortid=0;
                int.TryParse(c,out iSortid);
                if(iSortid>0)
                {
                    // This table keeps its category in zenravel_sort rather than sort.
                    sSortid=" and zenravel_sort='"+c+"'";
                }
                // Matches the keyword in either the name or the about text, and counts only rows
                // with power=0.
                cmd=new SqlCommand("select count(*) from zenravel_user_list where (zenravel_name like '%'+@w+'%' or zenravel_about like '%'+@w+'%') and power=0"+sSortid,conn);
                cmd.Parameters.AddWithValue("@w",w);
                int.TryParse(cmd.ExecuteScalar().ToString(),out mcount);
                string sSql="";
                int i=0;
                int j=iNewsPage;
                if(p>1)
                {
                    i=(p-1)*iNewsPage;
                }
                if(i==0)
                {
                    sSql="select top "+j.ToString()+" * from zenravel_user_list where (zenravel_name like '%'+@w+'%' or zenravel_about like '%'+@w+'%') and power=0"+sSortid+" order by id desc";
                }else{
                    cmd=new SqlCommand("select min(id) from zenravel_user_list where id in(select top "+i.ToString()+" id from zenravel_user_list where (zenravel_name like '%'+@w+'%' or zenravel_about like '%'+@w+'%') and power=0"+sSortid+" order by id desc)",conn);
                    cmd.Parameters.AddWithValue("@w",w);

                    string sid=cmd.ExecuteScalar().ToString();
                    if(sid=="")
                    {
                        sid="0";
                    }

                    sSql="select top "+j.ToString()+" * from zenravel_user_list where id<"+sid+" and (zenravel_name like '%'+@w+'%' or zenravel_about like '%'+@w+'%') and power=0"+sSortid+" order by id desc";
                }
                cmd=new SqlCommand(sSql,conn);
                cmd.Parameters.AddWithValue("@w",w);
                sdr=cmd.ExecuteReader();
                
                while(sdr.Read())
                {
                    string newslink="";
                    string doamin="";

                    // When zenravel_vip is "1", the result links to a company page: with s7 of
                    // webinfo equal to "0" it is a path on the main domain, otherwise a subdomain
                    // built from zenravel_user_name, used as both link and display text.
                    if(sdr["zenravel_vip"].ToString()=="1")
                    {
                        if(sIsName=="0")
                        {
                            newslink="/company/company_"+sdr["id"].ToString()+".html";
                            doamin="http://www."+sWebDoamin+newslink;
                        }else{
                            newslink="http://www."+sdr["zenravel_user_name"].ToString()+"."+sWebDoamin+"/";
                            doamin=newslink;
                        }
                    }else{
                        //生成静态
                        newslink="/biz/show-"+sdr["id"].ToString()+".html";
                    
                        doamin="http://www."+sWebDoamin+newslink;
                    }

                    string s1=tool.checkStr(Regex.Replace(sdr["zenravel_about"].ToString(),"<[\\s\\S]*?>",""),80).Replace(w,"<span>"+w+"</span>");
                    string s2=sdr["zenravel_name"].ToString().Replace(w,"<span>"+w+"</span>");

                    sList.InnerHtml+="<div class=\"s_c_l\"><div class=\"s_c_l_title\"><a href=\""+newslink+"\" target=\"_blank\">"+s2+"</a></div><div class=\"s_c_l_about\">"+s1+"</div><div class=\"s_c_l_link\">"+doamin+"<span>"+sdr["zenravel_date"].ToString()+"</span></div></div>";
                }
                sdr.Close();
            }

            // Ceiling division: mcount=31 gives 2 plus 1 for the remainder, so 3 pages; mcount=0
            // gives 0 pages.
            int iPage=mcount/iNewsPage;

            if(mcount%iNewsPage!=0)
            {
                iPage=iPage+1;
            }

            int _line=0;
            int line=0;
            // The page-number window starts six pages before p, clamped to 1, and ends 11 pages
            // later, clamped to iPage, so at most 12 numbers show; p=10 with 30 pages shows 4 to
            // 15.
            line=p-6;
            if(line<1)
            {
                _line=1;
            }else{
                _line=line;
            }
            int __line=0;
            // With no results iPage is 0, so the loop emits no numbers and the last-page link
            // carries p=0, which loads as page 1.
            if(_line+11>iPage)
            {
                __line=iPage;
            }else{
                __line=_line+11;
            }

            string sKeysword=Server.UrlEncode(w);

            // Starts with "page p/iPage" text and a first-page link; s, c and the encoded keyword
            // are repeated in every link.
            string sPage="<div class=\"pageNum\">第"+p+"/"+iPage+"页</div><div class=\"pageNum\"><a href=\"/search/index.aspx?s="+s+"&c="+c+"&w="+sKeysword+"&p=1\">首页</a></div>";
            for(int k=_line;k<=__line;k++)
            {
                if(k==p)
                {
                    sPage+="<div class=\"pageNum check\"><a href=\"/search/index.aspx?s="+s+"&c="+c+"&w="+sKeysword+"&p="+k+"\">"+k+"</a></div>";
                }else{
                    sPage+="<div class=\"pageNum\"><a href=\"/search/index.aspx?s="+s+"&c="+c+"&w="+sKeysword+"&p="+k+"\">"+k+"</a></div>";
                }
            }

            sPage+="<div class=\"pageNum\"><a href=\"/search/index.aspx?s="+s+"&c="+c+"&w="+sKeysword+"&p="+iPage+"\">尾页</a></div>";
            
            // The same pager markup fills both pager containers.
            pagelist.InnerHtml=sPage;
            pagelist1.InnerHtml=sPage;

            // Runs after every reader has been closed, releasing the connection used by all
            // queries above.
            conn.Close();
            conn.Dispose();
        }
    }
}
