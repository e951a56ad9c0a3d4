// 后台商家管理 /acad/biz/ 与 VallatroMail
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

[Collection("site")]
public class AcadBizTests
{
    static readonly string U = Guid.NewGuid().ToString("N").Substring(0, 6);

    // 注册页写入的企业行
    static int Company(string user, int daysAgo = 0, string name = null) => Site.NewMember(user, daysAgo: daysAgo, company: name);
    static int Id(string sql, params object[] a) => Convert.ToInt32(Site.Scalar(sql, a));
    // 用户中心发布产品
    static int Product(int uid, string title, string pic = "")
    {
        Site.Exec("insert into zenravel_commodity(uid,title,pic_path1,content,ip,price) values(@p0,@p1,@p2,'内容','10.1.1.1',10)", uid, title, pic);
        return Id("select id from zenravel_commodity where title=@p0", title);
    }
    // 公开评价表单
    static int Review(int bid, int sort, string text, string ip, int daysAgo = 0)
    {
        Site.Exec("insert into zenravel_bizreview(reviewContent,reviewIp,reviewSort,reviewBizId,reviewDate) values(@p0,@p1,@p2,@p3,@p4)", text, ip, sort, bid, DateTime.Now.AddDays(-daysAgo));
        return Id("select id from zenravel_bizreview where reviewContent=@p0", text);
    }
    // 企业小网站的留言
    static int Mess(int uid, string text, string ip, int daysAgo = 0)
    {
        Site.Exec("insert into zenravel_user_mess(uid,mess,ip,msdate) values(@p0,@p1,@p2,@p3)", uid, text, ip, DateTime.Now.AddDays(-daysAgo));
        return Id("select id from zenravel_user_mess where mess=@p0", text);
    }

    [Fact]
    public void CompaniesListApproveDeleteAndPurge()
    {
        var c = Site.Admin();
        int a = Company("ca" + U, 1, "甲公司" + U), b = Company("cb" + U, 1, "乙公司" + U);
        int stale = Company("cs" + U, 10), fresh = Company("cf" + U);
        for (int i = 0; i < 20; i++) Company("cp" + i + U, 1, "页" + U);
        Product(a, "甲产品" + U); Review(a, 1, "甲评价" + U, "10.0.0.9"); Mess(a, "甲留言" + U, "10.0.0.9");

        string list = c.Get("acad/biz/user.aspx?a=0&k=" + HttpUtility.UrlEncode("公司" + U, Site.Gb));
        Assert.Contains("共2个", list);
        Assert.True(list.IndexOf("ca" + U) < list.IndexOf("cb" + U));
        Assert.Contains("第2/2页", c.Get("acad/biz/user.aspx?p=2&k=" + U));

        string page = c.Send("acad/biz/action.aspx?s=delUser", "acad/biz/user.aspx?w=1&k=" + U, true, ("id", b.ToString()), ("a", "1"));
        Assert.Contains(">cb" + U + "<", page);
        Assert.DoesNotContain(">ca" + U + "<", page);
        c.Send("acad/biz/action.aspx?s=delUser", "acad/biz/user.aspx", true, ("id", a.ToString()), ("a", "0"));
        Assert.Equal(0, Id("select count(*) from zenravel_user_list where id=@p0", a));
        Assert.Equal(0, Id("select count(*) from zenravel_commodity where uid=@p0", a) + Id("select count(*) from zenravel_bizreview where reviewBizId=@p0", a) + Id("select count(*) from zenravel_user_mess where uid=@p0", a));

        Assert.Contains("已成功删除“cs" + U + "”", c.Get("acad/biz/action.aspx?s=delUser1"));
        Assert.Equal(0, Id("select count(*) from zenravel_user_list where id=@p0", stale));
        Assert.Equal(1, Id("select count(*) from zenravel_user_list where id=@p0", fresh));
    }

