// 会员中心：评价回复、留言、友情链接、域名、VIP 信息、修改密码，以及登录与 VIP 检查
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class UserCentreTests
{
    // 建一个会员：写入注册页会写的那一行
    static (string name, int id) NewMember(string pw = "secret1")
    {
        string name = "m" + Guid.NewGuid().ToString("N").Substring(0, 10);
        return (name, Site.NewMember(name, pw));
    }

    static Client Login(string name, string pw = "secret1")
    {
        var c = new Client();
        c.Post("login/index.aspx?jump=%2fuser%2fvip.aspx", ("userName", name), ("passWord", pw));
        Assert.Contains("qth8User", c.Cookies.GetCookieHeader(new Uri($"http://{Site.Addr}/")));
        return c;
    }

    // 管理员在“编辑企业”里把会员设为 VIP（提交 action.aspx?s=editUser 读取的全部字段）
    static void MakeVip(int id, string company, string domain = "", string vstart = "2026-01-01", string vover = "2027-12-31")
    {
        var admin = Site.Admin();
        string form = "num=0&email=&tel=&about=&phone=&name=" + company + "&address=&address_1=&sort_1=&sort_2=&pic=&top_pic=&bg_pic=&url=&page_style=0&city=&faxes=&keysWord=&sort=&point=0&kill=0&todayPoint=0&reviewCount=0"
            + "&domain=" + domain + "&domainDate=2027-06-30&vip=1&video=&link=&vstartdate=" + vstart + "&voverdate=" + vover;
        admin.Send("acad/biz/action.aspx?s=editUser&id=" + id, "acad/biz/editUser.aspx?id=" + id, false, form.Split('&').Select(f => (f.Split('=')[0], f.Split('=')[1])).ToArray());
        Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
        Assert.Equal("1", Site.Scalar("select zenravel_vip from zenravel_user_list where id=@p0", id).ToString());
    }

    [Fact]
    public void ReviewsOfMyCompanyAreListedAndReplied()
    {
        var (name, id) = NewMember();
        var (_, other) = NewMember();
        foreach (var (content, sort, biz) in new[] { ("货品很好发货快" + id, 1, id), ("价格虚高" + id, 2, id), ("别家的评论" + id, 1, other) })
            Site.Exec("insert into zenravel_bizreview(reviewContent,reviewIp,reviewSort,reviewBizId) values(@p0,'10.0.0.5',@p1,@p2)", content, sort, biz);
        int rid = Convert.ToInt32(Site.Scalar("select id from zenravel_bizreview where reviewContent=@p0", "货品很好发货快" + id));
        int otherRid = Convert.ToInt32(Site.Scalar("select id from zenravel_bizreview where reviewContent=@p0", "别家的评论" + id));
        var c = Login(name);

        string list = c.Get("user/review.aspx");
        Assert.Contains("<strong>评论：</strong>货品很好发货快" + id, list);
        Assert.Contains("<strong>举报：</strong>价格虚高" + id, list);
        Assert.Contains("您还没有回复这条评论", list);
        Assert.DoesNotContain("别家的评论", list);

        string form = c.Send("user/actionRevert.aspx?id=" + rid, "user/review.aspx", false);
        Assert.Contains("货品很好发货快" + id, form);
        string after = c.Post("user/actionRevert.aspx?id=" + rid, Client.Hidden(form).Append(("reviewRevert", "谢谢您的支持")).Append(("reviewSubmit", "回复")).ToArray());
        Assert.Equal("/user/review.aspx", c.Path);
        Assert.Contains("<strong>回复：</strong>谢谢您的支持", after);
        Assert.Equal("谢谢您的支持", Site.Scalar("select reviewRevert from zenravel_bizreview where id=@p0", rid));

        // 别家的评价不能回复；不是从本站点进来的请求回到登录页
        Assert.Contains("没有这条评论", c.Send("user/actionRevert.aspx?id=" + otherRid, "user/review.aspx", false));
        foreach (var r in new[] { "http://elsewhere.example/", "http://" + Site.Addr + ".example/", "http://a/" })
        {
            c.Send("user/actionRevert.aspx?id=" + rid, r, false);
            Assert.Equal("/login/", c.Last.Headers.Location?.ToString());
        }
        // 本站经 https 打开的页面也算本站来源
        Assert.Contains("货品很好发货快" + id, c.Send("user/actionRevert.aspx?id=" + rid, "https://" + Site.Addr + "/user/review.aspx", false));
    }

    [Fact]
    public void GuestbookMessagesAreListedAndDeleted()
    {
        var (name, id) = NewMember();
        var (_, other) = NewMember();
        MakeVip(id, "GuestCo");
        foreach (var (mess, uid) in new[] { ("请问有货吗" + id, id), ("能否批发" + id, id), ("给别家的留言" + id, other), ("<b>现货</b>" + id, id) })
            Site.Exec("insert into zenravel_user_mess(uid,mess,ip,msdate) values(@p0,@p1,'10.0.0.9',@p2)", uid, mess, DateTime.Now);
        int mid = Convert.ToInt32(Site.Scalar("select id from zenravel_user_mess where mess=@p0", "能否批发" + id));
        int otherMid = Convert.ToInt32(Site.Scalar("select id from zenravel_user_mess where mess=@p0", "给别家的留言" + id));
        var c = Login(name);

        string list = c.Get("user/liuyan.aspx");
        Assert.Contains("请问有货吗" + id, list);
        Assert.Contains("能否批发" + id, list);
        Assert.Contains("action.aspx?s=delly&id=" + mid, list);
        Assert.DoesNotContain("给别家的留言", list);
        Assert.Contains("&lt;b&gt;现货&lt;/b&gt;" + id, list); // 访客留言按文字显示

        c.Send("user/action.aspx?s=delly&id=" + mid, "user/liuyan.aspx", false);
        c.Send("user/action.aspx?s=delly&id=" + otherMid, "user/liuyan.aspx", false);
        list = c.Get("user/liuyan.aspx");
        Assert.DoesNotContain("能否批发" + id, list);
        Assert.Contains("请问有货吗" + id, list);
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_user_mess where id=@p0", mid)));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_user_mess where id=@p0", otherMid)));
    }

    [Fact]
    public void LinksAreAddedMovedAndDeleted()
    {
        var (name, id) = NewMember();
        MakeVip(id, "LinkCo");
        var c = Login(name);
        foreach (var (n, u) in new[] { ("新浪", "http://s1.example.com"), ("搜狐", "http://s2.example.com"), ("网易", "http://s3.example.com") })
            c.Post("user/action.aspx?s=addLink", ("linkName", n), ("linkUrl", u));
        c.Post("user/action.aspx?s=addLink", ("linkName", ""), ("linkUrl", "http://empty.example.com"));
        string Order() => string.Join(",", Regex.Matches(c.Get("user/link.aspx"), "<tr><td>([^<]*)</td>").Select(m => m.Groups[1].Value));

        string page = c.Get("user/link.aspx");
        Assert.Contains("<a href=\"http://s1.example.com\" target=\"_blank\">", page);
        Assert.DoesNotContain("empty.example.com", page);
        Assert.Equal("网易,搜狐,新浪", Order());
        c.Send("user/action.aspx?s=linkUp&id=1", "user/link.aspx", false);
        Assert.Equal("搜狐,网易,新浪", Order());
        c.Send("user/action.aspx?s=linkDown&id=1", "user/link.aspx", false);
        Assert.Equal("搜狐,新浪,网易", Order());
        c.Send("user/action.aspx?s=delLink&id=0", "user/link.aspx", false);
        Assert.Equal("新浪,网易", Order());
        Assert.DoesNotContain("搜狐", (string)Site.Scalar("select zenravel_Link from zenravel_user_list where id=@p0", id));
        // 不是 http(s) 或站内的地址不做链接；删除末尾空项或越界的序号不改动其余链接
        c.Post("user/action.aspx?s=addLink", ("linkName", "空白"), ("linkUrl", "about:blank"));
        Assert.Contains("<a href=\"#\" target=\"_blank\">about:blank</a>", c.Get("user/link.aspx"));
        foreach (var i in new[] { "3", "9", "-1" })
        {
            c.Send("user/action.aspx?s=delLink&id=" + i, "user/link.aspx", false);
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
        }
        Assert.Equal("空白,新浪,网易", Order());
    }

    [Fact]
    public void DomainPageShowsBoundDomains()
    {
        var (name, id) = NewMember();
        MakeVip(id, "DomainCo", "www.domainco.com,domainco.net");
        string page = Login(name).Get("user/domain.aspx");
        Assert.Contains("<a href=\"http://www.domainco.com\" target=\"_blank\">www.domainco.com</a>", page);
        Assert.Contains("<a href=\"http://domainco.net\" target=\"_blank\">domainco.net</a>", page);
        Assert.Contains(">" + name + ".", page);
        Assert.Contains("2027/6/30", page);
    }

    [Fact]
    public void NonVipMemberIsSentToVipPageUntilAdminMakesHimVip()
    {
        var (name, id) = NewMember();
        var c = Login(name);
        foreach (var p in new[] { "liuyan", "link", "domain", "vipcode" })
        {
            string page = c.Get("user/" + p + ".aspx");
            Assert.Equal("/user/vip.aspx", c.Path);
            Assert.Contains("此功能只对VIP会员开放", page);
        }
        Assert.Contains("没有信息", c.Get("user/review.aspx"));  // 评价管理不要求 VIP

        MakeVip(id, "VipCo", vstart: "2026-03-01", vover: "2028-02-29");
        string info = c.Get("user/vipcode.aspx");
        Assert.Equal("/user/vipcode.aspx", c.Path);
        Assert.Contains("<td class=\"name\">VipCo</td>", info);
        Assert.Contains("<td class=\"username\">" + name + "</td>", info);
        Assert.Contains("<td class=\"vipdate1\">2026-03-01</td>", info);
        Assert.Contains("<td class=\"vipdate2\">2028-02-29</td>", info);
        foreach (var p in new[] { "liuyan", "link", "domain" })
        {
            c.Get("user/" + p + ".aspx");
            Assert.Equal("/user/" + p + ".aspx", c.Path);
        }
    }

    [Fact]
    public void ChangePasswordChecksOldLengthAndMatchThenLogsOut()
    {
        var (name, id) = NewMember("oldpass1");
        var c = Login(name, "oldpass1");
        string Change(string o, string n1, string n2) =>
            c.PostBack("user/changePassWord.aspx", ("oldPassword", o), ("newPassword", n1), ("newPassword1", n2), ("action_change", "修改密码"));

        Assert.Contains("旧密码错误", Change("wrongpw", "newpass1", "newpass1"));
        Assert.Contains("新密码为6－16位", Change("oldpass1", "abc", "abc"));
        Assert.Contains("确认密码和新密码不相同", Change("oldpass1", "newpass1", "newpass2"));
        Assert.Equal(Site.Md5_16("oldpass1"), Site.Scalar("select zenravel_pass_word from zenravel_user_list where id=@p0", id));

        Change("oldpass1", "newpass1", "newpass1");
        Assert.Equal(Site.Md5_16("newpass1"), Site.Scalar("select zenravel_pass_word from zenravel_user_list where id=@p0", id));
        c.Get("user/review.aspx");
        Assert.StartsWith("/login/", c.Path);
        Login(name, "newpass1");
    }

    [Fact]
    public void EveryPageNeedsTheMemberLogin()
    {
        var c = new Client();
        foreach (var p in new[] { "review", "liuyan", "link", "domain", "vipcode", "vip", "changePassWord" })
        {
            c.Get("user/" + p + ".aspx");
            Assert.StartsWith("/login/", c.Path);
        }
        var (_, id) = NewMember();
        Site.Exec("insert into zenravel_user_mess(uid,mess,ip,msdate) values(@p0,@p1,'10.0.0.9',@p2)", id, "无登录删除" + id, DateTime.Now);
        int mid = Convert.ToInt32(Site.Scalar("select id from zenravel_user_mess where mess=@p0", "无登录删除" + id));
        c.Send("user/action.aspx?s=delly&id=" + mid, "user/liuyan.aspx", false);
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_user_mess where id=@p0", mid)));
    }
}
