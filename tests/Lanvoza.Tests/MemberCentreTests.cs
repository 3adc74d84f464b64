/*
 * Drives a shop installed earlier in the run through its member pages over HTTP. It checks each
 * result in the returned HTML and, where a page alone cannot show it, in the shop's SQL Server
 * database. Every test first registers a fresh member and signs in, so the session held in this
 * instance's cookie jar carries through the later requests. Some tests write straight to the
 * database to set a balance or add a product with a group buy, then act as the member and read
 * back the figures the shop computes. A form is posted by passing the page just fetched to Send,
 * together with pairs of field keys and values.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // The member centre over HTTP, on the shop the installer test set up in the same run: a member registers,
    // signs in and does one job on each page.
    [Collection("Installed shop")]
    public class MemberCentreTests
    {
        /// <summary>
        /// Shared through the "Installed shop" collection, so every test here talks to the same
        /// running shop and database. It supplies the SQL port, the database name and the Send used
        /// for every request.
        /// </summary>
        private readonly InstalledShop shop;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test's session starts empty and
        /// RegisterAndSignIn fills it. Sign-ins meant to prove a password use a new jar of their
        /// own instead.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// The name is unique per test instance: a "c" followed by the last eight digits of the
        /// current tick count, zero padded. For example, ticks ending in 00012345 give "c00012345".
        /// It is already lower case, which is why the SQL can compare it directly with
        /// LoweredUserName.
        /// </summary>
        private readonly string name = "c" + (DateTime.Now.Ticks % 100000000).ToString("D8");

        public MemberCentreTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void MemberSeesAccountSummary()
        {
            this.RegisterAndSignIn();
            // Connects as the lanvoza login to the shop's own database, on the port the fixture
            // reports.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                // Sets the balance and the amount held back; the profile row is found through the
                // membership user that carries this test's name.
                SqlCommand command = new SqlCommand("UPDATE Lanvoza_UserProfile SET Balance = 120.5, RequestBalance = 20"
                    + " WHERE MembershipUserId = (SELECT UserId FROM aspnet_Users WHERE LoweredUserName = @Name)", Open(connection));
                command.Parameters.AddWithValue("@Name", this.name);
                // Exactly one profile must change, which proves that registration created this
                // member's profile row.
                Assert.Equal(1, command.ExecuteNonQuery());
            }
            // A null body makes this a plain fetch of the page under the member's session.
            string html = this.shop.Send(this.cookies, "user/MyAccountSummary.aspx", null);
            // The stored 120.5 must show with two decimals; [^<]* lets text sit between the label
            // and the figure, but not a tag.
            Assert.Matches("账户余额：[^<]*120\\.50", html);
            // The usable figure is the balance less the held amount: 120.50 - 20 = 100.50.
            Assert.Matches("可用余额：[^<]*100\\.50", html);
            Assert.Matches("冻结金额：[^<]*20\\.00", html);
        }

        [Fact]
        public void MemberEditsProfile()
        {
            this.RegisterAndSignIn();
            string html = this.shop.Send(this.cookies, "user/UserProfile.aspx", null);
            // Posts back to the page just fetched. Each control's key is obtained by handing its
            // id and that page to Field, and the save button's value is included so the page acts
            // on the save.
            html = this.shop.Send(this.cookies, "user/UserProfile.aspx", html, AdminTests.Field(html, "txt_Common_Userinfo_Name"), "张三",
                AdminTests.Field(html, "txt_Common_Userinfo_Email"), this.name + "@example.org", AdminTests.Field(html, "btn_Common_Userinfo_AffirmButton"), "保存");
            Assert.Contains("编辑资料成功", html);
            // A new fetch rather than the postback's reply, so the values must have been stored,
            // not merely echoed.
            html = this.shop.Send(this.cookies, "user/UserProfile.aspx", null);
            Assert.Contains("value=\"张三\"", html);
            Assert.Contains("value=\"" + this.name + "@example.org\"", html);
        }

        [Fact]
        public void MemberChangesPasswordAndSignsInWithIt()
        {
            this.RegisterAndSignIn();
            string html = this.shop.Send(this.cookies, "user/UpdatePassword.aspx", null);
            // The old password is the one RegisterAndSignIn registered; the new password and its
            // confirmation must match.
            html = this.shop.Send(this.cookies, "user/UpdatePassword.aspx", html, AdminTests.Field(html, "txt_Common_ChangePassword_OldPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_ChangePassword_NewPassword"), "newpass456", AdminTests.Field(html, "txt_Common_ChangePassword_AffirmPassword"), "newpass456",
                AdminTests.Field(html, "btn_Common_ChangePassword_OkButton1"), "确定");
            Assert.Contains("编辑会员密码成功", html);
            // Signs in with an empty jar so that the existing session cannot hide a failed login;
            // the greeting appears only after a successful one.
            Assert.Contains("您好，" + this.name, this.SignIn(new CookieContainer(), "newpass456"));
        }

        [Fact]
        public void MemberSetsASecurityQuestionAndRecoversThePasswordWithIt()
        {
            // The shop recovers passwords by question and mails the new one (the administrator's settings).
            string html;
            // The administrator signs in with a jar of its own; the page that comes back through
            // html is not used.
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.shop.Send(admin, "admin/store/RegistrationSettings.aspx", null);
            // Switches password recovery to the question method, using the value as the form
            // expects it, and also posts a minimum draw amount and terms. This test does not reset
            // these settings afterwards.
            this.shop.Send(admin, "admin/store/RegistrationSettings.aspx", html, AdminTests.Field(html, "txtMinDrawMoney"), "50", AdminTests.Field(html, "dropPasswordRecovery"), "Queation",
                AdminTests.Field(html, "fkTermsOfService"), "<p>服务条款</p>", AdminTests.Field(html, "btnChangeRegistrationSettings"), "保存");
            // Mail settings must be in place so that the shop can queue the new password.
            AdminTests.SetUpEmail(this.shop, admin);

            this.RegisterAndSignIn();
            html = this.shop.Send(this.cookies, "user/UpdatePassword.aspx", null);
            // Stores the question and its answer on the same page as the password change, through
            // its third button.
            html = this.shop.Send(this.cookies, "user/UpdatePassword.aspx", html, AdminTests.Field(html, "txt_Common_ChangePassword_ChoiceQuestion"), "我的小学",
                AdminTests.Field(html, "txt_Common_ChangePassword_Result"), "实验小学", AdminTests.Field(html, "btn_Common_ChangePassword_OkButton3"), "确定");
            Assert.Contains("编辑会员密码回答成功", html);

            // The visitor follows the login page's 忘记密码.
            CookieContainer visitor = new CookieContainer();
            // Reaches the recovery page by following the link text on the login page rather than a
            // fixed path, with a jar that holds no session.
            string page = AdminTests.Link(this.shop.Send(visitor, "Login.aspx", null), "忘记密码");
            html = this.shop.Send(visitor, page, null);
            // First step sends only the user name, and the reply must show the member's question.
            html = this.shop.Send(visitor, page, html, AdminTests.Field(html, "txt_Common_FindPassword_UserName"), this.name,
                AdminTests.Field(html, "btn_Common_FindPassword_NextButton"), "下一步");
            Assert.Contains("我的小学", html);
            // Second step sends the right answer; once it is accepted, the answer box is gone from
            // the page.
            html = this.shop.Send(visitor, page, html, AdminTests.Field(html, "txt_Common_FindPassword_Answer"), "实验小学",
                AdminTests.Field(html, "Common_FindPassword_FindButton"), "找回密码");
            Assert.DoesNotContain("txt_Common_FindPassword_Answer", html);

            // The member signs in with the password the shop mailed.
            string password;
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                // The reset mail is found by the address given at registration.
                SqlCommand command = new SqlCommand("SELECT EmailBody FROM Lanvoza_EmailQueue WHERE EmailTo = @To", Open(connection));
                command.Parameters.AddWithValue("@To", this.name + "@example.com");
                // Takes the text after the label up to the next tag, as it stands in the HTML mail
                // body.
                password = Regex.Match((string)command.ExecuteScalar(), "新密码为：([^<]+)<").Groups[1].Value;
            }
            // Decodes entities so that a password containing, say, &amp; is typed as &, then signs
            // in with a new jar.
            Assert.Contains("您好，" + this.name, this.SignIn(new CookieContainer(), System.Web.HttpUtility.HtmlDecode(password)));
        }

        [Fact]
        public void MemberAddsShippingAddress()
        {
            this.RegisterAndSignIn();
            string html = this.shop.Send(this.cookies, "user/UserShippingAddresses.aspx", null);
            // Consignee name, street, postal code and mobile number are posted together with the
            // save button.
            html = this.shop.Send(this.cookies, "user/UserShippingAddresses.aspx", html, AdminTests.Field(html, "txt_Common_Consignee_Name"), "李四",
                AdminTests.Field(html, "txt_Common_Consignee_Street"), "人民路88号", AdminTests.Field(html, "txt_Common_Consignee_Postalcode"), "200000",
                AdminTests.Field(html, "txt_Common_Consignee_Handset"), "13800000000", AdminTests.Field(html, "btn_Common_Consignee_SaveButton"), "保存");
            Assert.Contains("添加收货地址成功", html);
            // On a fresh fetch, the consignee must be followed by a span with any content and then
            // the street, with no other tag between them.
            Assert.Matches("李四[^<]*<span[^>]*>[^<]*</span> 人民路88号", this.shop.Send(this.cookies, "user/UserShippingAddresses.aspx", null));
        }

        [Fact]
        public void MemberAddsAndRemovesFavourite()
        {
            this.RegisterAndSignIn();
            int productId;
            string productName;
            // The first product by id is used; the Read assertion fails if the shop has none.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            using (SqlDataReader reader = new SqlCommand("SELECT ProductId, ProductName FROM Lanvoza_Products ORDER BY ProductId", Open(connection)).ExecuteReader())
            {
                Assert.True(reader.Read());
                productId = reader.GetInt32(0);
                productName = reader.GetString(1);
            }
            // Fetching the favourites page with a ProductId adds that product, and the list then
            // links to it by name.
            string html = this.shop.Send(this.cookies, "user/Favorites.aspx?ProductId=" + productId, null);
            Assert.Contains(">" + productName + "</a>", html);
            // A new member has only this favourite, so its one checkbox is ticked and the delete
            // button is posted.
            html = this.shop.Send(this.cookies, "user/Favorites.aspx", html, AdminTests.Field(html, "checkboxCol"), "on", AdminTests.Field(html, "btn_Common_Favorite_DeleteButton"), "删除");
            // The product link must be gone from the reply to the delete.
            Assert.DoesNotContain(">" + productName + "</a>", html);
        }

        // Registers this test's member (password pass123) and signs in with this test's cookies.
        [Fact]
        public void MemberReachesTheCentreFromTheStorefrontAndMovesBetweenItsPages()
        {
            this.RegisterAndSignIn();
            // Fetches the storefront root with the member's session and follows its account link.
            // Each later step follows a link found on the page just reached, so the menus are what
            // is tested, not fixed paths.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "", null), "我的账户"), null);
            Assert.Contains("<h1>我的预付款账户</h1>", html);
            html = this.shop.Send(this.cookies, AdminTests.Link(html, "我的订单"), null);
            Assert.Contains("<h1>我的订单</h1>", html);
            html = this.shop.Send(this.cookies, AdminTests.Link(html, "收货地址"), null);
            Assert.Contains("txt_Common_Consignee_Name", html);
            // Leaving the centre by the home link must land on the storefront, recognised by its
            // recommended products heading.
            Assert.Contains("<h2>推荐商品</h2>", this.shop.Send(this.cookies, AdminTests.Link(html, "首页"), null));
        }

        [Fact]
        public void MemberAddsAFavouriteFromTheProductPage()
        {
            this.RegisterAndSignIn();
            // Follows the favourite link on product 2's page; the member's favourites list must
            // then name that product.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "ProductDetails.aspx?productId=2", null), "收藏"), null);
            Assert.Contains(">演示手机 B</a>", html);
        }

        [Fact]
        public void MemberSeesAReservationOfAGroupBuyTheAdminMadeInMyGroupPurchase()
        {
            this.RegisterAndSignIn();
            // Balance 3000, product sale price 1500, group price 888, and no extra SQL.
            string path = this.GroupBuy(3000, 1500, 888, string.Empty);
            string html = this.shop.Send(this.cookies, path, null);
            // Reserves 2 with the trade password from registration. The deposit is quantity times
            // group price, 2 × 888 = 1776.00, which the listing below must show.
            this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtQuantity"), "2", AdminTests.Field(html, "txtPassWord"), "trade123", AdminTests.Field(html, "btnDestined"), "参团");
            // Under way (2 of 5), ending when the group buy ends.
            Assert.Matches("进行中的团购</h2>\\s*<p class=\"groupbuy\">" + this.name + " 数量：2 定金：1776.00 结束时间：[^<]*" + DateTime.Now.AddDays(7).Year,
                this.shop.Send(this.cookies, "user/MyGroupPurchase.aspx", null));
        }

        [Fact]
        public void MemberPaysTheOrderOfHisGroupBuyWithTheDepositFreedWhenTheReservationIsUsed()
        {
            // Must come first, because GroupBuy sets the balance on this member's profile, which
            // exists only after registering.
            this.RegisterAndSignIn();
            // 800 in the balance; a group buy of 5 at 100 the admin made; a shipping mode of 10.
            string path = this.GroupBuy(800, 150, 100, ";INSERT INTO Lanvoza_ShippingModes (Name, Price, Weight, AddPrice, AddWeight, DisplaySequence) VALUES (@Name, 10, 1000, 5, 1000, 1)");
            // Reserving all 5 completes the group buy, its deposit of 500 frozen; its order (510) is made from 我的团购.
            string html = this.shop.Send(this.cookies, path, null);
            this.shop.Send(this.cookies, path, html, AdminTests.Field(html, "txtQuantity"), "5", AdminTests.Field(html, "txtPassWord"), "trade123", AdminTests.Field(html, "btnDestined"), "参团");
            html = this.shop.Send(this.cookies, "user/MyGroupPurchase.aspx", null);
            // Ticks the one reservation listed and asks for its order.
            html = this.shop.Send(this.cookies, "user/MyGroupPurchase.aspx", html, AdminTests.Field(html, "checkBox"), "on", AdminTests.Field(html, "btnCreateOrder"), "生成订单");
            // The order number is taken from the reply's link to the address step.
            string orderId = Regex.Match(html, "GroupPurchaseAddress.aspx\\?orderId=(\\d+)").Groups[1].Value;
            // Picks the value of the shipping radio whose row carries the member's name, which is
            // the mode GroupBuy inserted, so any other modes in the shop are ignored.
            string mode = Regex.Match(html, "name=\"shippingMode\" value=\"([^\"]+)\" /></td><td>" + this.name + "<").Groups[1].Value;
            // shippingMode is posted under its literal name rather than through Field, since the
            // pattern above read the value straight from that name.
            html = this.shop.Send(this.cookies, "GroupPurchaseAddress.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txtShipTo"), "张三", AdminTests.Field(html, "dropRegions_1"), "1",
                AdminTests.Field(html, "txtAddress"), "人民路1号", AdminTests.Field(html, "txtZipcode"), "100000", "shippingMode", mode, AdminTests.Field(html, "btnNextStep"), "下一步");
            // 5 × 100 for the goods plus the mode's 10 gives 510.00.
            Assert.Contains("订单总额：￥510.00", html);
            // Submits the order; nothing has been paid at this point.
            this.shop.Send(this.cookies, "SubmmitGroupPurchaseOrder.aspx?orderId=" + orderId, html, AdminTests.Field(html, "btnCreateOrder"), "提交订单");

            // The reservation used, its deposit is no longer frozen: the balance pays the order, and nothing stays frozen.
            html = this.shop.Send(this.cookies, "user/Pay.aspx?OrderId=" + orderId, null);
            // Pays from the balance with the trade password set at registration.
            this.shop.Send(this.cookies, "user/Pay.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtPassword"), "trade123", AdminTests.Field(html, "btnRefer"), "确认支付");
            html = this.shop.Send(this.cookies, "user/MyAccountSummary.aspx", null);
            // 800 - 510 leaves 290.00.
            Assert.Matches("账户余额：[^<]*290\\.00", html);
            // [^<0-9]* stops the match from starting inside a larger figure: with [^<]*, a frozen
            // 500.00 would still match 0.00 at its end.
            Assert.Matches("冻结金额：[^<0-9]*0\\.00", html);
        }

        // The member's balance, a product without a closing time and a group buy of 5 on it as the admin's form leaves it
        // (Promotion.AddGroupBuy), then the test's own statements; the product's reservation page.
        private string GroupBuy(decimal balance, decimal salePrice, decimal price, string more)
        {
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                // One batch whose statements share the parameters. It sets this member's balance,
                // copies product 1 as a new product whose SKU and name are the member's name
                // (stock 100, the given sale price), and adds a group buy of 5 at @Price on the
                // newest product with that SKU, ending in a week. The text in more is appended to
                // the batch, so it must begin with its own separator, and it may use these
                // parameters.
                SqlCommand command = new SqlCommand("UPDATE Lanvoza_UserProfile SET Balance = @Balance WHERE MembershipUserId = (SELECT UserId FROM aspnet_Users WHERE LoweredUserName = @Name);"
                    + "INSERT INTO Lanvoza_Products (ProductType, AuctionType, CategoryId, SKU, ProductName, MarketPrice, SalePrice, Stock, Upselling, Deleted, AddedDate)"
                    + " SELECT ProductType, 0, CategoryId, @Name, @Name, MarketPrice, @SalePrice, 100, 1, 0, @Now FROM Lanvoza_Products WHERE ProductId = 1;"
                    + "INSERT INTO Lanvoza_GroupBuy (ProductId, NeedPrice, Count, Price, EndDate, MaxCount, Content, Status, DisplaySequence)"
                    + " SELECT MAX(ProductId), 10, 5, @Price, @Week, 100, '', 1, 1 FROM Lanvoza_Products WHERE SKU = @Name" + more, Open(connection));
                command.Parameters.AddWithValue("@Name", this.name);
                command.Parameters.AddWithValue("@Balance", balance);
                command.Parameters.AddWithValue("@SalePrice", salePrice);
                command.Parameters.AddWithValue("@Price", price);
                command.Parameters.AddWithValue("@Now", DateTime.Now);
                command.Parameters.AddWithValue("@Week", DateTime.Now.AddDays(7));
                // The batch's results are not read; any failure throws here.
                command.ExecuteNonQuery();
                // Reuses the open connection to fetch the new product's id; MAX picks the newest
                // if the SKU repeats.
                command = new SqlCommand("SELECT MAX(ProductId) FROM Lanvoza_Products WHERE SKU = @Name", connection);
                command.Parameters.AddWithValue("@Name", this.name);
                // Returns the relative path of the product's reservation page, ready for Send.
                return "DestinedGroupPurchase.aspx?productId=" + command.ExecuteScalar();
            }
        }

        private void RegisterAndSignIn()
        {
            string html = this.shop.Send(this.cookies, "Register.aspx", null);
            // VerifyCode is fetched through the same jar that posts the form, so the code and the
            // form share one session.
            html = this.shop.Send(this.cookies, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), this.name,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), this.name + "@example.com",
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(this.shop, this.cookies), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");
            // Registration is checked by signing in; the greeting with the name proves that both
            // steps worked.
            Assert.Contains("您好，" + this.name, this.SignIn(this.cookies, "pass123"));
        }

        /// <summary>
        /// Signs in this test's member with the given jar and password, and returns the page from
        /// the login post, which callers search for the greeting.
        /// </summary>
        private string SignIn(CookieContainer jar, string password)
        {
            string html = this.shop.Send(jar, "Login.aspx", null);
            return this.shop.Send(jar, "Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), this.name,
                AdminTests.Field(html, "txt_Common_Login_Password"), password, AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, jar),
                AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
        }


        /// <summary>
        /// Opens the connection and hands it back so it can be passed inline to a SqlCommand
        /// constructor; the caller's using block still owns and closes it.
        /// </summary>
        private static SqlConnection Open(SqlConnection connection)
        {
            connection.Open();
            return connection;
        }

    }
}
