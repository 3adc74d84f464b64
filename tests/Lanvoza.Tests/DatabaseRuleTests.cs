/*
 * Checks the stored-procedure rules through the shop's facades and data providers, against a
 * database the installer's scripts build for this class alone. xUnit builds the ShopDatabase
 * fixture once and hands it to every test's constructor. The fixture runs the scripts, adds two
 * payment modes, places the buyer in the default member rank and points the providers' connection
 * string at the new database. The constructor then makes that buyer the current user and empties
 * the cart. Tests fill a cart with CartOf, store it with CreateOrder and read rows back through
 * the fixture's Scalar.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using Lanvoza.Commodities.Components;
using Lanvoza.Customers.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Shopping.Components;
using Lanvoza.SystemServices;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Rules that live in the stored procedures, through the newer parts' own facades and providers (cart Lanvoza.Shopping.Components and Lanvoza.Shopping.Data,
    /// order creation Lanvoza.Shopping.Components and Lanvoza.Shopping.Data, payment and stock Lanvoza.SalesManagement.Components and Lanvoza.SalesManagement.Data, balances Lanvoza.Customers.Components and Lanvoza.Customers.Data, rank prices Lanvoza.Commodities.Components and Lanvoza.Commodities.Data), on a database made
    /// by the installer's scripts on the SQL Server stand-in (LANVOZA_SQL_PORT, 1433).
    /// </summary>
    public class DatabaseRuleTests : IClassFixture<DatabaseRuleTests.ShopDatabase>
    {
        /// <summary>
        /// The one fixture instance shared by every test of the class, so rows written by one test
        /// stay in place for the next.
        /// </summary>
        private readonly ShopDatabase shop;

        public DatabaseRuleTests(ShopDatabase shop)
        {
            this.shop = shop;
            // Users.GetUser asks the membership provider, which the site's web.config names; the buyer is set as its
            // profile row reads.
            User buyer = new User();
            buyer.UserId = shop.BuyerId;
            buyer.Username = "buyer";
            buyer.UserRank = shop.MemberRank;
            HiContext.Current.User = buyer;
            // The cart lives in the shared database, so clearing it here starts each test from an
            // empty cart whatever earlier tests left behind.
            DatabaseProvider.Instance().ClearShoppingCart();
        }

        private OrderInfo CreateOrder(ShoppingCartInfo cart, string gateway)
        {
            // The conversion takes its lines from the cart; the identity, date, buyer and payment
            // mode it does not supply are set below before the order is stored.
            OrderInfo order = ShoppingProcessor.ConvertShoppingCartToOrder(cart);
            // "T" plus the current tick count keeps order ids apart across calls; the id is also
            // the key later queries match, such as the Remark of the balance row.
            order.OrderId = "T" + DateTime.Now.Ticks;
            order.OrderDate = DateTime.Now;
            order.UserId = this.shop.BuyerId;
            order.Username = HiContext.Current.User.Username;
            // Looks up one of the two modes the fixture inserted, by its Gateway column.
            order.PaymentTypeId = Convert.ToInt32(this.shop.Scalar("SELECT ModeId FROM Lanvoza_PaymentModes WHERE Gateway = @P", gateway));
            Assert.True(ShoppingProcessor.CreatOrder(order));
            // The order is read back from the database, so callers see what the stored procedure
            // wrote rather than the in-memory copy.
            return Orders.GetOrderInfo(order.OrderId);
        }

        private static ShoppingCartInfo CartOf(string sku, int quantity)
        {
            ShoppingCartItemInfo item = new ShoppingCartItemInfo();
            item.ItemType = CartItemType.Product;
            item.Identity = sku;
            item.Quantity = quantity;
            // The line is added to the current user's cart, and the cart is then read back with
            // its prices as the provider computes them.
            DatabaseProvider.Instance().AddLineItem(item);
            return DatabaseProvider.Instance().GetShoppingCart();
        }

        [Fact]
        public void CreatedOrderKeepsStock_PaymentTakesItsQuantityOff_AndCartFlagsWhatStockCannotCover()
        {
            ShoppingCartInfo cart = CartOf("DEMO-B", 3);
            // An empty string from CheckQuantity means the stock covers every line.
            Assert.Equal(string.Empty, DatabaseProvider.Instance().CheckQuantity(cart));
            OrderInfo order = this.CreateOrder(cart, "alipaydirect");
            // A created but unpaid order leaves the demo stock of DEMO-B at 50.
            Assert.Equal(50, Convert.ToInt32(this.shop.Scalar("SELECT Stock FROM Lanvoza_SKUs WHERE SKU = @P", "DEMO-B")));

            // What Orders.PayForOrder does for a gateway's payment (it then mails the buyer, found through the membership
            // provider, which only the site configures).
            Assert.True(OrderDataProvider.Instance().GatewayPayForOrder(order));
            // Lowering stock is a separate step that runs after the payment call; 50 minus the 3
            // ordered gives the 47 checked on both the SKU and the product row.
            OrderDataProvider.Instance().UpdatePayOrderStock(order.OrderId);
            Assert.Equal(47, Convert.ToInt32(this.shop.Scalar("SELECT Stock FROM Lanvoza_SKUs WHERE SKU = @P", "DEMO-B")));
            Assert.Equal(47, Convert.ToInt32(this.shop.Scalar("SELECT Stock FROM Lanvoza_Products WHERE SKU = @P", "DEMO-B")));

            DatabaseProvider.Instance().UpdateLineItemQuantity(cart.LineItems[0].CartItemId, 48);
            // A quantity of 48 exceeds the 47 left, so CheckQuantity returns a message that
            // carries the remaining 47.
            Assert.Contains("商品库存为47，商品库存不足", DatabaseProvider.Instance().CheckQuantity(DatabaseProvider.Instance().GetShoppingCart()));
        }

        [Fact]
        public void BalancePaymentRefusesShortBalance_ElseLowersItAndRecordsTheExpense()
        {
            OrderInfo order = this.CreateOrder(CartOf("DEMO-A", 1), "advanceaccount");
            decimal total = order.GetTotal();
            BalanceDetailInfo recharge = new BalanceDetailInfo();
            recharge.UserId = this.shop.BuyerId;
            recharge.TradeDate = DateTime.Now;
            recharge.TradeType = TradeTypes.AdminReCharge;
            // One short of the order total. If the total were 1699, the balance would be 1698 and
            // the payment below must be refused.
            recharge.Income = total - 1M;
            Assert.True(Accounts.AddBalance(recharge));

            // Orders.PayForOrder's step for the advance account (see above).
            Assert.False(OrderDataProvider.Instance().BalancePayForOrder(order));
            // A refused payment leaves the balance and the payment status unchanged.
            Assert.Equal(total - 1M, Accounts.GetAccountSummary(this.shop.BuyerId).AccountAmount);
            Assert.Equal(PaymentStatus.NotYet, Orders.GetOrderInfo(order.OrderId).PaymentStatus);

            // The same detail object is reused for a second recharge. The balance becomes total −
            // 1 + 101 = total + 100, so paying the total leaves exactly 100.
            recharge.Income = 101M;
            Assert.True(Accounts.AddBalance(recharge));
            Assert.True(OrderDataProvider.Instance().BalancePayForOrder(order));
            Assert.Equal(100M, Accounts.GetAccountSummary(this.shop.BuyerId).AccountAmount);
            Assert.Equal(PaymentStatus.Prepaid, Orders.GetOrderInfo(order.OrderId).PaymentStatus);
            // The payment writes a detail row of TradeType 6 whose Remark is the order id, whose
            // Expenses is the total and whose Balance is the 100 left.
            Assert.Equal(total, this.shop.Scalar("SELECT Expenses FROM Lanvoza_BalanceDetails WHERE Remark = @P AND TradeType = 6 AND Balance = 100", order.OrderId));
        }

        [Fact]
        public void CartPricesAProductAtTheBuyersRankPrice()
        {
            // A default SiteSettings is put in place before the first cart is priced.
            HiContext.Current.SiteSettings = new SiteSettings();
            // With no rank prices saved, the line carries the product's own price of 1699.
            Assert.Equal(1699M, CartOf("DEMO-A", 1).LineItems[0].Price);
            int agentRank = Convert.ToInt32(this.shop.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "普通代理商"));
            // Product 1 gets 1500 for the buyer's member rank and 1400 for the agent rank. The
            // cheaper agent price must not reach this buyer.
            PriceManager.SaveProductPriceSettings(this.shop.MemberRank, new List<ProductPriceInfo> { new ProductPriceInfo(this.shop.MemberRank, 1, 1500M) });
            PriceManager.SaveProductPriceSettings(agentRank, new List<ProductPriceInfo> { new ProductPriceInfo(agentRank, 1, 1400M) });
            // Re-reading the cart prices the line already in it at the buyer's rank price, 1500.
            Assert.Equal(1500M, DatabaseProvider.Instance().GetShoppingCart().LineItems[0].Price);
        }

        /// <summary>
        /// A new shop, built once per run as the installer builds it: Schema.sql, sp_System_CreateShop, SiteInitData and
        /// SiteDemo, split on GO lines, in a database of its own; the buyer is the administrator it creates, a member
        /// of the default rank. The providers' connection string is pointed at it.
        /// </summary>
        public class ShopDatabase
        {
            /// <summary>
            /// Built from LANVOZA_SQL_PORT and a database name stamped to the millisecond, so each
            /// run gets a database of its own.
            /// </summary>
            public readonly string ConnectionString;
            /// <summary>
            /// The buyer's integer profile id, as opposed to the membership user's id.
            /// </summary>
            public readonly int BuyerId;
            /// <summary>
            /// RankId of the rank read by name below; the buyer is placed in the default non-agent
            /// rank.
            /// </summary>
            public readonly int MemberRank;

            public ShopDatabase()
            {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Walks up from the test binaries' directory to the first directory holding the
                // installer's SqlScripts.
                while (!File.Exists(Path.Combine(dir.FullName, "site/Installer/SqlScripts/Schema.sql")))
                {
                    dir = dir.Parent;
                }
                string scripts = Path.Combine(dir.FullName, "site/Installer/SqlScripts/");
                this.ConnectionString = "server=127.0.0.1," + (Environment.GetEnvironmentVariable("LANVOZA_SQL_PORT") ?? "1433")
                    + ";uid=lanvoza;pwd=lanvoza;database=LanvozaRules" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                using (SqlConnection connection = new SqlConnection(this.ConnectionString))
                {
                    connection.Open();
                    // Scripts and the shop procedure run in the installer's order on one open
                    // connection: schema, shop creation, initial data, demo data.
                    Run(connection, scripts + "Schema.sql");
                    SqlCommand create = new SqlCommand("sp_System_CreateShop", connection);
                    create.CommandType = CommandType.StoredProcedure;
                    create.Parameters.AddWithValue("@ApplicationName", "Lanvoza");
                    create.Parameters.AddWithValue("@AdminEmail", "buyer@example.com");
                    create.Parameters.AddWithValue("@AdminUserName", "buyer");
                    create.Parameters.AddWithValue("@AdminPassword", "secret123");
                    create.Parameters.AddWithValue("@PasswordFormat", 0);
                    create.Parameters.AddWithValue("@DefaultCurrencyCode", "CNY");
                    create.Parameters.AddWithValue("@DefaultCurrencyName", "人民币");
                    create.Parameters.AddWithValue("@DefaultCurrencySymbol", "¥");
                    create.Parameters.Add("@Status", SqlDbType.Int).Direction = ParameterDirection.Output;
                    create.ExecuteNonQuery();
                    // A @Status other than 0 fails the fixture, and with it every test of the
                    // class.
                    Assert.Equal(0, (int)create.Parameters["@Status"].Value);
                    Run(connection, scripts + "SiteInitData.zh-CN.Sql");
                    Run(connection, scripts + "SiteDemo.zh-CN.Sql");
                }
                // Scalar serves for this insert too. The first mode's name goes in as @P and the
                // second mode's values are inline, giving the advance-account and gateway modes
                // CreateOrder looks up.
                this.Scalar("INSERT INTO Lanvoza_PaymentModes (Name, Gateway, MerchantCode, Charge, IsPercent, DisplaySequence) VALUES (@P, 'advanceaccount', '', 0, 0, 1), ('支付宝', 'alipaydirect', '', 0, 0, 2)", "预付款账户");
                // Moves the created administrator's profile into the rank marked default and not
                // agent.
                this.Scalar("UPDATE Lanvoza_UserProfile SET UserRank = (SELECT RankId FROM Lanvoza_UserRanks WHERE IsAgentRank = 0 AND IsDefault = 1)"
                    + " WHERE MembershipUserId = (SELECT UserId FROM aspnet_Users WHERE LoweredUserName = @P)", "buyer");
                this.MemberRank = Convert.ToInt32(this.Scalar("SELECT RankId FROM Lanvoza_UserRanks WHERE Name = @P", "普通会员"));
                // Joins profile to membership user by lowered user name to get the integer id the
                // tests use.
                this.BuyerId = Convert.ToInt32(this.Scalar("SELECT p.UserId FROM Lanvoza_UserProfile p INNER JOIN aspnet_Users u ON u.UserId = p.MembershipUserId WHERE u.LoweredUserName = @P", "buyer"));

                // The providers open the connection string LanvozaSqlServer (DatabaseFactory). Outside a web request Mono's
                // System.Web, started by HiCache, reads the configuration from machine.config only (no App.config, no
                // membership provider of the site's), so the entry is added to the loaded collection as one of the
                // application's own.
                // ServicePointManager reads its configuration once; the HTTP tests of the same run need it read before
                // System.Web takes the configuration over.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(System.Net.ServicePointManager).TypeHandle);
                BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
                // The collection is fetched only after HttpRuntime.Cache has been touched, which
                // starts System.Web first as the comment above requires.
                ConnectionStringSettingsCollection strings = HttpRuntime.Cache != null ? ConfigurationManager.ConnectionStrings : null;
                ConnectionStringSettings entry = new ConnectionStringSettings("LanvozaSqlServer", this.ConnectionString, "System.Data.SqlClient");
                // Non-public ConfigurationElement fields are set by reflection. The entry is
                // marked as present, and the loaded collection's read-only flag is cleared, so Add
                // is accepted.
                typeof(ConfigurationElement).GetField("elementPresent", field).SetValue(entry, true);
                typeof(ConfigurationElement).GetField("readOnly", field).SetValue(strings, false);
                strings.Add(entry);
                // The payment-mode key and IV the installer writes into the site's appSettings.
                typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", field).SetValue(ConfigurationManager.AppSettings, false);
                // A newly generated Rijndael key and IV are written base64-encoded into
                // AppSettings, as the installer does.
                using (System.Security.Cryptography.RijndaelManaged cryptographer = new System.Security.Cryptography.RijndaelManaged())
                {
                    ConfigurationManager.AppSettings["Key"] = Convert.ToBase64String(cryptographer.Key);
                    ConfigurationManager.AppSettings["IV"] = Convert.ToBase64String(cryptographer.IV);
                }
            }

            public object Scalar(string sql, object value)
            {
                using (SqlConnection connection = new SqlConnection(this.ConnectionString))
                {
                    connection.Open();
                    SqlCommand command = new SqlCommand(sql, connection);
                    command.Parameters.AddWithValue("@P", value);
                    return command.ExecuteScalar();
                }
            }

            /// <summary>
            /// GO separates batches for client tools and is not T-SQL, so each file is split on
            /// lines that are GO alone, ignoring case and surrounding spaces, and each batch runs
            /// as one command.
            /// </summary>
            private static void Run(SqlConnection connection, string path)
            {
                StringBuilder batch = new StringBuilder();
                foreach (string line in File.ReadAllLines(path))
                {
                    if (!string.Equals(line.Trim(), "GO", StringComparison.OrdinalIgnoreCase))
                    {
                        batch.AppendLine(line);
                        continue;
                    }
                    // Empty batches, such as between two GO lines, are skipped.
                    if (batch.ToString().Trim().Length > 0)
                    {
                        new SqlCommand(batch.ToString(), connection).ExecuteNonQuery();
                    }
                    // Resets the builder so the next batch starts empty.
                    batch.Length = 0;
                }
                // Text after the last GO, or a file with no GO at all, still runs.
                if (batch.ToString().Trim().Length > 0)
                {
                    new SqlCommand(batch.ToString(), connection).ExecuteNonQuery();
                }
            }
        }
    }
}