    [Fact]
    public void EditCompanyVipDatesAndPassword()
    {
        var c = Site.Admin();
        Site.Exec("insert into zenravel_bizsort(sortid,sortname) values(0,@p0)", "大类" + U);
        int id = Company("ed" + U);
        Assert.Contains("修改企业：ed" + U, c.Get("acad/biz/editUser.aspx?id=" + id));
        string page = c.Send("acad/biz/action.aspx?s=editUser&id=" + id, "acad/biz/editUser.aspx?id=" + id, true, ("name", "丙公司" + U), ("sort", "大类" + U),
            ("vip", "1"), ("vstartdate", "2026-01-01"), ("voverdate", "2027-06-30"));
        Assert.Contains("value=\"丙公司" + U + "\"", page);
        Assert.Contains("<option value=\"1\" selected>", page);
        Assert.Contains("value=\"大类" + U + "\"", page);
        Assert.Equal(1, Id("select zenravel_vip from zenravel_user_list where id=@p0", id));
        Assert.Equal(new DateTime(2027, 6, 30), (DateTime)Site.Scalar("select zenravel_vover_date from zenravel_user_list where id=@p0", id));

        c.Send("acad/biz/action.aspx?s=editPass&id=" + id, "acad/biz/editUser.aspx?id=" + id, true, ("password", "np" + U));
        var user = new Client();
        user.Post("login/index.aspx", ("userName", "ed" + U), ("passWord", "np" + U));
        Assert.EndsWith("/user/", user.Path);

        Assert.Contains("没有找到企业", c.Get("acad/biz/editUser.aspx?id=987654"));
    }

    [Fact]
    public void ReviewsApproveDeleteAndSameIpToday()
    {
        var c = Site.Admin();
        int b = Company("rv" + U, 1, "评价企业" + U);
        int r1 = Review(b, 1, "好评一" + U, "10.7.0.1"), r2 = Review(b, 1, "好评二" + U, "10.7.0.1");
        int old = Review(b, 1, "昨天" + U, "10.7.0.1", 1), kill = Review(b, 2, "举报" + U, "10.7.0.2");
        Site.Exec("update zenravel_user_list set zenravel_reviewcount=3,zenravel_kill=1 where id=@p0", b);
        string review = "acad/biz/review.aspx?id=" + b;

        Assert.Contains("好评二" + U, c.Send("acad/biz/action.aspx?s=delBizComments", review + "&s=1", true, ("id", r2.ToString()), ("a", "0")));
        Assert.Equal(1, Id("select power from zenravel_bizreview where id=@p0", r2));
        c.Send("acad/biz/action.aspx?s=delBizComments", review, true, ("id", r1.ToString())); // 未选操作：不变
        Assert.Equal(4, Id("select count(*) from zenravel_bizreview where reviewBizId=@p0", b));

        c.Send("acad/biz/action.aspx?id=" + kill + "&a=1&s=delReview", review, true);
        Assert.Equal(0, Id("select zenravel_kill from zenravel_user_list where id=@p0", b));
        c.Send("acad/biz/action.aspx?id=" + r1 + "&a=2&s=delReview", review, true);
        Assert.Equal(old, Id("select sum(id) from zenravel_bizreview where reviewBizId=@p0", b));
        Assert.Equal(1, Id("select zenravel_reviewcount from zenravel_user_list where id=@p0", b));

        Assert.DoesNotContain("昨天" + U, c.Send("acad/biz/action.aspx?s=delBizComments", review, true, ("id", old.ToString()), ("a", "1")));
    }

    [Fact]
    public void GuestbookBulkAndSameIpToday()
    {
        var c = Site.Admin();
        int u = Company("gb" + U, 1, "留言企业" + U);
        int m1 = Mess(u, "灌水一" + U, "10.5.0.1"), m2 = Mess(u, "灌水二" + U, "10.5.0.1"),
            old = Mess(u, "旧留言" + U, "10.5.0.1", 1), other = Mess(u, "咨询" + U, "10.5.0.2");

        Assert.DoesNotContain("咨询" + U, c.Send("acad/biz/action.aspx?s=delUserMess", "acad/biz/liuyan.aspx", true, ("id", other.ToString())));
        c.Send("acad/biz/action.aspx?s=delTodayUserMess&id=987654", "acad/biz/liuyan.aspx", true);
        Assert.Equal(3, Id("select count(*) from zenravel_user_mess where uid=@p0", u));
        string page = c.Send("acad/biz/action.aspx?s=delTodayUserMess&id=" + m1, "acad/biz/liuyan.aspx?k=" + HttpUtility.UrlEncode(U, Site.Gb), true);
        Assert.Contains("旧留言" + U, page);
        Assert.DoesNotContain("灌水二" + U, page);
        Assert.Equal(old, Id("select id from zenravel_user_mess where uid=@p0", u));
    }

