/*
 * Drives the shop's SOAP web service over HTTP the way a desktop client would, and asserts on the
 * raw XML that comes back. Each test builds its envelope through Call, which adds a WS-Security
 * header whose password comes from Encrypt. Encrypt reads the current assistant key and IV from
 * the site settings row in the database on every call. Tests that upload a product look it up
 * again through DownloadProducts to get its generated id. The port comes from the LANVOZA_PORT
 * environment variable, falling back to 8080.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Lanvoza.SystemServices;
using Xunit;

namespace Lanvoza.Tests
{
    // The web service (api.asmx) over SOAP 1.1, as a desktop client calls it, on the shop the installer fixture set
    // up with its demo data. The client signs each call with a WS-Security UsernameToken: the administrator's name and
    // password, the password encrypted with the site's assistant key and IV (shown to the administrator in the back office).
    [Collection("Installed shop")]
    public class ApiJobTests
    {
        private readonly InstalledShop shop;

        public ApiJobTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void Api_RefusesACallWithoutAValidToken()
        {
            // Passing null sends no Security header at all, and "wrong1" sends a token for the
            // right user with the wrong password; both must yield the FailedAuthentication fault.
            Assert.Contains("FailedAuthentication", this.Call("TestConnection", "", null));
            Assert.Contains("FailedAuthentication", this.Call("TestConnection", "", "wrong1"));
        }

        [Fact]
        public void Api_TestsTheConnectionAndTellsTheSitesSettings()
        {
            Assert.Contains("<TestConnectionResult>true</TestConnectionResult>", this.Call("TestConnection", ""));
            // The pattern needs a non-empty first part without a semicolon, then a semicolon, then
            // a non-empty rest, e.g. "a;b".
            Assert.Matches("<GetSettingsResult>[^<;]+;[^<]+</GetSettingsResult>", this.Call("GetSettings", ""));
        }

        [Fact]
        public void Api_DownloadsTheCategoriesAndBrands()
        {
            string categories = this.Call("GetCategories", "");
            Assert.Contains("<Name>数码产品</Name>", categories);
            Assert.Contains("<Name>手机</Name>", categories);
            Assert.Contains("<BrandName>演示品牌</BrandName>", this.Call("GetBrandCategories", ""));
        }

        [Fact]
        public void Api_DownloadsTheProductsAQuerySelects()
        {
            // The query argument is a WHERE clause; selecting SKU DEMO-B must return product B and
            // leave product A out.
            string products = this.Call("DownloadProducts", "<query>WHERE SKU = 'DEMO-B'</query>");
            Assert.Contains("<ProductName>演示手机 B</ProductName>", products);
            Assert.DoesNotContain("演示手机 A", products);
        }

        [Fact]
        public void Api_UploadsAProductAndUpdatesIt()
        {
            // A random six-hex-digit suffix keeps the SKU unique across runs, so the lookup by SKU
            // below finds only this product.
            string sku = "API-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Product fields go as newline-separated Name=Value pairs inside productInfo.
            string info = "ProductName=接口商品\nSKU=" + sku + "\nCategoryId=2\nTypeId=1\nBrandId=1\nSalePrice=99\nMarketPrice=120\nStock=7\nUpselling=true";
            Assert.Contains("<UploadProductResult>true</UploadProductResult>", this.Call("UploadProduct", "<productInfo>" + info + "</productInfo>"));
            // Takes the id from the first ProductId element of the answer; if the lookup found
            // nothing, Groups[1].Value is empty and the update is sent with an empty ProductId.
            string id = Regex.Match(this.Call("DownloadProducts", "<query>WHERE SKU = '" + sku + "'</query>"), "<ProductId>(\\d+)</ProductId>").Groups[1].Value;

            // The update resends the same fields with a ProductId line in front, changing only the
            // name.
            Assert.Contains("<UpdateProductResult>true</UpdateProductResult>",
                this.Call("UpdateProduct", "<productInfo>ProductId=" + id + "\n" + info.Replace("接口商品", "接口商品改") + "</productInfo>"));
            Assert.Contains("<ProductName>接口商品改</ProductName>", this.Call("DownloadProducts", "<query>WHERE ProductId = " + id + "</query>"));
        }

        [Fact]
        public void Api_UploadsAProductImageWithItsThumbnail()
        {
            string name = Guid.NewGuid().ToString("N") + ".png";
            string png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
            string answer = this.Call("UploadProductImage", "<fs>" + png + "</fs><filename>" + name + "</filename>");
            // The image travels base64-encoded inside fs; the answer joins the original and
            // thumbnail URLs with a pipe, and the thumbnail name gains an x_ prefix.
            Assert.Contains("<UploadProductImageResult>InFocusImageUrl=/Storage/master/Original/" + name + "|ThumbnailsUrl=/Storage/master/Thumbnails/x_" + name + "</UploadProductImageResult>", answer);
            // The site folder is the directory that holds the installed web.config, and the files
            // are looked for beneath it.
            string site = Path.GetDirectoryName(this.shop.WebConfig);
            Assert.True(File.Exists(site + "/Storage/master/Album/" + name) && File.Exists(site + "/Storage/master/Thumbnails/x_" + name));
        }

        // Posts a SOAP call; the token carries the password given (the administrator's by default), or no token at all.
        private string Call(string method, string arguments, string password = "")
        {
            string header = string.Empty;
            if (password != null)
            {
                header = "<soap:Header><wsse:Security xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\"><wsse:UsernameToken><wsse:Username>"
                    + this.shop.Admin + "</wsse:Username><wsse:Password>" + this.Encrypt(password == string.Empty ? this.shop.Password : password)
                    + "</wsse:Password></wsse:UsernameToken></wsse:Security></soap:Header>";
            }
            // The method name becomes the body element in the service namespace, and arguments are
            // spliced in as raw XML, so callers pass already-formed element text.
            byte[] envelope = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                + header + "<soap:Body><" + method + " xmlns=\"http://www.shopservice.example/\">" + arguments + "</" + method + "></soap:Body></soap:Envelope>");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/api.asmx");
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // SOAP 1.1 picks the operation from the quoted SOAPAction header, which has to match
            // the method named in the body.
            request.Headers["SOAPAction"] = "\"http://www.shopservice.example/" + method + "\"";
            using (Stream body = request.GetRequestStream())
            {
                body.Write(envelope, 0, envelope.Length);
            }
            WebResponse response;
            try
            {
                // A SOAP fault comes back with an HTTP error status, which makes GetResponse
                // throw; the filter below keeps the fault body for the asserts, while errors with
                // no response at all, such as a refused connection, still fail the test.
                response = request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = e.Response;
            }
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Reads the settings XML afresh on each call, so the token always matches the key the site
        /// holds at that moment; the key and IV are cut out of their elements by regex.
        /// </summary>
        private string Encrypt(string password)
        {
            string settings;
            // The SQL port and database name come from the installer fixture.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                settings = (string)new SqlCommand("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = 'Lanvoza'", connection).ExecuteScalar();
            }
            using (HiCryptographer cryptographer = new HiCryptographer(false, true, Regex.Match(settings, "<AssistantKey>([^<]+)<").Groups[1].Value, Regex.Match(settings, "<AssistantIv>([^<]+)<").Groups[1].Value))
            {
                return cryptographer.Encrypt(password);
            }
        }
    }
}
