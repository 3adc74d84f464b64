using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // A visitor browses the demo data the installer fixture set up (category 1 数码产品, its subcategory 2 手机 with 演示手机 A and B) and
    // shops without signing in: category, product page, cart, search, advanced search.
    [Collection("Installed shop")]
    public class StorefrontBrowseTests
    {
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies = new CookieContainer();

        public StorefrontBrowseTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void VisitorBrowsesACategoryFromTheHomePage()
        {
            // The home page's categories lead to the category, which lists the products of its subcategory 手机.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "数码产品"), null);
            Assert.Contains("href=\"/ProductDetails.aspx?productId=1\">演示手机 A</a>", html);
            Assert.Contains("演示手机 B", html);
        }

        [Fact]
        public void VisitorAddsAProductToTheCartFromItsPage()
        {
            string html = this.shop.Send(this.cookies, "ProductDetails.aspx?productId=1", null);
            Assert.Contains("演示手机 A", html);
            // The demo product has no picture: the page shows the blank placeholder, which the site serves.
            Assert.Contains("src=\"/utility/pics/none.gif\"", html);
            Assert.Equal("200", this.shop.Location("utility/pics/none.gif"));

            // The cart button posts back; the visitor lands on the cart, which shows the line.
            html = this.shop.Send(this.cookies, "ProductDetails.aspx?productId=1", Click(html, "btnAddShoppingCart"));
            Assert.Contains("<td>演示手机 A</td>", html);
        }

        [Fact]
        public void VisitorChangesAndRemovesACartLine()
        {
            // The cart page's own way in (route addshoppingCart) puts the product in and shows the cart.
            string html = this.shop.Send(this.cookies, "ShoppingCart.aspx?productId=2", null);
            Assert.Contains("演示手机 B", html);

            html = this.shop.Send(this.cookies, "ShoppingCart.aspx", html, Name(html, "txt_Private_ShoppingCart_BuyNum"), "3", Name(html, "btnUpdateNum"), "修改");
            Assert.Contains("合计：￥7797.00", html);

            html = this.shop.Send(this.cookies, "ShoppingCart.aspx", html, Name(html, "btnDelete"), "删除");
            Assert.DoesNotContain("演示手机 B", html);
            Assert.Contains("购物车为空", html);
        }

        [Fact]
        public void VisitorSearchesForAProduct()
        {
            string html = this.shop.Send(this.cookies, "SearchResult.aspx?keywords=B", null);
            Assert.Contains("共找到1个与“B”相关的商品", html);
            Assert.Contains("演示手机 B", html);
            Assert.DoesNotContain("演示手机 A", html);
        }

        [Fact]
        public void VisitorSearchesFromTheHomePageAndSearchesAgainByTheHotKeyword()
        {
            string html = this.shop.Send(this.cookies, "", null);
            html = this.shop.Send(this.cookies, "Default.aspx", html, Name(html, "txt_Private_Search_Keywords"), "手机", Name(html, "btn_Private_Search_Button"), "搜索");
            Assert.Contains("href=\"/ProductDetails.aspx?productId=2\">演示手机 B</a>", html);

            // The search counted the keyword: the home page offers it among the hot keywords, and it searches again.
            html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "手机"), null);
            Assert.Contains("相关的商品", html);
            Assert.Contains("href=\"/ProductDetails.aspx?productId=1\">演示手机 A</a>", html);
        }

        [Fact]
        public void VisitorSearchesByPriceOnTheAdvancedSearch()
        {
            string html = this.shop.Send(this.cookies, "ProductSearch.aspx", null);
            html = this.shop.Send(this.cookies, "ProductSearch.aspx", html, Name(html, "txt_Common_AdvSearch_Price1"), "1000",
                Name(html, "txt_Common_AdvSearch_Price2"), "2000", Name(html, "btn_Common_AdvSearch_Button"), "搜索");
            Assert.Contains("演示手机 A", html);
            Assert.DoesNotContain("演示手机 B", html);
        }

        // The form of a postback link's click: the page with its __EVENTTARGET set to the link.
        private static string Click(string html, string id)
        {
            return html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + Regex.Match(html, "__doPostBack\\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value + "\"");
        }

        private static string Name(string html, string id)
        {
            return Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }
    }
}
