/*
 * Runs end-to-end checks against the site over HTTP, covering pages, sign-up and login, admin
 * product upload, update and delete, categories and search, and the cart. xUnit builds a fresh
 * class instance, and so a fresh HttpClient, for each test. The client's default handler keeps
 * cookies, so a login or cart stays in effect for later requests within the same test. Upload is
 * the shared setup step: it logs in as admin, posts a product and returns the new product's id.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Drives the site that ./run.sh test serves; each test has its own session.
public class SiteTests
{
    private HttpClient client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    private string Get(string path)
    {
        // GetStringAsync throws on a non-success status, so a failing page fails the test;
        // blocking on Result wraps that error in an AggregateException.
        return client.GetStringAsync(path).Result;
    }

    private string Post(string path, string form)
    {
        var body = new StringContent(form, null, "application/x-www-form-urlencoded");
        // Unlike Get, this returns the response body whatever the status code, so assertions see
        // any error page's text.
        return client.PostAsync(path, body).Result.Content.ReadAsStringAsync().Result;
    }

    private string Upload(string title, string category, string type = ".png")
    {
        // Admin login comes first so that the upload and the product list are served within this
        // client's admin session.
        Post("Account/Admin_varify", "Name=admin&Password=admin123");
        // Sends a file whose content is the title text and whose name is the title plus the
        // extension. Form fields give the title, price 2.5, description "Nice" and the category.
        var form = new MultipartFormDataContent { { new StringContent(title), "file", title + type }, { new StringContent(title), "t1" },
            { new StringContent("2.5"), "p1" }, { new StringContent("Nice"), "d1" }, { new StringContent(category), "op" } };
        client.PostAsync("Admin/FileUpload", form).Wait();
        // Captures the digits just before the "Update <title>" link text. A product that is not
        // listed gives an empty string, as with Upload("Note", "Kids", ".txt") below.
        return Regex.Match(Get("Admin/ProductList"), "(\\d+)\">Update " + title + "<").Groups[1].Value;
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
        Assert.Contains("Admin log in", Get("Admin"));
        Assert.Contains("Wrong name", Post("Account/Admin_varify", "Name=admin&Password=bad"));
        Assert.Contains("<h1>Admin</h1>", Post("Account/Admin_varify", "Name=admin&Password=admin123"));
    }

    [Fact]
    public void UploadUpdateAndDelete()
    {
        string id = Upload("Hat", "Kids");
        Assert.Equal("", Upload("Note", "Kids", ".txt"));
        Assert.Contains("Hat, 2.5, Nice, Kids", Get("Admin/ShowAll"));
        // The saved image is served back unchanged, so its body is the text "Hat" that Upload
        // sent.
        Assert.Equal("Hat", Get("images/Hat.png"));
        // Only title, price and description are posted, so the detail page still shows the
        // category "Kids".
        Post("Admin/Save_Update/" + id, "t1=Cap&p1=3&d1=Cool");
        Assert.Contains("Cap, 3, Cool, Kids", Get("Home/Detail/" + id));
        Get("Admin/Delete/" + id);
        Assert.DoesNotContain("Cap,", Get("Admin/ShowAll"));
    }

    [Fact]
    public void CategoriesAndSearch()
    {
        Upload("Scarf", "Women");
        Upload("Shades", "Glasses");
        string women = Get("Home/Women");
        Assert.Contains("Scarf", women);
        Assert.DoesNotContain("Shades", women);
        Assert.Contains("\"Title\":\"Shades\"", Get("Account/Search?title=Shades"));
        Assert.Equal("false", Get("Account/Search?title=Shoes"));
        Assert.Equal("true", Get("Home/search?i=Glasses"));
        Assert.Equal("false", Get("Home/search?i=Men"));
    }

    [Fact]
    public void CartAndOrder()
    {
        Assert.Contains("<h1>Shop</h1>", Get("Home/ShowCart"));
        string ring = Upload("Ring", "Watches");
        Get("/");
        // Ring and then Bag go into the cart, and Ring is removed, so ShowCart should list only
        // Bag at 2.5.
        Get("Home/Cart/" + ring);
        Get("Home/Cart/" + Upload("Bag", "Bags"));
        Get("Home/remove/" + ring);
        string cart = Get("Home/ShowCart");
        Assert.Contains("Bag, 2.5", cart);
        Assert.DoesNotContain("Ring", cart);
        Assert.Contains("Thank you", Get("Home/RegisterOrder"));
    }
}
