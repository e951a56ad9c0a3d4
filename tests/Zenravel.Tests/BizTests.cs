// 商家名录、商家页与评论举报、搜索、关于我们、网站地图、VIP 商家子站
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

[Collection("site")]
public class BizTests
{
    static int seq;
    static string U() => DateTime.Now.ToString("HHmmssfff") + (++seq);

    // 管理员页面上的表单提交到动作页：动作完成后跳回来源页（Referer），这里不跟随跳转
    static void Act(Client admin, string url, string referer, params (string, string)[] fields)
    {
        admin.Send(url, referer, false, fields);
        Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
        Assert.EndsWith(referer, admin.Last.Headers.Location.ToString());
    }

    // 管理员添加商家分类，返回 id
    static string BizSort(Client admin, string topId, string name)
    {
        admin.Post("acad/action.aspx?s=bizsortadd", ("topid", topId), ("name", name));
        return Site.Scalar("select id from zenravel_bizsort where sortname=@p0", name).ToString();
    }

    // 注册页写入的行，再由管理员修改资料（editUser）并审核（power=0）
    static string Company(Client admin, string name, string sort, string sort1, string vip = "0", string about = "", string style = "1", bool approve = true)
    {
        string id = Site.NewMember("u" + U()).ToString();
        Act(admin, "acad/biz/action.aspx?s=editUser&id=" + id, "acad/biz/editUser.aspx?id=" + id, ("name", name), ("sort", sort), ("sort_1", sort1), ("vip", vip),
            ("about", about), ("city", "1"), ("address", "1"), ("address_1", "文三路1号"), ("phone", "0571-1"), ("tel", "138"), ("page_style", style),
            ("num", "0"), ("point", "0"), ("kill", "0"), ("todayPoint", "0"), ("reviewCount", "0"), ("vstartdate", "2024-01-01"), ("voverdate", "2030-01-01"));
        if (approve) Act(admin, "acad/biz/action.aspx?s=delUser", "acad/biz/user.aspx", ("id", id), ("a", "1"));
        return id;
    }

    static string Q(string s) => HttpUtility.UrlEncode(s, Site.Gb);
    static int Count(string page, string text) => Regex.Matches(page, Regex.Escape(text)).Count;

    [Fact]
    public void DirectoryListsApprovedCompaniesBySortAndCityWithPages()
    {
        var admin = Site.Admin(); string u = U();
        string top = BizSort(admin, "0", "名录" + u), sub = BizSort(admin, top, "名录子" + u), other = BizSort(admin, "0", "名录另" + u);
        for (int i = 0; i < 22; i++) Company(admin, "名录商家" + u + "号", "名录" + u, "名录子" + u);
        Company(admin, "未审商家" + u, "名录" + u, "名录子" + u, approve: false);
        Company(admin, "别类商家" + u, "名录另" + u, "名录另" + u);

        var c = new Client();
        string p1 = c.Get("biz/index.aspx?s1=" + top), p2 = c.Get("biz/index.aspx?s1=" + top + "&pn=2");
        Assert.Equal(21, Count(p1, "名录商家" + u));
        Assert.Equal(1, Count(p2, "名录商家" + u));
        Assert.Equal(22, Count(c.Get("biz/index.aspx?s1=" + sub + "&ct=1") + c.Get("biz/index.aspx?s1=" + sub + "&ct=1&pn=2"), "名录商家" + u));
        Assert.DoesNotContain("未审商家" + u, p1 + p2);
        Assert.DoesNotContain("别类商家" + u, p1 + p2);
        Assert.Contains("别类商家" + u, c.Get("biz/?s1=" + other));
        Assert.Contains("暂无企业", c.Get("biz/index.aspx?s1=" + top + "&ct=99999"));
    }

