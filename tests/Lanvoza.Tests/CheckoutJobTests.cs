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
    // Checkout and the member's orders over HTTP (S10-S12, S14, M5-M13 of the survey's jobs): a member signs in,
    // puts 演示手机 B (￥2599) in the cart and orders it; then works on the order in the member centre.
    [Collection("Installed shop")]
    public class CheckoutJobTests
    {
        private readonly InstalledShop shop;
        private readonly CookieContainer cookies = new CookieContainer();
        private string submitPage;
        private readonly string name = "o" + (DateTime.Now.Ticks % 1000000).ToString("D6");
        private string referrer = string.Empty;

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
            Assert.Equal("李四", this.Scalar("SELECT ShipTo FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 1"));
        }

        [Fact]
        public void MemberSubmitsTheOrder()
        {
            string html = this.CheckOut();
            int stock = (int)this.Scalar("SELECT Stock FROM Lanvoza_Products WHERE ProductId = 2");
            html = this.Send(this.submitPage, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 0");
            Assert.Contains("订单 " + orderId + " 已提交", html);
            Assert.Contains("购物车为空", this.Send("ShoppingCart.aspx", null));
            Assert.Equal(stock - 1, this.Scalar("SELECT Stock FROM Lanvoza_Products WHERE ProductId = 2"));
        }

        [Fact]
        public void MemberListsOrdersAndPaysFromBalance()
        {
            string orderId = this.Submit();
            this.Scalar("UPDATE Lanvoza_UserProfile SET Balance = 5000 WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)");
            string html = this.Send("user/UserOrders.aspx", null);
            Assert.Contains("Pay.aspx?OrderId=" + orderId + "\"", html);

            html = this.Send("user/Pay.aspx?OrderId=" + orderId, null);
            html = this.Send("user/Pay.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtPassword"), "trade123", AdminTests.Field(html, "btnRefer"), "确认支付");
            Assert.Contains(orderId, html);
            Assert.Equal("WAIT_SELLER_SEND_GOODS", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
            Assert.Equal("2391.00", this.Scalar("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)"));
        }

        [Fact]
        public void VisitorLooksUpOrderStatus()
        {
            string orderId = this.Submit();
            CookieContainer visitor = new CookieContainer();
            string html = this.Send(visitor, "OrderStatusDetails.aspx", null);
            html = this.Send(visitor, "OrderStatusDetails.aspx", html, AdminTests.Field(html, "txt_Common_QueryOrder_Number"), orderId,
                AdminTests.Field(html, "txt_Common_QueryOrder_Email"), this.name + "@example.com", AdminTests.Field(html, "btn_Common_QueryOrder_Button"), "查询");
            Assert.Contains("金额：￥2609.00", html);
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
            Assert.Contains("<td>WAIT_BUYER_PAY</td>", html);
            Assert.Contains("MondifyPayment.aspx?orderId=" + orderId, html);
        }

        [Fact]
        public void MemberChangesAddressOfUnpaidOrder()
        {
            string orderId = this.Submit();
            string html = this.Send("user/MondifyAddress.aspx?orderId=" + orderId, null);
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
            string bank = Regex.Match(html, "name=\"payment\" value=\"([^\"]+)\" />\\s*<label[^>]*>银行汇款").Groups[1].Value;
            html = this.Send("user/MondifyPayment.aspx?orderId=" + orderId, html, "payment", bank, AdminTests.Field(html, "btnEditPayment"), "修改");
            Assert.Contains("更新", html);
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
            Assert.Equal("平邮", this.Scalar("SELECT ModeName FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
        }

        [Fact]
        public void MemberCancelsUnpaidOrder()
        {
            string orderId = this.Submit();
            string html = this.Send("user/CancelOrder.aspx?OrderId=" + orderId, null);
            html = this.Send("user/CancelOrder.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtCancelReasons"), "不想要了", AdminTests.Field(html, "btnCloseOrder"), "取消订单");
            Assert.Contains("关闭订单原因成功", html);
            Assert.Equal("TRADE_CLOSED", this.Scalar("SELECT StatusCode FROM Lanvoza_Orders WHERE OrderId = '" + orderId + "'"));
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
            Assert.Equal(1, this.Scalar("SELECT COUNT(*) FROM Lanvoza_PointDetails WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)"));
        }

        [Fact]
        public void ReferrerIsCreditedWhenTheMemberConfirmsReceipt()
        {
            // A referral commission of 5% (the administrator's sales settings; orders stay unconfirmed, as a new shop has it).
            string html;
            CookieContainer admin = AdminTests.SignIn(this.shop, out html);
            html = this.Send(admin, "admin/sales/SalesSettings.aspx", null);
            this.Send(admin, "admin/sales/SalesSettings.aspx", html, AdminTests.Field(html, "ynrblAutoConfirmOrder"), "False", AdminTests.Field(html, "txtReferralDeduct"), "5",
                AdminTests.Field(html, "btnChangeSalesSettings"), "保存");
            this.referrer = this.name + "r";
            this.Register(new CookieContainer(), this.referrer, string.Empty);

            string orderId = this.Pay();
            html = this.SendGoods(orderId);
            this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "btnConfirmGoods"), "确认收货");

            // 5% of the goods (2599): the referrer's balance and commission records.
            string referrerId = this.Scalar("SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName = CONCAT(@Name, 'r')").ToString();
            Assert.Equal("129.95", this.Scalar("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = " + referrerId));
            Assert.Contains("<td>" + orderId + "</td><td>129.95</td>", this.Send(admin, "admin/member/DeductDetails.aspx?userId=" + referrerId, null));
        }

        // The shop sends the goods of the order (the administrator's order option procedure): the member's confirm-receipt page.
        private string SendGoods(string orderId)
        {
            this.Scalar("CALL spb_Order_Option('" + orderId + "', 'WAIT_BUYER_CONFIRM_GOODS', '', 'SELLER_SEND_GOODS', '1', 'admin', NULL, @s)");
            return this.Send("user/ConfirmGoods.aspx?OrderId=" + orderId, null);
        }

        // Submits the order and pays it from a balance of 5000: its id.
        private string Pay()
        {
            string orderId = this.Submit();
            this.Scalar("UPDATE Lanvoza_UserProfile SET Balance = 5000 WHERE UserId = (SELECT UserId FROM Lanvoza_Orders WHERE Username = @Name)");
            string html = this.Send("user/Pay.aspx?OrderId=" + orderId, null);
            this.Send("user/Pay.aspx?OrderId=" + orderId, html, AdminTests.Field(html, "txtPassword"), "trade123", AdminTests.Field(html, "btnRefer"), "确认支付");
            return orderId;
        }

        // Checks out and submits the order: its id.
        private string Submit()
        {
            string html = this.CheckOut();
            this.Send(this.submitPage, html, AdminTests.Field(html, "btn_Common_ShoppingCart_CreateOrderButton"), "提交订单");
            return (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 0");
        }

        // Signs in, puts 演示手机 B in the cart, checks out and fills in address, shipping and payment: the order
        // confirmation page.
        private string CheckOut()
        {
            this.RegisterAndSignIn();
            this.Modes();
            string html = this.Send("ShoppingCart.aspx?productId=2", null);
            html = this.Send("ShoppingCart.aspx", html, AdminTests.Field(html, "btn_Private_ShoppingCart_Check_Out"), "去结算");
            string orderId = (string)this.Scalar("SELECT OrderId FROM Lanvoza_Orders WHERE Username = @Name AND IsTemporary = 1");
            html = this.Send("ShippingAddress.aspx?orderId=" + orderId, html, AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeName"), "李四",
                AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeAddress"), "人民路88号", AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeHandSet"), "13800000000",
                AdminTests.Field(html, "txt_Common_ShoppingCart_ConsigneeEmail"), this.name + "@example.com",
                "shippingMode", Radio(html, "shippingMode", "快递"), "payment", Radio(html, "payment", "预付款账户"), AdminTests.Field(html, "btnNextStep"), "下一步");
            this.submitPage = "SubmmitOrder.aspx?orderId=" + orderId;
            return html;
        }

        // Registers this test's member (password pass123, trade password trade123, referred by this.referrer) and signs in.
        private void RegisterAndSignIn()
        {
            this.Register(this.cookies, this.name, this.referrer);
            string html = this.Send("Login.aspx", null);
            html = this.Send("Login.aspx", html, AdminTests.Field(html, "txt_Common_Login_UserName"), this.name,
                AdminTests.Field(html, "txt_Common_Login_Password"), "pass123", AdminTests.Field(html, "txt_Common_Login_Validate"), AdminTests.VerifyCode(this.shop, this.cookies),
                AdminTests.Field(html, "btn_Common_Login_Button"), "登录");
            Assert.Contains("您好，" + this.name, html);
        }

        private void Register(CookieContainer jar, string user, string commend)
        {
            string html = this.Send(jar, "Register.aspx", null);
            this.Send(jar, "Register.aspx", html, AdminTests.Field(html, "txt_Common_Register_UserName"), user,
                AdminTests.Field(html, "txt_Common_Register_Password"), "pass123", AdminTests.Field(html, "txt_Common_Register_AffirmPassword"), "pass123",
                AdminTests.Field(html, "txt_Common_Register_Email"), user + "@example.com", AdminTests.Field(html, "txt_Common_Register_Commend"), commend,
                AdminTests.Field(html, "txt_Common_Register_TradePassword"), "trade123", AdminTests.Field(html, "txt_Common_Register_AffirmTradePassword"), "trade123",
                AdminTests.Field(html, "txt_Common_Register_Validate"), AdminTests.VerifyCode(this.shop, jar), AdminTests.Field(html, "btn_Common_Register_Button"), "注册");
        }


        // The shipping mode and the balance payment an administrator would create, through the shop's own procedures.
        private void Modes()
        {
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
                mode.Parameters.Add("@ModeId", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                mode.Parameters.Add("@Status", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                mode.ExecuteNonQuery();
                mode.Parameters["@Name"].Value = "平邮";
                mode.ExecuteNonQuery();
                SqlCommand payment = new SqlCommand("spf_PaymentMode_CreateUpdateDelete", connection) { CommandType = System.Data.CommandType.StoredProcedure };
                payment.Parameters.AddWithValue("@Action", 0);
                payment.Parameters.Add("@Status", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                payment.Parameters.Add("@ModeId", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.InputOutput;
                payment.Parameters["@ModeId"].Value = 0;
                payment.Parameters.AddWithValue("@MerchantCode", "");
                payment.Parameters.AddWithValue("@Name", "预付款账户");
                payment.Parameters.AddWithValue("@Gateway", "AdvanceAccount");
                payment.Parameters.AddWithValue("@Charge", 0m);
                payment.Parameters.AddWithValue("@IsPercent", false);
                payment.ExecuteNonQuery();
                payment.Parameters["@Name"].Value = "银行汇款";
                payment.Parameters["@Gateway"].Value = "Bank";
                payment.ExecuteNonQuery();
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
                return value is int ? value : value == null || value is DBNull ? null : value.ToString();
            }
        }

        private string Send(string path, string previous, params string[] fields)
        {
            return this.Send(this.cookies, path, previous, fields);
        }

        // shop.Send; a server error fails the test with the error page's text.
        private string Send(CookieContainer jar, string path, string previous, params string[] fields)
        {
            try
            {
                return this.shop.Send(jar, path, previous, fields);
            }
            catch (WebException e) when (e.Response != null)
            {
                throw new Exception(Regex.Replace(new StreamReader(e.Response.GetResponseStream()).ReadToEnd(), "(?s)<style.*</style>|<[^>]*>", " "), e);
            }
        }

        // The radio of the group labelled with the mode's name (other tests add modes of their own).
        private static string Radio(string html, string group, string label)
        {
            return Regex.Match(html, "name=\"" + group + "\" value=\"([^\"]+)\" />\\s*<label[^>]*>" + label + "<").Groups[1].Value;
        }

    }
}
