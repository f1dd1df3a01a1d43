using System;
using System.Net.Http;
using Xunit;

// Drives the site that ./run.sh test serves; each test has its own session.
public class SiteTests
{
    private HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    private string Get(string path)
    {
        return client.GetStringAsync(path).Result;
    }

    private string Post(string path, string form)
    {
        var body = new StringContent(form, null, "application/x-www-form-urlencoded");
        return client.PostAsync(path, body).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void HomeAndAboutPages()
    {
        Assert.Contains("href=\"/Account/Login\"", Get("/"));
        Assert.Contains("<h1>About</h1>", Get("About"));
        Assert.Contains("<h1>About us</h1>", Get("About/AboutUs"));
    }

    [Fact]
    public void SignupLoginAndEmailCheck()
    {
        Post("Account/Add_User", "Name=ann&Email=ann@x.org&Password=pw1");
        Assert.Equal("true", Get("Home/check?Email=ann@x.org"));
        Assert.Equal("false", Get("Home/check?Email=bob@x.org"));
        Assert.Contains("Wrong name", Post("Account/Check_User", "Name=ann&Password=bad"));
        Assert.Contains("Welcome ann", Post("Account/Check_User", "Name=ann&Password=pw1"));
    }

    [Fact]
    public void AdminLogin()
    {
        Assert.Contains("Wrong name", Post("Account/Admin_varify", "Name=admin&Password=bad"));
        Assert.Contains("<h1>Admin</h1>", Post("Account/Admin_varify", "Name=admin&Password=admin123"));
    }
}
