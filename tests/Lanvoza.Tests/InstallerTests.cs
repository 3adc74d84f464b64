using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Lanvoza.Tests
{
    // The installer job over HTTP, as a new user does it: the running site (scripts/start.sh) on LANVOZA_PORT
    // (8080) and the SQL Server stand-in on LANVOZA_SQL_PORT (1433). The installer rewrites site/web.config at
    // its end, after which the home page no longer sends visitors to it. The installed shop (with the demo data) is
    // shared by the tests of the "Installed shop" collection; web.config is put back when they are done.
    public class InstalledShop : IDisposable
    {
        public readonly string WebConfig;
        public readonly string Database = "LanvozaInstall" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        public readonly string Admin = "admin" + DateTime.Now.Ticks % 100000;
        public readonly string Password = "secret123";
        public readonly string SqlPort = Environment.GetEnvironmentVariable("LANVOZA_SQL_PORT") ?? "1433";
        public readonly string FinishPage;
        private readonly byte[] savedConfig;

        public InstalledShop()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "site/web.config")))
            {
                dir = dir.Parent;
            }
            this.WebConfig = Path.Combine(dir.FullName, "site/web.config");
            this.savedConfig = File.ReadAllBytes(this.WebConfig);
            CookieContainer cookies = new CookieContainer();
            string html = this.Send(cookies, "Installer/Default.aspx", null);
            html = this.Send(cookies, "Installer/Default.aspx", html, "btnAgree", "同意");
            Assert.Contains("wizardInstaller$txtdbServer", html);

            html = this.Send(cookies, "Installer/step.aspx", html, Button(html, "StartNextButton"), "下一步",
                "wizardInstaller$txtdbServer", "127.0.0.1", "wizardInstaller$txtdbPort", this.SqlPort,
                "wizardInstaller$txtdbName", this.Database, "wizardInstaller$txtdbLogin", "lanvoza", "wizardInstaller$txtdbPassWord", "lanvoza");
            Assert.Contains("wizardInstaller$txtUserName", html);

            string currency = Regex.Match(html, "<option[^>]*value=\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual(string.Empty, currency);
            this.FinishPage = this.Send(cookies, "Installer/step.aspx", html, Button(html, "StepNextButton"), "下一步",
                "wizardInstaller$txtUserName", this.Admin, "wizardInstaller$txtEmail", this.Admin + "@example.com",
                "wizardInstaller$txtPassword", this.Password, "wizardInstaller$txtPasswordCompare", this.Password,
                "wizardInstaller$dropCurrency", currency, "wizardInstaller$chkSample", "on",
                "wizardInstaller$txtSiteName", "测试网店", "wizardInstaller$txtDesciption", "安装测试");

            // The site restarts on its new web.config (new machine key) a moment later; the shop's tests start once it runs
            // there: the restarted site lists its jobs (the site the installer ran in has none).
            for (int i = 0; i < 120 && this.Location("").Contains("Installer/"); i++)
            {
                System.Threading.Thread.Sleep(500);
            }
            for (int i = 0; i < 60 && !this.RunsItsJobs(); i++)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        private bool RunsItsJobs()
        {
            try
            {
                string html;
                CookieContainer cookies = AdminTests.SignIn(this, out html);
                return this.Send(cookies, "admin/tools/JobsReports.aspx", null).Contains("<td>EmailJob</td>");
            }
            catch (WebException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            File.WriteAllBytes(this.WebConfig, this.savedConfig);
        }

        private static string Button(string html, string suffix)
        {
            return Regex.Match(html, "name=\"([^\"]*\\$" + suffix + ")\"").Groups[1].Value;
        }

        // Where a GET of the path leads: the redirect's target, else the status code.
        public string Location(string path)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + path);
            request.AllowAutoRedirect = false;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.Headers["Location"] ?? ((int)response.StatusCode).ToString();
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                return ((int)((HttpWebResponse)e.Response).StatusCode).ToString();
            }
        }

        // GETs the page when there is no previous page; else posts the form back with the previous page's
        // hidden fields and the given name/value pairs. Redirects are followed.
        public string Send(CookieContainer cookies, string path, string previous, params string[] fields)
        {
            string port = Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/" + path);
            request.CookieContainer = cookies;
            request.Timeout = 300000;
            if (previous != null)
            {
                StringBuilder body = new StringBuilder();
                foreach (Match hidden in Regex.Matches(previous, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                {
                    body.Append(hidden.Groups[1].Value + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(hidden.Groups[2].Value)) + "&");
                }
                for (int i = 0; i < fields.Length; i += 2)
                {
                    body.Append(HttpUtility.UrlEncode(fields[i]) + "=" + HttpUtility.UrlEncode(fields[i + 1]) + "&");
                }
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
        // Restarts the site (its FastCGI server) as a hand restart does: scripts/start.sh starts what is not running.
        public void RestartSite()
        {
            string root = Path.GetDirectoryName(Path.GetDirectoryName(this.WebConfig));
            string server = "'[f]astcgi-mono-server4.exe /applications=/:" + root + "/site/'";
            using (System.Diagnostics.Process restart = System.Diagnostics.Process.Start("bash", "-c \"pkill -f " + server
                + "; while pgrep -f " + server + " >/dev/null; do sleep 0.5; done; " + root + "/scripts/start.sh --no-build\""))
            {
                restart.WaitForExit();
            }
            for (int i = 0; i < 240 && this.Location("") != "200"; i++)
            {
                System.Threading.Thread.Sleep(500);
            }
        }
    }

    internal static class TestRun
    {
        // ServicePointManager reads its configuration once; it is read as the test assembly loads, before any test (of
        // any class, in parallel) lets System.Web take the configuration over.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void ReadNetConfiguration()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ServicePointManager).TypeHandle);
        }
    }

    [CollectionDefinition("Installed shop")]
    public class InstalledShopCollection : ICollectionFixture<InstalledShop>
    {
    }

    [Collection("Installed shop")]
    public class InstallerTests
    {
        private readonly InstalledShop shop;

        public InstallerTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void InstallerCreatesTheShopAndItsAdministrator()
        {
            // The finish step: the shop was created and web.config written (not offered for download), without
            // the Installer key, with the connection string protected and the site's own settings kept.
            Assert.Contains("FinishButton", this.shop.FinishPage);
            Assert.DoesNotContain("btnDownConfig", this.shop.FinishPage);
            string written = File.ReadAllText(this.shop.WebConfig);
            Assert.DoesNotContain("key=\"Installer\"", written);
            Assert.Contains("<connectionStrings configProtectionProvider=\"DataProtectionConfigurationProvider\">", written);
            Assert.Contains("Lanvoza.SystemServices.HiHttpModule", written);
            Assert.DoesNotContain("Installer/", this.shop.Location(""));

            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand user = new SqlCommand("SELECT COUNT(*) FROM aspnet_Users u INNER JOIN aspnet_Membership m ON m.UserId = u.UserId"
                    + " INNER JOIN aspnet_UsersInRoles ur ON ur.UserId = u.UserId INNER JOIN aspnet_Roles r ON r.RoleId = ur.RoleId"
                    + " WHERE u.LoweredUserName = @Name AND m.Email = @Email AND r.LoweredRoleName = 'systemadministrator'", connection);
                user.Parameters.AddWithValue("@Name", this.shop.Admin);
                user.Parameters.AddWithValue("@Email", this.shop.Admin + "@example.com");
                Assert.Equal(1, Convert.ToInt32(user.ExecuteScalar()));
                SqlCommand settings = new SqlCommand("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = 'Lanvoza'", connection);
                Assert.Contains("测试网店", (string)settings.ExecuteScalar());
            }
        }
        [Fact]
        public void InstalledSiteRunsItsJobsAndKeepsItsAccountsAcrossARestart()
        {
            // Right after the install the site runs on what the installer wrote: the configured jobs are started.
            string html;
            CookieContainer cookies = AdminTests.SignIn(this.shop, out html);
            Assert.Contains("<td>EmailJob</td>", this.shop.Send(cookies, "admin/tools/JobsReports.aspx", null));

            // Passwords stored before a restart still verify after it.
            string member = "r" + (DateTime.Now.Ticks % 1000000).ToString("D6");
            StorefrontTests.Register(this.shop, new CookieContainer(), member);
            this.shop.RestartSite();
            Assert.Contains("您好，" + member, StorefrontTests.SignIn(this.shop, new CookieContainer(), member));
            cookies = AdminTests.SignIn(this.shop, out html);
            Assert.Contains("src=\"/admin/AdminSummary.aspx\"", html);
            Assert.Contains("<td>EmailJob</td>", this.shop.Send(cookies, "admin/tools/JobsReports.aspx", null));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    // The attribute C# compiles into a module initializer; .NET Framework 4.8 does not define it.
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
