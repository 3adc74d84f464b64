/*
 * Drives the member centre and storefront pages over HTTP against the shared installed shop,
 * checking both what each page shows and what each post writes to the database. Each test instance
 * gets its own member name from the clock. Register creates that member and signs in on the
 * instance's cookie jar, and every later Send or PostNoRedirect rides on that session. Sql talks
 * to the installed database directly and binds @Name, @Now and @Week on every call, so fixture
 * rows reach the member through UserIdOfName or through products, orders and modes named after the
 * member. Helper methods build the rows some pages only read: a group purchase product, a card
 * order, and card numbers encrypted with the keys the installer wrote into web.config.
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
    // The member centre's account jobs over HTTP: points, balance, withdrawals,
    // referrals, reviews and questions. Each test registers its own member; data a job only reads is put in by SQL.
    [Collection("Installed shop")]
    public class MemberAccountTests
    {
        // The signed-in member's user id, for SQL that takes @Name.
        private const string UserIdOfName = "(SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @Name)";
        /// <summary>
        /// The collection fixture supplies Send, the database name and the SQL port. Every test
        /// here relies on the install it performed having finished.
        /// </summary>
        private readonly InstalledShop shop;
        /// <summary>
        /// One jar per test instance. Register signs the member in on it, so page fetches through
        /// it see that member's account. A second member gets a jar of its own.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        private readonly string name = "a" + (DateTime.Now.Ticks % 100000000).ToString("D8");

        /// <summary>
        /// xUnit passes in the "Installed shop" fixture, the same object for every class in that
        /// collection.
        /// </summary>
        public MemberAccountTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void MemberSeesPointsHistory()
        {
            this.Register(this.cookies, this.name);
            // INSERT ... SELECT lets the UserIdOfName subquery supply the member's id beside the
            // literal values. Points holds the running total, which the page shows as current
            // points.
            this.Sql("INSERT INTO Lanvoza_PointDetails (UserId, TradeDate, TradeType, Increased, Reduced, Points, Remark) SELECT " + UserIdOfName + ", @Now, 1, 30, 0, 30, '购物赠送积分'");
            string html = this.shop.Send(this.cookies, "user/UserPoints.aspx", null);
            Assert.Contains("当前积分：30", html);
            Assert.Contains("增加：30 减少：0 积分：30 购物赠送积分", html);
        }

        [Fact]
        public void CurrentPointsAreTheNewestRowWithinOneSecond()
        {
            // Two running totals written within one second (an order's points, then the next order's): the later one is read.
            this.Register(this.cookies, this.name);
            // The two TradeDate literals differ only in milliseconds (100 and 400), so the page
            // must order by the full time value to pick the row with total 60.
            this.Sql("INSERT INTO Lanvoza_PointDetails (UserId, TradeDate, TradeType, Increased, Reduced, Points, Remark) SELECT " + UserIdOfName + ", '2026-01-05 10:00:00.100', 1, 30, 0, 30, '购物赠送积分'");
            this.Sql("INSERT INTO Lanvoza_PointDetails (UserId, TradeDate, TradeType, Increased, Reduced, Points, Remark) SELECT " + UserIdOfName + ", '2026-01-05 10:00:00.400', 1, 30, 0, 60, '购物赠送积分'");
            Assert.Contains("当前积分：60", this.shop.Send(this.cookies, "user/UserPoints.aspx", null));
        }

        [Fact]
        public void MemberSeesBalanceDetailsAndFrozenFunds()
        {
            this.Register(this.cookies, this.name);
            // The inner Sql call runs first, and its id is spliced into the VALUES text through
            // the object's string form.
            this.Sql("INSERT INTO Lanvoza_BalanceDetails (UserId, TradeDate, TradeType, Income, Expenses, Balance, Remark) VALUES (" + this.Sql("SELECT " + UserIdOfName) + ", @Now, 1, 88.5, 0, 88.5, '线下充值')");
            this.Sql("INSERT INTO Lanvoza_BalanceFreezeDetails (UserId, FreezeTime, FreezeType, Amount, Remark) SELECT " + UserIdOfName + ", @Now, 1, 20, '团购定金'");
            // The page prints amounts with two decimals: 88.5 shows as 88.50, and 0 as 0.00.
            Assert.Contains("收入：88.50 支出：0.00 余额：88.50 线下充值", this.shop.Send(this.cookies, "user/MyBalanceDetails.aspx", null));
            Assert.Contains("冻结金额：20.00 团购定金", this.shop.Send(this.cookies, "user/MyBalanceFreezeDetails.aspx", null));
        }

        // The frozen funds list's pager shows the page picked on it: with ten rows a page, page 2 holds the eleventh.
        [Fact]
        public void FrozenFundsPagerShowsThePagePicked()
        {
            this.Register(this.cookies, this.name);
            // Amounts 1 to 11 make each freeze row's text distinct, so the helper can tell which
            // rows a page holds.
            for (int i = 1; i <= 11; i++)
            {
                this.Sql("INSERT INTO Lanvoza_BalanceFreezeDetails (UserId, FreezeTime, FreezeType, Amount, Remark) SELECT " + UserIdOfName + ", @Now, 1, " + i + ", '团购定金'");
            }
            this.AssertPageTwoHoldsTheRowPageOneLacks("user/MyBalanceFreezeDetails.aspx", i => "冻结金额：" + i + ".00 ");
        }

        [Fact]
        public void MemberWithdrawsBalanceWithTradePassword()
        {
            this.Register(this.cookies, this.name);
            // The balance is set directly to 300. The draw page reads this as the available
            // balance.
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 300 WHERE UserId = " + UserIdOfName);
            string html = this.shop.Send(this.cookies, "user/RequestBalanceDraw.aspx", null);
            Assert.Contains("可用余额：￥300.00", html);
            // Requests 120 of the 300. The page that comes back is the confirmation step, which
            // repeats the amount.
            html = this.RequestDraw(html, "trade123");
            Assert.Contains("提现金额：￥120.00", html);
            // The confirmation page's own hidden fields are posted back to the confirm page to
            // file the request.
            html = this.shop.Send(this.cookies, "user/RequestBalanceDrawConfirm.aspx", html, AdminTests.Field(html, "btn_Common_Advance_AddRequestDrawButton"), "提现");
            Assert.Contains("提现金额：120.00 状态：处理中", html);
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_BalanceDrawRequest WHERE Amount = 120 AND Applicant = " + UserIdOfName)));
        }

        [Fact]
        public void WithdrawalIsRefusedWithWrongTradePassword()
        {
            this.Register(this.cookies, this.name);
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 300 WHERE UserId = " + UserIdOfName);
            // The draw is tried with a trade password other than the trade123 that Register sets.
            string html = this.RequestDraw(this.shop.Send(this.cookies, "user/RequestBalanceDraw.aspx", null), "wrong999");
            Assert.Contains("密码失败", html);
            // The refused draw must leave no request row for the member.
            Assert.Equal(0, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_BalanceDrawRequest WHERE Applicant = " + UserIdOfName)));
        }

        [Fact]
        public void MemberTopsUpOnlineAndComesBackUnpaid()
        {
            this.Register(this.cookies, this.name);
            // A payment mode named after the member, with no charge (Charge 0, IsPercent 0) and
            // recharge allowed, so the top-up page can offer it.
            this.Sql("INSERT INTO Lanvoza_PaymentModes (Name, Gateway, MerchantCode, DisplaySequence, Charge, IsPercent, AllowRecharge) VALUES (@Name, 'alipaydirect', 'm001', 1, 0, 0, 1)");
            // Taking MAX(ModeId) by the member's name picks the row just inserted, even if other
            // modes exist.
            string modeId = this.Sql("SELECT MAX(ModeId) FROM Lanvoza_PaymentModes WHERE Name = @Name").ToString();
            string html = this.shop.Send(this.cookies, "user/InpourRequest.aspx", null);
            // The radio value is the mode's id, and 50 is the amount asked for.
            html = this.shop.Send(this.cookies, "user/InpourRequest.aspx", html, AdminTests.Field(html, "radio_Common_Advance_InpourPayMentMode"), modeId,
                AdminTests.Field(html, "txt_Common_Advance_InpourAmont"), "50", AdminTests.Field(html, "btn_Common_Advance_InpourButton"), "充值");
            Assert.Contains("充值金额：￥50.00", html);
            // The gateway's stand-in sends the buyer back unpaid: the top-up request stays, the balance does not grow.
            html = this.shop.Send(this.cookies, "user/RechargeConfirm.aspx?modeId=" + modeId + "&blance=50", html, AdminTests.Field(html, "btn_Common_Advance_InpourConfirmButton"), "确认");
            Assert.Contains("支付接口返回数据验证失败，操作已经终止", html);
            // The request row for 50 through the gateway stays, though payment failed.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_InpourRequest WHERE InpourBlance = 50 AND PaymentGateway = 'alipaydirect' AND UserId = " + UserIdOfName)));
            // No balance detail row means the balance was never credited.
            Assert.Equal(0, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_BalanceDetails WHERE UserId = " + UserIdOfName)));
        }

        [Fact]
        public void MemberSeesReferredMembersAndCommissions()
        {
            this.Register(this.cookies, this.name);
            // Shares the member's digits with a different first letter: "a00012345" gives
            // "k00012345".
            string kid = "k" + this.name.Substring(1);
            // A fresh jar keeps the member's session in this.cookies signed in. The extra pair
            // puts the member's name in the referrer field.
            this.Register(new CookieContainer(), kid, "txt_Common_Register_Commend", this.name);
            // Matches treats the text as a pattern. The names are letters and digits, and the dot
            // in the address also matches itself.
            Assert.Matches("<td>" + kid + "</td><td>" + kid + "@example.com</td>", this.shop.Send(this.cookies, "user/ReferralMembers.aspx", null));
            // A type-2 deduction row ties the member, the referred member and an order number to a
            // commission of 12.5. The referred member's id is looked up by a literal, because
            // @Name is bound to the member.
            this.Sql("INSERT INTO Lanvoza_DeductRequest (DeductType, UserId, KidUserId, OrderId, DeductDate, DeductValues) SELECT 2, " + UserIdOfName
                + ", (SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = '" + kid + "'), '201612150001', @Now, 12.5");
            Assert.Contains("会员：" + kid + " 订单：201612150001 提成：12.50", this.shop.Send(this.cookies, "user/DeductDetails.aspx", null));
        }

        [Fact]
        public void MemberWritesProductReview()
        {
            this.Register(this.cookies, this.name);
            // Product 1 comes from the demo data the installer loaded.
            string html = this.shop.Send(this.cookies, "ProductReviewRefer.aspx?productId=1", null);
            Assert.Contains("评论类型讨论", html);
            // PostNoRedirect returns the Location header, so the redirect can be checked without
            // fetching its target.
            string location = this.PostNoRedirect("ProductReviewRefer.aspx?productId=1", html, AdminTests.Field(html, "ReviewType"), "radioBtnReviewTypeDiscuss",
                AdminTests.Field(html, "txtReviewTitle"), "很好用", AdminTests.Field(html, "txtReviewText"), "屏幕清晰", AdminTests.Field(html, "btnRefer"), "发表");
            Assert.StartsWith("/ReferOk.aspx?", location);
            // The discuss radio is stored as ReviewType 2, under the member's id.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_ProductReviews WHERE ProductId = 1 AND ReviewType = 2 AND ReviewTitle = '很好用' AND UserId = " + UserIdOfName)));
        }

        [Fact]
        public void MemberRepliesToAndReportsReview()
        {
            this.Register(this.cookies, this.name);
            // The review is put in by SQL, so the reply and report pages have something to act on.
            this.Sql("INSERT INTO Lanvoza_ProductReviews (ProductId, UserId, ReviewType, ReviewTitle, ReviewText, ReviewDate, ReviewLastDate, IsTopReview) SELECT 1, "
                + UserIdOfName + ", 2, '别人的评论', '评论内容', @Now, @Now, 0");
            // Each instance's member name is unique, so the member's highest ReviewId is the
            // review just inserted.
            string reviewId = this.Sql("SELECT MAX(ReviewId) FROM Lanvoza_ProductReviews WHERE UserId = " + UserIdOfName).ToString();
            string html = this.shop.Send(this.cookies, "ProductReviewReply.aspx?ReviewId=" + reviewId, null);
            Assert.Contains("别人的评论", html);
            Assert.StartsWith("/ReferOk.aspx?", this.PostNoRedirect("ProductReviewReply.aspx?ReviewId=" + reviewId, html, AdminTests.Field(html, "txtReplyText"), "同意", AdminTests.Field(html, "btnRefer"), "回复"));
            // The report page is fetched fresh, because its form differs from the reply page's.
            html = this.shop.Send(this.cookies, "ProductReviewReport.aspx?ReviewId=" + reviewId, null);
            Assert.StartsWith("/ReferOk.aspx?", this.PostNoRedirect("ProductReviewReport.aspx?ReviewId=" + reviewId, html,
                AdminTests.Field(html, "txt_Common_CommentReport_ReplyText"), "广告", AdminTests.Field(html, "txt_Common_CommentReport_ReplyButton"), "举报"));
            // A member's reply is ReplyType 1, a report 2.
            Assert.Equal(2, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_ProductReviewReplys WHERE ReviewId = " + reviewId
                + " AND ((ReplyType = 1 AND ReplyContent = '同意') OR (ReplyType = 2 AND ReplyContent = '广告'))")));
        }

        [Fact]
        public void MemberReachesTheReviewPagesFromTheProductPage()
        {
            this.Register(this.cookies, this.name);
            // Product 2 is used, so the review sits on a product page of its own.
            this.Sql("INSERT INTO Lanvoza_ProductReviews (ProductId, UserId, ReviewType, ReviewTitle, ReviewText, ReviewDate, ReviewLastDate, IsTopReview) SELECT 2, "
                + UserIdOfName + ", 2, '续航' , '续航很久', @Now, @Now, 0");
            string reviewId = this.Sql("SELECT MAX(ReviewId) FROM Lanvoza_ProductReviews WHERE UserId = " + UserIdOfName).ToString();
            // A reply of type 1 by the same member, shown under the review.
            this.Sql("INSERT INTO Lanvoza_ProductReviewReplys (ReviewId, UserId, ReplyType, ReplyContent, ReplyDate) SELECT " + reviewId + ", " + UserIdOfName + ", 1, '确实很久', @Now");

            // The review shows its writer and its reply, with the ways to write, reply and report.
            string html = this.shop.Send(this.cookies, AdminTests.Link(this.shop.Send(this.cookies, "ProductDetails.aspx?productId=2", null), "评论"), null);
            // The review page is reached by following the product page's review link, not by a
            // typed URL.
            Assert.Contains("<b>续航</b> " + this.name + " (", html);
            // The reply's date is shown in parentheses, matched loosely as digits and dashes.
            Assert.Matches("回复：" + this.name + " \\([-0-9]+\\)：确实很久", html);
            Assert.Contains("评论类型讨论", this.shop.Send(this.cookies, AdminTests.Link(html, "发表评论"), null));
            // The reply and report links use single-quoted href attributes carrying the review's
            // id.
            Assert.Contains("href='/ProductReviewReply.aspx?ReviewId=" + reviewId + "'", html);
            Assert.Contains("续航很久", this.shop.Send(this.cookies, "ProductReviewReply.aspx?ReviewId=" + reviewId, null));
            Assert.Contains("href='/ProductReviewReport.aspx?ReviewId=" + reviewId + "'", html);
        }

        [Fact]
        public void MemberSeesQuestionsAnsweredAndWaiting()
        {
            this.Register(this.cookies, this.name);
            // An answered question carries ReplyText and ReplyDate.
            this.Sql("INSERT INTO Lanvoza_ProductConsultations (ConsultationDate, ConsultationText, ProductId, UserId, UserName, ReplyText, ReplyDate) SELECT @Now, '有货吗', 1, " + UserIdOfName + ", @Name, '有货', @Now");
            // This question has no reply columns set, so it is waiting.
            this.Sql("INSERT INTO Lanvoza_ProductConsultations (ConsultationDate, ConsultationText, ProductId, UserId, UserName) SELECT @Now, '包邮吗', 1, " + UserIdOfName + ", @Name");
            string html = this.shop.Send(this.cookies, "user/UserConsultations.aspx", null);
            // Newlines become spaces because "." in a .NET pattern does not match "\n" by default.
            // The pattern needs the answered section before the waiting one.
            Assert.Matches("已回复的咨询[^咨]*咨询：有货吗 [^<]*回复：有货.*待回复的咨询.*咨询：包邮吗</p>", html.Replace("\n", " "));
        }

        [Fact]
        public void MemberReservesGroupPurchaseWithDeposit()
        {
            this.Register(this.cookies, this.name);
            // 500 covers the 160 deposit frozen below.
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 500 WHERE UserId = " + UserIdOfName);
            string productId = this.GroupPurchaseProduct();
            string html = this.shop.Send(this.cookies, "DestinedGroupPurchase.aspx?productId=" + productId, null);
            Assert.Contains("团购价：￥80.00", html);
            // Two at 80 each is a deposit of 160, posted with the trade password Register set.
            html = this.shop.Send(this.cookies, "DestinedGroupPurchase.aspx?productId=" + productId, html, AdminTests.Field(html, "txtQuantity"), "2",
                AdminTests.Field(html, "txtPassWord"), "trade123", AdminTests.Field(html, "btnDestined"), "参团");
            Assert.Contains(this.name + " 数量：2 定金：160.00", html);
            // The deposit (price times quantity) is frozen once, and the stock is taken.
            Assert.Equal("160.00", this.Sql("SELECT Amount FROM Lanvoza_BalanceFreezeDetails WHERE FreezeType = 2 AND UserId = " + UserIdOfName).ToString());
            // The product was created with stock 100, and the 2 reserved leave 98.
            Assert.Equal(98, Convert.ToInt32(this.Sql("SELECT Stock FROM Lanvoza_Products WHERE ProductId = " + productId)));
        }

        [Fact]
        public void ReservationThatCompletesGroupPurchaseIsSuccessful()
        {
            this.Register(this.cookies, this.name);
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 500 WHERE UserId = " + UserIdOfName);
            string productId = this.GroupPurchaseProduct();
            // Another member has reserved 5 of the 10; this member's 5 complete the group buy.
            this.Sql("INSERT INTO Lanvoza_GroupPurchaseRecords (UserId, ProductId, ProductName, Quantity, Price, GroupPurchaseStatus, TradeTime) VALUES (0, " + productId + ", @Name, 5, 400, 1, @Now)");
            string html = this.shop.Send(this.cookies, "DestinedGroupPurchase.aspx?productId=" + productId, null);
            html = this.shop.Send(this.cookies, "DestinedGroupPurchase.aspx?productId=" + productId, html, AdminTests.Field(html, "txtQuantity"), "5",
                AdminTests.Field(html, "txtPassWord"), "trade123", AdminTests.Field(html, "btnDestined"), "参团");
            // The deposit is 5 × 80 = 400, and the page lists the product id.
            Assert.Contains(this.name + " 商品：" + productId + " 数量：5 定金：400.00", html);
        }

        [Fact]
        public void MemberTurnsSuccessfulGroupPurchaseIntoPaidOrder()
        {
            this.Register(this.cookies, this.name);
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 500 WHERE UserId = " + UserIdOfName);
            string productId = this.GroupPurchaseProduct();
            // A record of 2 for 160, already at status 2. The test treats that as a successful
            // group buy that can become an order.
            this.Sql("INSERT INTO Lanvoza_GroupPurchaseRecords (UserId, ProductId, ProductName, Quantity, Price, GroupPurchaseStatus, TradeTime) SELECT " + UserIdOfName + ", " + productId + ", @Name, 2, 160, 2, @Now");
            // A shipping mode named after the member: 10 for the first 1000 of weight, plus 5 for
            // each further 1000.
            this.Sql("INSERT INTO Lanvoza_ShippingModes (Name, Price, Weight, AddPrice, AddWeight, DisplaySequence) VALUES (@Name, 10, 1000, 5, 1000, 1)");
            string html = this.shop.Send(this.cookies, "user/MyGroupPurchase.aspx", null);
            // Ticks the record and asks for an order. The reply leads to the address page.
            html = this.shop.Send(this.cookies, "user/MyGroupPurchase.aspx", html, AdminTests.Field(html, "checkBox"), "on", AdminTests.Field(html, "btnCreateOrder"), "生成订单");
            // The new order's id is read from the address page's link.
            string orderId = Regex.Match(html, "GroupPurchaseAddress.aspx\\?orderId=(\\d+)").Groups[1].Value;
            Assert.NotEqual(string.Empty, orderId);
            // Of the shipping radios, the one whose row shows the member's name is the mode
            // inserted above.
            string mode = Regex.Match(html, "name=\"shippingMode\" value=\"([^\"]+)\" /></td><td>" + this.name + "<").Groups[1].Value;
            html = this.shop.Send(this.cookies, "GroupPurchaseAddress.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txtShipTo"), "张三", AdminTests.Field(html, "dropRegions_1"), "1",
                AdminTests.Field(html, "txtAddress"), "人民路1号", AdminTests.Field(html, "txtZipcode"), "100000", "shippingMode", mode, AdminTests.Field(html, "btnNextStep"), "下一步");
            // The total is 160 for the goods plus the 10 base freight, 170 in all.
            Assert.Contains("订单总额：￥170.00", html);
            // Submitting redirects to the member's order list.
            Assert.Equal("/user/UserOrders.aspx", this.PostNoRedirect("SubmmitGroupPurchaseOrder.aspx?orderId=" + orderId, html, AdminTests.Field(html, "btnCreateOrder"), "提交订单"));
            // Paid from the balance (160 and 10 freight); the group purchase record is used up.
            Assert.Equal("WAIT_SELLER_SEND_GOODS AdvanceAccount 0", this.Sql("SELECT CONCAT(StatusCode, ' ', PaymentGateway, ' ', IsTemporary) FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // 500 - 170 = 330 is left on the balance.
            Assert.Equal("330.00", this.Sql("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = " + UserIdOfName).ToString());
            // Turning the record into an order removes it.
            Assert.Equal(0, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_GroupPurchaseRecords WHERE UserId = " + UserIdOfName)));
        }

        [Fact]
        public void MemberSeesCardNumbersOfCardOrder()
        {
            this.Register(this.cookies, this.name);
            // A card product bought in an order awaiting the buyer's receipt, its card issued (stored encrypted).
            this.CardOrderAwaitingReceipt();
            // The item refers to the newest product named after the member, the card product made
            // just above.
            this.Sql("INSERT INTO Lanvoza_OrderItems (OrderId, ProductId, ItemDescription, Quantity, ItemAdjustedPrice) SELECT @Name, MAX(ProductId), '游戏点卡', 1, 30 FROM Lanvoza_Products WHERE ProductName = @Name");
            // The card row hangs off the order's newest item. The number and password are stored
            // through Encrypt, and the row falls due a week on.
            this.Sql("INSERT INTO Lanvoza_TakeCardRecords (ItemId, Numero, Password, DueTime) SELECT MAX(ItemId), '" + this.Encrypt("CARD-0001") + "', '" + this.Encrypt("PW1234") + "', @Week FROM Lanvoza_OrderItems WHERE OrderId = @Name");
            string html = this.shop.Send(this.cookies, "user/CardOnline.aspx", null);
            Assert.Contains("<td>" + this.name + "</td><td>游戏点卡</td><td>1</td>", html);
            // The grid's postback target is found inside its escaped __doPostBack call, where
            // &#39; is the HTML-escaped quote.
            string target = Regex.Match(html, "__doPostBack\\(&#39;([^&]*grdCardProduct)&#39;").Groups[1].Value;
            // The empty __EVENTTARGET and __EVENTARGUMENT hidden fields are filled in the previous
            // page's text, so Send posts them. "Delete$0" is the GridView command form for row 0.
            html = this.shop.Send(this.cookies, "user/CardOnline.aspx", html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + target + "\"")
                .Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Delete$0\""));
            // The page shows the card decrypted, which checks that Encrypt matches the site's
            // scheme.
            Assert.Contains("卡号：CARD-0001 密码：PW1234", html);
        }

        // The card order list's pager shows the page picked on it: with ten rows a page, page 2 holds the eleventh.
        [Fact]
        public void CardOrderPagerShowsThePagePicked()
        {
            this.Register(this.cookies, this.name);
            this.CardOrderAwaitingReceipt();
            for (int i = 1; i <= 11; i++)
            {
                // Eleven items named with numbers 1 to 11, each with a distinct row text.
                this.Sql("INSERT INTO Lanvoza_OrderItems (OrderId, ProductId, ItemDescription, Quantity, ItemAdjustedPrice) SELECT @Name, MAX(ProductId), CONCAT('点卡', " + i + ", '号'), 1, 30 FROM Lanvoza_Products WHERE ProductName = @Name");
            }
            this.AssertPageTwoHoldsTheRowPageOneLacks("user/CardOnline.aspx", i => "<td>点卡" + i + "号</td>");
        }

        // Of eleven rows put in (row(1) to row(11)), the page shows ten; picking page 2 on its pager shows the one left out
        // and not the first page's.
        private void AssertPageTwoHoldsTheRowPageOneLacks(string path, Func<int, string> row)
        {
            string html = this.shop.Send(this.cookies, path, null);
            // Finds the lowest row number not on the first page. If rows 1 to 10 are shown, other
            // is 11. If rows 2 to 11 are shown, newest first, other is 1.
            int other = 1;
            while (html.Contains(row(other)))
            {
                other++;
            }
            // A row that page one does hold: row 2 when row 1 is the missing one, else row 1.
            string shown = row(other == 1 ? 2 : 1);
            Assert.Contains(shown, html);
            // Writes 2 into the empty __EVENTARGUMENT of the page that AdminSalesTests.Click
            // prepares for the pager, so the post asks for page 2.
            html = this.shop.Send(this.cookies, path, AdminSalesTests.Click(html, "pager").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"2\""));
            Assert.Contains(row(other), html);
            // Page 2 must hold the missing row and must not repeat the first page's row.
            Assert.DoesNotContain(shown, html);
        }

        // A card product (named after the member, 30) and an order of the same name awaiting the buyer's receipt, its items
        // put in by the caller.
        private void CardOrderAwaitingReceipt()
        {
            // Product type 5 with price 30 and stock 0. The category is copied from demo product 1
            // so the row has a valid one.
            this.Sql("INSERT INTO Lanvoza_Products (ProductName, ProductType, AuctionType, CategoryId, SalePrice, MarketPrice, Stock, AddedDate, VistiCounts, Points)"
                + " SELECT @Name, 5, 0, CategoryId, 30, 30, 0, @Now, 0, 0 FROM Lanvoza_Products WHERE ProductId = 1");
            // The order's id is the member's name, so later SQL finds it through @Name.
            this.Sql("INSERT INTO Lanvoza_Orders (OrderId, OrderDate, UserId, UserName, Amount, OrderType, IsTemporary, StatusCode) SELECT @Name, @Now, " + UserIdOfName + ", @Name, 30, 0, 0, 'WAIT_BUYER_CONFIRM_GOODS'");
            // A status change row matching the order's status.
            this.Sql("INSERT INTO Lanvoza_OrderStatusChanges (OrderId, StatusCode, StatusDate) VALUES (@Name, 'WAIT_BUYER_CONFIRM_GOODS', @Now)");
        }

        // A group purchase named after the member: 10 at 80 each, at most 5 a member, open for a week; returns its id.
        private string GroupPurchaseProduct()
        {
            // Auction type 1, group target 10, at most 5 per member, 100 in stock. It opens now
            // and closes in a week. The category and market price come from product 1.
            this.Sql("INSERT INTO Lanvoza_Products (ProductName, ProductType, AuctionType, CategoryId, SalePrice, MarketPrice, Stock, GroupQuantity, QuantityLimit, StartTime, ClosingTime, AddedDate, VistiCounts, Points)"
                + " SELECT @Name, ProductType, 1, CategoryId, 80, MarketPrice, 100, 10, 5, @Now, @Week, @Now, 0, 0 FROM Lanvoza_Products WHERE ProductId = 1");
            // The newest product carrying the member's name is the one just made.
            return this.Sql("SELECT MAX(ProductId) FROM Lanvoza_Products WHERE ProductName = @Name").ToString();
        }

        private string RequestDraw(string html, string tradePassword)
        {
            // The account text and the amount of 120 are fixed; only the trade password varies
            // between tests.
            return this.shop.Send(this.cookies, "user/RequestBalanceDraw.aspx", html, AdminTests.Field(html, "txt_Common_Advance_AddRequestCode"), "工资卡 6222000011112222",
                AdminTests.Field(html, "txt_Common_Advance_AddRequestDrawAmount"), "120", AdminTests.Field(html, "txt_Common_Advance_AddRequestTradePassword"), tradePassword,
                AdminTests.Field(html, "btn_Common_Advance_AddRequestNextButton"), "下一步");
        }

        // Registers a member (password pass123, trade password trade123) with the given extra register fields and
        // signs in with the jar.
        private void Register(CookieContainer jar, string user, params string[] extra)
        {
            // The form page supplies the hidden fields and the page's full control names.
            string html = this.shop.Send(jar, "Register.aspx", null);
            // Name/value pairs alternate. The verification code is fetched with the same jar that
            // posts the form.
            string[] fields = { "txt_Common_Register_UserName", user, "txt_Common_Register_Password", "pass123", "txt_Common_Register_AffirmPassword", "pass123",
                "txt_Common_Register_Email", user + "@example.com", "txt_Common_Register_TradePassword", "trade123",
                "txt_Common_Register_AffirmTradePassword", "trade123", "txt_Common_Register_Validate", AdminTests.VerifyCode(this.shop, jar), "btn_Common_Register_Button", "注册" };
            // Any extra pairs go after the standard ones, keeping the even/odd pairing.
            string[] all = new string[fields.Length + extra.Length];
            fields.CopyTo(all, 0);
            extra.CopyTo(all, fields.Length);
            for (int i = 0; i < all.Length; i += 2)
            {
                // Only names, at even indexes, are swapped for the page's full field names. Values
                // stay as given.
                all[i] = AdminTests.Field(html, all[i]);
            }
            // The register result is not checked here. The sign-in check below catches a failed
            // registration.
            this.shop.Send(jar, "Register.aspx", html, all);
            html = this.shop.Send(jar, "Login.aspx", null);
            // The login page needs its own fresh verification code, fetched on the same jar.
            html = this.shop.Send(jar, "Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), user, AdminTests.Field(html, "txt_Common_Login_Password"), "pass123",
                AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, jar), AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
            // The greeting only shows once the sign-in succeeded.
            Assert.Contains("您好，" + user, html);
        }

        // Posts the form back as InstalledShop.Send does, without following the redirect; returns where it leads.
        private string PostNoRedirect(string path, string previous, params string[] fields)
        {
            // The port comes from LANVOZA_PORT as in InstalledShop, with 8080 by default.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("LANVOZA_PORT") ?? "8080") + "/" + path);
            // Always uses this instance's jar, so posts go out as the signed-in member.
            request.CookieContainer = this.cookies;
            // Without this, the redirect would be followed and its Location lost.
            request.AllowAutoRedirect = false;
            StringBuilder body = new StringBuilder();
            // Every hidden input of the previous page is sent back with its HTML-decoded value, as
            // Send does.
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
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // The target is URL-decoded so query strings compare as plain text. With no
                // Location header, the status code text is returned instead, such as "200". A 4xx
                // or 5xx status makes GetResponse throw WebException.
                return HttpUtility.UrlDecode(response.Headers["Location"] ?? ((int)response.StatusCode).ToString());
            }
        }

        // Runs the SQL on the shop's database with @Name (this test's member), @Now and @Week (a week on); returns the first value.
        private object Sql(string sql)
        {
            // A new connection for each call, with the same login the installer was given.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                // All three parameters are bound on every call, whether the SQL uses them or not.
                command.Parameters.AddWithValue("@Name", this.name);
                // @Now is the test machine's clock, not the database server's.
                command.Parameters.AddWithValue("@Now", DateTime.Now);
                command.Parameters.AddWithValue("@Week", DateTime.Now.AddDays(7));
                // Returns the first column of the first row. For INSERT and UPDATE there is no
                // row, so callers ignore the result.
                return command.ExecuteScalar();
            }
        }

        // The text as the site stores card numbers: Rijndael (CBC) with the site's Key and IV, Base64.
        private string Encrypt(string text)
        {
            // The installer wrote the site's Key and IV into web.config, so they are read from
            // there on each call.
            string config = File.ReadAllText(this.shop.WebConfig);
            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                // Key and IV are Base64 in the config. RijndaelManaged defaults to CBC with PKCS7
                // padding and 128-bit blocks.
                rijndael.Key = Convert.FromBase64String(Regex.Match(config, "key=\"Key\" value=\"([^\"]+)\"").Groups[1].Value);
                rijndael.IV = Convert.FromBase64String(Regex.Match(config, "key=\"IV\" value=\"([^\"]+)\"").Groups[1].Value);
                byte[] data = Encoding.UTF8.GetBytes(text);
                // TransformFinalBlock pads and encrypts the whole text in one step, and the result
                // is Base64 as the card table stores it.
                return Convert.ToBase64String(rijndael.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }


    }
}
