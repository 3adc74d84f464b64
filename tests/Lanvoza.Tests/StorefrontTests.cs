using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // The storefront's first pages over HTTP, on the shop the installer test set up in the same run: a visitor
    // opens the home page, registers and signs in.
    [Collection("Installed shop")]
    public class StorefrontTests
    {
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies = new CookieContainer();

        public StorefrontTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void VisitorOpensTheHomePage()
        {
            string html = this.shop.Send(this.cookies, "", null);

            // The shop's name (from the installer) in the title, and the ways in for a visitor.
            Assert.Contains("测试网店", Regex.Match(html, "<title>([^<]*)</title>").Groups[1].Value);
            Assert.Contains("href=\"/Login.aspx\"", html);
            Assert.Contains("href=\"/Register.aspx\"", html);
        }

        [Fact]
        public void VisitorRegistersAndSignsIn()
        {
            string name = "m" + (DateTime.Now.Ticks % 1000000).ToString("D6");
            string html = Register(this.shop, this.cookies, name);
            Assert.Contains("action=\"RegisterClew.aspx\"", html);

            html = SignIn(this.shop, this.cookies, name);

            // Signed in, the visitor is sent to the home page, which greets the member.
            Assert.Contains("您好，" + name, html);
        }

        // Registers a member (password pass123) on /Register.aspx; gives the page reached.
        internal static string Register(InstalledShop shop, CookieContainer cookies, string name)
        {
            string html = shop.Send(cookies, "Register.aspx", null);
            return shop.Send(cookies, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), name,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), name + "@example.com",
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(shop, cookies), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");
        }

        // Signs the member in on /Login.aspx with password pass123; gives the page reached.
        internal static string SignIn(InstalledShop shop, CookieContainer cookies, string name)
        {
            string html = shop.Send(cookies, "Login.aspx", null);
            return shop.Send(cookies, "Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), name,
                AdminTests.Field(html, "txt_Common_Login_Password"), "pass123", AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(shop, cookies),
                AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
        }


    }
}
