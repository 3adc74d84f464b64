using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // The administrator's back-office pages over HTTP, on the installed shop with its demo data: signed in
    // (AdminTests.SignIn), the administrator opens a page and sees the shop's data on it.
    [Collection("Installed shop")]
    public class AdminJobTests
    {
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies;

        public AdminJobTests(InstalledShop shop)
        {
            this.shop = shop;
            string html;
            this.cookies = AdminTests.SignIn(shop, out html);
        }

        [Fact]
        public void AdminSummaryCountsTheProductsOnSale()
        {
            string html = this.shop.Send(this.cookies, "admin/AdminSummary.aspx", null);

            // The two demo products are on sale (other tests may add more).
            string onSale = Regex.Match(html, "<span class=\"productNumbOnSale\">(\\d+)</span>").Groups[1].Value;
            Assert.True(onSale.Length > 0 && int.Parse(onSale) >= 2, onSale);
        }

        [Fact]
        public void ProductListShowsTheDemoProductsOnSale()
        {
            string html = this.shop.Send(this.cookies, "admin/product/ProductOnSales.aspx", null);

            Assert.Contains("演示手机 A", html);
            Assert.Contains("DEMO-B", html);
        }

        [Fact]
        public void MemberListShowsARegisteredMember()
        {
            // A visitor registers on the storefront; the administrator finds the new member in the member list.
            string name = "m" + System.DateTime.Now.Ticks % 100000000;
            CookieContainer visitor = new CookieContainer();
            string html = this.shop.Send(visitor, "Register.aspx", null);
            this.shop.Send(visitor, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), name,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), name + "@example.com",
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(this.shop, visitor), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");

            html = this.shop.Send(this.cookies, "admin/member/ManageMembers.aspx", null);
            Assert.Contains("<td>" + name + "</td>", html);
        }
    }
}
