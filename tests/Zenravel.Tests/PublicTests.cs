// 前台第一部分：首页、信息列表与详情、发布信息与评论、删除信息、上传图片、关键字提示、授权提示
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class PublicTests
{
    static int n;
    static string U(string p) => p + (Environment.TickCount & 0xffff) + "n" + (n++);
    static readonly Uri Base = new Uri($"http://{Site.Addr}/");

    static int Id(string sql, object p) => Convert.ToInt32(Site.Scalar(sql, p));
    // 管理员添加一个大类、其下一个小类和一个地区
    static (int m, int s, int a, string mn, string sn) Sorts(Client adm, string mp = "类")
    {
        string m = U(mp), s = U("子"), a = U("区");
        adm.Post("acad/action.aspx?s=sortadd", ("topid", "0"), ("name", m));
        int mid = Id("select id from zenravel_sort where sortname=@p0", m);
        adm.Post("acad/action.aspx?s=sortadd", ("topid", mid.ToString()), ("name", s));
        adm.Post("acad/action.aspx?s=cityadd", ("topid", "0"), ("name", a));
        return (mid, Id("select id from zenravel_sort where sortname=@p0", s), Id("select id from zenravel_city where qth8Name=@p0", a), m, s);
    }
    // 从发布表单页提交信息
    static string Post(Client c, (int m, int s, int a, string, string) k, string title, string price = "500", string content = "内容文字", string captcha = null)
    {
        string form = $"post.aspx?s={k.m},{k.s}";
        c.Get(form);
        return c.Send("action/index.aspx?s=postMess", form, true, ("sort", $"{k.m},{k.s}"), ("u0d7su", title), ("c", content), ("price", price),
            ("address", k.a.ToString()), ("address1", "文三路"), ("overdate", "30"), ("name", "张三"), ("tel", "13900001111"), ("phone", ""), ("qq", ""),
            ("pic", ""), ("adminpassword", "pass123"), ("validate", captcha ?? c.Captcha()));
    }
    static int MessId(string title) => Id("select id from zenravel_mess where title=@p0", title);
    static void Mess(Client adm, int id, string a) => adm.Send("acad/action.aspx?s=mess", "acad/mess.aspx", true, ("id", id.ToString()), ("a", a), ("day", "7"));
    static string Link(int id) => $"href=\"/{id}.html\"";

    [Fact]
    public void HomeShowsApprovedMessagesAndVotesPinAMessage()
    {
        var adm = Site.Admin(); var k = Sorts(adm); var c = new Client();
        string t1 = U("甲"), t2 = U("乙");
        Post(c, k, t1); Post(c, k, t2);
        int id1 = MessId(t1), id2 = MessId(t2);
        Assert.DoesNotContain(Link(id1), new Client().Get(""));
        Mess(adm, id1, "1"); Mess(adm, id2, "1");
        string home = new Client().Get("");
        Assert.Contains(Link(id1), home);
        Assert.True(home.IndexOf(Link(id2)) < home.IndexOf(Link(id1)));

        int need = Id("select qth8s2 from zenravel_webconfig", 0);
        var voter = new Client();
        Assert.Contains("您成功支持了信息“" + t1, voter.Get("?" + id1));
        Assert.Contains("您已经支持过了", voter.Get("?" + id1));
        for (int i = 2; i < need; i++) new Client().Get("?" + id1);
        Assert.Contains("已经成功置顶一周", new Client().Get("?" + id1));
        Assert.Equal(1, Id("select topstate from zenravel_mess where id=@p0", id1));
        home = new Client().Get("");
        Assert.True(home.IndexOf(Link(id1)) < home.IndexOf(Link(id2)));

        c.Get("?u=98765432");
        Assert.Equal("/tishi.htm", c.Path);
    }

    [Fact]
    public void OtherHomeLayoutShowsMessagesAndSortTemplate()
    {
        var adm = Site.Admin(); var k = Sorts(adm); string t = U("丙");
        Post(new Client(), k, t); Mess(adm, MessId(t), "1");
        // 大类名称长到占满一行时仍列出信息
        var kl = Sorts(adm, "很长的大类名称很长的"); string tl = U("丁");
        Post(new Client(), kl, tl); Mess(adm, MessId(tl), "1");
        string page = new Client().Get("index_1.aspx");
        Assert.Contains(Link(MessId(t)), page);
        Assert.Contains("[" + k.mn + "]", page);
        Assert.Contains("[" + kl.mn + "]", page);
        Assert.Contains(Link(MessId(tl)), page);
        Assert.Contains("class=\"sortlist\"", page);
    }

    [Fact]
    public void ListFiltersBySortCityAndPriceWithPinnedFirst()
    {
        var adm = Site.Admin(); var k = Sorts(adm); var k2 = Sorts(adm); var c = new Client();
        string tp = U("顶"), ta = U("甲"), tb = U("乙");
        Post(c, k, tp, "50000"); Post(c, k, ta, "500"); Post(c, k2, tb, "5000");
        int p = MessId(tp), a = MessId(ta), b = MessId(tb);
        foreach (int id in new[] { p, a, b }) Mess(adm, id, "1");
        Mess(adm, p, "2");

        string sub = c.Get($"s{k.s}.html");
        Assert.Contains(Link(a), sub); Assert.DoesNotContain(Link(b), sub);
        Assert.True(sub.IndexOf(Link(p)) < sub.IndexOf(Link(a)));
        string main = c.Get($"s{k.m}_a0_m0_p1.html");
        Assert.Contains(Link(p), main); Assert.Contains(Link(a), main); Assert.DoesNotContain(Link(b), main);
        string city = c.Get($"s0_a{k2.a}_m0_p1.html");
        Assert.Contains(Link(b), city); Assert.DoesNotContain(Link(a), city);
        string money = c.Get($"s{k.m}_a0_m100,1000_p1.html");
        Assert.Contains(Link(a), money); Assert.DoesNotContain(Link(p), money);

        Assert.Contains("class=\"messbox", sub);
        c.Cookies.Add(Base, new Cookie("displaytype", "1"));
        sub = c.Get($"s{k.s}.html");
        Assert.Contains("class=\"mbl", sub); Assert.DoesNotContain("class=\"messbox", sub);
        Assert.Contains("<img src=\"/images/ding.gif\" />", sub);
        // 页面链接的图片都在
        foreach (var img in new[] { "images/ding.gif", "images/cha.gif", "images/nopic.gif", "biz/images/vip.gif", "acad/images/up.gif", "acad/images/down.gif", "user/images/up.gif", "user/images/down.gif" })
        {
            c.Get(img);
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
        }
    }

    [Fact]
    public void DetailShowsMessageAndOnlyApprovedReviews()
    {
        var adm = Site.Admin(); var k = Sorts(adm); var c = new Client(); string t = U("详");
        Post(c, k, t, "0", "详细内容ABC");
        int id = MessId(t);
        string r1 = U("好评"), r2 = U("差评");
        c.Get(id + ".html"); c.Post("action/index.aspx?s=postReview", ("id", id.ToString()), ("content", r1), ("validate", c.Captcha()));
        c.Get(id + ".html"); c.Post("action/index.aspx?s=postReview", ("id", id.ToString()), ("content", r2), ("validate", c.Captcha()));
        int rid = Id("select id from zenravel_review where content=@p0", r1);
        adm.Post("acad/action.aspx?s=delComments", ("id", rid.ToString()), ("a", "0"));

        string page = new Client().Get(id + ".html");
        Assert.Contains("<h1>" + t + "</h1>", page);
        Assert.Contains("详细内容ABC", page);
        Assert.Contains("面议", page);
        Assert.Contains(k.mn, page); Assert.Contains(k.sn, page);
        Assert.Contains(r1, page); Assert.DoesNotContain(r2, page);

        c.Get("987654321.html");
        Assert.Equal("/notfound.aspx", c.Path);
    }

    [Fact]
    public void PostingChecksTitleAndCaptchaThenStoresMessage()
    {
        var adm = Site.Admin(); var k = Sorts(adm); var c = new Client();
        Assert.Contains($"post.aspx?s={k.m},{k.s}", c.Get("postsort.aspx"));
        string form = c.Get($"post.aspx?s={k.m},{k.s}");
        Assert.Contains(k.mn + " &gt; " + k.sn, form);
        Assert.Contains("/inc/validate.aspx?", form);

        string back = Post(c, k, "", content: "保留的内容");
        Assert.Contains("请输入50字以内的标题！", back);
        Assert.DoesNotContain("pass123", c.Cookies.GetCookies(Base)["zenravel"].Value); // 管理密码不留在 cookie 里
        Assert.Contains("保留的内容", back);
        Assert.Contains("name=\"u0d7su\"", back);
        string t = U("发");
        back = Post(c, k, t, captcha: "abcd");
        Assert.Contains("验证码错误！", back);
        Assert.Contains("value=\"" + t + "\"", back);
        Assert.Equal(0, Id("select count(*) from zenravel_mess where title=@p0", t));

        string ok = Post(c, k, t);
        int id = MessId(t);
        Assert.Contains($"/?{id}", ok);
        Assert.Contains("<strong>" + Site.Scalar("select qth8s2 from zenravel_webconfig") + "</strong>", ok);
        Assert.Equal(k.sn, Site.Scalar("select sortname1 from zenravel_mess where id=@p0", id));
        string md5 = Site.Md5_16("pass123");
        Assert.Equal(md5, Site.Scalar("select adminpassword from zenravel_mess where id=@p0", id));
        Assert.Equal(1, Id("select count(*) from zenravel_keysword where zenravel_keysword=@p0", t));
    }

    [Fact]
    public void ReviewChecksCaptchaAndContentAndCountsReviews()
    {
        var k = Sorts(Site.Admin()); var c = new Client(); string t = U("评");
        Post(c, k, t); int id = MessId(t); string sid = id.ToString();
        c.Get(id + ".html");
        Assert.Contains("验证码错误！", c.Post("action/index.aspx?s=postReview", ("id", sid), ("content", "不错"), ("validate", "zz")));
        c.Get(id + ".html");
        Assert.Contains("请输入1000字以内的评论信息！", c.Post("action/index.aspx?s=postReview", ("id", sid), ("content", ""), ("validate", c.Captcha())));
        Assert.Equal(0, Id("select count(*) from zenravel_review where mid=@p0", id));
        c.Get(id + ".html");
        Assert.Contains("评论成功", c.Post("action/index.aspx?s=postReview", ("id", sid), ("content", "不错"), ("validate", c.Captcha())));
        Assert.Equal(1, Id("select comment from zenravel_mess where id=@p0", id));
        // 来源地址里的引号在跳回的脚本字符串里转义
        var req = new HttpRequestMessage(HttpMethod.Post, $"http://{Site.Addr}/action/index.aspx?s=postReview") { Content = new StringContent("id=" + sid, Encoding.ASCII, "application/x-www-form-urlencoded") };
        req.Headers.TryAddWithoutValidation("Referer", $"http://{Site.Addr}/{id}.html?t=\"x\"");
        Assert.Contains($"/{id}.html?t=\\\"x\\\"\")", Site.Gb.GetString(new HttpClient().SendAsync(req).Result.Content.ReadAsByteArrayAsync().Result));
    }

    [Fact]
    public void DeleteNeedsThePostingPassword()
    {
        var k = Sorts(Site.Admin()); var c = new Client(); string t = U("删");
        Post(c, k, t); int id = MessId(t);
        Assert.Contains("请输入密码！", c.Get($"delinfo/index.aspx?id={id}"));
        Assert.Contains("密码错误", c.Post($"delinfo/index.aspx?id={id}", ("pass", "wrong99")));
        Assert.Equal(1, Id("select count(*) from zenravel_mess where id=@p0", id));
        Assert.Contains("信息删除成功！", c.Post($"delinfo/index.aspx?id={id}", ("pass", "pass123")));
        Assert.Equal(0, Id("select count(*) from zenravel_mess where id=@p0", id));
    }

    static string Upload(string name, byte[] data) =>
        new Client().Upload("upload/action/index.aspx?tn=pic&fn=postform&dn=upok", null, "imageFileUpLoad", name, data, ("actionUpLoad", "upload"));

    [Fact]
    public void UploadTakesJpgOrGifWithinTheLimit()
    {
        string ok = Upload("a.gif", Encoding.ASCII.GetBytes("GIF89a-picture"));
        var m = Regex.Match(ok, "top.document\\[\"postform\"\\]\\[\"pic\"\\].value=\"(upload/[^\"]+\\.gif)\"");
        Assert.True(m.Success, ok);
        Assert.Contains("top[\"upok\"]()", ok);
        Assert.True(File.Exists(Path.Combine(Site.SiteDir, m.Groups[1].Value)));
        Assert.Contains("上传图片的格式必须是.jpg或.gif", Upload("a.png", new byte[10]));
        int kb = Id("select qth8s6 from zenravel_webconfig", 0);
        Assert.Contains("上传图片必需小于", Upload("big.jpg", new byte[(kb + 1) * 1024]));
        // 大小设置为空时按默认的 1024K
        Site.Exec("update zenravel_webconfig set qth8s6=NULL");
        try { Assert.Contains("top[\"upok\"]()", Upload("c.gif", Encoding.ASCII.GetBytes("GIF89a-picture"))); }
        finally { Site.Exec("update zenravel_webconfig set qth8s6=@p0", kb); }
    }

    [Fact]
    public void KeywordSuggestionsListPrefixThenContained()
    {
        var k = Sorts(Site.Admin()); var c = new Client(); string w = U("Kw").Replace("n", "x");
        Post(c, k, "房" + w); Post(c, k, w + "房子");
        // 页头搜索框输入时用 escape() 请求提示
        Assert.Contains("\"/qth8ajax.aspx?s=\"+escape(w.value)", c.Get("list.aspx"));
        var raw = new Uri($"http://{Site.Addr}/qth8ajax.aspx?s=%u623F{w}", new UriCreationOptions { DangerousDisablePathAndQueryCanonicalization = true });
        Assert.Contains("<text>房" + w + "</text>", Site.Gb.GetString(new System.Net.Http.HttpClient().GetByteArrayAsync(raw).Result));
        string xml = new Client().Get("qth8ajax.aspx?s=" + w);
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"gb2312\"?><root>", xml);
        Assert.Contains("<message id=\"1\"><text>" + w + "房子</text></message><message id=\"2\"><text>房" + w + "</text></message>", xml);
        Assert.Equal("<?xml version=\"1.0\" encoding=\"gb2312\"?><root></root>", new Client().Get("qth8ajax.aspx?s=" + w + "none"));
    }

    [Fact]
    public void HostNameWithoutLicenceShowsNoticeButIpDoesNot()
    {
        const string notice = "您正在使用的是Zenravel分类信息系统(未授权)";
        Assert.Contains(notice, new Client { Host = "localhost" }.Get("list.aspx"));
        Assert.DoesNotContain(notice, new Client().Get("list.aspx"));
    }
}
