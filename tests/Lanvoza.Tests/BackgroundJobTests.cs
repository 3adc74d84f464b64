/*
 * Runs the shop's scheduled jobs against a real database and checks their effect with direct SQL.
 * The constructor first makes the process configuration usable from a test: it adds a
 * LanvozaSqlServer connection string pointing at the installed shop unless one exists, a random
 * Key and IV in appSettings, and a membership provider placed behind Membership. Most tests seed
 * rows with Sql, run one job through RunJob, which builds the job from its config node inside a
 * fresh HiContext, and then read the rows back. Seeded names and order ids carry
 * DateTime.Now.Ticks, so the read-back queries pick up only this test's rows.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Xml;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// The background jobs of config/Lanvoza.config &lt;Jobs&gt;, each made from its entry's type and run with its node as
    /// the scheduler (Jobs) runs it, on the installed shop's database (or the one the providers of this run already
    /// open, see DatabaseRuleTests.ShopDatabase).
    /// </summary>
    [Collection("Installed shop")]
    public class BackgroundJobTests
    {
        /// <summary>
        /// The connection string every Sql call opens: whatever LanvozaSqlServer holds once the
        /// constructor has run.
        /// </summary>
        private readonly string connectionString;
        /// <summary>
        /// Collection fixture for the installed shop; it supplies the SQL port, the database name
        /// and the HTTP sender.
        /// </summary>
        private readonly InstalledShop shop;

        public BackgroundJobTests(InstalledShop shop)
        {
            this.shop = shop;
            ConnectionStringSettingsCollection strings = HttpRuntime.Cache != null ? ConfigurationManager.ConnectionStrings : null;
            // An entry is added only when none exists, so a connection string the providers of
            // this run already use is kept.
            if (strings["LanvozaSqlServer"] == null)
            {
                // Built from the fixture's port and database; the third argument is the provider
                // name recorded on the entry.
                ConnectionStringSettings entry = new ConnectionStringSettings("LanvozaSqlServer", "server=127.0.0.1," + shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + shop.Database, "System.Data.SqlClient");
                // Reflection on private members of ConfigurationElement: the new entry is flagged
                // as present, and the runtime collection, itself a ConfigurationElement, has its
                // read-only flag cleared, because Add on the read-only runtime collection would
                // otherwise throw.
                typeof(ConfigurationElement).GetField("elementPresent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(entry, true);
                typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(strings, false);
                strings.Add(entry);
            }
            // Read back through the collection, so an entry that was already configured wins over
            // the one built above.
            this.connectionString = strings["LanvozaSqlServer"].ConnectionString;
            // The installer's payment-mode key (site appSettings), and the membership provider web.config names, which
            // Users.GetUser asks for a user's account.
            if (ConfigurationManager.AppSettings["Key"] == null)
            {
                // At runtime AppSettings is read-only; clearing the non-public IsReadOnly property
                // lets the Key and IV below be written into it.
                typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ConfigurationManager.AppSettings, false);
                // A new RijndaelManaged instance generates a random key and IV, so each run that
                // has to add them gets its own pair, stored Base64-encoded.
                using (RijndaelManaged cryptographer = new RijndaelManaged())
                {
                    ConfigurationManager.AppSettings["Key"] = Convert.ToBase64String(cryptographer.Key);
                    ConfigurationManager.AppSettings["IV"] = Convert.ToBase64String(cryptographer.IV);
                }
            }
            MembershipProvider members = new Lanvoza.SqlMemberRoleProvider.HiMembershipProvider();
            // Initialised under the provider name web.config gives it, on the connection string
            // ensured above, with the application name Lanvoza.
            members.Initialize("SQLMembershipProvider", new NameValueCollection { { "connectionStringName", "LanvozaSqlServer" }, { "applicationName", "Lanvoza" } });
            // Every non-public static field of Membership whose type is MembershipProvider is set
            // to this instance, so code that goes through Membership gets this provider.
            foreach (FieldInfo field in typeof(Membership).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (field.FieldType == typeof(MembershipProvider))
                {
                    field.SetValue(null, members);
                }
            }
        }

        /// <summary>
        /// Runs one job the way the scheduler would: it finds the job's node by name, creates the
        /// job from the node's type attribute and passes the node to Execute. The optional settings
        /// replace the site settings of the new context.
        /// </summary>
        private static void RunJob(string name, SiteSettings settings = null)
        {
            // The name goes between single quotes in the XPath; if no job has that name, node is
            // null and the next line throws.
            XmlNode node = HiConfiguration.GetConfig().GetJobsNode().SelectSingleNode("job[@name='" + name + "']");
            // throwOnError is true, so an unknown type name fails the test at once; the cast
            // requires the type to implement IJob.
            IJob job = (IJob)Activator.CreateInstance(Type.GetType(node.Attributes["type"].Value, true));
            // A fresh context is created before the settings are applied, so the settings land on
            // the context the job will see.
            HiContext.Create();
            if (settings != null)
            {
                HiContext.Current.SiteSettings = settings;
            }
            job.Execute(node);
        }

        private object Sql(string sql, params object[] values)
        {
            using (SqlConnection connection = new SqlConnection(this.connectionString))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@P" + i, values[i]);
                }
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void AutoFinishGroupBuyJobClosesOnlyExpiredGroupBuys()
        {
            // The lowest product id serves only as a valid product for the group buys.
            int product = Convert.ToInt32(this.Sql("SELECT MIN(ProductId) FROM Lanvoza_Products"));
            // Two running group buys (Status 1) for the same product: one ended an hour ago, the
            // other ends tomorrow.
            this.Sql("INSERT INTO Lanvoza_GroupBuy (ProductId, EndDate, Status, Count, MaxCount, NeedPrice, DisplaySequence) VALUES (@P0, @P1, 1, 0, 10, 1, 0), (@P0, @P2, 1, 0, 10, 1, 0)",
                product, DateTime.Now.AddHours(-1), DateTime.Now.AddDays(1));
            RunJob("AutoFinishGroupBuyJob");
            // The newest already-ended row for the product is this test's expired group buy; after
            // the job its Status is 2.
            Assert.Equal(2, Convert.ToInt32(this.Sql("SELECT Status FROM Lanvoza_GroupBuy WHERE ProductId = @P0 AND EndDate < NOW() ORDER BY GroupBuyId DESC LIMIT 1", product)));
            // The group buy that has not yet ended keeps Status 1.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT Status FROM Lanvoza_GroupBuy WHERE ProductId = @P0 AND EndDate > NOW() ORDER BY GroupBuyId DESC LIMIT 1", product)));
        }

        [Fact]
        public void ProductUnderJobFailsAnUnderfilledGroupPurchaseAndTakesItOffTheShelf()
        {
            // Closed an hour ago, with a GroupQuantity of 5 (see NewProduct).
            int product = this.NewProduct(DateTime.UtcNow.AddHours(-1));
            // A single record for 2 units, below the 5 the group needs, still in status 1.
            this.Sql("INSERT INTO Lanvoza_GroupPurchaseRecords (UserId, ProductId, Quantity, Price, GroupPurchaseStatus, TradeTime) VALUES (1, @P0, 2, 30, 1, @P1)", product, DateTime.Now);
            RunJob("ProductUnderJob");
            // After the job the record's status is 3, and the product's UpSelling is 0.
            Assert.Equal(3, Convert.ToInt32(this.Sql("SELECT GroupPurchaseStatus FROM Lanvoza_GroupPurchaseRecords WHERE ProductId = @P0", product)));
            Assert.Equal(0, Convert.ToInt32(this.Sql("SELECT UpSelling FROM Lanvoza_Products WHERE ProductId = @P0", product)));
        }

        [Fact]
        public void BalanceJobGivesTheDepositOfAFailedGroupPurchaseBackToTheMember()
        {
            // A member with 2391 reserves one at 40 (the reservation page's call); the group purchase ends unfilled
            // and the balance job runs: the account summary (我的账户) has all 2391 usable again.
            int product = this.NewProduct(DateTime.UtcNow.AddDays(1));
            // The member with the lowest id stands in for the buyer; the next line resets that
            // member's balance, so earlier runs do not change the figures.
            int user = Convert.ToInt32(this.Sql("SELECT MIN(UserId) FROM Lanvoza_UserProfile"));
            this.Sql("UPDATE Lanvoza_UserProfile SET Balance = 2391, RequestBalance = 0 WHERE UserId = @P0", user);
            HiContext.Create();
            // The reservation is made while the product still closes tomorrow; the product is
            // closed only afterwards.
            Assert.True(Lanvoza.Business.UserControlPanel.GroupPurchaseDestined(new Lanvoza.Common.GroupPurchaseDestinedInfo(user, product, "团购", null, 1, 40M, DateTime.UtcNow, null, null, Lanvoza.Common.GroupPurchaseStatus.UnderWay)));
            // 2391 − 40 = 2351 remains usable once the deposit is taken.
            Assert.Equal(2351M, Lanvoza.Common.Member.GetAccountSummary(user).UseableBalance);
            // Moving ClosingTime into the past lets ProductUnderJob treat the purchase as ended.
            this.Sql("UPDATE Lanvoza_Products SET ClosingTime = @P1 WHERE ProductId = @P0", product, DateTime.UtcNow.AddHours(-1));
            // The order matters: ProductUnderJob settles the purchase first, and BalanceJob then
            // acts on the result.
            RunJob("ProductUnderJob");
            RunJob("BalanceJob");
            Lanvoza.Common.AccountSummaryInfo account = Lanvoza.Common.Member.GetAccountSummary(user);
            // Total, usable and frozen balance: 2391, 2391 and 0.
            Assert.Equal(new[] { 2391M, 2391M, 0M }, new[] { account.AccountAmount, account.UseableBalance, account.FreezeBalance });
            // The newest TradeType 9 entry records the 40 coming back as income.
            Assert.Equal(40M, this.Sql("SELECT Income FROM Lanvoza_BalanceDetails WHERE UserId = @P0 AND TradeType = 9 ORDER BY JournalNumber DESC LIMIT 1", user));
        }

        [Fact]
        public void EmailJobPutsAMailTheServerRefusesBackInTheQueueForALaterTry()
        {
            SiteSettings settings = new SiteSettings();
            settings.SmtpServer = "127.0.0.1";
            // Port 1 on the local host is the SMTP server the job has to reach.
            settings.SmtpPortNumber = 1;
            settings.AdminEmailAddress = "shop@example.com";
            // Ticks make the subject unique, so the queue query below matches only this mail.
            string subject = "队列" + DateTime.Now.Ticks;
            HiContext.Create();
            Assert.True(Lanvoza.Messages.Emails.EnqueuEmail(new MailMessage("shop@example.com", "buyer@example.com", subject, "正文"), settings));
            // The same settings are put on the job's context, so the job sends through port 1.
            RunJob("EmailJob", settings);
            // One try has been counted, and the next try is scheduled more than ten minutes ahead.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT NumberOfTries FROM Lanvoza_EmailQueue WHERE EmailSubject = @P0 AND NextTryTime > @P1", subject, DateTime.Now.AddMinutes(10))));
        }

        [Fact]
        public void AutoConfirmOrderJobFinishesOrdersShippedLongerAgoThanTheConfirmDays()
        {
            int user = Convert.ToInt32(this.Sql("SELECT MIN(UserId) FROM Lanvoza_UserProfile"));
            // Ticks make the order ids unique; the suffixes R and X tell the recent order and the
            // orphaned order apart.
            string old = "J" + DateTime.Now.Ticks, recent = old + "R";
            foreach (string order in new[] { old, recent })
            {
                // Both orders are paid and shipped (status 1), are 40 days old, and are still
                // active (ActivityStatus 0).
                this.Sql("INSERT INTO Lanvoza_Orders (OrderId, UserId, Username, OrderDate, ShippingStatus, PaymentStatus, ActivityStatus, RefundStatus) VALUES (@P0, @P1, 'buyer', @P2, 1, 1, 0, 0)", order, user, DateTime.Now.AddDays(-40));
                // The old order was shipped 30 days ago and the recent one just now; only the
                // shipping date sets them apart.
                this.Sql("INSERT INTO Lanvoza_OrderActionHistorys (OrderId, ActionCode, ActionDate, UserId, Username) VALUES (@P0, 'SELLER_SEND_GOODS', @P1, @P2, 'admin')", order, order == old ? DateTime.Now.AddDays(-30) : DateTime.Now, user);
            }
            // An order whose buyer's account no longer exists is finished too, without points or totals.
            string orphan = old + "X";
            // A UserId 1000 past the highest existing one, so no profile matches.
            this.Sql("INSERT INTO Lanvoza_Orders (OrderId, UserId, Username, OrderDate, ShippingStatus, PaymentStatus, ActivityStatus, RefundStatus) VALUES (@P0, @P1, 'gone', @P2, 1, 1, 0, 0)", orphan, Convert.ToInt32(this.Sql("SELECT MAX(UserId) FROM Lanvoza_UserProfile")) + 1000, DateTime.Now.AddDays(-40));
            this.Sql("INSERT INTO Lanvoza_OrderActionHistorys (OrderId, ActionCode, ActionDate, UserId, Username) VALUES (@P0, 'SELLER_SEND_GOODS', @P1, @P2, 'admin')", orphan, DateTime.Now.AddDays(-30), user);
            RunJob("AutoConfirmOrderJob");
            Assert.Equal(2, Convert.ToInt32(this.Sql("SELECT ActivityStatus FROM Lanvoza_Orders WHERE OrderId = @P0", old)));
            Assert.Equal(2, Convert.ToInt32(this.Sql("SELECT ActivityStatus FROM Lanvoza_Orders WHERE OrderId = @P0", orphan)));
            // Exactly one SELLER_FINISH_TRADE action is written for the old order.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_OrderActionHistorys WHERE OrderId = @P0 AND ActionCode = 'SELLER_FINISH_TRADE'", old)));
            // The order shipped just now is left active.
            Assert.Equal(0, Convert.ToInt32(this.Sql("SELECT ActivityStatus FROM Lanvoza_Orders WHERE OrderId = @P0", recent)));
        }

        [Fact]
        public void FinishedCardOrderTakesOneCardForEachShippedUnit()
        {
            int product = this.NewProduct(DateTime.UtcNow.AddDays(1));
            string order = "C" + DateTime.Now.Ticks;
            // Order type 5, paid, shipped and already finished (ActivityStatus 2).
            this.Sql("INSERT INTO Lanvoza_Orders (OrderId, UserId, Username, OrderDate, OrderType, ShippingStatus, PaymentStatus, ActivityStatus, RefundStatus) VALUES (@P0, @P1, 'buyer', @P2, 5, 1, 1, 2, 0)",
                order, this.Sql("SELECT MIN(UserId) FROM Lanvoza_UserProfile"), DateTime.Now);
            // Two units were bought and both were shipped.
            this.Sql("INSERT INTO Lanvoza_OrderItems (OrderId, ProductId, SKU, AuctionType, Quantity, ShipmentQuantity, CostPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription) VALUES (@P0, @P1, 'CARD', 0, 2, 2, 0, 10, 10, '充值卡')", order, product);
            // Three cards are in stock for the product, so taking two leaves one.
            this.Sql("INSERT INTO Lanvoza_RechargeableCards (ProductId, Numero, Password, DueTime, WarehousingTime) VALUES (@P0, 'N1', 'P1', @P1, @P2), (@P0, 'N2', 'P2', @P1, @P2), (@P0, 'N3', 'P3', @P1, @P2)", product, DateTime.Now.AddYears(1), DateTime.Now);
            HiContext.Create();
            // The order-finished event is raised directly, without a job.
            HiEvents.OrderFinished(order, Lanvoza.Common.Order.GetOrderInfo(order));
            // One take-card record per shipped unit: 2.
            Assert.Equal(2, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_TakeCardRecords r INNER JOIN Lanvoza_OrderItems i ON i.ItemId = r.ItemId WHERE i.OrderId = @P0", order)));
            // 3 cards − 2 taken = 1 left.
            Assert.Equal(1, Convert.ToInt32(this.Sql("SELECT COUNT(*) FROM Lanvoza_RechargeableCards WHERE ProductId = @P0", product)));
        }

        [Fact]
        public void ViewingAProductCountsTheViewAndListsItAmongTheBrowsedProducts()
        {
            // Product 2's view counter, read before and after the visit.
            string count = "SELECT VistiCounts FROM Lanvoza_Products WHERE ProductId = 2";
            int before;
            // The connection stays open across both requests, so the same query runs before and
            // after them.
            using (SqlConnection connection = new SqlConnection("server=127.0.0.1," + this.shop.SqlPort + ";uid=lanvoza;pwd=lanvoza;database=" + this.shop.Database))
            {
                connection.Open();
                before = Convert.ToInt32(new SqlCommand(count, connection).ExecuteScalar());
                CookieContainer cookies = new CookieContainer();
                // The same cookie jar for both requests, so the second page knows the first visit.
                this.shop.Send(cookies, "ProductDetails.aspx?productId=2", null);
                // The page for product 1 links to product 2 among the browsed products.
                Assert.Contains("href=\"/ProductDetails.aspx?productId=2\"", this.shop.Send(cookies, "ProductDetails.aspx?productId=1", null));
                // The single visit to product 2 raised its counter by one.
                Assert.Equal(before + 1, Convert.ToInt32(new SqlCommand(count, connection).ExecuteScalar()));
            }
        }

        // A group-purchase product on sale until the given (UTC) closing time, as the group-purchase editor stores it.
        private int NewProduct(DateTime closingTime)
        {
            // Ticks make the name unique, so the lookup below returns only this product.
            string name = "团购" + DateTime.Now.Ticks;
            // AuctionType 1, on sale (UpSelling 1), needing 5 buyers, with 10 in stock.
            this.Sql("INSERT INTO Lanvoza_Products (ProductName, AuctionType, UpSelling, GroupQuantity, ClosingTime, Deleted, Stock) VALUES (@P0, 1, 1, 5, @P1, 0, 10)", name, closingTime);
            return Convert.ToInt32(this.Sql("SELECT ProductId FROM Lanvoza_Products WHERE ProductName = @P0", name));
        }
    }
}
