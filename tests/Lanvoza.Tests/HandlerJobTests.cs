/*
 * Drives the site's AJAX handlers and utility pages over HTTP on the running shop that the
 * "Installed shop" collection fixture installed. Each test instance has its own CookieContainer,
 * so session and cart cookies carry across the requests of one test. Requests go through the
 * fixture's Send and Location, while Upload builds multipart posts itself. Register signs up a
 * fresh member on a separate container and leaves this visitor anonymous. Scalar writes setup rows
 * into the fixture's database or reads results from it.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Lanvoza.Tests
{
    // The AJAX handlers (Lanvoza.Web.Ajax) and the site's utility pages over HTTP, called as the storefront's scripts,
    // the upload frames and the outside callers call them, on the shop the installer fixture set up with its demo data
    // (products 1 and 2, SKUs DEMO-A and DEMO-B; regions).
    [Collection("Installed shop")]
    public class HandlerJobTests
    {
        private readonly InstalledShop shop;
        /// <summary>
        /// xUnit creates a new instance per test, so every test starts with no cookies.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();

        public HandlerJobTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void RegionHandler_ListsAProvincesDistrictsAndTellsADistrictsProvince()
        {
            // Province 1 has exactly the two districts 101 and 102, in that order, with ids
            // serialised as strings.
            Assert.Equal("{\"Status\":\"OK\",\"Regions\":[{\"RegionId\":\"101\",\"RegionName\":\"东城区\"},{\"RegionId\":\"102\",\"RegionName\":\"西城区\"}]}",
                this.shop.Send(this.cookies, "RegionHandler.ashx?action=getregions&parentId=1", null));
            // District 102 has depth 2 and parent 1, and its path lists the province first.
            string district = this.shop.Send(this.cookies, "RegionHandler.ashx?action=getregioninfo&regionId=102", null);
            Assert.Contains("\"Depth\":\"2\"", district);
            Assert.Contains("\"ParentId\":\"1\"", district);
            Assert.Contains("\"Path\":\"1,102\"", district);
        }

        [Fact]
        public void PaymentHandler_ChargesADistrictTheFreightOfItsProvincesGroup()
        {
            // A shipping mode at 10 (first 1000 g) whose group for 北京 charges 25.
            string mode = this.Scalar("INSERT INTO Lanvoza_ShippingModes (Name, Price, Weight, AddWeight, AddPrice, DisplaySequence) VALUES (@Name, 10, 1000, 1000, 5, 9);"
                + " SELECT MAX(ModeId) FROM Lanvoza_ShippingModes", "区域运费");
            // The group and its region row both hang on that ModeId, and the region row maps
            // province 1 into the newest group.
            this.Scalar("INSERT INTO Lanvoza_ShippingModeGroups (ModeId, Price, AddPrice) VALUES (@Name, 25, 5);"
                + " INSERT INTO Lanvoza_ShippingRegions (ModeId, GroupId, RegionId) SELECT @Name, MAX(GroupId), 1 FROM Lanvoza_ShippingModeGroups", mode);
            // District 101 lies under province 1 and is charged the group's 25. A weight of 500
            // stays within the first 1000 g, so nothing is added.
            Assert.Contains("\"Price_v\":\"25", this.shop.Send(this.cookies, "PaymentHandler.ashx?Action=CreatePaymentList&ModeId=" + mode + "&Weight=500&RegionId=101", null));
            // Region 501 is in no group and pays the mode's own price of 10.
            Assert.Contains("\"Price_v\":\"10", this.shop.Send(this.cookies, "PaymentHandler.ashx?Action=CreatePaymentList&ModeId=" + mode + "&Weight=500&RegionId=501", null));
        }

        [Fact]
        public void ShoppingHandler_PutsADemoProductInAVisitorsCart()
        {
            Assert.Equal("{\"Status\":\"OK\"}", this.shop.Send(this.cookies, "ShoppingHandler.ashx?action=AddToCartById&productId=1", null));

            // A visitor's cart is kept in a cookie: one line of the product's SKU.
            string cart = HttpUtility.UrlDecode(this.cookies.GetCookies(new Uri(this.Url("")))["Lanvoza_ShoppingCart_Data_New"].Value);
            // The cookie holds one line for product 1, with its SKU DEMO-A and quantity 1.
            Assert.Matches("<l i=\"1\" s=\"DEMO-A\" q=\"1\" t=\"0\"", cart);
        }

        [Fact]
        public void ValidateLogin_SignsAMemberInAndTakesTheVisitorsCartAlong()
        {
            // Register uses a separate container, so this.cookies is still an anonymous visitor
            // here.
            string name = this.Register();
            this.shop.Send(this.cookies, "ShoppingHandler.ashx?action=AddToCartById&productId=2", null);
            // A wrong password answers Status "0" and leaves the visitor signed out.
            Assert.Contains("\"Status\":\"0\"", this.shop.Send(this.cookies, "ValidateLogin.ashx", "", "username", name, "password", "wrong1"));
            Assert.Equal("{\"Status\":\"False\"}", this.shop.Send(this.cookies, "ShoppingHandler.ashx?action=IsLogin", null));

            Assert.Equal("{\"Status\":\"OK\"}", this.shop.Send(this.cookies, "ValidateLogin.ashx", "", "username", name, "password", "pass123"));

            // Signed in: the handlers know a member, and the cookie cart became the member's cart in the database.
            Assert.Equal(string.Empty, this.shop.Send(this.cookies, "ShoppingHandler.ashx?action=IsLogin", null));
            // Product 2's SKU, added while anonymous, is now a cart row under the member's
            // profile.
            Assert.Equal("DEMO-B", this.Scalar("SELECT c.SKU FROM Lanvoza_ShoppingCarts c INNER JOIN Lanvoza_UserProfile p ON p.UserId = c.UserId"
                + " INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @Name", name));
        }

        [Fact]
        public void ProductHandler_GivesTheProductFormACategorysTypeAndItsBrands()
        {
            // Category 2 answers type id "1" as plain text, and type 1 lists a single brand.
            Assert.Equal("1", this.shop.Send(this.cookies, "ProductHandler.ashx?action=a1&categoryId=2", null));
            Assert.Equal("{\"Status\":\"OK\",\"Brand\":[{\"BrandId\":\"1\",\"BrandName\":\"演示品牌\"}]}",
                this.shop.Send(this.cookies, "ProductHandler.ashx?action=getBrandCategories&typeId=1", null));
        }

        [Fact]
        public void ProductHandler_TakesAMembersQuestionOnADemoProduct()
        {
            string name = this.Register();
            string text = "能用多久？" + name;
            // The verification code is fetched with the same cookies as the post, so it matches
            // this session.
            Assert.Equal("{\"Status\":\"1\"}", this.shop.Send(this.cookies, "ProductHandler.ashx", "", "action", "ProductConsultation", "productId", "2",
                "code", AdminTests.VerifyCode(this.shop, this.cookies), "username", name, "password", "pass123", "Email", name + "@example.com", "name", name, "Content", text));
            // Appending the unique name to the text lets the query find this row alone.
            Assert.Equal("2", this.Scalar("SELECT ProductId FROM Lanvoza_ProductConsultations WHERE ConsultationText = @Name", text));
        }

        [Fact]
        public void ProductHandler_FilesAVisitorsReviewUnderTheMemberWhoseNameAndPasswordCameWithIt()
        {
            string name = this.Register();
            string text = "很好用" + name;
            // Posted from the anonymous container, yet the review must be stored under the member
            // whose name and password came with it.
            Assert.Equal("{\"Status\":\"1\"}", this.shop.Send(this.cookies, "ProductHandler.ashx", "", "action", "ProductReview", "productId", "2",
                "code", AdminTests.VerifyCode(this.shop, this.cookies), "username", name, "password", "pass123", "Email", name + "@example.com", "name", name, "Content", text));
            Assert.Equal(text, this.Scalar("SELECT r.ReviewText FROM Lanvoza_ProductReviews r INNER JOIN Lanvoza_UserProfile p ON p.UserId = r.UserId"
                + " INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @Name", name));
        }

        [Fact]
        public void SubmmitOrderHandler_FormatsAnAmountWithItsPoints()
        {
            // The display string may carry a currency sign and thousands separator around
            // 1,234.50. Money_v keeps the raw value and Point must be digits.
            Assert.Matches("^\\{\"Money\":\"[^\"]*1,?234\\.50[^\"]*\",\"Money_v\":\"1234.5\",\"Point\":\"\\d+\"\\}$",
                this.shop.Send(this.cookies, "SubmmitOrderHandler.ashx?Action=FormatMoney&value=1234.5", null));
        }

        [Fact]
        public void UploadHandler_SavesAnUploadedImage()
        {
            string answer = this.Upload("UploadHandler.ashx?path=/Storage/master/gallery/", "a.png");
            string url = Regex.Match(answer, "UploadComplate\\('(/Storage/master/gallery/\\w+\\.png)'\\)").Groups[1].Value;
            // The saved URL is taken from the script call in the answer and resolved against the
            // site directory, the one holding web.config.
            Assert.True(File.Exists(Path.GetDirectoryName(this.shop.WebConfig) + url), answer);
        }

        [Fact]
        public void FlashUpload_SavesAnImageAndRefusesOtherFiles()
        {
            string name = this.Upload("admin/uploadFile.aspx", "a.png");
            // The page answers the saved file's name, digits plus .png, and stores it under
            // Storage/flex.
            Assert.Matches("^\\d+\\.png$", name);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(this.shop.WebConfig), "Storage", "flex", name)));
            // The body still says image/png and carries PNG bytes, so the refusal, answered as
            // "1", rests on the .txt file name.
            Assert.Equal("1", this.Upload("admin/uploadFile.aspx", "a.txt"));
        }

        [Fact]
        public void LoginEntry_SendsTheBackOfficeToItsSignInAndOthersToTheMembers()
        {
            // Back-office return URLs go to the admin sign-in, and others go to the member login.
            Assert.StartsWith("/admin/AdminLogin.aspx", this.shop.Location("loginEntry.aspx?ReturnUrl=/admin/Default.aspx"));
            Assert.StartsWith("/Login.aspx", this.shop.Location("loginEntry.aspx?ReturnUrl=/user/UserOrders.aspx"));
            // admin/service.aspx is expected to give "200" rather than a sign-in location.
            Assert.Equal("200", this.shop.Location("admin/service.aspx"));
        }

        [Fact]
        public void CreateCertificate_RefusesACertificateNotSignedWithTheLicenceKey()
        {
            string signature = HttpUtility.UrlEncode(Convert.ToBase64String(new byte[128]));
            // The page answers "-2" and writes no certificate file.
            Assert.Equal("-2", this.shop.Send(this.cookies, "CreateCertificate.aspx?Host=127.0.0.1&Name=test&EndTime=2099-01-01&sign=" + signature, null));
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(this.shop.WebConfig), "Storage", "Certificates.cer")));
        }

        // Posts a 1x1 PNG under the given file name, as the upload frames post it: the answer.
        private string Upload(string path, string fileName)
        {
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.Url(path));
            request.Method = "POST";
            // The boundary "xx" must match the delimiters written into the body below.
            request.ContentType = "multipart/form-data; boundary=xx";
            using (Stream body = request.GetRequestStream())
            {
                // The single part is named "file" and always declares image/png, whatever the file
                // name.
                byte[] head = Encoding.ASCII.GetBytes("--xx\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: image/png\r\n\r\n");
                byte[] tail = Encoding.ASCII.GetBytes("\r\n--xx--\r\n");
                body.Write(head, 0, head.Length);
                body.Write(png, 0, png.Length);
                body.Write(tail, 0, tail.Length);
            }
            using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        private string Url(string path)
        {
            // LANVOZA_PORT overrides the default port 8080.
            return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + path;
        }

        // Registers a member on Register.aspx (as StorefrontTests does) and returns the name; the visitor stays anonymous.
        private string Register()
        {
            // "h" plus eight hex digits of a new GUID gives a name unique per call.
            string name = "h" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CookieContainer visitor = new CookieContainer();
            string html = this.shop.Send(visitor, "Register.aspx", null);
            string code = AdminTests.VerifyCode(this.shop, visitor);
            // Form fields are posted under the generated control names that Field finds on the
            // fetched page.
            html = this.shop.Send(visitor, "Register.aspx", html, Field(html, "UserName"), name, Field(html, "Password"), "pass123",
                Field(html, "AffirmPassword"), "pass123", Field(html, "Email"), name + "@example.com", Field(html, "TradePassword"), "trade123",
                Field(html, "AffirmTradePassword"), "trade123", Field(html, "Validate"), code, Field(html, "Button"), "注册");
            // Success is recognised by the answer mentioning RegisterClew.aspx.
            Assert.Contains("RegisterClew.aspx", html);
            return name;
        }


        private string Scalar(string sql, string name)
        {
            // Connects to the fixture's database by its SqlPort and Database name. The result
            // comes back as a string, empty when no row is found.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@Name", name);
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        private static string Field(string html, string id)
        {
            // Finds the name attribute of the text box or button ending in _Common_Register_ plus
            // the id, or an empty string when none matches.
            return Regex.Match(html, "name=\"([^\"]*\\$(txt|btn)_Common_Register_" + id + ")\"").Groups[1].Value;
        }
    }
}
