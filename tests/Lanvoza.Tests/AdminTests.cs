using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // The admin sign-in over HTTP, on the shop the installer test set up in the same run (its database, its
    // administrator): the administrator signs in on /admin/AdminLogin.aspx and reaches the admin home.
    [Collection("Installed shop")]
    public class AdminTests
    {
        private readonly InstalledShop shop;

        public AdminTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void InstalledAdministratorSignsInAndReachesTheAdminHome()
        {
            string html;
            SignIn(this.shop, out html);

            // Signed in, the page sends the administrator to the admin home, whose main frame opens the summary.
            Assert.Contains("src=\"/admin/AdminSummary.aspx\"", html);
        }

        [Fact]
        public void AdminHomeHoldsTheMenuWhoseLinkOpensItsPageInTheFrame()
        {
            string html;
            CookieContainer cookies = SignIn(this.shop, out html);

            // The menu (HeadMenu, QuickMenu) opens its pages in the home's frame "Main".
            string link = Regex.Match(html, "FrameRedirect\\('Main', '(/admin/product/BrandCategories\\.aspx)'\\)").Groups[1].Value;
            Assert.Equal("/admin/product/BrandCategories.aspx", link);
            Assert.Contains("id=\"tree_menu\"", html);

            // A framed page opened on its own comes back through Admin.aspx?mainFrame=, whose frame holds that page.
            html = this.shop.Send(cookies, "admin/Admin.aspx?mainFrame=" + Uri.EscapeDataString(link), null);
            Assert.Contains("<iframe src=\"/admin/product/BrandCategories.aspx\"", html);
            Assert.Contains("品牌管理", this.shop.Send(cookies, link.Substring(1), null));

            // Another scheme is not opened in the frame.
            Assert.Contains("<iframe src=\"/admin/AdminSummary.aspx\"", this.shop.Send(cookies, "admin/Admin.aspx?mainFrame=javascript%3Aalert(1)", null));
        }

        [Fact]
        public void DashboardsSevenDayChartIsAPngImage()
        {
            string html;
            CookieContainer cookies = SignIn(this.shop, out html);

            // The summary's chart of the last seven days points at the chart page with its labels and values.
            html = this.shop.Send(cookies, "admin/AdminSummary.aspx", null);
            string src = System.Web.HttpUtility.HtmlDecode(Regex.Match(html, "<img[^>]* src=\"/(admin/sales/UserStatisticeChart\\.aspx\\?type=bar&[^\"]*)\"").Groups[1].Value);
            Assert.Contains("values=", src);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + src);
            request.CookieContainer = cookies;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (MemoryStream image = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(image);
                Assert.Equal("image/png", response.ContentType);
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, image.ToArray().Take(8).ToArray());
            }
        }

        // Signs the installed administrator in on /admin/AdminLogin.aspx; gives the signed-in cookies and the page reached.
        internal static CookieContainer SignIn(InstalledShop shop, out string html)
        {
            CookieContainer cookies = new CookieContainer();
            html = shop.Send(cookies, "admin/AdminLogin.aspx", null);
            html = shop.Send(cookies, "admin/AdminLogin.aspx", html, Field(html, "txtAdminName"), shop.Admin,
                Field(html, "txtAdminPassWord"), shop.Password, Field(html, "txtCode"), VerifyCode(shop, cookies), Field(html, "btnAdminLogin"), "登录");
            return cookies;
        }

        // A visitor reads the verify code off VerifyCodeImage.aspx, which keeps only its keyed hash in the
        // VerifyCode cookie; the test keeps the hash of a code of its own, keyed with the key the installer wrote.
        internal static string VerifyCode(InstalledShop shop, CookieContainer cookies)
        {
            string key = Regex.Match(File.ReadAllText(shop.WebConfig), "key=\"Key\" value=\"([^\"]+)\"").Groups[1].Value;
            using (HMACSHA256 hmac = new HMACSHA256(Convert.FromBase64String(key)))
            {
                cookies.Add(new Cookie("VerifyCode", Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes("ABCD"))), "/", "127.0.0.1"));
            }
            return "abcd";
        }

        // Where the page's link of the given text leads, as a path below the site (what a user clicking it opens).
        internal static string Link(string html, string text)
        {
            Match link = Regex.Match(html, "<a [^>]*href=['\"]/([^'\"]*)['\"][^>]*>\\s*" + Regex.Escape(text) + "\\s*</a>");
            Assert.True(link.Success, "no link " + text);
            return System.Web.HttpUtility.HtmlDecode(link.Groups[1].Value);
        }

        // The administrator saves the shop's e-mail settings (an SMTP server and the admin address), which switch e-mail on.
        internal static void SetUpEmail(InstalledShop shop, CookieContainer admin)
        {
            string html = shop.Send(admin, "admin/tools/EmailSettings.aspx", null);
            shop.Send(admin, "admin/tools/EmailSettings.aspx", html, Field(html, "txtSmtpServer"), "smtp.example.com", Field(html, "txtSmtpPortNumber"), "25",
                Field(html, "txtAdminEmailAddress"), "shop@example.com", Field(html, "txtEmailThrottle"), "10", Field(html, "btnChangeEmailSettings"), "保存");
        }

        internal static string Field(string html, string id)
        {
            return Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }
    }
}
