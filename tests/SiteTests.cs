using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

// Drives the running site (./run.sh test) over HTTP.
public class SiteTests
{
    public static HttpClient Browser()
    {
        return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new System.Uri("http://127.0.0.1:8080/")
        };
    }

    [Fact]
    public async Task HomePageHasItsLinks()
    {
        string page = await Browser().GetStringAsync("/");
        foreach (string link in new[] { "/Home/Men", "/Home/Glassis", "/Home/ShowCart", "/Account/Signup", "/Account/Login", "/Account/Admin_Login", "/About/AboutUs" })
            Assert.Contains("href=\"" + link + "\"", page);
    }

    [Fact]
    public async Task AboutPagesRender()
    {
        Assert.Contains("<h1>About</h1>", await Browser().GetStringAsync("/About"));
        Assert.Contains("<h1>About us</h1>", await Browser().GetStringAsync("/About/AboutUs"));
    }
}