    [Fact]
    public void BusinessPageShowsCompanyNeighboursAndCountsVisit()
    {
        var admin = Site.Admin(); string u = U();
        BizSort(admin, "0", "商家页" + u);
        string a = Company(admin, "甲商家" + u, "商家页" + u, "商家页" + u, about: "甲的简介" + u);
        Company(admin, "乙商家" + u, "商家页" + u, "商家页" + u);
        string pending = Company(admin, "丙商家" + u, "商家页" + u, "商家页" + u, approve: false);

        var c = new Client();
        string page = c.Get("biz/show-" + a + ".html");
        Assert.Contains("甲商家" + u, page);
        Assert.Contains("甲的简介" + u, page);
        Assert.Contains("<li>电话：0571-1</li>", page);
        Assert.Contains("<li>手机：138</li>", page);
        Assert.Contains("乙商家" + u, page);
        Assert.DoesNotContain("丙商家" + u, page);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select point from zenravel_user_list where id=@p0", a)));
        c.Get("biz/show/index.aspx?id=" + a);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select point from zenravel_user_list where id=@p0", a)));
        new Client().Get("biz/show-" + a + ".html");
        Assert.Equal(2, Convert.ToInt32(Site.Scalar("select zenravel_today_Point from zenravel_user_list where id=@p0", a)));

        Assert.Contains("该商家资料正在审核中", c.Get("biz/show-" + pending + ".html"));
        c.Get("biz/show-99999999.html");
        Assert.EndsWith("/notfound.aspx", c.Last.RequestMessage.RequestUri.AbsolutePath);
    }

