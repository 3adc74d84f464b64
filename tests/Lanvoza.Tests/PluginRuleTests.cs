/*
 * Loads the site's real configuration file and checks three plug-in rules against it. Payment
 * gateways are looked up by name in any case, a gateway notification that no gateway confirmed
 * leaves an order unpaid, and a forum integration type is loaded by the name the configuration
 * gives.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using Lanvoza.API.Integration;
using Lanvoza.API.Payment;
using Lanvoza.SystemServices.Configuration;
using Xunit;

namespace Lanvoza.Tests
{
    public class PluginRuleTests
    {
        private static XmlDocument SiteConfig()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's output directory until a parent holds the site
            // configuration, so the test runs from any build folder.
            while (!File.Exists(Path.Combine(dir.FullName, "site/config/Lanvoza.config")))
            {
                dir = dir.Parent;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir.FullName, "site/config/Lanvoza.config"));
            return doc;
        }

        [Fact]
        public void GatewayIsFoundByThePaymentModesNameInAnyCase()
        {
            PayConfiguration pay = new PayConfiguration(SiteConfig());
            GatewayProvider stored = pay.Providers["AlipayDirect"] as GatewayProvider;
            GatewayProvider lowered = pay.Providers["alipaydirect"] as GatewayProvider;

            Assert.NotNull(stored);
            // Both spellings yield the very same provider object, so the lookup ignores case.
            Assert.Same(stored, lowered);
            // Keys are kept in lower case, and the first configured gateway comes back as
            // alipaydirect.
            Assert.Equal("alipaydirect", pay.Keys[0]);
            Assert.Null(pay.Providers["nosuchgateway"]);
        }

        [Fact]
        public void GatewayAnswerNoGatewayConfirmedLeavesTheOrderUnpaid()
        {
            GatewayProvider provider = new PayConfiguration(SiteConfig()).Providers["tenpay"] as GatewayProvider;
            NameValueCollection answer = new NameValueCollection();
            answer["out_trade_no"] = "201012140099";
            answer["total_fee"] = "88.00";
            answer["trade_status"] = "TRADE_SUCCESS";
            // The answer claims success but carries nothing a gateway confirmed, so verification
            // must fail.
            NotifyQuery notify = NotifyQuery.Instance(provider.NotifyType, new PayeeInfo(), answer);
            bool paid = false;
            string failedOrder = null;
            notify.PaidToMerchant += (s, e) => paid = true;
            notify.PaidToIntermediary += (s, e) => paid = true;
            // Only the failure event should fire, and it must carry the order number from the
            // answer.
            notify.NotifyVerifyFaild += (s, e) => failedOrder = e.OrderId;

            notify.VerifyNotify(12000);

            Assert.False(paid);
            Assert.Equal("201012140099", failedOrder);
        }

        [Fact]
        public void ForumPluginNamedInConfigurationIsLoaded()
        {
            XmlElement entry = (XmlElement)SiteConfig().SelectSingleNode("/Lanvoza/IntegratedApplications/add[@name='DiscuzNT']");
            // Creates the provider from the type named in the DiscuzNT entry, with settings XML
            // that gives a table prefix.
            IntegrateProvider provider = IntegrateProvider.Instance(entry.GetAttribute("type"), "<Settings><Tableprefix>dnt_</Tableprefix></Settings>");

            Assert.Equal("Lanvoza.Integration.DiscuzNTPlugin.SqlServerCommand", provider.GetType().FullName);
            // An empty type name must be rejected with an ArgumentException.
            Assert.Throws<ArgumentException>(() => IntegrateProvider.Instance(string.Empty, string.Empty));
        }
    }
}
