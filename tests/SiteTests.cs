using System;
using System.Net.Http;
using System.Text;
using Xunit;

// Drives the running site (./run.sh test) over HTTP; each Browser keeps its own session cookie.
public class Browser
{
    private HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    public string Get(string path)
    {
        return client.GetStringAsync(path).Result;
    }

    public string Post(string path, string form)
    {
        var body = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
        return client.PostAsync(path, body).Result.Content.ReadAsStringAsync().Result;
    }
}

public class SiteTests
{
    private Browser b = new Browser();

    [Fact]
    public void HomeAndAboutPages()
    {
        string home = b.Get("/");
        foreach (string link in new[] { "Home/Men", "Home/Glassis", "Home/ShowCart", "Account/Signup", "Account/Login", "Account/Admin_Login", "About/AboutUs" })
            Assert.Contains("href=\"/" + link + "\"", home);
        Assert.Contains("<h1>About</h1>", b.Get("About"));
        Assert.Contains("<h1>About us</h1>", b.Get("About/AboutUs"));
    }

    [Fact]
    public void SignupLoginAndEmailCheck()
    {
        b.Post("Account/Add_User", "Name=ann&Email=ann@x.org&Password=pw1");
        Assert.Equal("true", b.Get("Home/check?Email=ann@x.org"));
        Assert.Equal("false", b.Get("Home/check?Email=bob@x.org"));
        Assert.Contains("Wrong name or password", b.Post("Account/Check_User", "Name=ann&Password=bad"));
        Assert.Contains("Welcome ann", b.Post("Account/Check_User", "Name=ann&Password=pw1"));
    }

    [Fact]
    public void AdminLogin()
    {
        Assert.Contains("Wrong name or password", b.Post("Account/Admin_varify", "Name=admin&Password=bad"));
        Assert.Contains("<h1>Admin</h1>", b.Post("Account/Admin_varify", "Name=admin&Password=admin123"));
    }
}
