// 后台内容管理：信息分类、商家分类、信息、评论、热门关键字、图片上传
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class AcadContentTests
{
    static readonly string U = DateTime.Now.ToString("HHmmssfff");

    static long N(string sql, params object[] a) => Convert.ToInt64(Site.Scalar(sql, a));
    static bool Before(string page, string x, string y) => page.IndexOf(x) < page.IndexOf(y);

    static string E(string s) => System.Web.HttpUtility.UrlEncode(s, Site.Gb);

    static int Id(string table, string col, string name) => Convert.ToInt32(Site.Scalar($"select max(id) from {table} where {col}=@p0", name));

    // 如 /action/index.aspx?s=postMess 写入一条信息
    static int Mess(string title, string tel, int sort = 0, int sort1 = 0)
    {
        Site.Exec("insert zenravel_mess(title,content,ip,adminpassword,sort,sort1,price,name,tel,phone,qq,pic,address,address1,searchText,overdate,sortname,sortname1) values(@p0,@p1,'127.0.0.1','7a57a5a743894a0e',@p2,@p3,0,'张三',@p4,'','','','1','',@p5,@p6,'','')",
            title, "内容" + title, sort, sort1, tel, title + "内容" + title + tel + "1", DateTime.Now.AddDays(30));
        return Id("zenravel_mess", "title", title);
    }

    [Fact]
    public void MessageSortsAddEditMoveDeleteAndRewriteTemplate()
    {
        var c = Site.Admin();
        string main = "房产" + U;
        Assert.Contains("添加成功！", c.Send("acad/action.aspx?s=sortadd", "acad/sort.aspx", false, ("topid", "0"), ("name", main)));
        int m = Id("zenravel_sort", "sortname", main);
        c.Send("acad/action.aspx?s=sortadd", "acad/sort.aspx", false, ("topid", m.ToString()), ("name", "出租" + U));
        c.Send("acad/action.aspx?s=sortadd", "acad/sort.aspx", false, ("topid", m.ToString()), ("name", "出售" + U));
        int a = Id("zenravel_sort", "sortname", "出租" + U), b = Id("zenravel_sort", "sortname", "出售" + U);
        string page = c.Get("acad/sort.aspx");
        Assert.Contains($"<option value=\"{m}\">{main}</option>", page);
        Assert.True(Before(page, "出售" + U, "出租" + U)); // sortorder desc

        Assert.Contains("修改成功！", c.Send("acad/action.aspx?s=sortedit", "acad/sort.aspx", false, ("id", a.ToString()), ("name", "租房" + U)));
        c.Send($"acad/action.aspx?s=sortup&id={a}", "acad/sort.aspx", false);
        page = c.Get("acad/sort.aspx");
        Assert.True(Before(page, "租房" + U, "出售" + U));
        c.Send($"acad/action.aspx?s=sortup&id={a}", "acad/sort.aspx", false); // 已在最上：不变
        Assert.True(N("select sortorder from zenravel_sort where id=@p0", a) > N("select sortorder from zenravel_sort where id=@p0", b));
        c.Send($"acad/action.aspx?s=sortdown&id={a}", "acad/sort.aspx", false);
        page = c.Get("acad/sort.aspx");
        Assert.True(Before(page, "出售" + U, "租房" + U));

        Mess("分类计数" + U, "13800000000", m, b);
        Assert.Contains("更新完成", c.Get("acad/action.aspx?s=updateSort"));
        string tpl = File.ReadAllText(Path.Combine(Site.SiteDir, "template", "messSortList.html"), Site.Gb);
        Assert.Contains($"<a href=\"/s{m}_a0_m0_p1.html\">", tpl);
        Assert.Contains($"<li><a href=\"/s{b}_a0_m0_p1.html\">出售{U}</a>(1)</li>", tpl);
        Assert.Contains($"租房{U}</a>(0)", tpl);

        Assert.Contains("删除成功！", c.Send($"acad/action.aspx?s=sortdel&id={m}", "acad/sort.aspx", false));
        Assert.Equal(0, N("select count(*) from zenravel_sort where id=@p0 or sortid=@p0", m));
    }

    [Fact]
    public void BusinessSortsAddEditMoveDelete()
    {
        var c = Site.Admin();
        string main = "餐饮" + U;
        Assert.Contains("添加成功！", c.Send("acad/action.aspx?s=bizsortadd", "acad/bizsort.aspx", false, ("topid", "0"), ("name", main)));
        int m = Id("zenravel_bizsort", "sortname", main);
        c.Send("acad/action.aspx?s=bizsortadd", "acad/bizsort.aspx", false, ("topid", m.ToString()), ("name", "火锅" + U));
        c.Send("acad/action.aspx?s=bizsortadd", "acad/bizsort.aspx", false, ("topid", m.ToString()), ("name", "小吃" + U));
        int a = Id("zenravel_bizsort", "sortname", "火锅" + U);
        Assert.Contains("修改成功！", c.Send("acad/action.aspx?s=bizsortedit", "acad/bizsort.aspx", false, ("id", a.ToString()), ("name", "川菜" + U)));
        c.Send($"acad/action.aspx?s=bizsortup&id={a}", "acad/bizsort.aspx", false);
        string page = c.Get("acad/bizsort.aspx");
        Assert.Contains($"<option value=\"{m}\">{main}</option>", page);
        Assert.True(Before(page, "川菜" + U, "小吃" + U));
        c.Send($"acad/action.aspx?s=bizsortdown&id={a}", "acad/bizsort.aspx", false);
        page = c.Get("acad/bizsort.aspx");
        Assert.True(Before(page, "小吃" + U, "川菜" + U));
        Assert.Contains("删除成功！", c.Send($"acad/action.aspx?s=bizsortdel&id={m}", "acad/bizsort.aspx", false));
        Assert.Equal(0, N("select count(*) from zenravel_bizsort where id=@p0 or sortid=@p0", m));
    }

    static string Rows(string page) => string.Join(",", Regex.Matches(page, "name=\"id\" type=\"checkbox\" value=\"(\\d+)\"").Select(x => x.Groups[1].Value));

    [Fact]
    public void MessagesFilterPageBulkEditAndExpirePins()
    {
        var c = Site.Admin();
        string k = "帖子" + U;
        int m1 = Mess(k + "一", "13900000001"), m2 = Mess(k + "二", "13900000002"), m3 = Mess(k + "三", "13900000003");
        string q = "k=" + E(k);
        Assert.Equal($"{m3},{m2},{m1}", Rows(c.Get("acad/mess.aspx?" + q)));
        string p2 = c.Get("acad/mess.aspx?c=2&p=2&" + q);
        Assert.Equal($"{m1}", Rows(p2));
        Assert.Contains("共 3 条，第 2/2 页", p2);

        string back = "acad/mess.aspx?" + q;
        c.Send("acad/action.aspx?s=mess", back, false, ("id", m1.ToString()), ("id", m2.ToString()), ("a", "1"));
        Assert.Equal($"{m3}", Rows(c.Get("acad/mess.aspx?w=1&" + q)));
        c.Send("acad/action.aspx?s=mess", back, false, ("id", m2.ToString()), ("a", "2"), ("day", "3"));
        Assert.Equal($"{m2}", Rows(c.Get("acad/mess.aspx?w=2&" + q)));
        Assert.InRange(Convert.ToDateTime(Site.Scalar("select topoverdate from zenravel_mess where id=@p0", m2)), DateTime.Now.AddDays(3).AddMinutes(-5), DateTime.Now.AddDays(3).AddMinutes(5));
        c.Send("acad/action.aspx?s=mess", back, false, ("id", m2.ToString()), ("a", "3"));
        Assert.Equal("", Rows(c.Get("acad/mess.aspx?w=2&" + q)));
        Site.Exec("insert zenravel_review(mid,ip,content) values(@p0,'127.0.0.1','评论')", m3);
        c.Send("acad/action.aspx?s=mess", back, false, ("id", m3.ToString()), ("a", "0"));
        Assert.Equal(0, N("select count(*) from zenravel_mess where id=@p0", m3) + N("select count(*) from zenravel_review where mid=@p0", m3));

        // 修改一条：分类、地区、置顶（已过期）、日期、图片
        Site.Exec("insert zenravel_sort(sortid,sortname,sortorder) values(0,@p0,0)", "编辑主" + U);
        int s = Id("zenravel_sort", "sortname", "编辑主" + U);
        Site.Exec("insert zenravel_sort(sortid,sortname,sortorder) values(@p0,@p1,0)", s, "编辑子" + U);
        int s1 = Id("zenravel_sort", "sortname", "编辑子" + U);
        string edit = c.Get($"acad/edit.aspx?id={m1}");
        Assert.Contains($"value=\"{k}一\"", edit);
        Assert.Contains($"changesort('编辑主{U},编辑子{U}')", edit);
        string done = c.PostBack($"acad/edit.aspx?id={m1}", ("power", "rbPowerTrue"), ("top", "rbTopTrue"), ("tbTitle", k + "改"), ("tbSort", $"编辑主{U},编辑子{U}"),
            ("tbAddress", "市区"), ("tbPrice", "99"), ("tbContent", "新内容"), ("tbName", "李四"), ("tbTel", "13900000009"), ("tbPhone", ""), ("tbQq", ""), ("tbUrl", ""),
            ("tbPic", "upload/a.jpg"), ("tbDate", "2026/1/2 08:00:00"), ("tbOverDate", "2030/1/2 08:00:00"), ("tbTopOverDate", "2020/1/1 00:00:00"), ("tbTpoint", "0"), ("btEdit", "修改"));
        Assert.Contains("alert(\"修改成功\")", done);
        Assert.Contains("src=\"/upload/a.jpg\"", done);
        Assert.Equal($"{s}|{s1}|编辑子{U}|upload/a.jpg|1|1", (string)Site.Scalar("select cast(sort as nvarchar)+'|'+cast(sort1 as nvarchar)+'|'+sortname1+'|'+pic+'|'+address+'|'+cast(topstate as nvarchar) from zenravel_mess where id=@p0", m1));
        Assert.Equal(2030, Convert.ToDateTime(Site.Scalar("select overdate from zenravel_mess where id=@p0", m1)).Year);
        Assert.Equal($"{m1}", Rows(c.Get("acad/mess.aspx?w=3&k=" + E(k + "改"))));
        Assert.Contains("检测完毕，过期的置顶信息已被取消！", c.Get("acad/action.aspx?s=delTopMess"));
        Assert.Equal(0, N("select topstate from zenravel_mess where id=@p0", m1));
    }

    [Fact]
    public void CommentsApproveAndDelete()
    {
        var c = Site.Admin();
        int m = Mess("评论信息" + U, "13700000000");
        string k = "评论" + U;
        Site.Exec("insert zenravel_review(mid,ip,content) values(@p0,'127.0.0.1',@p1)", m, k + "甲");
        Site.Exec("insert zenravel_review(mid,ip,content) values(@p0,'127.0.0.1',@p1)", m, k + "乙");
        int r1 = Id("zenravel_review", "content", k + "甲"), r2 = Id("zenravel_review", "content", k + "乙");
        string q = "k=" + E(k);
        string page = c.Get("acad/comments.aspx?" + q);
        Assert.Equal($"{r2},{r1}", Rows(page));
        Assert.Contains($"<a href=\"edit.aspx?id={m}\"", page);
        c.Send("acad/action.aspx?s=delComments", "acad/comments.aspx?" + q, false, ("id", r1.ToString()), ("a", "0"));
        Assert.Equal($"{r1}", Rows(c.Get("acad/comments.aspx?s=1&" + q)));
        Assert.Equal($"{r2}", Rows(c.Get("acad/comments.aspx?s=0&" + q)));
        c.Send("acad/action.aspx?s=delComments", "acad/comments.aspx?" + q, false, ("id", r2.ToString()), ("a", "1"));
        Assert.Equal($"{r1}", Rows(c.Get("acad/comments.aspx?" + q)));
    }

    [Fact]
    public void HotKeywordsEnableDeleteAndRewriteHeader()
    {
        var c = Site.Admin();
        string k1 = "热词甲" + U, k2 = "<b>热词乙</b>" + U, k3 = "热词丙" + U;
        foreach (var k in new[] { k1, k2, k3 }) Site.Exec("insert zenravel_keysword(zenravel_Keysword,zenravel_ip) values(@p0,'127.0.0.1')", k);
        Func<string, int> K = k => Id("zenravel_keysword", "zenravel_keysword", k);
        int i1 = K(k1), i2 = K(k2), i3 = K(k3);
        string q = "acad/keywords.aspx?k=" + E("热词");
        string page = c.Get(q);
        Assert.Contains($"href=\"action.aspx?s=keywords&id={i1}&a=2\"", page);
        c.Send("acad/action.aspx?s=keywords", q, false, ("id", i1.ToString()), ("a", "2"));
        c.Send($"acad/action.aspx?s=keywords&id={i2}&a=2", q, false);
        c.Send("acad/action.aspx?s=keywords", q, false, ("id", i3.ToString()), ("a", "1"));
        page = c.Get(q);
        Assert.DoesNotContain($"action.aspx?s=keywords&id={i1}&a=2", page);
        Assert.DoesNotContain(k3, page);
        Assert.Contains("&lt;b&gt;热词乙", page); Assert.DoesNotContain("<b>热词乙", page);
        Assert.Contains("更新完成", c.Get("acad/action.aspx?s=updateHotKeys"));
        string top = File.ReadAllText(Path.Combine(Site.SiteDir, "template", "top.html"), Site.Gb);
        Assert.Matches($"<div class=\"hotkeysword\">热门搜索：(<a [^>]*>[^<]*</a>&nbsp;)*<a href=\"/search/index.aspx\\?w=[^\"]+\">{k1}</a>", top);
        Assert.Contains($">&lt;b&gt;热词乙&lt;/b&gt;{U}</a>", top);
        Assert.DoesNotContain(k3, top);
    }

    [Fact]
    public void ImageUploadsAcceptJpgGifOnly()
    {
        var c = Site.Admin();
        string Upload(string url, string file, byte[] data) => c.Upload(url, null, "imageFileUpLoad", file, data, ("actionUpLoad", "上传"));
        byte[] gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
        // 从后台菜单的“上传”链接进入
        string link = Regex.Match(c.Get("acad/index.aspx"), "href=\"/acad/(fileupload.aspx[^\"]*)\">上传").Groups[1].Value;
        string r = Upload("acad/" + link, "a.gif", gif);
        var m = Regex.Match(r, "top.document\\[\"fUp\"\\]\\[\"path\"\\].value=\"(upload/[0-9/]+\\.gif)\"");
        Assert.True(m.Success, r);
        Assert.Equal(gif, File.ReadAllBytes(Path.Combine(Site.SiteDir, m.Groups[1].Value)));
        // 表单名、字段名作为脚本字符串写出
        Assert.Contains("top.document[\"f Up\"][\"path\"].value=\"upload/", Upload("acad/fileupload.aspx?fn=f%20Up&tn=path", "a.gif", gif));
        Assert.Contains("上传图片的格式必须是.jpg或.gif", Upload("acad/fileupload.aspx?fn=fUp&tn=path", "a.txt", Encoding.ASCII.GetBytes("x")));
        Assert.Contains("请选择文件", Upload("acad/fileupload.aspx?fn=fUp&tn=path", null, new byte[0]));

        r = Upload("acad/inc/upFile.aspx?fn=forms.form1&tn=tbPic&js=showPic()", "b.JPG", gif);
        Assert.Matches("top.document\\[\"forms\"\\]\\[\"form1\"\\]\\[\"tbPic\"\\].value=\"upload/[0-9/]+\\.jpg\"\nparent\\[\"showPic\"\\]\\(\\)</script>", r);
        Assert.Contains("上传图片的格式必须是.jpg或.gif", Upload("acad/inc/upFile.aspx?fn=f&tn=t&js=x()", "b.png", gif));
    }
}