    [Fact]
    public void ProductsApproveDeleteAndEdit()
    {
        var c = Site.Admin();
        int u = Company("pd" + U, 1, "产品企业" + U);
        int p1 = Product(u, U + "货一"), p2 = Product(u, U + "货二");
        Assert.Contains("共2个", c.Get("acad/biz/chanpin.aspx?k=" + HttpUtility.UrlEncode(U + "货", Site.Gb)));

        c.Send("acad/biz/action.aspx?s=delMess", "acad/biz/chanpin.aspx", true, ("id", p1.ToString()), ("a", "1"));
        Assert.DoesNotContain(U + "货二", c.Send("acad/biz/action.aspx?s=delMess", "acad/biz/chanpin.aspx", true, ("id", p2.ToString()), ("a", "0")));
        Assert.Equal(0, Id("select sort1 from zenravel_commodity where id=@p0", p1));

        Assert.Contains("value=\"" + U + "货一\"", c.Get("acad/biz/chanpinxiugai.aspx?id=" + p1));
        string r = c.Send("acad/biz/action.aspx?s=chanpinxiugai&id=" + p1, "acad/biz/chanpinxiugai.aspx?id=" + p1, true, ("uid", u.ToString()), ("title", "新标题" + U), ("price", "28.5"));
        Assert.Contains("修改成功", r);
        Assert.Contains("value=\"新标题" + U + "\"", c.Get("acad/biz/chanpinxiugai.aspx?id=" + p1));
        Assert.Equal(28.5, Convert.ToDouble(Site.Scalar("select price from zenravel_commodity where id=@p0", p1)));
    }

    [Fact]
    public void PicturesMarkUnusedDeleteMarkedAndOne()
    {
        var c = Site.Admin();
        string dir = "/upload/t" + U + "/", full = Path.Combine(Site.SiteDir, "upload", "t" + U);
        Directory.CreateDirectory(full);
        foreach (var f in new[] { "logo.jpg", "prod.jpg", "junk.jpg" }) File.WriteAllText(Path.Combine(full, f), "x");
        int u = Company("pc" + U);
        Site.Exec("update zenravel_user_list set zenravel_pic=@p0 where id=@p1", dir + "logo.jpg", u);
        Product(u, "pic" + U + "图", dir + "prod.jpg");
        Directory.CreateDirectory(full + "x");
        File.WriteAllText(Path.Combine(full + "x", "note.txt"), "x");

        string page = c.Get("acad/biz/action.aspx?s=valiPic&path=" + HttpUtility.UrlEncode(dir));
        Assert.Matches("junk.jpg</a></td><td>1</td><td><strong class=\"color1\">无用", page);
        Assert.Matches("prod.jpg</a></td><td>1</td><td></td>", page);
        // 只列出上传的图片：站点代码 /upload/action/ 和没有图片的文件夹不列出
        Assert.DoesNotContain("/upload/action/", page);
        Assert.DoesNotContain("t" + U + "x/", page);
        c.Get("acad/biz/action.aspx?s=delPic&path=" + HttpUtility.UrlEncode(dir));
        Assert.Equal(new[] { "logo.jpg", "prod.jpg" }, Directory.GetFiles(full).Select(Path.GetFileName).OrderBy(x => x));

        page = c.Get("acad/biz/action.aspx?s=delThisPic&path=" + HttpUtility.UrlEncode(Path.Combine(full, "prod.jpg")));
        Assert.DoesNotContain("prod.jpg", page);
        Assert.False(File.Exists(Path.Combine(full, "prod.jpg")));
        // 只删除 /upload/ 下的文件
        string outside = Path.Combine(Site.SiteDir, "t" + U + ".jpg");
        File.WriteAllText(outside, "x");
        c.Get("acad/biz/action.aspx?s=delThisPic&path=" + HttpUtility.UrlEncode(outside));
        Assert.True(File.Exists(outside));
    }

