// 后台 /acad/：登录退出、首页、管理员帐号、网站设置、广告、导航链接、地区
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class AcadTests
{
    // 像浏览器一样提交页面上的表单：带上所有输入框、文本域、选中的复选框和单选框，再改写 set 中的字段（值为 null 表示不提交）
    static string Submit(Client c, string url, params (string, string)[] set)
    {
        string page = c.Get(url);
        var f = new List<(string, string)>();
        foreach (Match m in Regex.Matches(page, "<input[^>]*>"))
        {
            string t = m.Value, type = Attr(t, "type") ?? "text", name = Attr(t, "name"), value = Attr(t, "value");
            if (name == null || type == "submit" || type == "button") continue;
            if ((type == "checkbox" || type == "radio") && !t.Contains("checked")) continue;
            f.Add((name, value ?? (type == "checkbox" ? "on" : "")));
        }
        foreach (Match m in Regex.Matches(page, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>([\\s\\S]*?)</textarea>"))
            f.Add((m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));
        f.RemoveAll(x => set.Any(s => s.Item1 == x.Item1));
        f.AddRange(set.Where(s => s.Item2 != null));
        return c.Post(url, f.ToArray());
    }
    static string Attr(string tag, string name) { var m = Regex.Match(tag, " " + name + "=\"([^\"]*)\""); return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null; }

    [Fact]
    public void LoginGuardsEveryPageAndActionAndLogoutEndsTheSession()
    {
        var guest = new Client();
        foreach (var p in new[] { "index.aspx", "password.aspx", "config.aspx", "ad.aspx", "link.aspx", "link1.aspx", "city.aspx", "sort.aspx", "bizsort.aspx",
            "mess.aspx", "edit.aspx?id=1", "comments.aspx", "keywords.aspx", "fileupload.aspx", "biz/user.aspx", "biz/editUser.aspx?id=1", "biz/review.aspx",
            "biz/liuyan.aspx", "biz/chanpin.aspx", "biz/chanpinxiugai.aspx?id=1", "biz/picManage.aspx", "biz/action.aspx?s=delUser1" })
        {
            Assert.Contains("name=\"ps\"", guest.Get("acad/" + p));
            Assert.Equal("/acad/login.aspx", guest.Path);
        }
        // 未登录时的操作不生效
        string tag = "guest" + Guid.NewGuid().ToString("N").Substring(0, 6);
        guest.Post("acad/action.aspx?s=addLink", ("linkName", tag), ("linkUrl", "http://x/"));
        Assert.DoesNotContain(tag, (string)Site.Scalar("select top 1 qth8Link from zenravel_webconfig"));
        Site.Exec("insert zenravel_sort(sortid,sortname,sortorder) values(0,@p0,0)", tag);
        int s = Convert.ToInt32(Site.Scalar("select id from zenravel_sort where sortname=@p0", tag));
        Assert.DoesNotContain("删除成功", guest.Send($"acad/action.aspx?s=sortdel&id={s}", "acad/sort.aspx", false));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_sort where id=@p0", s)));

        var c = Site.Admin();
        Assert.Contains("服务器信息", c.Get("acad/index.aspx"));
        Assert.Equal("/acad/index.aspx", c.Path);
        Assert.Contains("alert(\"退出成功\")", c.Get("acad/action.aspx?s=quit"));
        c.Get("acad/config.aspx");
        Assert.Equal("/acad/login.aspx", c.Path);
    }

    [Fact]
    public void DashboardShowsServerAndTheSixCounts()
    {
        string page = Site.Admin().Get("acad/index.aspx");
        Assert.Contains($"<td>{Site.Addr}</td>", page);
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        var counts = new (string, string)[] {
            ("messCount", "select count(*) from zenravel_mess"),
            ("messToday", $"select count(*) from zenravel_mess where date>'{today}'"),
            ("messPower", "select count(*) from zenravel_mess where power=0"),
            ("companyCount", "select count(*) from zenravel_user_list"),
            ("companyToday", $"select count(*) from zenravel_user_list where zenravel_date>'{today}'"),
            ("companyPower", "select count(*) from zenravel_user_list where power=1") };
        foreach (var (id, sql) in counts)
            Assert.Contains($"<td id=\"{id}\">{Site.Scalar(sql)}</td>", page);
    }

    [Fact]
    public void PasswordPageChecksAndChangesTheAccount()
    {
        string md5Admin = "7a57a5a743894a0e";
        try
        {
            var c = Site.Admin();
            Assert.Contains("value=\"admin\"", c.Get("acad/password.aspx"));
            string page = Submit(c, "acad/password.aspx", ("tPassWord", ""), ("tPassWord1", ""), ("bnRePassWord", "修改"));
            Assert.Contains("alert(\"密码不能为空!\")", page);
            page = Submit(c, "acad/password.aspx", ("tPassWord", "abc123"), ("tPassWord1", "abc124"), ("bnRePassWord", "修改"));
            Assert.Contains("alert(\"两次密码不同，请重新输入！\")", page);
            Assert.Equal(md5Admin, Site.Scalar("select password from zenravel_admin where username='admin'"));

            page = Submit(c, "acad/password.aspx", ("tUserName", "boss7"), ("tPassWord", "s3cr&t"), ("tPassWord1", "s3cr&t"), ("bnRePassWord", "修改"));
            Assert.Contains("修改成功！请退出重新登录", page);
            Assert.Contains("登录失败", new Client().Post("acad/login.aspx", ("us", "admin"), ("ps", "admin")));
            var b = Site.Admin("boss7", "s3cr&t");
            Assert.Contains("修改成功", Submit(b, "acad/password.aspx", ("tUserName", "admin"), ("tPassWord", "admin"), ("tPassWord1", "admin"), ("bnRePassWord", "修改")));
            Site.Admin();
        }
        finally { Site.Exec("update zenravel_admin set username='admin', password=@p0", md5Admin); }
    }

    [Fact]
    public void ConfigAndAdsSaveAndShow()
    {
        var c = Site.Admin();
        string oldName = (string)Site.Scalar("select top 1 qth8Name from zenravel_webconfig");
        string oldS1 = Site.Scalar("select top 1 qth8s1 from zenravel_webconfig").ToString();
        string name = "测试站" + Guid.NewGuid().ToString("N").Substring(0, 5);
        try
        {
            Assert.Contains("alert(\"修改成功!\")", Submit(c, "acad/config.aspx", ("name", name), ("tel", "023-7654321"), ("btPost", "保存")));
            string login = new Client().Get("login/");
            Assert.Contains($"<title>会员登录 - {name}</title>", login);
            Assert.Contains("023-7654321", login);
            Assert.Contains($">{name}</a>", login.Substring(login.IndexOf("class=\"foot\"")));
            Assert.Contains($"value=\"{name}\"", c.Get("acad/config.aspx"));
            Assert.Equal(oldS1, Site.Scalar("select top 1 qth8s1 from zenravel_webconfig").ToString());
        }
        finally { Submit(c, "acad/config.aspx", ("name", oldName), ("btPost", "保存")); }
        Assert.Contains($"<title>会员登录 - {oldName}</title>", new Client().Get("login/"));

        string ad = "<a href=\"http://ad.example/\">广告" + name + "</a>";
        Assert.Contains("alert(\"修改成功!\")", Submit(c, "acad/ad.aspx", ("ad7", ad), ("btPost", "保存")));
        Assert.Equal(ad, Site.Scalar("select top 1 qth8ad7 from zenravel_webconfig"));
        Assert.Contains(WebUtility.HtmlEncode(ad), c.Get("acad/ad.aspx"));
    }

    // 链接列表页上的名称，按显示顺序
    static List<string> Names(Client c, string page) =>
        Regex.Matches(c.Get(page), "<tr><td>([^<]*)</td><td><a href=").Cast<Match>().Select(m => m.Groups[1].Value).ToList();

    [Theory]
    [InlineData("link.aspx", "addLink", "linkUp", "linkDown", "delLink", "qth8Link")]
    [InlineData("link1.aspx", "addLink1", "link1Up", "link1Down", "delLink1", "qth8Link1")]
    public void LinksAddMoveAndDelete(string page, string add, string up, string down, string del, string col)
    {
        var c = Site.Admin();
        string t = Guid.NewGuid().ToString("N").Substring(0, 5);
        string a = "甲" + t, b = "乙" + t, d = "丙" + t;
        foreach (var n in new[] { a, b, d })
            c.Post("acad/action.aspx?s=" + add, ("linkName", n), ("linkUrl", "http://links.example/" + n));
        c.Post("acad/action.aspx?s=" + add, ("linkName", ""), ("linkUrl", "http://empty.example/"));
        Assert.Equal("/acad/" + page, c.Path);
        Assert.DoesNotContain("empty.example", (string)Site.Scalar($"select top 1 {col} from zenravel_webconfig"));
        var names = Names(c, "acad/" + page);
        int i = names.IndexOf(a);
        Assert.Equal(new[] { a, b, d }, names.Skip(i).Take(3));
        Assert.Contains($"<a href=\"http://links.example/{a}\" target=\"_blank\">{a}</a>", (string)Site.Scalar($"select top 1 {col} from zenravel_webconfig"));

        c.Get($"acad/action.aspx?s={up}&id={i + 2}");     // 丙 上移
        Assert.Equal(new[] { a, d, b }, Names(c, "acad/" + page).Skip(i).Take(3));
        c.Get($"acad/action.aspx?s={down}&id={i}");       // 甲 下移
        Assert.Equal(new[] { d, a, b }, Names(c, "acad/" + page).Skip(i).Take(3));
        for (int k = 0; k < 3; k++) c.Get($"acad/action.aspx?s={del}&id={i}");
        names = Names(c, "acad/" + page);
        Assert.DoesNotContain(a, names); Assert.DoesNotContain(b, names); Assert.DoesNotContain(d, names);
    }

    [Fact]
    public void CitiesAddEditMoveAndDelete()
    {
        var c = Site.Admin();
        string t = Guid.NewGuid().ToString("N").Substring(0, 5);
        int Id(string n) => Convert.ToInt32(Site.Scalar("select id from zenravel_city where qth8Name=@p0", n));
        Assert.Contains("alert(\"添加成功！\")", c.Post("acad/action.aspx?s=cityadd", ("topid", "0"), ("name", "北区" + t)));
        c.Post("acad/action.aspx?s=cityadd", ("topid", "0"), ("name", "南区" + t));
        int n = Id("北区" + t), s = Id("南区" + t);
        c.Post("acad/action.aspx?s=cityadd", ("topid", n.ToString()), ("name", "街道" + t));
        int k = Id("街道" + t);
        string page = c.Get("acad/city.aspx");
        Assert.Contains($"<option value=\"{n}\">北区{t}</option>", page);
        Assert.True(page.IndexOf("南区" + t) < page.IndexOf("北区" + t) && page.IndexOf("北区" + t) < page.IndexOf("街道" + t));
        Assert.Contains($"onclick=\"edit('{k}')\"", page);

        // 上移/下移按 Referer 返回，测试客户端的 Post 带着 Referer
        Assert.Contains("window.location.replace", c.Post($"acad/action.aspx?s=cityup&id={n}"));
        page = c.Get("acad/city.aspx");
        Assert.True(page.IndexOf("北区" + t) < page.IndexOf("南区" + t));
        c.Post($"acad/action.aspx?s=citydown&id={n}");
        page = c.Get("acad/city.aspx");
        Assert.True(page.IndexOf("南区" + t) < page.IndexOf("北区" + t));

        Assert.Contains("alert(\"修改成功！\")", c.Post("acad/action.aspx?s=cityedit", ("id", s.ToString()), ("name", "南城" + t)));
        Assert.Contains($"value=\"南城{t}\"", c.Get("acad/city.aspx"));

        Assert.Contains("alert(\"删除成功！\")", c.Get($"acad/action.aspx?s=citydel&id={n}"));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_city where id=@p0 or id=@p1", n, k)));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_city where id=@p0", s)));
    }
}