    [Fact]
    public void ReviewAndReportUpdateCountsAndShowOnceApproved()
    {
        var admin = Site.Admin(); string u = U();
        BizSort(admin, "0", "评论" + u);
        string id = Company(admin, "评论商家" + u, "评论" + u, "评论" + u);
        var c = new Client();
        c.Get("biz/show-" + id + ".html");
        string r = c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "1"), ("reviewContent", "好评" + u), ("validate", c.Captcha()));
        Assert.Contains("评论成功，请等待审核。", r);
        r = c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "2"), ("reviewContent", "举报" + u), ("validate", c.Captcha()));
        Assert.Contains("评论成功", r);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select zenravel_reviewcount from zenravel_user_list where id=@p0", id)));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select zenravel_kill from zenravel_user_list where id=@p0", id)));

        // qth8s5=0：未审核的评论不显示，管理员审核后显示
        Assert.DoesNotContain("好评" + u, c.Get("biz/show-" + id + ".html"));
        string rid = Site.Scalar("select id from zenravel_bizreview where reviewContent=@p0", "好评" + u).ToString();
        Act(admin, "acad/biz/action.aspx?s=delBizComments", "acad/biz/review.aspx", ("id", rid), ("a", "0"));
        string page = c.Get("biz/show-" + id + ".html");
        Assert.Contains("[评论]&nbsp;</span>好评" + u, page);
        Assert.DoesNotContain("举报" + u, page);
    }

    [Fact]
    public void ReviewWithWrongCaptchaEmptyTextOrNoSortIsRefused()
    {
        var admin = Site.Admin(); string u = U();
        BizSort(admin, "0", "拒评" + u);
        string id = Company(admin, "拒评商家" + u, "拒评" + u, "拒评" + u);
        var c = new Client();
        c.Get("biz/show-" + id + ".html");
        c.Captcha();
        Assert.Contains("alert(\"验证码错误\")", c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "1"), ("reviewContent", "错码" + u), ("validate", "x")));
        Assert.Contains("alert(\"请输入内容\")", c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "1"), ("reviewContent", ""), ("validate", c.Captcha())));
        Assert.Contains("alert(\"请选择类别\")", c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "3"), ("reviewContent", "无类" + u), ("validate", c.Captcha())));
        // 验证码用过一次即作废
        string code = c.Captcha();
        Assert.Contains("评论成功", c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "1"), ("reviewContent", "一次" + u), ("validate", code)));
        Assert.Contains("验证码错误", c.Post("biz/show-actionReview.aspx", ("id", id), ("reviewSort", "1"), ("reviewContent", "两次" + u), ("validate", code)));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_bizreview where reviewBizId=@p0", id)));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select zenravel_kill from zenravel_user_list where id=@p0", id)));
        // 未提交成功的内容留在 cookie 里，回到商家页时填回文本框
        Assert.Contains("两次" + u + "</textarea>", c.Get("biz/show-" + id + ".html"));
        // 来源地址里的引号在跳回的脚本字符串里转义
        var req = new HttpRequestMessage(HttpMethod.Post, $"http://{Site.Addr}/biz/show-actionReview.aspx") { Content = new StringContent("id=" + id, System.Text.Encoding.ASCII, "application/x-www-form-urlencoded") };
        req.Headers.TryAddWithoutValidation("Referer", $"http://{Site.Addr}/biz/show-{id}.html?t=\"x\"");
        Assert.Contains($"/biz/show-{id}.html?t=\\\"x\\\"\")", Site.Gb.GetString(new HttpClient().SendAsync(req).Result.Content.ReadAsByteArrayAsync().Result));
    }

    [Fact]
    public void SearchFindsMessagesAndCompaniesPagesAndCountsKeyword()
    {
        var admin = Site.Admin(); string u = U(), w = "搜" + u;
        BizSort(admin, "0", "搜索" + u);
        for (int i = 0; i < 16; i++) Company(admin, "搜索商家" + i + "号", "搜索" + u, "搜索" + u, about: "我们的关键词" + w);
        admin.Post("acad/action.aspx?s=sortadd", ("topid", "0"), ("name", "搜类" + u));
        string sort = Site.Scalar("select id from zenravel_sort where sortname=@p0", "搜类" + u).ToString();
        admin.Post("acad/action.aspx?s=sortadd", ("topid", sort), ("name", "搜子" + u));
        string sub = Site.Scalar("select id from zenravel_sort where sortname=@p0", "搜子" + u).ToString();
        var poster = new Client();
        poster.Post("action/index.aspx?s=postMess", ("validate", poster.Captcha()), ("u0d7su", "出租" + w), ("c", "两室一厅"), ("adminpassword", "123456"),
            ("sort", sort + "," + sub), ("tel", "13800000000"), ("address", "1"), ("overdate", "30"));

        var c = new Client();
        string m = c.Get("search/index.aspx?w=" + Q(w));
        Assert.Contains("出租<span>" + w + "</span>", m);
        Assert.DoesNotContain("搜索商家", m);
        string p1 = c.Get("search/index.aspx?s=2&w=" + Q(w)), p2 = c.Get("search/index.aspx?s=2&w=" + Q(w) + "&p=2");
        Assert.Contains("<span>16</span>", p1);
        Assert.Equal(15, Count(p1, "s_c_l_title"));
        Assert.Equal(1, Count(p2, "s_c_l_title"));
        Assert.Contains("搜索商家0号", p2);
        Assert.DoesNotContain("出租", p1);

        // 关键词：第一次搜索记入，每次搜索加一；管理员启用后作为相关搜索显示
        Assert.Equal(3, Convert.ToInt32(Site.Scalar("select zenravel_num from zenravel_keysword where zenravel_keysword=@p0", w)));
        string kid = Site.Scalar("select id from zenravel_keysword where zenravel_keysword=@p0", w).ToString();
        Assert.DoesNotContain(">" + w + "</a></li>", c.Get("search/index.aspx?w=" + Q("搜" + u.Substring(0, 5))));
        Act(admin, "acad/action.aspx?s=keywords", "acad/keywords.aspx", ("id", kid));
        Assert.Contains(">" + w + "</a></li>", c.Get("search/index.aspx?w=" + Q("搜" + u.Substring(0, 5))));
        // 搜索框里输入的百分号编码按文字对待：页面和关键词里都是编码后的文字
        Assert.DoesNotContain("<b>" + u, c.Get("search/index.aspx?w=" + Q("%3Cb%3E" + u)));
        Assert.NotNull(Site.Scalar("select id from zenravel_keysword where zenravel_keysword=@p0", "&lt;b&gt;" + u));
    }

    [Fact]
    public void AboutPageShowsWebconfigAndLinks()
    {
        var admin = Site.Admin(); string u = U();
        admin.Post("acad/action.aspx?s=addLink1", ("linkName", "友情" + u), ("linkUrl", "http://example.com/" + u));
        string page = new Client().Get("about/index.aspx");
        Assert.Contains(Site.Scalar("select qth8about from zenravel_webconfig").ToString(), page);
        Assert.Contains(Site.Scalar("select qth8Email from zenravel_webconfig").ToString(), page);
        Assert.Contains("<a href=\"http://example.com/" + u + "\" target=\"_blank\">友情" + u + "</a>", page);
        Assert.Contains("<a href=\"/about/sitemap.aspx\">网站地图</a>", page);
    }

    [Fact]
    public void SitemapShowsMessageAndBusinessSortTrees()
    {
        var admin = Site.Admin(); string u = U();
        admin.Post("acad/action.aspx?s=sortadd", ("topid", "0"), ("name", "图类" + u));
        string sort = Site.Scalar("select id from zenravel_sort where sortname=@p0", "图类" + u).ToString();
        admin.Post("acad/action.aspx?s=sortadd", ("topid", sort), ("name", "图子" + u));
        string top = BizSort(admin, "0", "图商" + u), sub = BizSort(admin, top, "图商子" + u);
        string city = Site.Scalar("select qth8City from zenravel_webconfig").ToString();
        string page = new Client().Get("about/sitemap.aspx");
        Assert.Contains(city + "图类" + u + "信息</a></h3>", page);
        Assert.Contains(city + "图类" + u + "图子" + u + "信息</a></li>", page);
        Assert.Contains("/biz/?s1=" + top + "&ct=\" target=\"_blank\">" + city + "图商" + u + "商家信息</a></h3>", page);
        Assert.Contains("/biz/?s1=" + sub + "&ct=\" target=\"_blank\">" + city + "图商子" + u + "商家信息</a></li>", page);
    }

    [Fact]
    public void SubsitePagesRelayVipMemberAndSendOthersToTishi()
    {
        var admin = Site.Admin(); string u = U();
        string sort = BizSort(admin, "0", "子站" + u);
        string vip = Company(admin, "子站商家" + u, "子站" + u, "子站" + u, vip: "1", style: "3");
        string plain = Company(admin, "普通商家" + u, "子站" + u, "子站" + u);
        var c = new Client();
        // 名录里 VIP 商家链到商家迷你站程序
        string link = Regex.Match(c.Get("biz/?s1=" + sort), "href=\"/(company/company_" + vip + "\\.html)\"").Groups[1].Value;
        Assert.Contains("company page=company id=" + vip + " ", c.Get(link));
        Assert.Contains("company page=index style=3 id=" + vip + " ", c.Get("?u=" + vip));
        // 经域名打开时，迷你站页面仍从本机取
        var h = new Client { Host = "zenravel.invalid" };
        Assert.Contains("company page=index style=3 id=" + vip + " ", h.Get("?u=" + vip));
        foreach (var p in new[] { "about", "contact", "mess" })
            Assert.Contains("company page=" + p + " style=3 id=" + vip + " ", h.Get(p + ".aspx?u=" + vip));
        Assert.Contains("company page=show style=3 id=" + vip + " mid=5", h.Get("show.aspx?u=" + vip + "&mid=5"));
        foreach (var url in new[] { "?u=" + plain, "about.aspx?u=" + plain, "contact.aspx?u=" + plain, "mess.aspx?u=99999999", "show.aspx?u=99999999&mid=5" })
        {
            c.Get(url);
            Assert.Equal("/tishi.htm", c.Last.RequestMessage.RequestUri.AbsolutePath);
        }
    }
}