    [Fact]
    public void UpdateSortRewritesTemplates()
    {
        var c = Site.Admin();
        Site.Exec("insert into zenravel_bizsort(sortid,sortname,sortorder) values(0,@p0,99)", "餐饮" + U);
        int main = Id("select id from zenravel_bizsort where sortname=@p0", "餐饮" + U);
        Site.Exec("insert into zenravel_bizsort(sortid,sortname,sortorder) values(@p0,@p1,2),(@p0,@p2,1)", main, "火锅" + U, "烧烤" + U);

        Assert.Contains("更新完成", c.Get("acad/biz/action.aspx?s=updateSort"));
        string sel = File.ReadAllText(Path.Combine(Site.SiteDir, "template", "sortselect.html"), Site.Gb);
        Assert.Contains("<option value=\"餐饮" + U + "\">餐饮" + U + "</option>", sel);
        Assert.Contains("餐饮" + U + ",火锅" + U + ",烧烤" + U, sel);
        Assert.Contains(">火锅" + U + "</a><span>(0)</span>", File.ReadAllText(Path.Combine(Site.SiteDir, "template", "bizsort.html"), Site.Gb));
        Assert.Contains(">火锅" + U + "</a><span>(0)</span>", new Client().Get("biz/"));
    }

    // README 的发信示例：经本机 aiosmtpd 接收
    [Fact]
    public void MailArrivesThroughLocalSmtp()
    {
        string tmp = Path.Combine(Path.GetTempPath(), "zr-mail-" + U), box = Path.Combine(tmp, "maildir");
        Directory.CreateDirectory(tmp);
        var smtpd = Process.Start("/usr/bin/aiosmtpd", $"-n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox {box}");
        try
        {
            for (int i = 0; i < 50 && !Listening(); i++) System.Threading.Thread.Sleep(100);
            File.Copy(Path.Combine(Site.SiteDir, "bin", "Zenravel.dll"), Path.Combine(tmp, "Zenravel.dll"));
            File.Copy(Path.Combine(Site.SiteDir, "web.config"), Path.Combine(tmp, "send.exe.config"));
            File.WriteAllText(Path.Combine(tmp, "send.cs"), "class Send { static void Main() { VallatroMail m = new VallatroMail(); m.to = \"user@localhost\"; "
                + $"m.subject = \"审核通过 {U}\"; m.body = \"<p>您好，企业{U}已通过审核。</p>\"; System.Console.Write(m.mailStart()); }} }}");
            Run("mcs", "-r:Zenravel.dll -out:send.exe send.cs", tmp);
            Assert.Equal("True", Run("mono", "send.exe", tmp));

            string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(box, "new")).Single());
            var subj = Regex.Match(mail, @"(?mi)^Subject: =\?utf-8\?Q\?(.*)\?=").Groups[1].Value;
            subj = Regex.Replace(subj.Replace('_', ' '), "=([0-9A-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
            Assert.Equal("审核通过 " + U, Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(subj)));
            Assert.Equal("<p>您好，企业" + U + "已通过审核。</p>", Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\n\n") + 2).Trim())));
        }
        finally { smtpd.Kill(); smtpd.WaitForExit(); }
    }

    static bool Listening()
    {
        try { new System.Net.Sockets.TcpClient("127.0.0.1", 25).Dispose(); return true; } catch { return false; }
    }

    static string Run(string exe, string args, string dir)
    {
        var p = Process.Start(new ProcessStartInfo(exe, args) { WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true });
        string o = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        return o;
    }
}
