using Xunit;

[Collection("site")]
public class AdminTests
{
    [Fact]
    public void LoginPageShowsForm()
    {
        string page = new Client().Get("acad/login.aspx");
        Assert.Contains("name=\"us\"", page);
        Assert.Contains("name=\"ps\"", page);
    }

    [Fact]
    public void AdminLogsInWithReadmeAccount()
    {
        var c = new Client();
        string page = c.Post("acad/login.aspx", ("us", "admin"), ("ps", "admin"));
        Assert.Contains("window.location.replace(\"index.aspx\")", page);
        Assert.Contains("xtAdmin", c.Cookies.GetCookieHeader(new System.Uri($"http://{Site.Addr}/")));
    }

    [Fact]
    public void WrongPasswordShowsFailure()
    {
        string page = new Client().Post("acad/login.aspx", ("us", "admin"), ("ps", "wrong"));
        Assert.Contains("登录失败！请检查用户名和密码是否正确", page);
        Assert.DoesNotContain("window.location.replace", page);
    }
}
