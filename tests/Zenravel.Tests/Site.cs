// 测试夹具：按 README 的启动命令在独立的回环地址和全新数据库上启动整站，测试结束后停止。
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class Site : IDisposable
{
    public static readonly string Addr = Environment.GetEnvironmentVariable("ZR_TEST_ADDR") ?? "127.0.0.2";
    public static readonly int DbPort = int.Parse(Environment.GetEnvironmentVariable("ZR_TEST_DBPORT") ?? "1434");
    public static readonly string Root = FindRoot();
    public static readonly string State = Path.Combine(Path.GetTempPath(), "zenravel-test-" + Addr);
    public static string SiteDir => Path.Combine(State, "site");
    public static readonly Encoding Gb = GetGb();

    public Site() { Run("stop"); Run("start"); }
    public void Dispose() => Run("stop");

    static Encoding GetGb() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); return Encoding.GetEncoding("GB2312"); }

    static string FindRoot()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(d.FullName, "run.sh"))) d = d.Parent;
        return d.FullName;
    }

    static void Run(string cmd)
    {
        var psi = new ProcessStartInfo("bash", $"run.sh {cmd}") { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["ZR_ADDR"] = Addr; psi.Environment["ZR_DBPORT"] = DbPort.ToString();
        psi.Environment["ZR_STATE"] = State; psi.Environment["ZR_COPY"] = "1";
        var p = Process.Start(psi);
        string err = p.StandardError.ReadToEndAsync().Result + p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0 && cmd == "start") throw new Exception("run.sh start failed: " + err);
    }

    // 直接访问数据库（经 SQL Server 替身）
    public static SqlConnection Db()
    {
        var c = new SqlConnection($"Data Source=127.0.0.1,{DbPort};Initial Catalog=zenravel;User ID=sa;Password=x;Pooling=false");
        c.Open(); return c;
    }
    public static object Scalar(string sql, params object[] args)
    {
        using var c = Db(); using var cmd = new SqlCommand(sql, c);
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
        return cmd.ExecuteScalar();
    }
    public static int Exec(string sql, params object[] args)
    {
        using var c = Db(); using var cmd = new SqlCommand(sql, c);
        for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
        return cmd.ExecuteNonQuery();
    }

    public static string Md5_16(string s) => string.Concat(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2"))).Substring(8, 16);

    // 注册页写入的会员行（vip 0, power 1），返回 id；company 为企业名称
    public static int NewMember(string name, string pw = "secret1", int daysAgo = 0, string company = null)
    {
        Exec("insert into zenravel_user_list(zenravel_user_name,zenravel_pass_word,zenravel_vip,power,zenravel_date,zenravel_Reg_Ip,zenravel_name) values(@p0,@p1,0,1,@p2,'127.0.0.1',@p3)",
            name, Md5_16(pw), DateTime.Now.AddDays(-daysAgo), (object)company ?? DBNull.Value);
        return Convert.ToInt32(Scalar("select id from zenravel_user_list where zenravel_user_name=@p0", name));
    }

    // 管理员登录
    public static Client Admin(string us = "admin", string ps = "admin")
    {
        var c = new Client();
        Assert.Contains("window.location.replace(\"index.aspx\")", c.Post("acad/login.aspx", ("us", us), ("ps", ps)));
        return c;
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// 一个浏览器：保存 Cookie，GB2312 表单提交并带 Referer，支持 WebForms 回发和文件上传
public class Client
{
    public readonly CookieContainer Cookies = new CookieContainer();
    readonly HttpClient http, stay; // stay：不跟随跳转
    public HttpResponseMessage Last;
    public string Host; // 非空时作为请求的 Host 头
    public string Path => Last.RequestMessage.RequestUri.AbsolutePath; // 当前页（跟随跳转之后）
    public Client()
    {
        HttpClient Make(bool follow) => new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = follow }) { BaseAddress = new Uri($"http://{Site.Addr}/") };
        http = Make(true); stay = Make(false);
    }

    public string Get(string url) => Send(url, null, true);
    public string Post(string url, params (string, string)[] fields) => Send(url, url, true, fields);

    // 从 referer 页发出请求：没有字段时 GET，否则提交表单；follow 为 false 时不跟随跳转（动作页处理后跳回 Referer）
    public string Send(string url, string referer, bool follow, params (string, string)[] fields)
    {
        HttpContent form = null;
        if (fields.Length > 0)
        {
            form = new StringContent(string.Join("&", fields.Select(f => Enc(f.Item1) + "=" + Enc(f.Item2))), Encoding.ASCII, "application/x-www-form-urlencoded");
            form.Headers.ContentType.CharSet = null; // 像浏览器一样不带 charset，站点按 GB2312 读表单
        }
        return Send(url, referer, follow, form);
    }

    // 上传文件：先取表单页（从 referer 页打开），带上它的隐藏字段、文件和按钮以 multipart 提交
    public string Upload(string url, string referer, string field, string file, byte[] data, (string, string) button)
    {
        var form = new MultipartFormDataContent();
        foreach (var (n, v) in Hidden(Send(url, referer, true)).Append(button)) form.Add(new ByteArrayContent(Site.Gb.GetBytes(v)), n);
        var f = new ByteArrayContent(data);
        f.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = $"\"{field}\"", FileName = $"\"{file}\"" };
        form.Add(f);
        return Send(url, url, true, form);
    }

    string Send(string url, string referer, bool follow, HttpContent content)
    {
        var req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
        if (referer != null) req.Headers.Referrer = new Uri(http.BaseAddress, referer);
        if (Host != null) req.Headers.Host = Host;
        Last = (follow ? http : stay).SendAsync(req).Result;
        return Site.Gb.GetString(Last.Content.ReadAsByteArrayAsync().Result);
    }

    // 页面上的隐藏字段（__VIEWSTATE 等）
    public static IEnumerable<(string, string)> Hidden(string page) => Regex.Matches(page, "<input[^>]*type=\"hidden\"[^>]*>")
        .Select(m => (Attr(m.Value, "name"), WebUtility.HtmlDecode(Attr(m.Value, "value") ?? ""))).Where(f => f.Item1 != null);

    // 取页面，带上隐藏字段回发
    public string PostBack(string url, params (string, string)[] fields) =>
        Post(url, Hidden(Get(url)).Where(f => !fields.Any(x => x.Item1 == f.Item1)).Concat(fields).ToArray());

    // 像用户一样读出验证码图片（BMP，3x5 点阵数字）
    static readonly string[] Digits = { "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
                                        "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111" };
    public string Captcha()
    {
        byte[] b = http.GetByteArrayAsync("inc/validate.aspx").Result;
        int off = BitConverter.ToInt32(b, 10), w = BitConverter.ToInt32(b, 18), h = BitConverter.ToInt32(b, 22), bpp = BitConverter.ToInt16(b, 28) / 8;
        int stride = (w * bpp + 3) / 4 * 4;
        bool Dark(int x, int y) => b[off + (h - 1 - y) * stride + x * bpp + 2] < 200;
        string code = "";
        for (int i = 0; i < 4; i++)
        {
            string f = string.Concat(Enumerable.Range(0, 15).Select(k => Dark(4 + i * 16 + k % 3 * 4 + 2, 4 + k / 3 * 4 + 2) ? '1' : '0'));
            code += Array.IndexOf(Digits, f);
        }
        return code;
    }

    static string Attr(string tag, string name) { var m = Regex.Match(tag, name + "=\"([^\"]*)\""); return m.Success ? m.Groups[1].Value : null; }
    static string Enc(string s) => string.Concat(Site.Gb.GetBytes(s ?? "").Select(b => (b >= '0' && b <= '9') || (b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') ? ((char)b).ToString() : "%" + b.ToString("X2")));
}
