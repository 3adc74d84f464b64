/*
 * Drives the storefront, member centre and back office over HTTP against the installed shop,
 * checking both the pages' text and the rows in the shop's database. Each test instance has its
 * own member name, and its queries filter by that name (bound as @Name in Scalar), so they find
 * only that member's orders. Most tests follow one chain: RegisterAndSignIn, then Modes to create
 * shipping and payment modes, then CheckOut to fill in address, shipping and payment, which
 * records submitPage, and then Submit, Pay or SendGoods to reach later states. Administrator steps
 * sign in through AdminTests.SignIn with a cookie jar of their own.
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
    // Checkout and the member's orders over HTTP: a member signs in,
    // puts 演示手机 B (￥2599) in the cart and orders it; then works on the order in the member centre.
    [Collection("Installed shop")]
    public class CheckoutJobTests
    {
        /// <summary>
        /// The shop fixture: it sends HTTP requests, reports where a page redirects, and gives the
        /// SQL port and database name.
        /// </summary>
        private readonly InstalledShop shop;
        /// <summary>
        /// The member's session; every Send that is not given a jar uses it, so the sign-in carries
        /// over to all of the member's requests.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// Set by CheckOut(html, payment) to the submit page of the temporary order, so it holds a
        /// value only after a checkout in the same test.
        /// </summary>
        private string submitPage;
        private readonly string name = "o" + (DateTime.Now.Ticks % 100000000).ToString("D8");
        /// <summary>
        /// Empty unless a test sets it before registering; RegisterAndSignIn passes it as the
        /// member's referrer.
        /// </summary>
        private string referrer = string.Empty;
        /// <summary>
        /// Static, so the payment modes are created once per process, however many test instances
        /// call Modes.
        /// </summary>
        private static bool paymentModes;

        public CheckoutJobTests(InstalledShop shop)
        {
            this.shop = shop;
        }

        [Fact]
        public void MemberChecksOutTheCart()
        {
            string html = this.CheckOut();
            Assert.Contains("收货人：李四", html);
            Assert.Contains("配送方式：快递", html);
            Assert.Contains("支付方式：预付款账户", html);
            // Before submitting, the order exists only as a temporary one (IsTemporary = 1), and
            // it already holds the consignee.
            Assert.Equal("李四", this.Scalar("SELECT ShipTo FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 1"));
        }

        [Fact]
        public void MemberSubmitsTheOrder()
        {
            string html = this.CheckOut();
            // Read after the checkout but before the submit, so the drop below is the submit's
            // alone.
            int stock = (int)this.Scalar("SELECT Stock FROM Lanvoza_Products WHERE ProductId = 2");
            html = this.Send(this.submitPage, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            // After the submit, the member has exactly one non-temporary order.
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 0");
            Assert.Contains("订单 " + orderId + " 已提交", html);
            Assert.Contains("购物车为空", this.Send("ShoppingCart.aspx", null));
            // Stock is an int column, so Scalar returns it boxed, and it compares equal to stock -
            // 1.
            Assert.Equal(stock - 1, this.Scalar("SELECT Stock FROM Lanvoza_Products WHERE ProductId = 2"));
        }

        [Fact]
        public void MemberListsOrdersAndPaysFromBalance()
        {
            string orderId = this.Submit();
            // Enough for the 2609.00 total: the phone's 2599 plus 10 freight for 快递.
            this.Scalar("UPDATE Lanvoza_UserProfile SET Balance = 5000 WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)");
            // 付款 opens SendPayment, which sends an order of the balance mode to the balance payment page.
            Assert.Contains("href=\"../SendPayment.aspx?orderId=" + orderId + "\">付款</a>", this.Send("user/UserOrders.aspx", null));
            // Location gives the redirect target without following it; only the end of the URL is
            // compared.
            Assert.EndsWith("/user/Pay.aspx?OrderId=" + orderId, this.shop.Location("SendPayment.aspx?orderId=" + orderId));

            string html = this.Send("user/Pay.aspx?OrderId=" + orderId, null);
            // The trade password set at registration confirms the balance payment.
            html = this.Send("user/Pay.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtPassword"), "trade123", AdminTests.Field(html, "btnRefer"), "确认支付");
            Assert.Contains(orderId, html);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // 5000 − 2609.00 = 2391.00; Scalar returns the decimal as a string.
            Assert.Equal("2391.00", this.Scalar("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)"));
        }

        [Fact]
        public void MemberPaysByBankTransferSeeingTheShopsAccount()
        {
            // The bank mode's 付款 opens SendPayment, which sends the buyer to the bank page: the order and the mode's description.
            string orderId = this.Submit("银行汇款");
            Assert.Contains("href=\"../SendPayment.aspx?orderId=" + orderId + "\">付款</a>", this.Send("user/UserOrders.aspx", null));
            Assert.EndsWith("/Bank.aspx?OrderId=" + orderId, this.shop.Location("SendPayment.aspx?orderId=" + orderId));
            string html = this.Send("Bank.aspx?OrderId=" + orderId, null);
            // The bank page shows the order's 2609.00 in a span with the control's rendered id.
            Assert.Contains("订单金额：<span id=\"ctl03___lblOrderAmount\">2609.00</span>", html);
            // The bank mode's description that Modes entered on the payment mode page.
            Assert.Contains("开户行：工商银行人民路支行 账号：6222000011112222", html);
        }

        [Fact]
        public void OrderTakesItsStockOnceWhenSubmittedNotAgainWhenTheBackOfficeConfirmsItsPayment()
        {
            string stock = "SELECT CONCAT(p.Stock, ' ', s.Stock) FROM Lanvoza_Products p INNER JOIN Lanvoza_SKUs s ON s.ProductId = p.ProductId WHERE p.ProductId = 2";
            // Product and SKU stock as "p s", for example "8 8"; ordering one unit turns that into
            // "7 7".
            string[] before = ((string)this.Scalar(stock)).Split(' ');
            string orderId = this.Submit("银行汇款");
            string expected = (int.Parse(before[0]) - 1) + " " + (int.Parse(before[1]) - 1);
            Assert.Equal(expected, this.Scalar(stock));
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            string list = "admin/sales/ManageOrder.aspx?OrderId=" + orderId;
            // The row's first order option, lkbOption1, is posted back for this order;
            // PaymentStatus is 1 afterwards.
            this.Send(admin, list, AdminSalesTests.Click(this.Send(admin, list, null), "lkbOption1"));
            Assert.Equal(1, this.Scalar("SELECT PaymentStatus FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // The stock string is still the one from just after the submit, so confirming the
            // payment took nothing more.
            Assert.Equal(expected, this.Scalar(stock));
        }

        [Fact]
        public void VisitorLooksUpOrderStatus()
        {
            string html = this.LookUp(this.Submit());
            // 2609.00 is the phone's 2599 plus freight of 10.
            Assert.Contains("金额：￥2609.00", html);
            // The spans' attributes are matched loosely by [^>]*; the four statuses must follow
            // one another in this order.
            Assert.Matches("订单状态：<span[^>]*>进行中</span> 付款状态：<span[^>]*>未付款</span>\\s*发货状态：<span[^>]*>未发货</span> 退款状态：<span[^>]*>不退款<", html);
            Assert.Contains("付款", html);
        }

        [Fact]
        public void MemberSeesOrderDetails()
        {
            string orderId = this.Submit();
            string html = this.Send("user/UserOrderDetails.aspx?orderId=" + orderId, null);
            Assert.Contains("<p>演示手机 B × 1</p>", html);
            Assert.Contains("收货人：李四", html);
            Assert.Contains("订单总额：￥2609.00", html);
            Assert.Matches("<td><span[^>]*>等待买家付款</span></td>", html);
            // An unpaid order links to the page for changing its payment mode.
            Assert.Contains("MondifyPayment.aspx?orderId=" + orderId, html);
        }

        [Fact]
        public void MemberChangesAddressOfUnpaidOrder()
        {
            string orderId = this.Submit();
            string html = this.Send("user/MondifyAddress.aspx?orderId=" + orderId, null);
            // Name and address are changed together with the form's submit button.
            html = this.Send("user/MondifyAddress.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txtShipTo"), "王五", AdminTests.Field(html, "txtAddress"), "解放路1号",
                AdminTests.Field(html, "btnMondifyAddress"), "修改");
            Assert.Contains("修改成功", html);
            Assert.Equal("王五", this.Scalar("SELECT ShipTo FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberChangesPaymentModeOfUnpaidOrder()
        {
            string orderId = this.Submit();
            string html = this.Send("user/MondifyPayment.aspx?orderId=" + orderId, null);
            // The value of the radio whose label is 银行汇款; if nothing matches, Groups[1].Value is
            // empty.
            string bank = Regex.Match(html, "name=\"payment\" value=\"([^\"]+)\" />\\s*<label[^>]*>银行汇款").Groups[1].Value;
            html = this.Send("user/MondifyPayment.aspx?orderId=" + orderId, html, "payment", bank, AdminTests.Field(html, "btnEditPayment"), "修改");
            Assert.Contains("更新", html);
            // The order stores the mode's name as its PaymentType.
            Assert.Equal("银行汇款", this.Scalar("SELECT PaymentType FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberChangesShippingModeOfUnpaidOrder()
        {
            string orderId = this.Submit();
            string html = this.Send("user/MondifyShippingMode.aspx?orderId=" + orderId, null);
            string post = Regex.Match(html, "name=\"shippingMode\" value=\"([^\"]+)\" />\\s*<label[^>]*>平邮").Groups[1].Value;
            html = this.Send("user/MondifyShippingMode.aspx?orderId=" + orderId, html, "shippingMode", post, AdminTests.Field(html, "btnEditMode"), "修改");
            Assert.Contains("更新", html);
            // The order stores the shipping mode's name in ModeName.
            Assert.Equal("平邮", this.Scalar("SELECT ModeName FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberChangesToAShippingModeWithoutAnExtraWeightPriceAndPaysItsFirstWeightPrice()
        {
            string orderId = this.Submit();
            // A mode stored without an extra-weight price, and an order heavier than its first 1000 g.
            this.Scalar("INSERT INTO Lanvoza_ShippingModes (Name, Price, Weight, AddWeight, DisplaySequence) VALUES ('无续重', 12, 1000, 500, 9)");
            // 2600 g is 1600 g past the first 1000 g.
            this.Scalar("UPDATE Lanvoza_OrderItems SET Weight = 2600 WHERE OrderId = '" + orderId + "'");
            string html = this.Send("user/MondifyShippingMode.aspx?orderId=" + orderId, null);
            html = this.Send("user/MondifyShippingMode.aspx?orderId=" + orderId, html, "shippingMode", Radio(html, "shippingMode", "无续重"), AdminTests.Field(html, "btnEditMode"), "修改");
            Assert.Contains("更新", html);
            // Scalar returns the decimal as a string, which is parsed with the invariant culture
            // so the result does not depend on the machine's culture; only the first-weight price
            // of 12 is charged.
            Assert.Equal(12M, Convert.ToDecimal(this.Scalar("SELECT AdjustedFreight FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"), System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void MemberCancelsUnpaidOrder()
        {
            string orderId = this.Submit();
            string html = this.Send("user/CancelOrder.aspx?OrderId=" + orderId, null);
            html = this.Send("user/CancelOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtCancelReasons"), "不想要了", AdminTests.Field(html, "btnCloseOrder"), "取消订单");
            Assert.Contains("关闭订单原因成功", html);
            // Cancelling by the member closes the order.
            Assert.Equal("TRADE_CLOSED", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void CancelledUnpaidOrderGivesItsStockBack()
        {
            string stock = "SELECT CONCAT(p.Stock, ' ', s.Stock) FROM Lanvoza_Products p INNER JOIN Lanvoza_SKUs s ON s.ProductId = p.ProductId WHERE p.ProductId = 2";
            // Captured before the submit, so equality after the cancel means all of the taken
            // stock came back.
            string before = (string)this.Scalar(stock);
            string orderId = this.Submit();
            // Guards that the submit did take stock, so the final equality proves more than that
            // nothing happened.
            Assert.NotEqual(before, this.Scalar(stock));
            string html = this.Send("user/CancelOrder.aspx?OrderId=" + orderId, null);
            html = this.Send("user/CancelOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtCancelReasons"), "不想要了", AdminTests.Field(html, "btnCloseOrder"), "取消订单");
            Assert.Contains("关闭订单原因成功", html);
            Assert.Equal(before, this.Scalar(stock));
        }

        [Fact]
        public void FinishedOrderCountsOnceInTheMembersSpendingAndOrders()
        {
            // Paying from the balance counts nothing yet; the member's receipt finishes the order, which counts it.
            string totals = "SELECT CONCAT(Expenditure, ' ', OrderNumber) FROM Lanvoza_UserProfile WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)";
            string orderId = this.Pay();
            // After paying, spending and order count are still 0.00 and 0.
            Assert.Equal("0.00 0", this.Scalar(totals));
            string html = this.SendGoods(orderId);
            this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "btnConfirmGoods"), "确认收货");
            // Receipt adds the order's 2609.00 and one order.
            Assert.Equal("2609.00 1", this.Scalar(totals));
        }

        [Fact]
        public void MemberConfirmsReceiptOfPaidOrder()
        {
            string orderId = this.Pay();
            string html = this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, this.SendGoods(orderId));
            Assert.Contains("收货人：<span id=\"ctl03___lblShipTo\">李四</span>", html);
            html = this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "btnConfirmGoods"), "确认收货");
            Assert.Contains(orderId, html);
            Assert.Equal("TRADE_FINISHED", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // The finished order leaves exactly one points record for the member.
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_PointDetails WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)"));
        }

        [Fact]
        public void CheckoutTakesOffADiscountTheAdministratorEdited()
        {
            // A discount promotion added to start in 2029 is edited to run from 2020 and to take 100 off 1000.
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/promotion/AddDiscount.aspx", null);
            // A start in 2029 keeps the new promotion out of every checkout until it is edited.
            this.Send(admin, "admin/promotion/AddDiscount.aspx", html, this.Discount(html, "2029-01-01", "200", "9", "1", "btnAddDiscount", "添加"));
            // The promotion is found by its name, which is this test's member name.
            string path = "admin/promotion/EditDiscount.aspx?activityId=" + this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @Name");
            html = this.Send(admin, path, null);
            Assert.Contains("成功", this.Send(admin, path, html, this.Discount(html, "2020-01-01", "1000", "100", "0", "btnSaveDiscount", "保存")));
            try
            {
                html = this.CheckOut();
                // The promotion line carries the member's name and takes 100.00 off; the total is
                // 2599 + 10 − 100 = 2509.00.
                Assert.Contains("<p>" + this.name + " -￥100.00</p>", html);
                Assert.Contains("订单总额：￥2509.00", html);
            }
            finally
            {
                // Back to 2029, so that the other checkouts are priced without it.
                html = this.Send(admin, path, null);
                this.Send(admin, path, html, this.Discount(html, "2029-01-01", "1000", "100", "0", "btnSaveDiscount", "保存"));
            }
        }

        [Fact]
        public void RankDiscountRatePricesTheCartAndTheOrder()
        {
            // The member's rank takes 9 (out of 10, as the rank pages take it): 演示手机 B (2599) at 2339.10, freight 10.
            this.RegisterAndSignIn();
            // A rank named after the member, with rate 9.
            this.Scalar("INSERT INTO Lanvoza_UserRanks (Name, DiscountRate) VALUES (@Name, 9)");
            // The profile is matched through aspnet_Users, by the membership user id of the
            // member's name.
            this.Scalar("UPDATE Lanvoza_UserProfile SET UserRank = (SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @Name)"
                + " WHERE MembershipUserId = (SELECT UserId FROM aspnet_Users WHERE UserName = @Name)");
            this.Modes();
            // 2599 × 0.9 = 2339.10 in the cart.
            Assert.Contains("￥2339.10", this.Send("ShoppingCart.aspx?productId=2", null));
            string html = this.CheckOut(this.Send("ShoppingCart.aspx", null), "预付款账户");
            // 2339.10 + 10 freight = 2349.10.
            Assert.Contains("订单总额：￥2349.10", html);
            this.Send(this.submitPage, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            // Amount holds the goods after the rank rate, without freight.
            Assert.Equal("2339.10", this.Scalar("SELECT Amount FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 0"));
        }

        // The fields of the discount promotion form, named after this test's member.
        private string[] Discount(string html, string start, string amount, string value, string valueType, string button, string text)
        {
            // Field names and values alternate, as Send takes them; the end date is always
            // 2030-12-31, and the description repeats the name.
            return new string[] { AdminTests.Field(html, "txtPromoteSalesName"), this.name, AdminTests.Field(html, "calendarStart"), start,
                AdminTests.Field(html, "calendarEnd"), "2030-12-31", AdminTests.Field(html, "fckDescription"), this.name, AdminTests.Field(html, "txtAmount"), amount,
                AdminTests.Field(html, "txtDiscountValue"), value, AdminTests.Field(html, "radioValueType"), valueType, AdminTests.Field(html, button), text };
        }

        [Fact]
        public void BackOfficeShipsTheOrderAndTheMemberReceivesIt()
        {
            string orderId = this.Submit();
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            // The order list shows the order with its total; there the administrator confirms the payment and packs the goods.
            string list = "admin/sales/ManageOrder.aspx?OrderId=" + orderId;
            html = this.Send(admin, list, null);
            // The row shows the order id, the member, the consignee, and the total 2609.00.
            Assert.Contains("<td>" + orderId + "</td><td>" + this.name + "</td><td>李四</td>", html);
            Assert.Contains("<td>2609.00</td>", html);
            // The same option is posted twice, each time on the list that the previous post
            // returned.
            html = this.Send(admin, list, AdminSalesTests.Click(html, "lkbOption1"));
            this.Send(admin, list, AdminSalesTests.Click(html, "lkbOption1"));
            // The shipping page (of the older admin) ships the packed order; the member confirms its receipt.
            html = this.Send(admin, "admin/sales/SendGoods.aspx?OrderId=" + orderId, null);
            // The shipping number is "SF" plus the order id.
            html = this.Send(admin, "admin/sales/SendGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "lblShipOrderNumber"), "SF" + orderId,
                AdminTests.Field(html, "btnSendGood"), "发货");
            Assert.Contains("发送商品成功", html);
            html = this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, null);
            this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "btnConfirmGoods"), "确认收货");

            // The order's details, the member's order list and the look-up page show it finished.
            Assert.Matches(">已付款</span>\\s*<span[^>]*>已发货</span>\\s*<span[^>]*>不退款</span>\\s*<span[^>]*>交易成功<", this.Send(admin, "admin/sales/OrderDetails.aspx?orderId=" + orderId, null));
            Assert.Matches("订单 " + orderId + " [^<]*状态：<span[^>]*>交易完成<", this.Send("user/UserOrders.aspx", null));
            Assert.Matches("订单状态：<span[^>]*>交易成功</span> 付款状态：<span[^>]*>已付款</span>\\s*发货状态：<span[^>]*>已发货<", this.LookUp(orderId));
        }

        [Fact]
        public void UnpaidOrderGoesToTheGatewayAndIsClosedByTheBackOffice()
        {
            string orderId = this.Submit("财付通");
            // The look-up page offers the payment: its button opens SendPayment.aspx, which sends the buyer to the gateway of the
            // order's payment mode; the gateway (stand-in) sends him back to the shop's return address, unpaid.
            Assert.NotEqual(string.Empty, AdminTests.Field(this.LookUp(orderId), "btn_Common_QueryOrder_PayButton"));
            // The redirect carries the gateway code tenpay, the order id, the total 2609.00 and
            // the status WAIT_BUYER_PAY.
            Assert.EndsWith("/PaymentReturn.aspx?HIGW=tenpay&out_trade_no=" + orderId + "&total_fee=2609.00&trade_status=WAIT_BUYER_PAY",
                this.shop.Location("SendPayment.aspx?orderId=" + orderId));

            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/sales/CloseOrder.aspx?OrderId=" + orderId, null);
            // NoContactBuyer is posted as the closing reason.
            html = this.Send(admin, "admin/sales/CloseOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "dropCloseOrder"), "NoContactBuyer",
                AdminTests.Field(html, "btnCloseOrder"), "关闭订单");
            Assert.Contains("关闭订单成功", html);
            // Closed while still unpaid and unshipped.
            Assert.Matches(">未付款</span>\\s*<span[^>]*>未发货</span>\\s*<span[^>]*>不退款</span>\\s*<span[^>]*>已关闭<", this.Send(admin, "admin/sales/OrderDetails.aspx?orderId=" + orderId, null));
            Assert.Matches("订单 " + orderId + " [^<]*状态：<span[^>]*>交易关闭<", this.Send("user/UserOrders.aspx", null));
            Assert.Matches("订单状态：<span[^>]*>已关闭</span> 付款状态：<span[^>]*>未付款<", this.LookUp(orderId));
        }

        [Fact]
        public void BackOfficeAddsADemoProductToTheUnpaidOrder()
        {
            string orderId = this.Submit();
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/sales/EditOrder.aspx?OrderId=" + orderId, null);
            // A quantity that is no number is refused with the page's message.
            Assert.Contains("购买数量只能为大于0的正整数", this.Send(admin, "admin/sales/EditOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtSKU"), "DEMO-A",
                AdminTests.Field(html, "txtQuantity"), "两件", AdminTests.Field(html, "btnSubmit"), "添加商品"));
            // The form is posted again from the page that came back with the refusal, this time
            // with quantity 1.
            html = this.Send(admin, "admin/sales/EditOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtSKU"), "DEMO-A", AdminTests.Field(html, "txtQuantity"), "1",
                AdminTests.Field(html, "btnSubmit"), "添加商品");
            Assert.Contains("添加该商品的成功", html);
            // OrderTotal grows from 2609.00 to 4308.00, that is 1699.00 for the one DEMO-A added.
            Assert.Equal("4308.00", this.Scalar("SELECT OrderTotal FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void PaidOrderCountsInTheDashboardAndTheOrderStatistics()
        {
            string orderId = this.Submit();
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            // The dashboard is captured before the payment is confirmed, so its growth can be
            // measured.
            string before = this.Send(admin, "admin/AdminSummary.aspx", null);
            string list = "admin/sales/ManageOrder.aspx?OrderId=" + orderId;
            this.Send(admin, list, AdminSalesTests.Click(this.Send(admin, list, null), "lkbOption1"));

            // Today's sales grow by the order's total and its profit (goods less their cost).
            string after = this.Send(admin, "admin/AdminSummary.aspx", null);
            // Today's order amount grows by the order's 2609.
            Assert.Equal(Today(before, "订单金额") + 2609M, Today(after, "订单金额"));
            // 699 = 2599 less a cost of 1900 for the phone.
            Assert.Equal(Today(before, "订单毛利润") + 699M, Today(after, "订单毛利润"));
            html = this.Send(admin, "admin/sales/UserOrderStatistics.aspx", null);
            html = this.Send(admin, "admin/sales/UserOrderStatistics.aspx", html, AdminTests.Field(html, "txtOrderId"), orderId, AdminTests.Field(html, "btnSearchButton"), "查询");
            // Row: member, consignee, total 2609.00, profit 699.00.
            Assert.Contains("<td>" + this.name + "</td><td>李四</td><td>2609.00</td><td>699.00</td>", html);
        }

        // One of today's figures on the dashboard (0 when it shows none).
        private static decimal Today(string summary, string label)
        {
            // The pattern starts at the 今日 heading; (?!</ul>) keeps the search inside that list,
            // and the amount's span is optional, so a label without a value leaves group 1 empty.
            // Singleline lets the dot cross line breaks.
            string value = Regex.Match(summary, "<h2>今日</h2>(?:(?!</ul>).)*" + label + "：(?:<span>￥([0-9,.]+)</span>)?", RegexOptions.Singleline).Groups[1].Value;
            // decimal.Parse with a format provider accepts thousands separators, so "1,234.50"
            // gives 1234.50; an empty group gives 0.
            return value.Length == 0 ? 0M : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        // A visitor follows the home page's 订单状态 and looks the order up by its number and the buyer's e-mail address:
        // the page found.
        private string LookUp(string orderId)
        {
            // A fresh jar, so the look-up is made as a signed-out visitor.
            CookieContainer visitor = new CookieContainer();
            // The page behind the home page's 订单状态 link.
            string page = AdminTests.Link(this.Send(visitor, "", null), "订单状态");
            string html = this.Send(visitor, page, null);
            return this.Send(visitor, page, html, AdminTests.Field(html, "txt_Common_QueryOrder_Number"), orderId,
                AdminTests.Field(html, "txt_Common_QueryOrder_Email"), this.name + "@example.com", AdminTests.Field(html, "btn_Common_QueryOrder_Button"), "查询");
        }

        [Fact]
        public void MemberChangesQuantityOfTheOrderBeforeCheckingOut()
        {
            this.RegisterAndSignIn();
            this.Modes();
            string html = this.Send("ShoppingCart.aspx?productId=2", null);
            // Checking out creates the temporary order that the pages after it are keyed by.
            html = this.Send("ShoppingCart.aspx", html, AdminTests.Field(html, "btn_Private_ShoppingCart_Check_Out"), "去结算");
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 1");
            // Back from the address page to the order's goods.
            html = this.Send("ShippingAddress.aspx?orderId=" + orderId, html, AdminTests.Field(html, "btnProStep"), "上一步");
            // 2 × 2599 = 5198.00.
            html = this.Send("EditShoppingCart.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txt_Private_ShoppingCart_BuyNum"), "2", AdminTests.Field(html, "btnUpdateNum"), "修改");
            Assert.Contains("合计：￥5198.00", html);
            html = this.Send("EditShoppingCart.aspx?orderId=" + orderId, html, AdminTests.Field(html, "btn_Private_ShoppingCart_Check_Out"), "去结算");
            Assert.Contains("填写收货信息", html);
            // Quantity is an int, so it compares with 2; the temporary order keeps the new
            // quantity.
            Assert.Equal(2, this.Scalar("SELECT Quantity FROM Lanvoza_OrderItems WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void VisitorPaysOrderThroughTheGatewayAndComesBackUnpaid()
        {
            string orderId = this.Submit("支付宝即时到账");
            CookieContainer visitor = new CookieContainer();
            // A fresh jar: the order is looked up without the member's session.
            string html = this.Send(visitor, "OrderStatusDetails.aspx", null);
            html = this.Send(visitor, "OrderStatusDetails.aspx", html, AdminTests.Field(html, "txt_Common_QueryOrder_Number"), orderId,
                AdminTests.Field(html, "txt_Common_QueryOrder_Email"), this.name + "@example.com", AdminTests.Field(html, "btn_Common_QueryOrder_Button"), "查询");
            // 付款 leads to SendPayment, which sends the visitor to the gateway; its stand-in sends him back to PaymentReturn unpaid.
            html = this.Send(visitor, "OrderStatusDetails.aspx", html, AdminTests.Field(html, "btn_Common_QueryOrder_PayButton"), "付款");
            // The page reports that the gateway's returned data failed verification.
            Assert.Contains("支付接口返回数据验证失败，操作已经终止", html);
            // The order is still waiting for payment.
            Assert.Equal("WAIT_BUYER_PAY", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberRequestsRefundOfPaidOrder()
        {
            string orderId = this.Pay();
            string html = this.RequestRefund(orderId);
            // Once the request is made, the order list offers to withdraw it.
            Assert.Contains("撤销退款申请", html);
            Assert.Equal("BUYER_REFUND", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // The newer order pages (the administrator's refund page) read the request from RefundStatus.
            Assert.Equal(1, this.Scalar("SELECT RefundStatus FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // TotalBalance is the whole 2609.00, and Remark holds the reason given in
            // RequestRefund.
            Assert.Equal("2609.00 不想要了", this.Scalar("SELECT CONCAT(TotalBalance, ' ', Remark) FROM Lanvoza_RefundOrders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberWithdrawsRefundRequest()
        {
            string orderId = this.Pay();
            string html = this.RequestRefund(orderId);
            // The target of the cancel-refund link's __doPostBack call; its quotes appear in the
            // markup as &#39;.
            string target = Regex.Match(html, "__doPostBack\\(&#39;([^&]*btnCancelRefund)&#39;").Groups[1].Value;
            // Writing the target into the page's empty __EVENTTARGET hidden input makes the post
            // act as that link's postback.
            html = this.Send("user/UserOrders.aspx", html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + target + "\""));
            Assert.Contains("RefundOrders.aspx?orderId=" + orderId + "\"", html);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            Assert.Equal(0, this.Scalar("SELECT RefundStatus FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // Withdrawing removes the refund record altogether.
            Assert.Equal(0, this.Scalar("SELECT COUNT(*) FROM Lanvoza_RefundOrders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberBuysACardAndSeesItsNumber()
        {
            string orderId = this.SubmitCardOrder();
            // A card order links to its own details page, not the usual one.
            Assert.Contains("UserCardOrderDetails.aspx?OrderId=" + orderId, this.Send("user/UserOrders.aspx", null));
            this.Pay(orderId);
            // Paid, the card order is finished at once and its card issued.
            Assert.Equal("TRADE_FINISHED", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            // The card's number is the member name and its password pw001, as SubmitCardOrder
            // loaded them.
            Assert.Contains("<td>" + this.name + "</td><td>pw001</td>", this.Send("user/UserCardOrderDetails.aspx?OrderId=" + orderId, null));
            string html = this.Send("user/CardOnline.aspx", null);
            // The same postback technique, aimed at the card grid.
            string target = Regex.Match(html, "__doPostBack\\(&#39;([^&]*grdCardProduct)&#39;").Groups[1].Value;
            // The argument Delete$0 refers to the grid's first row; the page then shows that
            // card's number and password.
            html = this.Send("user/CardOnline.aspx", html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + target + "\"")
                .Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"Delete$0\""));
            Assert.Contains("卡号：" + this.name + " 密码：pw001", html);
        }

        [Fact]
        public void MemberCancelsUnpaidCardOrder()
        {
            string orderId = this.SubmitCardOrder();
            string html = this.Send("user/CancelCardOrder.aspx?OrderId=" + orderId, null);
            html = this.Send("user/CancelCardOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtCancelReasons"), "买错了", AdminTests.Field(html, "btnCloseOrder"), "取消订单");
            Assert.Contains("关闭订单原因成功", html);
            // The card order closes like an ordinary one.
            Assert.Equal("TRADE_CLOSED", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberBuysAPackageTheAdministratorPublishedOnTheOlderWizard()
        {
            // Type 普通商品, sale type 套餐销售 and category 手机, then the form, with the two demo phones bundled.
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/product/CategorySelectorForProduct.aspx", null);
            html = this.Send(admin, "admin/product/CategorySelectorForProduct.aspx", html, AdminTests.Field(html, "radlProductTypes"), "4",
                AdminTests.Field(html, "radlAuctionTypes"), "2", AdminTests.Field(html, "dropCategories"), "2", AdminTests.Field(html, "btnNext"), "下一步");
            string form = "admin/product/AddProductForm.aspx?pType=4&aType=2&cId=2&pEAId=";
            // The package category is posted on its own before any product is added to the bundle.
            html = this.Send(admin, form, html, AdminTests.Field(html, "dropPackageCategories"), "2");
            foreach (string phone in new[] { "1", "2" })
            {
                // Phones 1 and 2 are added one postback at a time.
                html = this.Send(admin, form, html, AdminTests.Field(html, "dropPackageProducts"), phone, AdminTests.Field(html, "btnPackageAdd"), "加入捆绑");
            }
            // Name, SKU (this.name), stock 5 and package price 3999, then publish.
            html = this.Send(admin, form, html, AdminTests.Field(html, "txtProductName"), "套餐" + this.name, AdminTests.Field(html, "txtSKU"), this.name,
                AdminTests.Field(html, "txtStock"), "5", AdminTests.Field(html, "txtSalePrice"), "3999", AdminTests.Field(html, "radlPublishOptions"), "1",
                AdminTests.Field(html, "btnAdd"), "发布");
            // Published: the completion page links on to the products on sale.
            Assert.Contains("/admin/product/ProductOnSales.aspx", html);

            // The member finds it on the package list, buys it from its page and submits the order.
            this.RegisterAndSignIn();
            this.Modes();
            html = this.Send("PackageSale.aspx", null);
            // The two bundled phones may be listed in either order.
            Assert.Matches("套餐" + this.name + "</a>\\s*套餐价：￥3999.00\\s*(\\[演示手机 A ×1\\]\\[演示手机 B ×1\\]|\\[演示手机 B ×1\\]\\[演示手机 A ×1\\])", html);
            string page = AdminTests.Link(html, "套餐" + this.name);
            html = this.Send(page, null);
            // The add-to-cart button is reached through its __doPostBack target, the same way as
            // the refund link.
            string target = Regex.Match(html, "__doPostBack\\(&#39;([^&]*btnAddShoppingCart)&#39;").Groups[1].Value;
            // The product page's response, which has the package in the cart, goes straight into
            // checkout.
            html = this.CheckOut(this.Send(page, html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + target + "\"")), "预付款账户");
            html = this.Send(this.submitPage, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 0");
            Assert.Contains("订单 " + orderId + " 已提交", html);
            // The order line carries the package's SKU, this.name.
            Assert.Equal(this.name, this.Scalar("SELECT SKU FROM Lanvoza_OrderItems WHERE OrderId = '" + orderId + "'"));
        }

        // From the order list to the refund of the whole order (trade password, reason) and its confirmation: the order
        // list the member lands on.
        private string RequestRefund(string orderId)
        {
            // The order list has to link to the refund page first.
            Assert.Contains("RefundOrders.aspx?orderId=" + orderId + "\"", this.Send("user/UserOrders.aspx", null));
            string html = this.Send("user/RefundOrders.aspx?orderId=" + orderId, null);
            html = this.Send("user/RefundOrders.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txt_Common_RefundOrder_TradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_RefundOrder_Remark"), "不想要了", AdminTests.Field(html, "btn_Common_RefundOrder_NextButton"), "下一步");
            // The refund covers the whole 2609.00.
            Assert.Contains("退款金额：￥2609.00", html);
            // The page returned after confirming is the member's order list.
            return this.Send("user/RefundOrdersConfirm.aspx", html, AdminTests.Field(html, "btn_Common_RefundOrder_ConfirmButton"), "确认");
        }

        // A card product of this test (30 each) with one card, numbered after the member, that the administrator adds on
        // the card page; the member signs in, buys one, chooses the balance payment and submits the order: its id.
        private string SubmitCardOrder()
        {
            // Product type 5, price 30, stock 10; the SKU is this.name, so the product can be
            // found on the next line.
            this.Scalar("INSERT INTO Lanvoza_Products (ProductName, SKU, Upselling, SalePrice, MarketPrice, CategoryId, ProductType, Stock, AddedDate, VistiCounts, Points)"
                + " VALUES ('游戏点卡', @Name, 1, 30, 30, 1, 5, 10, GETDATE(), 0, 0)");
            // ProductId is an int, so Scalar returns it boxed, and it is turned into text for the
            // URLs.
            string productId = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @Name").ToString();
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/product/AddDigitInventoryItem.aspx?productId=" + productId, null);
            // One line giving number and password separated by a space: this.name and pw001.
            this.Send(admin, "admin/product/AddDigitInventoryItem.aspx?productId=" + productId, html, AdminTests.Field(html, "dropRowContent"), "3",
                AdminTests.Field(html, "txtcontents"), this.name + " pw001", AdminTests.Field(html, "btnLoad"), "添加");
            this.RegisterAndSignIn();
            this.Modes();
            html = this.Send("ShoppingCart.aspx?productId=" + productId, null);
            html = this.Send("ShoppingCart.aspx", html, AdminTests.Field(html, "btn_Private_ShoppingCart_Check_Out"), "去结算");
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 1");
            // Card orders skip the address page and go from the cart to CardOrderPayment, choosing
            // the balance mode.
            html = this.Send("CardOrderPayment.aspx?orderId=" + orderId, html, "payment", Radio(html, "payment", "预付款账户"), AdminTests.Field(html, "btnNextStep"), "下一步");
            // 30.00 is the card's price alone, with no freight added.
            Assert.Contains("订单总额：￥30.00", html);
            html = this.Send("SubmmitCardOrder.aspx?orderId=" + orderId, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            Assert.Contains("订单 " + orderId + " 已提交", html);
            return orderId;
        }

        [Fact]
        public void ReferrerIsCreditedWhenTheMemberConfirmsReceipt()
        {
            // A referral commission of 5% (the administrator's sales settings; orders stay unconfirmed, as a new shop has it).
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/sales/SalesSettings.aspx", null);
            // Auto-confirmation off and a referral deduction of 5.
            this.Send(admin, "admin/sales/SalesSettings.aspx", html, AdminTests.Field(html, "ynrblAutoConfirmOrder"), "False", AdminTests.Field(html, "txtReferralDeduct"), "5",
                AdminTests.Field(html, "btnChangeSalesSettings"), "保存");
            // Set before Pay, so the member that Pay registers names this referrer.
            this.referrer = this.name + "r";
            // The referrer registers in a jar of its own and without a referrer.
            this.Register(new CookieContainer(), this.referrer, string.Empty);

            string orderId = this.Pay();
            html = this.SendGoods(orderId);
            this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "btnConfirmGoods"), "确认收货");

            // 5% of the goods (2599): the referrer's balance and commission records.
            string referrerId = this.Scalar("SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName = CONCAT(@Name, 'r')").ToString();
            // 2599 × 5% = 129.95: goods only, without the freight of 10.
            Assert.Equal("129.95", this.Scalar("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = " + referrerId));
            Assert.Contains("<td>" + orderId + "</td><td>129.95</td>", this.Send(admin, "admin/member/DeductDetails.aspx?userId=" + referrerId, null));
        }

        // The shop sends the goods of the order (the administrator's order option procedure): the member's confirm-receipt page.
        private string SendGoods(string orderId)
        {
            // Runs the shop's order procedure directly rather than through the back-office pages:
            // the new status WAIT_BUYER_CONFIRM_GOODS with the action SELLER_SEND_GOODS by admin.
            this.Scalar("CALL spb_Order_Option('" + orderId + "', 'WAIT_BUYER_CONFIRM_GOODS', '', 'SELLER_SEND_GOODS', '1', 'admin', NULL, @s)");
            return this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, null);
        }

        // Submits the order and pays it from a balance of 5000: its id.
        private string Pay()
        {
            return this.Pay(this.Submit());
        }

        // Pays the submitted order from a balance of 5000: its id.
        private string Pay(string orderId)
        {
            // The member is found through the order's Username, so the order must already exist.
            this.Scalar("UPDATE Lanvoza_UserProfile SET Balance = 5000 WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)");
            string html = this.Send("user/Pay.aspx?OrderId=" + orderId, null);
            // The trade password set at registration confirms the payment.
            this.Send("user/Pay.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtPassword"), "trade123", AdminTests.Field(html, "btnRefer"), "确认支付");
            return orderId;
        }

        // Checks out (paying with the given payment mode) and submits the order: its id.
        private string Submit(string payment = "预付款账户")
        {
            string html = this.CheckOut(payment);
            // The submit page recorded by CheckOut turns the temporary order into a real one.
            this.Send(this.submitPage, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            // Once submitted, the member's non-temporary order is this one.
            return (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 0");
        }

        // Signs in, puts 演示手机 B in the cart, checks out and fills in address, shipping and payment: the order
        // confirmation page.
        private string CheckOut(string payment = "预付款账户")
        {
            this.RegisterAndSignIn();
            this.Modes();
            // Product 2 is 演示手机 B; the cart page that comes back starts the checkout.
            return this.CheckOut(this.Send("ShoppingCart.aspx?productId=2", null), payment);
        }

        // Checks out the cart (its page given) and fills in address, shipping and payment: the order confirmation page.
        private string CheckOut(string html, string payment)
        {
            // The checkout creates the temporary order that the address and submit pages are keyed
            // by.
            html = this.Send("ShoppingCart.aspx", html, AdminTests.Field(html, "btn_Private_ShoppingCart_Check_Out"), "去结算");
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 1");
            // Consignee, address, mobile number and e-mail, and the radios for 快递 and the given
            // payment mode, all in one post.
            html = this.Send("ShippingAddress.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeName"), "李四",
                AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeAddress"), "人民路88号", AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeHandSet"), "13800000000",
                AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeEmail"), this.name + "@example.com",
                "shippingMode", Radio(html, "shippingMode", "快递"), "payment", Radio(html, "payment", payment), AdminTests.Field(html, "btnNextStep"), "下一步");
            // Recorded for Submit and the tests that submit by themselves.
            this.submitPage = "SubmmitOrder.aspx?orderId=" + orderId;
            return html;
        }

        // Registers this test's member (password pass123, trade password trade123, referred by this.referrer) and signs in.
        private void RegisterAndSignIn()
        {
            // Registration happens in this.cookies, so the captcha code and the sign-in belong to
            // the same session.
            this.Register(this.cookies, this.name, this.referrer);
            string html = this.Send("Login.aspx", null);
            html = this.Send("Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), this.name,
                AdminTests.Field(html, "txt_Common_Login_Password"), "pass123", AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, this.cookies),
                AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
            // The greeting shows the member is signed in.
            Assert.Contains("您好，" + this.name, html);
        }

        /// <summary>
        /// Registers a user with password pass123 and trade password trade123 in the given jar;
        /// commend is the referrer's user name, and empty means no referrer.
        /// </summary>
        private void Register(CookieContainer jar, string user, string commend)
        {
            string html = this.Send(jar, "Register.aspx", null);
            // The e-mail address is the user name at example.com, which is what the order look-up
            // later relies on.
            this.Send(jar, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), user,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), user + "@example.com", AdminTests.Field(html, "txt_Common_Register_Commend"), commend,
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(this.shop, jar), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");
        }


        // The shipping modes an administrator would create, through the shop's own procedure, and the payment modes (balance,
        // bank, two gateways) he creates on the payment mode page, once a run; each shipping mode takes them all (as ticked on
        // its form).
        private void Modes()
        {
            // A connection of its own rather than Scalar, because the procedure needs named input
            // and output parameters.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand mode = new SqlCommand("sp_ShippingMode_Create", connection) { CommandType = System.Data.CommandType.StoredProcedure };
                mode.Parameters.AddWithValue("@Name", "快递");
                mode.Parameters.AddWithValue("@Weight", 1000);
                mode.Parameters.AddWithValue("@AddWeight", 1000);
                mode.Parameters.AddWithValue("@Price", 10m);
                mode.Parameters.AddWithValue("@AddPrice", 5m);
                mode.Parameters.AddWithValue("@Description", "");
                mode.Parameters.AddWithValue("@DisplaySequence", 0);
                // Both output parameters are declared so the procedure can set them; their values
                // are not read.
                mode.Parameters.Add("@ModeId", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                mode.Parameters.Add("@Status", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                mode.ExecuteNonQuery();
                // The same command runs again with only the name changed, so 平邮 gets the same
                // weights and prices as 快递.
                mode.Parameters["@Name"].Value = "平邮";
                mode.ExecuteNonQuery();
            }
            // Every call adds another 快递 and 平邮, but the payment modes and their links are made
            // only once per process.
            if (!paymentModes)
            {
                string html;
                CookieContainer admin = AdminTests.SignIn(this.shop, out html);
                // Triplets of name, payment interface and description; only the bank mode has a
                // description, which is the account text the bank page shows.
                string[] modes = { "预付款账户", "AdvanceAccount", "", "银行汇款", "Bank", "开户行：工商银行人民路支行 账号：6222000011112222",
                    "财付通", "tenpay", "", "支付宝即时到账", "alipaydirect", "" };
                // Steps of three, one triplet per payment mode.
                for (int i = 0; i < modes.Length; i += 3)
                {
                    html = this.Send(admin, "admin/sales/AddPaymentMode.aspx", null);
                    html = this.Send(admin, "admin/sales/AddPaymentMode.aspx", html, AdminTests.Field(html, "dropPayInterface"), modes[i + 1], AdminTests.Field(html, "txtName"), modes[i],
                        AdminTests.Field(html, "txtCharge"), "0", AdminTests.Field(html, "txtDisplaySequence"), "1", AdminTests.Field(html, "fcContent"), modes[i + 2],
                        AdminTests.Field(html, "btnCreate"), "添加");
                    // Each mode's page must report creation before the next one is added.
                    Assert.Contains("创建成功", html);
                }
                // Links every payment mode to every shipping mode named 快递 or 平邮 that exists at
                // this point.
                this.Scalar("INSERT INTO Lanvoza_ShippingPayments (ShippingModeId, PaymentModeId) SELECT s.ModeId, p.ModeId FROM Lanvoza_ShippingModes s, Lanvoza_PaymentModes p"
                    + " WHERE s.Name IN ('快递', '平邮')");
                paymentModes = true;
            }
        }

        // Runs the SQL (this member's name as @Name) on the shop's database and returns the first value.
        private object Scalar(string sql)
        {
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@Name", this.name);
                object value = command.ExecuteScalar();
                // Ints stay boxed, and null or DBNull become null; anything else, decimals
                // included, becomes a string, as in the "2391.00" the balance test compares.
                return value is int ? value : value == null || value is DBNull ? null : value.ToString();
            }
        }

        private string Send(string path, string previous, params string[] fields)
        {
            // Sends as the member, through this.cookies.
            return this.Send(this.cookies, path, previous, fields);
        }

        // shop.Send; a server error fails the test with the error page's text.
        private string Send(CookieContainer jar, string path, string previous, params string[] fields)
        {
            try
            {
                // Delegates to shop.Send; only an HTTP error that comes with a response is
                // rewritten below.
                return this.shop.Send(jar, path, previous, fields);
            }
            catch (WebException e) when (e.Response != null)
            {
                // Style blocks and tags become spaces, so the test failure shows the server's
                // message as text; (?s) lets a style block span lines.
                throw new Exception(Regex.Replace(new StreamReader(e.Response.GetResponseStream()).ReadToEnd(), "(?s)<style.*</style>|<[^>]*>", " "), e);
            }
        }

        // The radio of the group labelled with the mode's name (other tests add modes of their own).
        private static string Radio(string html, string group, string label)
        {
            // Regex.Match takes the first match, so among modes of the same name the one listed
            // first is chosen; the label must be followed by "<", so a longer name that begins
            // with the label does not match. With no match the result is empty.
            return Regex.Match(html, "name=\"" + group + "\" value=\"([^\"]+)\" />\\s*<label[^>]*>" + label + "<").Groups[1].Value;
        }

    }
}
