/*
 * Drives the administrator's back-office sales, logistics and promotion pages over HTTP against
 * the installed shop, then reads back the database rows each form leaves. Every test instance
 * reuses one static cookie container that is signed in once. Post takes a page, either the one it
 * is given or one it reads first, maps control ids to their posted names through AdminTests.Field
 * and hands the pairs to Send, which goes through the shared shop fixture with those cookies.
 * Click turns a page into the postback of one link by filling its __EVENTTARGET. Scalar opens a
 * fresh SQL connection for each call; it seeds rows (orders, payment and shipping modes) and reads
 * results back. Names carry a test-specific suffix, so each test finds its own rows.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lanvoza.Tests
{
    // The administrator's order, logistics, payment and promotion jobs over HTTP, on the installed shop: signed in once
    // (AdminTests.SignIn), the administrator fills a back-office form and the test reads what it left in the database.
    // Orders are written into the shop's order tables as the order procedures write them (no storefront checkout).
    // Promotions added here start in 2029 or are removed, so the storefront tests' carts are priced without them.
    [Collection("Installed shop")]
    public class AdminSalesTests
    {
        /// <summary>
        /// Static, so it outlives each test instance: xUnit builds a new instance for every test,
        /// and only the first one constructed pays for the sign-in.
        /// </summary>
        private static CookieContainer signedIn;
        /// <summary>
        /// The collection fixture shared through the "Installed shop" collection; it supplies the
        /// HTTP Send, the SQL port and the database name.
        /// </summary>
        private readonly InstalledShop shop;
        /// <summary>
        /// Always the same container as signedIn, so every request of every test carries the
        /// administrator's session.
        /// </summary>
        private readonly CookieContainer cookies;

        public AdminSalesTests(InstalledShop shop)
        {
            this.shop = shop;
            // Tests in one xUnit collection run one at a time, so this null check is not raced by
            // another test of this class.
            if (signedIn == null)
            {
                string html;
                signedIn = AdminTests.SignIn(shop, out html);
            }
            this.cookies = signedIn;
        }

        [Fact]
        public void PaymentModeIsAddedAndRenamed()
        {
            // Post is given no page, so it reads the form first and maps each control id to its
            // posted name; the pairs after the path alternate id and value.
            string html = this.Post("admin/sales/AddPaymentMode.aspx", null, "dropPayInterface", "tenpay", "txtName", "财付通H7", "txtCharge", "0", "txtDisplaySequence", "1", "btnCreate", "添加");
            Assert.Contains("创建成功", html);
            // Read back by its unique display name; ToString because the id goes into the edit
            // page's query string.
            string modeId = this.Scalar("SELECT ModeId FROM Lanvoza_PaymentModes WHERE Name = @P", "财付通H7").ToString();

            // Only the name and the save button are posted, so the assertion that follows shows
            // the edit keeps the gateway chosen at creation.
            html = this.Post("admin/sales/EditPaymentMode.aspx?modeId=" + modeId, null, "txtName", "财付通H7改", "btnUpdate", "保存");
            Assert.Contains("更新成功", html);
            Assert.Equal("tenpay", this.Scalar("SELECT Gateway FROM Lanvoza_PaymentModes WHERE Name = @P", "财付通H7改"));
        }

        [Fact]
        public void ShippingModeIsCreatedWithAPaymentModeAndListed()
        {
            // Seeded straight into the table so the create form lists it among its payment
            // checkboxes; ExecuteScalar returns null for an INSERT, and that result is ignored.
            this.Scalar("INSERT INTO Lanvoza_PaymentModes (Name, Gateway, MerchantCode, Charge, IsPercent, DisplaySequence) VALUES (@P, 'alipaydirect', '', 0, 0, 9)", "支付宝H7");
            // Read first because the checkbox name depends on where the seeded mode falls in the
            // rendered list.
            string html = this.Send("admin/sales/CreateShippingMode.aspx", null);
            // Captures the name attribute, ending in chkPayment$ and a number, of the checkbox
            // whose label is the seeded mode; the number shifts as other tests add modes, so it is
            // read and not fixed.
            string payment = Regex.Match(html, "name=\"([^\"]*chkPayment\\$\\d+)\"[^>]*>\\s*<label[^>]*>支付宝H7<").Groups[1].Value;
            // The first create ticks no payment mode, so the page answers with its own refusal
            // message. The GET page is passed on so its view state goes back with the post.
            html = this.Post("admin/sales/CreateShippingMode.aspx", html, "txtModeName", "顺丰H7", "dropExpressComputer", "shentong", "txtWeight", "1000",
                "txtPrice", "12", "txtAddWeight", "500", "txtAddPrice", "6", "txtDisplaySequence", "1", "btnCreate", "添加");
            Assert.Contains("没有付款", html);

            // The "!" prefix makes Post send the captured name as it stands, with "1" as the
            // ticked box's value; posting the refusal page keeps the form's state.
            html = this.Post("admin/sales/CreateShippingMode.aspx", html, "txtModeName", "顺丰H7", "dropExpressComputer", "shentong", "txtWeight", "1000",
                "txtPrice", "12", "txtAddWeight", "500", "txtAddPrice", "6", "txtDisplaySequence", "1", "btnCreate", "添加", "!" + payment, "1");
            Assert.Contains("创建成功", html);
            // ExecuteScalar returns a boxed decimal, and decimal equality ignores scale, so a
            // stored 12.00 equals 12M.
            Assert.Equal(12M, this.Scalar("SELECT Price FROM Lanvoza_ShippingModes WHERE Name = @P", "顺丰H7"));
            // The list shows the display name of the express code "shentong" and the price
            // formatted to two decimals.
            Assert.Contains("<td>顺丰H7</td><td>申通快递</td><td>12.00</td>", this.Send("admin/sales/ShippingModes.aspx", null));
        }

        // A price group added before its regions are picked leaves the form readable: saving it answers with the form's
        // own message (here that no payment mode is ticked; a payment mode added here would change the ids others post).
        [Fact]
        public void ShippingModeWithAPriceGroupWithoutRegionsIsRead()
        {
            // Clicks btnAdd with only a price and an added price, so a price group with no regions
            // exists before the mode is saved; its answer becomes the page posted next, carrying
            // that group in its view state.
            string html = this.Post("admin/sales/CreateShippingMode.aspx", null, "txtRegionPrice", "20", "txtAddRegionPrice", "8", "btnAdd", "添加");
            html = this.Post("admin/sales/CreateShippingMode.aspx", html, "txtModeName", "韵达G4", "dropExpressComputer", "shentong", "txtWeight", "1000",
                "txtPrice", "12", "txtAddWeight", "500", "txtAddPrice", "6", "txtDisplaySequence", "1", "btnCreate", "添加");
            Assert.Contains("没有付款", html);
        }

        // The shipping mode keeps the payment modes ticked on its form: its edit form opens with them ticked and saves as it
        // stands, and checkout (the payment list for the shipping mode chosen) offers only them.
        [Fact]
        public void ShippingModeKeepsItsPaymentModes()
        {
            // Two rows in one statement: only the first name is bound to @P, and the second is
            // written into the SQL.
            this.Scalar("INSERT INTO Lanvoza_PaymentModes (Name, Gateway, MerchantCode, Charge, IsPercent, DisplaySequence) VALUES (@P, 'alipaydirect', '', 0, 0, 9), ('网银L6', 'chinabank', '', 0, 0, 9)", "支付宝L6");
            string html = this.Send("admin/sales/CreateShippingMode.aspx", null);
            // Captures both the checkbox's name and its value attribute, so the post sends the
            // same value a browser would.
            Match payment = Regex.Match(html, "name=\"([^\"]*chkPayment\\$\\d+)\"[^>]*value=\"(\\d+)\"[^>]*>\\s*<label[^>]*>支付宝L6<");
            html = this.Post("admin/sales/CreateShippingMode.aspx", html, "txtModeName", "圆通L6", "dropExpressComputer", "shentong", "txtWeight", "1000",
                "txtPrice", "12", "txtAddWeight", "500", "txtAddPrice", "6", "txtDisplaySequence", "1", "btnCreate", "添加", "!" + payment.Groups[1].Value, payment.Groups[2].Value);
            Assert.Contains("创建成功", html);
            string modeId = this.Scalar("SELECT ModeId FROM Lanvoza_ShippingModes WHERE Name = @P", "圆通L6").ToString();

            html = this.Send("admin/sales/EditShippingMode.aspx?modeId=" + modeId, null);
            // The regex needs checked="checked" right after the name, so it matches only if the
            // seeded mode's box opens ticked on the edit form.
            payment = Regex.Match(html, "name=\"([^\"]*chkPayment\\$\\d+)\" checked=\"checked\" value=\"(\\d+)\"[^>]*>\\s*<label[^>]*>支付宝L6<");
            Assert.True(payment.Success);
            // The second seeded mode must not open ticked, so the link holds only what was chosen.
            Assert.DoesNotMatch("checked=\"checked\"[^>]*>\\s*<label[^>]*>网银L6<", html);
            // Saves with the same box ticked and the price raised from 12 to 15; the check that
            // follows reads 15M back by the mode's name.
            html = this.Post("admin/sales/EditShippingMode.aspx?modeId=" + modeId, html, "txtModeName", "圆通L6", "dropExpressComputer", "shentong", "txtWeight", "1000",
                "txtPrice", "15", "txtAddWeight", "500", "txtAddPrice", "6", "txtDisplaySequence", "1", "btnUpDate", "保存", "!" + payment.Groups[1].Value, payment.Groups[2].Value);
            Assert.Contains("更新成功", html);
            Assert.Equal(15M, this.Scalar("SELECT Price FROM Lanvoza_ShippingModes WHERE Name = @P", "圆通L6"));

            // A new, empty cookie container makes this an anonymous storefront call. The handler
            // answers with JSON objects whose Name fields are the offered payment modes, for this
            // mode, weight 500 and region 101.
            html = this.shop.Send(new CookieContainer(), "PaymentHandler.ashx?Action=CreatePaymentList&ModeId=" + modeId + "&Weight=500&RegionId=101", null);
            Assert.Contains("\"Name\":\"支付宝L6\"", html);
            // The unlinked mode is absent, so the list is limited to the modes ticked on the
            // shipping mode.
            Assert.DoesNotContain("网银L6", html);
        }

        [Fact]
        public void RegionAndShippingAreaAreAdded()
        {
            // dropAreas "1" is the area picked; the read-back confirms it is stored as AreaId 1 on
            // a row with no parent, a top-level region.
            string html = this.Post("admin/sales/Regions.aspx", null, "txtRegionName", "测试省H7", "txtDisplaySequence", "9", "dropAreas", "1", "btnSubmitRegions", "添加");
            Assert.Contains("添加成功", html);
            // Convert.ToInt32 lets the comparison with the int 1 hold whatever integer width the
            // column comes back as; comparing an int with a boxed smaller integer would fail.
            Assert.Equal(1, Convert.ToInt32(this.Scalar("SELECT AreaId FROM Lanvoza_Regions WHERE RegionName = @P AND ParentId IS NULL", "测试省H7")));

            // The answer of the create is the area list itself, so the new name appears in a cell.
            html = this.Post("admin/sales/Areas.aspx", null, "txtAddName", "测试区域H7", "lkbCreate", "添加");
            Assert.Contains("<td>测试区域H7</td>", html);
        }

        [Fact]
        public void SubRegionIsAddedOnItsProvincesPageAndOpens()
        {
            // ParentId=7 in the query string makes the new region a child of region 7; the lookup
            // after it filters on that parent.
            string html = this.Post("admin/sales/Regions.aspx?ParentId=7", null, "txtRegionName", "测试区H7", "txtDisplaySequence", "9", "btnSubmitRegions", "添加");
            Assert.Contains("添加成功", html);
            object id = this.Scalar("SELECT RegionId FROM Lanvoza_Regions WHERE RegionName = @P AND ParentId = 7", "测试区H7");
            // Its page lists nothing below it yet and leads back through its province.
            html = this.Send("admin/sales/Regions.aspx?ParentId=" + id, null);
            // The breadcrumb links back to region 7's list and then shows ">>", so the path goes
            // through the parent.
            Assert.Contains("/admin/sales/Regions.aspx?ParentId=7'/>江苏</a>>>", html);
            Assert.Contains("还没有地区", html);
        }

        [Fact]
        public void CurrencyIsAdded()
        {
            // Exchange rate 15.5 comes back as a decimal; since decimal equality ignores trailing
            // zeros, 15.5000 would still equal 15.5M.
            string html = this.Post("admin/store/Currencys.aspx", null, "dropCurrency", "JPY", "txtCurrencyName", "日元", "txtCurrencySymbol", "円", "txtExchangeRate", "15.5", "btnSubmitCurrencys", "添加");
            Assert.Contains("添加货币成功", html);
            Assert.Equal(15.5M, this.Scalar("SELECT ExchangeRate FROM Lanvoza_Currencys WHERE Code = @P", "JPY"));
        }

        [Fact]
        public void OrderListConfirmsPaymentThenPacksTheGoods()
        {
            // Seeded directly with the unpaid status; no checkout is involved.
            string orderId = this.Order("WAIT_BUYER_PAY");
            string html = this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null);
            // The list filtered by OrderId shows the seeded order in its own cell.
            Assert.Contains("<td>" + orderId + "</td>", html);

            // Click posts the listed page as a press of the first action link, lkbOption1. For the
            // unpaid order it records payment, so PaymentStatus becomes 1.
            html = this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, Click(html, "lkbOption1"));
            Assert.Equal(1, Convert.ToInt32(this.Scalar("SELECT PaymentStatus FROM Lanvoza_Orders WHERE OrderId = @P", orderId)));
            // The page returned by the first press is pressed again. The same link slot now packs
            // the goods, so ShippingStatus becomes 2; posting the older page would not show this.
            this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, Click(html, "lkbOption1"));
            Assert.Equal(2, Convert.ToInt32(this.Scalar("SELECT ShippingStatus FROM Lanvoza_Orders WHERE OrderId = @P", orderId)));
        }

        [Fact]
        public void PaidOrderIsShippedWithItsWaybillNumber()
        {
            // Seeded as paid and waiting for shipment, the state SendGoods needs.
            string orderId = this.Order("WAIT_SELLER_SEND_GOODS");
            // The waybill is "SF" plus the order id, so it is unique and can be checked exactly.
            string html = this.Post("admin/sales/SendGoods.aspx?OrderId=" + orderId, null, "lblShipOrderNumber", "SF" + orderId, "btnSendGood", "发货");
            Assert.Contains("发送商品成功", html);
            // Shipping moves the order to waiting for the buyer's confirmation, and the waybill is
            // stored on the order row.
            Assert.Equal("WAIT_BUYER_CONFIRM_GOODS", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = @P", orderId));
            Assert.Equal("SF" + orderId, this.Scalar("SELECT ShipOrderNumber FROM Lanvoza_Orders WHERE OrderId = @P", orderId));
        }

        [Fact]
        public void UnpaidOrderIsClosedWithTheChosenReason()
        {
            string orderId = this.Order("WAIT_BUYER_PAY");
            // The list offers a close link for the unpaid order before the close page is used.
            Assert.Contains("href=\"/admin/sales/CloseOrder.aspx?OrderId=" + orderId + "\"", this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null));
            // The option value NoContactBuyer is posted; the stored status message is that
            // option's display text, read from the TRADE_CLOSED row of the status history.
            string html = this.Post("admin/sales/CloseOrder.aspx?OrderId=" + orderId, null, "dropCloseOrder", "NoContactBuyer", "btnCloseOrder", "关闭订单");
            Assert.Contains("关闭订单成功", html);
            Assert.Equal("无法联系上买家", this.Scalar("SELECT StatusMessage FROM Lanvoza_OrderStatusChanges WHERE OrderId = @P AND StatusCode = 'TRADE_CLOSED'", orderId));
        }

        [Fact]
        public void OrderDetailsShowTheBuyerItemsAndTotal()
        {
            string orderId = this.Order("WAIT_BUYER_PAY");
            string html = this.Send("admin/sales/OrderDetails.aspx?orderId=" + orderId, null);
            // Order seeds one DEMO-A line at quantity 1 and price 100, so the details show "× 1
            // 100.00".
            Assert.Contains("演示手机 A（DEMO-A） × 1 100.00", html);
            Assert.Contains("<td>收货人：</td><td>张三</td>", html);
            // The total is the OrderTotal 100 seeded by Order, shown with the currency sign and
            // two decimals.
            Assert.Contains("<td>订单总额：</td><td>￥100.00</td>", html);
        }

        [Fact]
        public void RequestedRefundIsAccepted()
        {
            string orderId = this.Order("WAIT_SELLER_SEND_GOODS");
            // Puts the order into a requested-refund state by hand: PaymentStatus 1 and
            // RefundStatus 1, plus a refund row of 100 with a remark.
            this.Scalar("UPDATE Lanvoza_Orders SET PaymentStatus = 1, RefundStatus = 1 WHERE OrderId = @P", orderId);
            this.Scalar("INSERT INTO Lanvoza_RefundOrders (OrderId, IsOrderRefund, Remark, TotalBalance) VALUES (@P, 0, '不想要了', 100)", orderId);
            string html = this.Post("admin/sales/RefundOrder.aspx?OrderId=" + orderId, null, "btnComfirmRefund", "同意退款");
            Assert.Contains("确认退款成功", html);
            // Accepting moves RefundStatus from 1 to 2.
            Assert.Equal(2, Convert.ToInt32(this.Scalar("SELECT RefundStatus FROM Lanvoza_Orders WHERE OrderId = @P", orderId)));
        }

        [Fact]
        public void CouponWithoutItsDaysIsRefusedWithAMessage()
        {
            // txtDateTo is left empty while the other fields are valid, so the days field alone
            // causes the refusal.
            string html = this.Post("admin/promotion/AddCoupon.aspx", null, "txtCouponName", "无天数H7", "txtAmount", "100", "txtDiscountValue", "10",
                "txtDateTo", "", "txtEnabledTimes", "1", "txtNeedPoint", "0", "btnAddCoupons", "添加");
            Assert.Contains("已启用天", html);
            // ExecuteScalar returns null when no row matches, so Assert.Null shows no coupon was
            // stored.
            Assert.Null(this.Scalar("SELECT CouponId FROM Lanvoza_Coupons WHERE Name = @P", "无天数H7"));
        }

        [Fact]
        public void CouponIsAddedListedAsNewAndEdited()
        {
            // A coupon of amount 100, discount 10 and 30 days; no coupon codes are sent yet, so it
            // belongs on the new-coupons list.
            string html = this.Post("admin/promotion/AddCoupon.aspx", null, "txtCouponName", "满100减10H7", "txtAmount", "100", "txtDiscountValue", "10",
                "txtDateTo", "30", "txtEnabledTimes", "1", "txtNeedPoint", "0", "btnAddCoupons", "添加");
            Assert.Contains("添加优惠券成功", html);
            html = this.Send("admin/promotion/NewCoupons.aspx", null);
            // The row shows name, amount and discount, each formatted to two decimals.
            Assert.Contains("<td>满100减10H7</td><td>100.00</td><td>10.00</td>", html);

            // The list links the unsent coupon to its edit page, which reads back what it stored.
            string path = "admin/promotion/EditCoupon.aspx?couponId=" + this.Scalar("SELECT CouponId FROM Lanvoza_Coupons WHERE Name = @P", "满100减10H7");
            // The closing quote in the expected text pins the exact id: coupon 12's link would
            // otherwise also match inside coupon 123's.
            Assert.Contains("/" + path + "\"", html);
            // Every field is replaced: 100/10/30/1 become 120/15/20/2. Reading the page again
            // afterwards shows the stored values, not the posted ones.
            html = this.Post(path, null, "txtCouponName", "满120减15H7", "txtAmount", "120", "txtDiscountValue", "15", "txtDateTo", "20", "txtEnabledTimes", "2", "btnEditCoupons", "保存");
            Assert.Contains("编辑优惠券成功", html);
            html = this.Send(path, null);
            Assert.Contains("value=\"满120减15H7\"", html);
            Assert.Contains("value=\"15.00\"", html);
        }

        [Fact]
        public void SentCouponIsRunningUntilItCloses()
        {
            // One coupon closes later and one has already closed; both are inserted without going
            // through the form.
            this.Scalar("INSERT INTO Lanvoza_Coupons (Name, EnabledTimes, ClosingTime, Description, Amount, DiscountValue) VALUES (@P, 1, '2030-01-01', '进行中', 100, 10)", "进行券H7");
            this.Scalar("INSERT INTO Lanvoza_Coupons (Name, EnabledTimes, ClosingTime, Description, Amount, DiscountValue) VALUES (@P, 1, '2020-01-01', '已过期', 100, 10)", "过期券H7");
            // Gives the running coupon a generated code row, built from "h7" and its id so it is
            // unique, which counts as the coupon having been sent.
            this.Scalar("INSERT INTO Lanvoza_CouponItems (CouponId, ClaimCode, GenerateTime) SELECT CouponId, 'h7' + CAST(CouponId AS NVARCHAR(10)), GETDATE() FROM Lanvoza_Coupons WHERE Name = @P", "进行券H7");
            string running = this.Send("admin/promotion/EngagedCoupons.aspx", null);
            string expired = this.Send("admin/promotion/OverdueCoupons.aspx", null);
            Assert.Contains("<td>进行券H7</td>", running);
            // The expired coupon must appear only on the overdue list, never on the running one.
            Assert.DoesNotContain("过期券H7", running);
            Assert.Contains("<td>过期券H7</td>", expired);
        }

        [Fact]
        public void DiscountPromotionIsAddedAndEdited()
        {
            // radioValueType "1" picks how the value 9 counts; the dates sit far ahead.
            string html = this.Post("admin/promotion/AddDiscount.aspx", null, "txtPromoteSalesName", "满200打九折H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "满200打九折", "txtAmount", "200", "txtDiscountValue", "9", "radioValueType", "1", "btnAddDiscount", "添加");
            // Only the common success word is checked, so the exact wording of the page's message
            // does not matter.
            Assert.Contains("成功", html);
            // The discount's value lives in a side table joined by ActivityId to the promotion row
            // that holds the name.
            Assert.Equal(9M, this.Scalar("SELECT d.DiscountValue FROM Lanvoza_PromoteSales_Discount d INNER JOIN Lanvoza_PromoteSales p ON p.ActivityId = d.ActivityId WHERE p.Name = @P", "满200打九折H7"));

            // Edit finds the promotion by its old name before the post renames it; reading the
            // page afterwards shows the new name and 8.00.
            html = this.Edit("EditDiscount", "满200打九折H7", "txtPromoteSalesName", "满300打八折H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "满300打八折", "txtAmount", "300", "txtDiscountValue", "8", "radioValueType", "1", "btnSaveDiscount", "保存");
            Assert.Contains("value=\"满300打八折H7\"", html);
            Assert.Contains("value=\"8.00\"", html);
        }

        [Fact]
        public void GroupBuyIsAddedListedAndDeclaredASuccess()
        {
            // DEMO-A's product id is the value of the product drop-down.
            string productId = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "DEMO-A").ToString();
            // Removes any earlier group buy on this product, so the id lookup after the add finds
            // only this test's row, even on a database used before.
            this.Scalar("DELETE FROM Lanvoza_GroupBuy WHERE ProductId = @P", productId);
            string html = this.Post("admin/promotion/AddGroupBuy.aspx", null, "dropGroupBuyProduct", productId, "calendarEnd", "2030-06-30", "dropHour", "12",
                "txtNeedPrice", "10", "txtMaxCount", "100", "txtCount", "10", "txtPrice", "888", "txtContent", "团购", "btnAddGroupBuy", "添加");
            Assert.Contains("添加团购活动成功", html);
            // The list row shows product name, price 888.00 and a count of 10.
            Assert.Contains("<td>演示手机 A</td><td>888.00</td><td>10</td>", this.Send("admin/promotion/GroupBuys.aspx", null));

            // The running group buy is declared a success.
            string groupBuyId = this.Scalar("SELECT GroupBuyId FROM Lanvoza_GroupBuy WHERE ProductId = @P", productId).ToString();
            // Only the success button is posted; the page needs no other field for this action.
            html = this.Post("admin/promotion/EditGroupBuy.aspx?GroupBuyId=" + groupBuyId, null, "btnSuccess", "团购成功");
            Assert.Contains("成功设置团购活动为成功状态", html);
            // Declaring success leaves Status at 3.
            Assert.Equal(3, Convert.ToInt32(this.Scalar("SELECT Status FROM Lanvoza_GroupBuy WHERE GroupBuyId = @P", groupBuyId)));
        }

        [Fact]
        public void CountDownSaleIsAddedListedAndEdited()
        {
            string productId = this.Scalar("SELECT ProductId FROM Lanvoza_Products WHERE SKU = @P", "DEMO-B").ToString();
            // Clears earlier count-down sales on DEMO-B, so the lookups by ProductId below find
            // only this one.
            this.Scalar("DELETE FROM Lanvoza_CountDown WHERE ProductId = @P", productId);
            string html = this.Post("admin/promotion/AddCountDown.aspx", null, "dropGroupBuyProduct", productId, "calendarEnd", "2030-06-30", "dropHour", "18",
                "txtPrice", "999", "txtContent", "限时抢购", "btnAddCountDown", "添加");
            Assert.Contains("添加限时抢购活动成功", html);
            // The stored CountDownPrice is the 999 posted.
            Assert.Equal(999M, this.Scalar("SELECT CountDownPrice FROM Lanvoza_CountDown WHERE ProductId = @P", productId));
            html = this.Send("admin/promotion/CountDowns.aspx", null);
            Assert.Contains("<td>演示手机 B</td><td>999.00</td>", html);

            // The edit path comes from the row's id; the list must link to exactly it, closing
            // quote included.
            string path = "admin/promotion/EditCountDown.aspx?CountDownId=" + this.Scalar("SELECT CountDownId FROM Lanvoza_CountDown WHERE ProductId = @P", productId);
            Assert.Contains("/" + path + "\"", html);
            // Changes the price from 999 to 888; the page read after it shows 888.00.
            this.Post(path, null, "dropGroupBuyProduct", productId, "calendarEnd", "2030-07-31", "dropHour", "18", "txtPrice", "888", "txtContent", "限时抢购", "btnUpdateCountDown", "保存");
            Assert.Contains("value=\"888.00\"", this.Send(path, null));
            // Removes the sale again so no count-down price on DEMO-B outlives the test.
            this.Scalar("DELETE FROM Lanvoza_CountDown WHERE ProductId = @P", productId);
        }

        [Fact]
        public void OrderOptionListAndItsSurchargeAreAdded()
        {
            string html = this.Post("admin/sales/OrderLookupLists.aspx", null, "txtListName", "包装H7", "dropSelectMode", "1", "txtDescription", "礼品包装", "btnCreateOK", "添加");
            Assert.Contains("创建成功", html);
            // The list's id is needed in the items page's query string.
            string listId = this.Scalar("SELECT LookupListId FROM Lanvoza_OrderLookupLists WHERE Name = @P", "包装H7").ToString();

            // radlUserInput "False" and radlCalculateMode "1" are the radio values posted, and the
            // surcharge is 10.
            html = this.Post("admin/sales/OrderLookupItems.aspx?ListId=" + listId, null, "txtName", "精美礼盒", "radlUserInput", "False", "txtAppendMoney", "10",
                "radlCalculateMode", "1", "txtRemark", "礼盒", "btnCreate", "添加");
            Assert.Contains("<td>精美礼盒</td>", html);
            // Only one item exists in the new list at this point, so the scalar is its
            // AppendMoney.
            Assert.Equal(10M, this.Scalar("SELECT AppendMoney FROM Lanvoza_OrderLookupItems WHERE LookupListId = @P", listId));

            // An item added without picking how its surcharge counts gets the fixed amount.
            html = this.Post("admin/sales/OrderLookupItems.aspx?ListId=" + listId, null, "txtName", "贺卡", "radlUserInput", "False", "txtAppendMoney", "2",
                "txtRemark", "贺卡", "btnCreate", "添加");
            Assert.Contains("<td>贺卡</td>", html);
            // With no radlCalculateMode posted, CalculateMode still ends as 1, the same value the
            // first item chose explicitly.
            Assert.Equal(1, Convert.ToInt32(this.Scalar("SELECT CalculateMode FROM Lanvoza_OrderLookupItems WHERE LookupListId = @P AND Name = '贺卡'", listId)));
        }

        [Fact]
        public void OrderQueryDaysAreSaved()
        {
            string html = this.Post("admin/sales/OrderSearchSet.aspx", null, "txtShowDays", "45", "btnSet", "保存");
            Assert.Contains("设置成功", html);
            // The settings live in one XML column per application; the substring check finds the
            // saved 45 inside it.
            Assert.Contains("<OrderShowDays>45</OrderShowDays>", (string)this.Scalar("SELECT SettingsXml FROM Lanvoza_SiteSettings WHERE ApplicationName = @P", "Lanvoza"));
        }

        [Fact]
        public void FreeShippingPromotionIsAddedAndEdited()
        {
            // "on" is what a browser posts for a ticked checkbox with no value attribute.
            string html = this.Post("admin/promotion/AddFeeFree.aspx", null, "txtPromoteSalesName", "满300免运费H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "免运费", "txtAmount", "300", "chkShipChargeFee", "on", "btnAddFeeFree", "添加");
            Assert.Contains("添加费用免成功", html);
            // Convert.ToBoolean reads the bit column's boxed value as true.
            Assert.True(Convert.ToBoolean(this.Scalar("SELECT f.ShipChargeFree FROM Lanvoza_PromoteSales_Fee f INNER JOIN Lanvoza_PromoteSales p ON p.ActivityId = f.ActivityId WHERE p.Name = @P", "满300免运费H7")));

            // Same name, amount lowered from 300 to 250; Edit reads the page back, so 250.00 is
            // the stored value.
            html = this.Edit("EditFeeFree", "满300免运费H7", "txtPromoteSalesName", "满300免运费H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "免运费", "txtAmount", "250", "chkShipChargeFee", "on", "btnEditFeeFree", "保存");
            Assert.Contains("value=\"250.00\"", html);
        }

        [Fact]
        public void QuantityDiscountIsAddedForAPickedProductAndEdited()
        {
            // PromotionOfDemoB has already picked DEMO-B and posted the common fields; these pairs
            // are the quantity-discount form's own.
            string html = this.PromotionOfDemoB("admin/promotion/AddQuantityDiscount.aspx", "满5件9折H7", "txtBuyQuantity", "5", "txtDiscount", "9", "btnAddQuantityDiscount", "添加");
            Assert.Contains("成功", html);
            Assert.Equal(9M, this.Scalar("SELECT q.DiscountValue FROM Lanvoza_PromoteSales_QuantityDiscount q INNER JOIN Lanvoza_PromoteSales s ON s.ActivityId = q.ActivityId WHERE s.Name = @P", "满5件9折H7"));

            html = this.Edit("EditQuantityDiscount", "满5件9折H7", "txtPromoteSalesName", "满5件9折H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "批发", "txtBuyQuantity", "5", "txtDiscount", "8.5", "btnEditQuantityDiscount", "保存");
            // The 8.5 posted comes back formatted as 8.50.
            Assert.Contains("value=\"8.50\"", html);

            // The promotion's product page adds the other demo phone.
            object activityId = this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @P", "满5件9折H7");
            string path = "admin/promotion/QuantityDiscountProducts.aspx?activityId=" + activityId;
            html = this.Send(path, null);
            // Captures the checkbox name of the grid row whose next cell is DEMO-A.
            string pick = Regex.Match(html, "name=\"([^\"]*grdProducts\\$ctl\\d+\\$checkboxCol)\"[^>]*>\\s*</td><td>演示手机 A<").Groups[1].Value;
            // Ticks that row and adds it; the page reports exactly one product added.
            Assert.Contains("成功添加了1个商品", this.Post(path, html, "!" + pick, "on", "btnAddProduct", "添加选中商品"));
            // Two products: DEMO-B picked at creation plus DEMO-A added here.
            Assert.Equal(2, Convert.ToInt32(this.Scalar("SELECT COUNT(*) FROM Lanvoza_PromoteSales_Products WHERE ActivityId = @P", activityId)));
        }

        [Fact]
        public void BuyToSendIsAddedForAPickedProductAndEdited()
        {
            string html = this.PromotionOfDemoB("admin/promotion/AddBuyToSend.aspx", "买5送1H7", "txtBuyQuantity", "5", "txtGiveQuantity", "1", "btnAddBuyToSend", "添加");
            Assert.Contains("成功", html);
            // GiveQuantity 1 is stored in the side table joined to the promotion by ActivityId.
            Assert.Equal(1, Convert.ToInt32(this.Scalar("SELECT g.GiveQuantity FROM Lanvoza_PromoteSales_Give g INNER JOIN Lanvoza_PromoteSales s ON s.ActivityId = g.ActivityId WHERE s.Name = @P", "买5送1H7")));

            // The edit renames the promotion, so every later lookup uses the new name.
            html = this.Edit("EditBuyToSend", "买5送1H7", "txtPromoteSalesName", "买5送2H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "买5送2", "txtBuyQuantity", "5", "txtGiveQuantity", "2", "btnEditBuyToSend", "保存");
            Assert.Contains("value=\"买5送2H7\"", html);
            // The promotion's product list still holds DEMO-B after the edit.
            Assert.Contains("<td>演示手机 B</td>", this.Send("admin/promotion/PromoteSalesProducts.aspx?activityId=" + this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @P", "买5送2H7"), null));
        }

        [Fact]
        public void GiftPromotionIsAddedWithAGiftMadeOnTheGiftPagesAndEdited()
        {
            // The gift is made on the gift pages: its type chosen first, then the form of that type.
            string html = this.Post("admin/promotion/SelectGiftType.aspx", null, "radlGiftType", "4", "btnSelect", "下一步");
            // The gift costs 1 and sells for 5; the gift list further down expects 5.00.
            html = this.Post("admin/promotion/AddGift.aspx?giftTypes=4", html, "txtGiftName", "钥匙扣H7", "txtSKU", "GIFT-H7", "txtStock", "100",
                "txtExchangePoints", "10", "txtCostPrice", "1", "txtSalePrice", "5", "btnCreate", "添加");
            Assert.Contains("创建成功", html);
            // The present form lists gifts in a grid, so the checkbox name is read from it.
            html = this.Send("admin/promotion/AddPresent.aspx", null);
            string pick = Regex.Match(html, "name=\"([^\"]*grdGifts\\$ctl\\d+\\$checkboxCol)\"[^>]*>\\s*</td><td>钥匙扣H7<").Groups[1].Value;
            // Adds the ticked gift to the promotion being built; the page returned keeps it, and
            // the promotion fields are posted with that page.
            html = this.Post("admin/promotion/AddPresent.aspx", html, "!" + pick, "on", "btnAddGift", "添加选中礼品");
            html = this.Post("admin/promotion/AddPresent.aspx", html, "txtPromoteSalesName", "满500送钥匙扣H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "送礼", "txtAmount", "500", "btnAddPresent", "添加");
            Assert.Contains("成功", html);
            // The join from link row to gift and promotion shows the gift is stored against this
            // promotion.
            Assert.Equal("钥匙扣H7", this.Scalar("SELECT g.Name FROM Lanvoza_PromoteSales_Gifts pg INNER JOIN Lanvoza_Gifts g ON g.GiftId = pg.GiftId"
                + " INNER JOIN Lanvoza_PromoteSales s ON s.ActivityId = pg.ActivityId WHERE s.Name = @P", "满500送钥匙扣H7"));

            html = this.Edit("EditPresent", "满500送钥匙扣H7", "txtPromoteSalesName", "满500送钥匙扣H7", "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31",
                "fckDescription", "送礼", "txtAmount", "450", "btnEditPresent", "保存");
            // Amount lowered from 500 to 450, read back as 450.00.
            Assert.Contains("value=\"450.00\"", html);
            html = this.Send("admin/promotion/PromoteSalesGifts.aspx?activityId=" + this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @P", "满500送钥匙扣H7"), null);
            // The promotion's gift list shows the gift with its sale price 5 as 5.00.
            Assert.Contains("<td>钥匙扣H7</td><td>5.00</td>", html);
        }

        // Adds a promotion on the given page for the demo phone B, picked in the product picker (it lists the products on
        // the shelf); checks that the promotion holds the phone.
        private string PromotionOfDemoB(string path, string name, params string[] idValues)
        {
            // The product picker is read first, because the checkbox names depend on the grid
            // rows.
            string html = this.Send(path, null);
            // Captures the checkbox name of the grid row whose next cell is DEMO-B.
            string pick = Regex.Match(html, "name=\"([^\"]*grdProducts\\$ctl\\d+\\$checkboxCol)\"[^>]*>\\s*</td><td>演示手机 B<").Groups[1].Value;
            // Adding the product first means the page returned carries it when the promotion
            // itself is posted.
            html = this.Post(path, html, "!" + pick, "on", "btnAddProduct", "添加选中商品");
            // Fields common to every promotion form; the description reuses the name.
            string[] fields = new string[] { "txtPromoteSalesName", name, "calendarStart", "2029-01-01", "calendarEnd", "2030-12-31", "fckDescription", name };
            // The caller's pairs are appended, e.g. txtBuyQuantity 5 and the form's own button, so
            // the whole form goes in one post.
            html = this.Post(path, html, fields.Concat(idValues).ToArray());
            // Reads the SKU linked to the promotion by its name, so the picked product was stored
            // as DEMO-B.
            Assert.Equal("DEMO-B", this.Scalar("SELECT p.SKU FROM Lanvoza_PromoteSales_Products sp INNER JOIN Lanvoza_Products p ON p.ProductId = sp.ProductId"
                + " INNER JOIN Lanvoza_PromoteSales s ON s.ActivityId = sp.ActivityId WHERE s.Name = @P", name));
            // Returns the page answered by the final post, for the caller's success check.
            return html;
        }

        // Saves the named promotion on its edit page, which the running promotions' list links to; gives the edit page
        // read again.
        private string Edit(string page, string name, params string[] idValues)
        {
            // Looked up by the name passed in, so callers give the name before any rename posted
            // in idValues.
            string path = "admin/promotion/" + page + ".aspx?activityId=" + this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @P", name);
            // The expected text ends with a quote, pinning the exact activity id in the running
            // list's link.
            Assert.Contains("/" + path + "\"", this.Send("admin/promotion/EngagedPromoteSales.aspx", null));
            // Post reads the edit page first, since no page is given, and maps the ids on it.
            Assert.Contains("成功", this.Post(path, null, idValues));
            // Reads the page again so callers check the stored values, not the post's echo.
            return this.Send(path, null);
        }

        [Fact]
        public void RunningAndExpiredPromotionsAreListedApart()
        {
            // ActivityId is written explicitly as the largest existing id plus one; ISNULL makes
            // it 1 on an empty table, and a largest id of 7 gives 8.
            this.Scalar("INSERT INTO Lanvoza_PromoteSales (ActivityId, Name, PromoteType, Description, StartTime, ClosingTime) SELECT ISNULL(MAX(ActivityId), 0) + 1, @P, 2, '进行中', '2020-01-01', '2030-12-31' FROM Lanvoza_PromoteSales", "进行中H7");
            // Same type and start; closing before now puts this one on the overdue list.
            this.Scalar("INSERT INTO Lanvoza_PromoteSales (ActivityId, Name, PromoteType, Description, StartTime, ClosingTime) SELECT ISNULL(MAX(ActivityId), 0) + 1, @P, 2, '已过期', '2020-01-01', '2020-12-31' FROM Lanvoza_PromoteSales", "已过期H7");
            string html = this.Send("admin/promotion/EngagedPromoteSales.aspx", null);
            Assert.Contains("<td>进行中H7</td>", html);
            Assert.DoesNotContain("已过期H7", html);
            html = this.Send("admin/promotion/OverduePromoteSales.aspx", null);
            Assert.Contains("<td>已过期H7</td>", html);
            // Rows of type 2 link to the discount edit page with their activity id.
            Assert.Contains("/admin/promotion/EditDiscount.aspx?activityId=" + this.Scalar("SELECT ActivityId FROM Lanvoza_PromoteSales WHERE Name = @P", "已过期H7") + "\"", html);
            Assert.DoesNotContain("进行中H7", html);
            // Removes every promotion whose name ends in H7, including those the other promotion
            // tests here have added if they ran first; it runs only when the asserts above pass.
            this.Scalar("DELETE FROM Lanvoza_PromoteSales WHERE Name LIKE @P", "%H7");
        }

        [Fact]
        public void UnpaidOrderAmountIsAdjusted()
        {
            string orderId = this.Order("WAIT_BUYER_PAY");
            // Freight 8, pay charge 0 and discount -5 on an order Order seeded at 100.
            string html = this.Post("admin/sales/EditOrder.aspx?OrderId=" + orderId, null, "txtAdjustedFreight", "8", "txtAdjustedPayCharge", "0", "txtAdjustedDiscount", "-5", "btnUpdateOrderAmount", "修改订单金额");
            Assert.Contains("编辑订单成功", html);
            // 103 matches 100 + 8 + 0 - 5.
            Assert.Equal(103M, this.Scalar("SELECT OrderTotal FROM Lanvoza_Orders WHERE OrderId = @P", orderId));
        }

        [Fact]
        public void ShopShipperIsEdited()
        {
            // The installer created the shop's shipper (ShipperId 1).
            string html = this.Post("admin/sales/EditShipper.aspx?ShipperId=1", null, "txtShipperTag", "总仓H7", "txtShipperName", "王仓管",
                "dropRegions_1", "2", "txtCellPhone", "13900000000", "btnEditShipper", "保存");
            // The page confirms one shipper was changed.
            Assert.Contains("成功修改了一个发货信息", html);
            // dropRegions_1 is the first drop-down of the region picker; the 2 chosen there is
            // stored, and filtering by the new name shows the save took.
            Assert.Equal(2, Convert.ToInt32(this.Scalar("SELECT RegionId FROM Lanvoza_Shippers WHERE ShipperId = 1 AND ShipperName = @P", "王仓管")));
        }

        [Fact]
        public void WaybillTemplateIsAddedFromASampleAndRenamed()
        {
            // The query string names the sample and its XML file; only the display name is posted.
            string html = this.Post("admin/sales/AddSampleExpressTemplate.aspx?ExpressName=EMS&XmlFile=ems.xml", null, "txtExpressName", "EMS H7", "btnSave", "保存");
            Assert.Contains("成功添加了一个快递单模板", html);
            // Found by both name and file, so the row is the one made from ems.xml.
            string expressId = this.Scalar("SELECT ExpressId FROM Lanvoza_ExpressTemplates WHERE ExpressName = @P AND XmlFile = 'ems.xml'", "EMS H7").ToString();

            // The edit page needs the sample name and file in its query string as well as the id.
            html = this.Post("admin/sales/EditExpressTemplate.aspx?ExpressId=" + expressId + "&ExpressName=EMS&XmlFile=ems.xml", null, "txtExpressName", "EMS 改H7", "btnSave", "保存");
            Assert.Contains("成功修改了一个快递单模板", html);
            Assert.Equal("EMS 改H7", this.Scalar("SELECT ExpressName FROM Lanvoza_ExpressTemplates WHERE ExpressId = @P", expressId));
        }

        // The older five-page wizard: products picked on AddOrder, the shipping, payment and address set, the order
        // confirmed; the administrator lands on the order list, which shows the order only once it is submitted.
        [Fact]
        public void OrderIsPlacedForACustomerThroughTheWizard()
        {
            // Seeded with gateway "chinabank", the value later posted for paymentList.
            this.Scalar("INSERT INTO Lanvoza_PaymentModes (Name, Gateway, MerchantCode, Charge, IsPercent, DisplaySequence) VALUES (@P, 'chinabank', '', 0, 0, 9)", "网银H7");
            // First 1000 weight at 10, each further 1000 at 5.
            this.Scalar("INSERT INTO Lanvoza_ShippingModes (Name, Price, Weight, AddPrice, AddWeight, DisplaySequence) VALUES (@P, 10, 1000, 5, 1000, 9)", "代客快递H7");
            // The mode id is posted as the shippingModes value.
            string modeId = this.Scalar("SELECT ModeId FROM Lanvoza_ShippingModes WHERE Name = @P", "代客快递H7").ToString();
            string html = this.Send("admin/sales/AddOrder.aspx", null);
            // Reads the radio value of DEMO-A's row, posted raw with the "!" prefix.
            string pick = Regex.Match(html, "name=\"selectProduct\" value=\"([^\"]+)\" /></td><td>演示手机 A<").Groups[1].Value;
            // Each post carries the checked radio buttons, as a browser does.
            html = this.Post("admin/sales/AddOrder.aspx", html, "txtUserName", "客户H7", "!selectProduct", pick, "price", "radioSalePrice", "btnSelectProduct", "选择商品");
            // Quantity 2 is added to the order.
            html = this.Post("admin/sales/AddOrder.aspx", html, "txtUserName", "客户H7", "!selectProduct", pick, "price", "radioSalePrice", "txtQuantity", "2", "btnAddToOrder", "加入订单");
            html = this.Post("admin/sales/AddOrder.aspx", html, "txtUserName", "客户H7", "!selectProduct", pick, "price", "radioSalePrice", "btnCreateOrder", "下一步");
            // The next-step link carries the new order's id; an empty match would mean no order
            // was made.
            string orderId = Regex.Match(html, "SetOrderCommonPayment.aspx\\?orderId=(\\d+)").Groups[1].Value;
            Assert.NotEqual(string.Empty, orderId);
            // Before submission the order is not on the order list.
            Assert.DoesNotContain("<td>" + orderId + "</td>", this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null));

            // Address, shipping mode and payment are all set on one page; dropRegions_1 is the
            // first level of the region picker.
            html = this.Post("admin/sales/SetOrderCommonPayment.aspx?orderId=" + orderId, html, "txtShipTo", "李四", "dropRegions_1", "1", "txtAddress", "长安街2号",
                "txtMPhone", "13800000001", "shippingModes", modeId, "paymentList", "chinabank", "btnNext", "下一步");
            // 3408 is the 3398 goods amount checked at the end plus 10, the seeded shipping mode's
            // price.
            Assert.Contains("订单总额：</td><td>￥3408.00", html);
            html = this.Post("admin/sales/ConfirmCommonOrder.aspx?orderId=" + orderId, html, "btnSetOrder", "提交订单");
            // Submitting lands on the order management page.
            Assert.Contains("订单管理", html);
            // The row shows id, the customer's user name and the ship-to name posted.
            Assert.Contains("<td>" + orderId + "</td><td>客户H7</td><td>李四</td>", this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null));
            // CONCAT joins status, IsTemporary and Amount; 3398.00 is two phones at 1699, and
            // IsTemporary 0 marks the order as submitted.
            Assert.Equal("WAIT_BUYER_PAY 0 3398.00", this.Scalar("SELECT CONCAT(StatusCode, ' ', IsTemporary, ' ', Amount) FROM Lanvoza_Orders WHERE OrderId = @P", orderId));
        }

        // The order list's pager shows the page picked on it: with one order a page, page 2 holds the other order.
        [Fact]
        public void OrderListPagerShowsThePagePicked()
        {
            // Two unpaid orders of the anonymous buyer.
            string first = this.Order("WAIT_BUYER_PAY"), second = this.Order("WAIT_BUYER_PAY");
            // @P binds the first id and @P1 the second, through Scalar's extra values; the ship-to
            // value makes a filter that finds only these two.
            this.Scalar("UPDATE Lanvoza_Orders SET ShipTo = 'PagedH2' WHERE OrderId IN (@P, @P1)", first, second);
            string path = "admin/sales/ManageOrder.aspx?ShipTo=PagedH2&PageSize=1";
            string html = this.Send(path, null);
            // Which order page 1 shows depends on the list's sort, so both cases are handled and
            // the other is expected on page 2.
            string shown = html.Contains("<td>" + first + "</td>") ? first : second, other = shown == first ? second : first;
            Assert.DoesNotContain("<td>" + other + "</td>", html);
            // Click targets the pager; then the empty __EVENTARGUMENT is replaced with "2", the
            // page number the postback asks for.
            html = this.Send(path, Click(html, "pager").Replace("id=\"__EVENTARGUMENT\" value=\"\"", "id=\"__EVENTARGUMENT\" value=\"2\""));
            Assert.Contains("<td>" + other + "</td>", html);
            Assert.DoesNotContain("<td>" + shown + "</td>", html);
        }

        [Fact]
        public void TemporaryOrderLineIsEdited()
        {
            string orderId = this.Order("WAIT_BUYER_PAY");
            // Marks the order as temporary and made by the administrator, so it appears on the
            // temporary order list.
            this.Scalar("UPDATE Lanvoza_Orders SET IsTemporary = 1, IsManagerCreated = 1 WHERE OrderId = @P", orderId);
            string path = "admin/sales/EditOrderLineItem.aspx?orderId=" + orderId;
            Assert.Contains("href=\"/" + path + "\"", this.Send("admin/sales/ManageOrderTemporary.aspx?OrderId=" + orderId, null));
            string html = this.Send(path, null);
            // Click presses the update link, and Post maps txtQuantity on that clicked page.
            html = this.Post(path, Click(html, "lkbtnUpdate"), "txtQuantity", "3");
            // Three items at 100 make the 300.00 total.
            Assert.Contains("合计：￥300.00", html);
            Assert.Equal(3, Convert.ToInt32(this.Scalar("SELECT Quantity FROM Lanvoza_OrderItems WHERE OrderId = @P", orderId)));
        }

        // A card order, from the order list: its details shown, its amount adjusted, then closed.
        [Fact]
        public void CardOrderIsShownAdjustedAndClosed()
        {
            string orderId = this.Order("WAIT_BUYER_PAY");
            // OrderType 5 makes the list link this order to the card-order pages.
            this.Scalar("UPDATE Lanvoza_Orders SET OrderType = 5 WHERE OrderId = @P", orderId);
            string list = this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null);
            Assert.Contains("href=\"/admin/sales/CardOrderDetails.aspx?OrderId=" + orderId + "\"", list);
            Assert.Contains("演示手机 A（DEMO-A） × 1 100.00", this.Send("admin/sales/CardOrderDetails.aspx?OrderId=" + orderId, null));

            Assert.Contains("href=\"/admin/sales/EditCardOrder.aspx?OrderId=" + orderId + "\"", list);
            // Pay charge 3 and discount -10 are posted.
            string html = this.Post("admin/sales/EditCardOrder.aspx?OrderId=" + orderId, null, "txtAdjustedPayCharge", "3", "txtAdjustedDiscount", "-10", "btnUpdateOrderAmount", "修改订单金额");
            Assert.Contains("编辑订单成功", html);
            // The adjusted discount is stored with its sign.
            Assert.Equal(-10M, this.Scalar("SELECT AdjustedDiscount FROM Lanvoza_Orders WHERE OrderId = @P", orderId));

            Assert.Contains("href=\"/admin/sales/CloseCardOrder.aspx?OrderId=" + orderId + "\"", list);
            // Closed with the same reason option as ordinary orders.
            html = this.Post("admin/sales/CloseCardOrder.aspx?OrderId=" + orderId, null, "dropCloseOrder", "NoContactBuyer", "btnCloseOrder", "关闭订单");
            Assert.Contains("关闭订单成功", html);
            Assert.Equal("TRADE_CLOSED", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = @P", orderId));
        }

        [Fact]
        public void PackingSlipIsPrintedFromTheOrderList()
        {
            // A paid order waiting for shipment.
            string orderId = this.Order("WAIT_SELLER_SEND_GOODS");
            string path = "admin/sales/PrintPackingOrder.aspx?OrderId=" + orderId;
            Assert.Contains("href=\"/" + path + "\"", this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null));
            string html = this.Send(path, null);
            Assert.Contains("演示手机 A（DEMO-A） × 1", html);
            // The address is the one Order seeds.
            Assert.Contains("<td>地址：</td><td>长安街1号</td>", html);
        }

        [Fact]
        public void OrderIsPrintedWithItsItemsAndAddress()
        {
            // The order is a member's, registered on the storefront; the print names the member in its buyer block.
            string name = "b" + DateTime.Now.Ticks % 100000000;
            StorefrontTests.Register(this.shop, new CookieContainer(), name);
            // Order's INSERT joins on LoweredUserName, so the row names the newly registered
            // member.
            string orderId = this.Order("WAIT_BUYER_PAY", name);
            Assert.Contains("href=\"/admin/sales/PrintOrder.aspx?orderId=" + orderId + "\"", this.Send("admin/sales/ManageOrder.aspx?OrderId=" + orderId, null));
            string html = this.Send("admin/sales/PrintOrder.aspx?orderId=" + orderId, null);
            Assert.Contains("演示手机 A（DEMO-A） × 1 100.00", html);
            Assert.Contains("<td>地址：</td><td>长安街1号</td>", html);
            Assert.Contains("<td>买家：</td><td>" + name + "</td>", html);
            // The buyer block shows the member's e-mail, the name at example.com.
            Assert.Contains("<td>买家邮箱：</td><td>" + name + "@example.com</td>", html);
        }

        [Fact]
        public void CouponIsSentToTheMembersFound()
        {
            // A visitor registers on the storefront; the coupon goes to every member the (empty) search finds.
            string name = "c" + DateTime.Now.Ticks % 100000000;
            CookieContainer visitor = new CookieContainer();
            string html = this.shop.Send(visitor, "Register.aspx", null);
            // Each storefront control id is mapped to its posted name with AdminTests.Field, and
            // the verification code is read for the same visitor session.
            this.shop.Send(visitor, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), name,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), name + "@example.com",
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(this.shop, visitor), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");
            // No txtEnabledTimes is posted here, unlike the other coupon adds.
            this.Post("admin/promotion/AddCoupon.aspx", null, "txtCouponName", name, "txtAmount", "100", "txtDiscountValue", "10", "txtDateTo", "30", "btnAddCoupons", "添加");
            string couponId = this.Scalar("SELECT CouponId FROM Lanvoza_Coupons WHERE Name = @P", name).ToString();

            string path = "admin/promotion/SendCouponToUsers.aspx?couponId=" + couponId;
            // Reads the send page, then posts it as a press of the link that sends to the search
            // result; the search field is left empty.
            html = this.Send(path, Click(this.Send(path, null), "lbtnSendCouponToSearchUser"));
            Assert.Contains("个用户发送了优惠券", html);
            // Exactly one code was made for this member and this coupon, joined from code through
            // profile to the membership user.
            Assert.Equal(1, Convert.ToInt32(this.Scalar("SELECT COUNT(*) FROM Lanvoza_CouponItems i INNER JOIN Lanvoza_UserProfile p ON p.UserId = i.UserId"
                + " INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @P AND i.CouponId = " + couponId, name)));
        }

        [Fact]
        public void CouponIsSentToAnAgentToItsMemberAndByEmail()
        {
            // With e-mail set up every code sent is mailed. The agent is added on its page; a member added on its page is put
            // under the agent, of the member rank the agent owns, as the agent's own adding of a member leaves it.
            AdminTests.SetUpEmail(this.shop, this.cookies);
            string agent = "g" + DateTime.Now.Ticks % 100000000;
            string form = this.Send("admin/member/AddAgent.aspx", null);
            // The agent rank's option value is read from the form; the regex allows the option to
            // be the selected one.
            this.Post("admin/member/AddAgent.aspx", form, "txtUserName", agent, "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", agent + "@example.com", "dropAgent", Regex.Match(form, "<option (?:selected=\"selected\" )?value=\"(\\d+)\">普通代理商<").Groups[1].Value,
                "calendrExpires", "2030-01-01", "btnCreate", "添加");
            // The profile's UserId, used below as the member's parent and as the owner of a rank.
            object agentId = this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @P", agent);
            this.Post("admin/member/AddMember.aspx", null, "txtUserName", agent + "m", "txtPassword", "pass123", "txtPasswordagain", "pass123",
                "txtEmail", agent + "m@example.com", "dropMember", "1", "btnCreate", "添加");
            object memberId = this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.UserName = @P", agent + "m");
            // Puts the member under the agent.
            this.Scalar("UPDATE Lanvoza_Members SET ParentUserId = " + agentId + " WHERE UserId = @P", memberId);
            // Gives the member the rank the agent owns.
            this.Scalar("UPDATE Lanvoza_UserProfile SET UserRank = (SELECT RankId FROM Lanvoza_UserRanks WHERE CreatorUserId = " + agentId + ") WHERE UserId = @P", memberId);
            this.Post("admin/promotion/AddCoupon.aspx", null, "txtCouponName", agent, "txtAmount", "100", "txtDiscountValue", "10", "txtDateTo", "30",
                "fckDesc", "您的优惠券：$CouponCode$", "btnAddCoupons", "添加");
            string couponId = this.Scalar("SELECT CouponId FROM Lanvoza_Coupons WHERE Name = @P", agent).ToString();
            // The new-coupons list links this coupon to its agent send page, ending with a single
            // quote.
            Assert.Contains("/admin/promotion/SendCouponToAgent.aspx?couponId=" + couponId + "'", this.Send("admin/promotion/NewCoupons.aspx", null));

            // To the agents found by the agent's name, to the members found under the agent, and to a list of addresses.
            string path = "admin/promotion/SendCouponToAgent.aspx?couponId=" + couponId;
            string html = this.Send(path, null);
            // Searches agents by the agent's name; Send adds the search field next to the click,
            // and one agent gets the coupon.
            Assert.Contains("成功向1个用户发送了优惠券", this.Send(path, Click(html, "lbtnSendCouponToSearchUser"), AdminTests.Field(html, "txtSearchText"), agent));
            path = "admin/promotion/SendCouponToUsersForAgent.aspx?couponId=" + couponId;
            html = this.Send(path, null);
            // Searches members under the agent by its name; one member gets the coupon.
            Assert.Contains("成功向1个用户发送了优惠券", this.Send(path, Click(html, "lbtnSendCouponToSearchUser"), AdminTests.Field(html, "txtAgentName"), agent));
            // Three lines, one of them not an address; the page reports two mails sent.
            html = this.Post("admin/promotion/SendCouponEmails.aspx?couponId=" + couponId, null, "txtEmailList", "x1@example.com\r\nno-address\r\nx2@example.com", "btnAdd", "发送");
            Assert.Contains("成功发送了2封优惠券邮件", html);

            // Four codes: one agent, one member and the two listed addresses.
            Assert.Equal(4, Convert.ToInt32(this.Scalar("SELECT COUNT(*) FROM Lanvoza_CouponItems WHERE CouponId = @P", couponId)));
            // Four queued mails with the coupon's name as subject, one for each of the four
            // addresses.
            Assert.Equal(4, Convert.ToInt32(this.Scalar("SELECT COUNT(*) FROM Lanvoza_EmailQueue WHERE EmailSubject = @P"
                + " AND EmailTo IN ('x1@example.com', 'x2@example.com', '" + agent + "@example.com', '" + agent + "m@example.com')", agent)));
        }

        // An order of the buyer (the anonymous one unless named) for one demo phone, in the given status of the older order rules.
        private string Order(string status, string buyer = "anonymous")
        {
            // "H7" plus the tick count makes an id for each call.
            string orderId = "H7" + DateTime.Now.Ticks;
            // An INSERT built on a SELECT: the user id and name come from the buyer's profile, so
            // nothing is inserted when no user has that lowered name. The amount and total of 100
            // are what the detail and total checks expect.
            this.Scalar("INSERT INTO Lanvoza_Orders (OrderId, OrderDate, UserId, UserName, EmailAddress, ShipTo, ShippingRegion, Address, RegionId, ShippingModeId, ModeName,"
                + " PaymentTypeId, PaymentType, Amount, OrderTotal, GroupBuyId, StatusCode) SELECT @P, GETDATE(), p.UserId, u.UserName, 'buyer@example.com', '张三', '北京 东城区', '长安街1号', 101, 0, '快递',"
                + " 0, '货到付款', 100, 100, 0, '" + status + "' FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @P1", orderId, buyer);
            // One DEMO-A line at quantity 1, cost 50 and price 100, taken from the SKU row so SKU
            // and ProductId match.
            this.Scalar("INSERT INTO Lanvoza_OrderItems (OrderId, SKU, ProductId, Quantity, ShipmentQuantity, CostPrice, ListPrice, AdjustedPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription)"
                + " SELECT @P, SKU, ProductId, 1, 1, 50, 100, 100, 100, 100, '演示手机 A' FROM Lanvoza_SKUs WHERE SKU = 'DEMO-A'", orderId);
            // A status-history row matching the order's status.
            this.Scalar("INSERT INTO Lanvoza_OrderStatusChanges (OrderId, StatusCode, StatusDate) VALUES (@P, '" + status + "', GETDATE())", orderId);
            return orderId;
        }

        private string Send(string path, string previous, params string[] fields)
        {
            // Always the shared signed-in cookies; calls that need an anonymous visitor use the
            // fixture with a new container.
            return this.shop.Send(this.cookies, path, previous, fields);
        }

        // Posts the page back (read first when previous is null) with its fields named by their ids; a name
        // written "!name" is posted as it stands.
        private string Post(string path, string previous, params string[] idValues)
        {
            // With no page given, the page is read first, so ids map against the form as served.
            string html = previous ?? this.Send(path, null);
            // Callers must pass id/value pairs; an odd count throws IndexOutOfRangeException on
            // the missing value.
            string[] fields = new string[idValues.Length];
            for (int i = 0; i < idValues.Length; i += 2)
            {
                // An id such as txtName becomes its full posted name found in the page; "!name"
                // skips that lookup.
                fields[i] = idValues[i].StartsWith("!") ? idValues[i].Substring(1) : AdminTests.Field(html, idValues[i]);
                fields[i + 1] = idValues[i + 1];
            }
            // Posts back to the same path with the page's state and the mapped fields.
            return this.Send(path, html, fields);
        }

        // The form of a postback link's click: the page with its __EVENTTARGET set to the link.
        internal static string Click(string html, string id)
        {
            // Finds the first __doPostBack call, with its HTML-encoded apostrophes, whose target
            // ends in the id, and writes that target into the empty __EVENTTARGET field. With no
            // match the target stays empty.
            return html.Replace("id=\"__EVENTTARGET\" value=\"\"", "id=\"__EVENTTARGET\" value=\"" + Regex.Match(html, "__doPostBack\\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value + "\"");
        }

        private object Scalar(string sql, object value, params object[] more)
        {
            // A new connection per call, closed when the using block ends.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                // @P is always bound, even for SQL that does not use it.
                command.Parameters.AddWithValue("@P", value);
                for (int i = 0; i < more.Length; i++)
                {
                    // Extra values are bound as @P1, @P2 and so on, in order.
                    command.Parameters.AddWithValue("@P" + (i + 1), more[i]);
                }
                // Returns the first column of the first row, or null when no row comes back.
                return command.ExecuteScalar();
            }
        }
    }
}
