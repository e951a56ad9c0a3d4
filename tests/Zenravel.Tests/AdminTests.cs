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
}
