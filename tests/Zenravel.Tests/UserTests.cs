// 会员中心：注册、登录/退出、基本资料、网站设置、发布产品（含图片上传）、产品管理
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class UserTests
{
    static string NewName() => "m" + Guid.NewGuid().ToString("N").Substring(0, 10);
    static string Register(string name, string pw, string pw1) =>
        new Client().Post("register/index.aspx", ("userName", name), ("passWord", pw), ("passWord1", pw1));
    static string Uid(string name) => Site.Scalar("select id from zenravel_user_list where zenravel_user_name=@p0", name).ToString();

    // 注册并登录一个会员；vip 时由管理员在商家编辑里设为 VIP
    static (Client c, string uid) Member(bool vip)
    {
        string name = NewName();
        Register(name, "secret1", "secret1");
        var c = new Client();
        c.Post("login/index.aspx", ("userName", name), ("passWord", "secret1"));
        string uid = Uid(name);
        if (vip)
        {
            var a = Site.Admin();
            // 该页处理后跳回 Referer（编辑页），所以不跟随跳转
            a.Send($"acad/biz/action.aspx?s=editUser&id={uid}", $"acad/biz/editUser.aspx?id={uid}", false, ("vip", "1"), ("name", name), ("page_style", "0"), ("num", "0"), ("point", "0"));
            Assert.Equal("1", Site.Scalar("select zenravel_vip from zenravel_user_list where id=@p0", uid).ToString());
        }
        return (c, uid);
    }

    // 各列用 | 连起来
    static string Row(string sql, params object[] args)
    {
        using var db = Site.Db(); using var cmd = new System.Data.SqlClient.SqlCommand(sql, db);
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
        using var r = cmd.ExecuteReader(); r.Read();
        return string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r[i].ToString()));
    }

    static readonly byte[] Jpg = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 4 };

    [Fact]
    public void RegisterCreatesWaitingMemberAndChecksInput()
    {
        string name = NewName();
        Assert.Contains("请填写用户名、密码和确认密码", Register(name, "", ""));
        Assert.Contains("密码为6－16位", Register(name, "12345", "12345"));
        Assert.Contains("确认密码和密码不相同", Register(name, "secret1", "secret2"));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_user_list where zenravel_user_name=@p0", name)));

        Assert.Contains("注册成功", Register(name, "secret1", "secret1"));
        using (var db = Site.Db())
        {
            var cmd = new System.Data.SqlClient.SqlCommand("select zenravel_pass_word,zenravel_vip,power,zenravel_name,zenravel_Reg_Ip,zenravel_date from zenravel_user_list where zenravel_user_name=@p0", db);
            cmd.Parameters.AddWithValue("@p0", name);
            using var r = cmd.ExecuteReader();
            Assert.True(r.Read());
            Assert.Equal("59819a11775936d8", r[0].ToString()); // md5("secret1") 16 位
            Assert.Equal("0", r[1].ToString());
            Assert.Equal("1", r[2].ToString());
            Assert.True(r.IsDBNull(3));
            Assert.NotEqual("", r[4].ToString());
            Assert.True(Math.Abs((DateTime.Now - Convert.ToDateTime(r[5])).TotalMinutes) < 10);
        }
        Assert.Contains("用户名已被注册", Register(name, "secret9", "secret9"));
        Assert.Equal(1, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_user_list where zenravel_user_name=@p0", name)));
    }

    [Fact]
    public void LoginJumpsBackAndQuitLogsOut()
    {
        string name = NewName();
        Register(name, "secret1", "secret1");
        var c = new Client();
        c.Get("user/index.aspx");
        Assert.Equal("/login/", c.Path);
        Assert.Contains("请输入用户名", c.Post("login/index.aspx", ("userName", ""), ("passWord", "x")));
        string page = c.Post("login/index.aspx?jump=%2Fuser%2Findex.aspx", ("userName", name), ("passWord", "wrong1"));
        Assert.Contains("用户名或密码错误", page);
        Assert.DoesNotContain("qth8User", c.Cookies.GetCookieHeader(new Uri($"http://{Site.Addr}/")));

        page = c.Post("login/index.aspx?jump=%2Fuser%2Findex.aspx", ("userName", name), ("passWord", "secret1"));
        Assert.Equal("/user/index.aspx", c.Path);
        Assert.Contains("欢迎您，" + name, page);
        Assert.Contains("请完善资料", page);
        // 站外地址不跳转，回到会员中心
        var d = new Client();
        d.Send("login/index.aspx?jump=http%3A%2F%2Fexample.com%2F", "login/index.aspx", false, ("userName", name), ("passWord", "secret1"));
        Assert.Equal("/user/", d.Last.Headers.Location.OriginalString);

        Assert.Contains("退出成功！", c.Send("user/action.aspx?s=quit", "user/index.aspx", true));
        c.Get("user/index.aspx");
        Assert.Equal("/login/", c.Path);
    }

    [Fact]
    public void ProfileSavesThroughUsermess()
    {
        var (c, uid) = Member(false);
        // 所在地从表单的地区下拉（管理员的地区）里选
        var adm = Site.Admin();
        string area = "西湖区" + uid;
        foreach (var n in new[] { area, "余杭区" + uid }) adm.Post("acad/action.aspx?s=cityadd", ("topid", "0"), ("name", n));
        string x = Regex.Match(c.Get("user/index.aspx"), "<option value=\"(\\d+)\">" + area + "</option>").Groups[1].Value;
        string page = c.Post("user/action.aspx?s=usermess", ("name", "龙井茶行" + uid), ("pic", "upload/p.jpg"), ("address", x), ("city", "杭州"),
            ("address_1", "文三路1号"), ("phone", "0571-1"), ("faxes", "0571-2"), ("tel", "139"), ("qq", "10001"), ("businesshours", "9-17"),
            ("keysword", "茶叶，龙井"), ("about", "好茶\r\n好水"));
        Assert.Contains("alert(\"修改成功\")", page);
        Assert.Contains("window.location.replace(\"/user/index.aspx\")", page);
        Assert.Equal("龙井茶行" + uid + "|" + x + "|杭州|0571-2|茶叶,龙井|好茶<br />好水", Row(
            "select zenravel_name,zenravel_address,zenravel_city,zenravel_faxes,zenravel_keysword,zenravel_about from zenravel_user_list where id=@p0", uid));
        page = c.Get("user/index.aspx");
        Assert.Contains("value=\"文三路1号\"", page);
        Assert.Contains("value=\"0571-2\"", page);
        Assert.Contains("好茶\r\n好水</textarea>", page);
        Assert.Contains("等待审核中", page);
        Assert.Contains("所在地：" + area + " <select", page);

        // 审核后：商家页显示地区名，商家名录按该地区列出
        adm.Send("acad/biz/action.aspx?s=delUser", "acad/biz/user.aspx", false, ("id", uid), ("a", "1"));
        Assert.Contains("地址：" + area + "文三路1号", new Client().Get("biz/show-" + uid + ".html"));
        Assert.Contains("龙井茶行" + uid, new Client().Get("biz/index.aspx?ct=" + x));

        // 未登录提交：提示过期，不改资料
        Assert.Contains("登录以过期！", new Client().Post("user/action.aspx?s=usermess", ("name", "x")));
    }

    [Fact]
    public void WebsiteSettingsAreForVipOnly()
    {
        var (n, _) = Member(false);
        foreach (var p in new[] { "myWebsite", "fabu", "messManage" })
        {
            n.Get($"user/{p}.aspx");
            Assert.Equal("/user/vip.aspx", n.Path);
        }

        var (c, uid) = Member(true);
        string page = c.Post("user/action.aspx?s=website", ("top_pic", "upload/t.jpg"), ("bg_pic", "upload/b.gif"), ("sort_2", "绿茶，红茶"), ("style", "2"), ("about", "简介"));
        Assert.Contains("window.location.replace(\"/user/myWebsite.aspx\")", page);
        Assert.Equal("upload/t.jpg|绿茶,红茶|2", Row("select zenravel_top_pic,zenravel_sort_2,zenravel_page_style from zenravel_user_list where id=@p0", uid));
        page = c.Get("user/myWebsite.aspx");
        Assert.Contains("value=\"upload/b.gif\"", page);
        Assert.Contains("value=\"绿茶,红茶\"", page);
        // 发布页的分类下拉来自网站设置
        Assert.Contains("<option value=\"红茶\">红茶</option>", c.Get("user/fabu.aspx"));
    }

    [Fact]
    public void PicturesUploadThroughBothUploadPages()
    {
        var (c, _) = Member(true);
        string page = c.Upload("user/actionUpLoad1.aspx?n=pic_path", "user/fabu.aspx", "imageFileUpLoad", "a.jpg", Jpg, ("actionUpLoad", "up"));
        var m = Regex.Match(page, "top.valiUpPic\\(\"pic_path\",\"(upload/[^\"]+\\.jpg)\"\\)");
        Assert.True(m.Success, page);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Site.SiteDir, m.Groups[1].Value)));
        Assert.Contains("上传图片的格式必须是.jpg或.gif", c.Upload("user/actionUpLoad1.aspx?n=pic_path", "user/fabu.aspx", "imageFileUpLoad", "a.txt", Jpg, ("actionUpLoad", "up")));

        page = c.Upload("user/actionUpLoad.aspx?fn=websiteForm&tn=top_pic", "user/fabu.aspx", "fileUpLoad$imageFileUpLoad", "b.gif", Jpg, ("fileUpLoad$actionUpLoad", "up"));
        m = Regex.Match(page, "top.document\\[\"websiteForm\"\\]\\[\"top_pic\"\\].value=\"(upload/[^\"]+\\.gif)\"\ntop.document\\[\"websiteForm\"\\].submit\\(\\)");
        Assert.True(m.Success, page);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Site.SiteDir, m.Groups[1].Value)));
        // 未登录：什么都不返回
        Assert.Equal("", new Client().Send("user/actionUpLoad1.aspx?n=pic", "user/fabu.aspx", true).Trim());
    }

    [Fact]
    public void PublishAndManageProducts()
    {
        var (c, uid) = Member(true);
        string page = c.Post("user/action.aspx?s=fabu", ("title", "西湖龙井" + uid), ("sort", "绿茶"), ("sort2", "1"), ("price", "12.5"), ("pic_path", "upload/x.jpg"), ("content", "明前 茶"));
        Assert.Contains("alert(\"发布成功\")", page);
        for (int i = 1; i <= 12; i++) c.Post("user/action.aspx?s=fabu", ("title", $"茶{i}-{uid}"), ("sort", "红茶"), ("price", "abc"));
        string Id(string t) => Site.Scalar("select id from zenravel_commodity where uid=@p0 and title=@p1", uid, t).ToString();
        string Num(string id) => Site.Scalar("select num from zenravel_commodity where id=@p0", id).ToString();
        string first = Id("西湖龙井" + uid), a = Id($"茶1-{uid}"), b = Id($"茶2-{uid}");
        Assert.Equal(first, Num(first));
        Assert.Equal("0", Site.Scalar("select price from zenravel_commodity where id=@p0", a).ToString());

        // 列表按 num 倒序，每页 12 条：第一条发布的在第 2 页
        page = c.Get("user/messManage.aspx?p=2");
        Assert.Contains("共2页/当前2页", page);
        Assert.Contains("<td style=\"color:#ff0000\">西湖龙井" + uid + "</td>", page);
        Assert.DoesNotContain($"茶12-{uid}", page);
        // [查看] 链到商家迷你站程序的产品页
        Assert.Contains($"company page=show id={uid} mid={first}", c.Get(Regex.Match(page, $"href=\"/(company/show_{uid}_{first}\\.html)\"").Groups[1].Value));

        page = c.Post("user/action.aspx?s=changePrice", ("id", a), ("price", "88"));
        Assert.Contains("window.location.replace(\"/user/messManage.aspx?p=2\")", page);
        Assert.Equal(88.0, Convert.ToDouble(Site.Scalar("select price from zenravel_commodity where id=@p0", a)));

        string na = Num(a), nb = Num(b);
        c.Send("user/action.aspx?s=messUp&id=" + a, "user/messManage.aspx", true);
        Assert.Equal(nb, Num(a)); Assert.Equal(na, Num(b));
        c.Send("user/action.aspx?s=messDown&id=" + a, "user/messManage.aspx", true);
        Assert.Equal(na, Num(a)); Assert.Equal(nb, Num(b));

        page = c.Get("user/editMess.aspx?id=" + first);
        Assert.Contains("value=\"西湖龙井" + uid + "\"", page);
        Assert.Contains("checked=\"checked\"", page);
        Assert.Contains("明前 茶</textarea>", page);
        c.Post("user/action.aspx?s=edit", ("id", first), ("title", "狮峰龙井" + uid), ("sort", "红茶"), ("price", "99"), ("content", "新茶"));
        Assert.Equal("狮峰龙井" + uid + "|红茶|0|1|新茶", Row("select title,sort,sort2,sort1,content from zenravel_commodity where id=@p0", first));

        // 别的会员不能看、改、删
        var (o, _) = Member(true);
        Assert.Contains("没有这条信息", o.Get("user/editMess.aspx?id=" + first));
        o.Send("user/action.aspx?s=delmess&id=" + first, "user/messManage.aspx", true);
        o.Post("user/action.aspx?s=changePrice", ("id", first), ("price", "1"));
        Assert.Equal(99.0, Convert.ToDouble(Site.Scalar("select price from zenravel_commodity where id=@p0", first)));

        Assert.Contains("删除成功", c.Send("user/action.aspx?s=delmess&id=" + first, "user/messManage.aspx", true));
        Assert.Equal(0, Convert.ToInt32(Site.Scalar("select count(*) from zenravel_commodity where id=@p0", first)));
    }
}
