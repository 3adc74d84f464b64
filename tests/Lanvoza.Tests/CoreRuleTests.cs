/*
 * Tests of the core services, built from in-memory inputs except for one test that searches upward
 * for the site's real SiteUrls.config. The url tests load route XML into SiteUrlsData and pass its
 * output to FormatUrl or HiHttpModule.RewriteUrl. The settings test writes serialized SiteSettings
 * into a DataTable row and reads it back through a data reader, as from the database. The provider
 * test feeds HiConfiguration XML to DataProviders.CreateInstance, and the last test round-trips a
 * secret through HiCryptographer.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Rules of the core (Lanvoza.SystemServices) the pages and jobs rest on: url formatting and
    /// rewriting from the SiteUrls data, the site settings kept as XML, privilege checks and the
    /// symmetric encryption of stored secrets.
    /// </summary>
    public class CoreRuleTests
    {
        /// <summary>
        /// Wraps the given url elements in a complete SiteUrls document with one admin location, so
        /// each test declares only the routes it uses.
        /// </summary>
        private static SiteUrlsData SiteUrlsOf(string urls)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<SiteUrls><locations><location name=\"admin\" path=\"/admin/\" /></locations><urls>" + urls + "</urls></SiteUrls>");
            return new SiteUrlsData(doc);
        }

        [Fact]
        public void FormatUrl_FillsParametersInOrder_LeavesMissingOnesEmpty_AndRefusesUnknownNames()
        {
            // The XML escape &amp; becomes a plain & in the loaded path, which is why the expected
            // urls contain a bare ampersand.
            SiteUrlsData data = SiteUrlsOf("<url name=\"admin_AccessDenied\" path=\"/admin/AccessDenied.aspx?privilege={0}\" />"
                + "<url name=\"orders\" path=\"/o.aspx?user={0}&amp;status={1}\" />");

            Assert.Equal("/admin/AccessDenied.aspx?privilege=AddAffiche", data.FormatUrl("admin_AccessDenied", Privilege.AddAffiche.ToString()));
            // Arguments fill the placeholders by index, and the number 3 is formatted as text.
            // With no arguments, both placeholders come out empty rather than throwing.
            Assert.Equal("/o.aspx?user=tom&status=3", data.FormatUrl("orders", "tom", 3));
            Assert.Equal("/o.aspx?user=&status=", data.FormatUrl("orders"));
            Assert.Throws<ResourceNotFoundException>(() => data.FormatUrl("no_such_url"));
        }

        [Fact]
        public void FriendlyUrl_IsRewrittenToItsPage_OtherPathsAreNot()
        {
            // The path template puts {1} before {0}. The pattern's first group captures the name
            // and its second group captures the digits, and the vanity url refers back to these
            // groups as $1 and $2.
            SiteUrlsData data = SiteUrlsOf("<url name=\"subCategory_Rewrite\" path=\"/browse/{1}-{0}.aspx\" pattern=\"/browse/([^/]+)-(\\d+)\\.aspx\" vanity=\"/SubCategory.aspx?categoryId=$2&amp;rewrite=$1\" />");

            // 12 fills {0} and "shoes" fills {1}, giving /browse/shoes-12.aspx. Rewriting then
            // sends $2=12 to categoryId and $1=shoes to rewrite.
            string friendly = data.FormatUrl("subCategory_Rewrite", 12, "shoes");
            Assert.Equal("/browse/shoes-12.aspx", friendly);
            Assert.Equal("/SubCategory.aspx?categoryId=12&rewrite=shoes", HiHttpModule.RewriteUrl(data, friendly));
            // A path without the "-digits" part fails the pattern, so RewriteUrl gives null rather
            // than a page.
            Assert.Null(HiHttpModule.RewriteUrl(data, "/browse/shoes.aspx"));
        }

        [Fact]
        public void SiteUrlsDataFile_HoldsTheRoutesTheAdminAccessCheckAndSignInUse()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test output folder toward the root until a folder holds
            // site/config/SiteUrls.config. If none does, dir ends as null and the next assert
            // fails.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "site", "config", "SiteUrls.config")))
            {
                dir = dir.Parent;
            }
            Assert.NotNull(dir);
            SiteUrlsData data = new SiteUrlsData(Path.Combine(dir.FullName, "site", "config", "SiteUrls.config"));

            Assert.Contains("AccessDenied", data.FormatUrl("admin_AccessDenied", "AddAffiche"));
            Assert.Contains("AddAffiche", data.FormatUrl("admin_AccessDenied", "AddAffiche"));
            Assert.DoesNotContain("{", data.FormatUrl("admin_AccessDenied_Clean"));
            // The return url is passed already encoded and is expected to appear unchanged at the
            // end of the login route.
            Assert.EndsWith("ReturnUrl=%2fuser%2fUserOrders.aspx", data.FormatUrl("login", "%2fuser%2fUserOrders.aspx"));
        }

        [Fact]
        public void SiteSettings_SurviveTheSettingsXmlRoundTrip_AndUnreadableXmlIsReported()
        {
            SiteSettings settings = new SiteSettings();
            settings.SiteName = "蓝沃商城";
            settings.SiteUrl = "shop.example";
            settings.DefaultCurrency = "USD";
            settings.ReferralDeduct = 0.05M;
            settings.AllowLogin = false;
            settings.WarterPrintType = WarterPrintType.Picture;

            DataTable table = new DataTable();
            table.Columns.Add("SettingsId", typeof(int));
            table.Columns.Add("SettingsKey", typeof(Guid));
            table.Columns.Add("ApplicationName", typeof(string));
            table.Columns.Add("SettingsXml", typeof(string));
            Guid key = Guid.NewGuid();
            // Row 7 holds the settings XML exactly as Serializer writes it. Its SettingsId and key
            // come only from the row's columns, never from the XML.
            table.Rows.Add(7, key, "Lanvoza", Serializer.ConvertToString(settings));
            // BitMunber holds text where a number is read, so loading this row is expected to fail
            // with a typed error rather than yielding defaults.
            table.Rows.Add(8, key, "Lanvoza", "<SiteSettings><BitMunber>two</BitMunber></SiteSettings>");

            using (DataTableReader reader = table.CreateDataReader())
            {
                // Each Read moves to the next row before the populate call, so the two calls see
                // rows 7 and 8 in order.
                reader.Read();
                SiteSettings loaded = CoreDataProvider.PopulateSiteSettingsFromIDataReader(reader);
                Assert.Equal("蓝沃商城", loaded.SiteName);
                Assert.Equal("shop.example", loaded.SiteUrl);
                Assert.Equal("USD", loaded.DefaultCurrency);
                Assert.Equal(0.05M, loaded.ReferralDeduct);
                Assert.False(loaded.AllowLogin);
                Assert.Equal(WarterPrintType.Picture, loaded.WarterPrintType);
                // Neither SettingsId nor PublicSiteKey was set on the serialized object, so these
                // values prove they are taken from the SettingsId and SettingsKey columns.
                Assert.Equal(7, loaded.SettingsId);
                Assert.Equal(key, loaded.PublicSiteKey);

                reader.Read();
                HiException error = Assert.Throws<HiException>(() => CoreDataProvider.PopulateSiteSettingsFromIDataReader(reader));
                Assert.Equal(ExceptionType.SiteSettingSerializationError, error.ExceptionType);
            }
        }

        [Fact]
        public void Privileges_AdministratorHoldsAll_AnonymousNone_AndEachRightIsGrantedByItsPermissionBox()
        {
            User administrator = new User { Username = "admin", IsManager = true, IsAdministrator = true };
            User visitor = new User { Username = "Anonymous", IsAnonymous = true };

            Assert.True(administrator.HasPrivilege(Privilege.DeleteMembers));
            Assert.False(visitor.HasPrivilege(Privilege.Summary));
            // Fixes the numeric value of DeleteMembers. The two lines after it check that the
            // Manage… names are aliases equal to the newer names.
            Assert.Equal(3019, (int)Privilege.DeleteMembers);
            Assert.Equal(Privilege.ManageMembersDelete, Privilege.DeleteMembers);
            Assert.Equal(Privilege.ManageOrderRefund, Privilege.EditOrderRefund);

            // Reads the attribute the way a page check would, from the page type itself.
            PrivilegeCheckAttribute check = (PrivilegeCheckAttribute)Attribute.GetCustomAttribute(typeof(RefundPage), typeof(PrivilegeCheckAttribute));
            Assert.Equal(Privilege.EditOrderRefund, check.Privilege);
        }

        [PrivilegeCheck(Privilege.EditOrderRefund)]
        private class RefundPage
        {
        }

        [Fact]
        public void ProviderNamedByBothParts_IsCreatedAsTheTypeOfTheAskingProviderClass()
        {
            XmlDocument doc = new XmlDocument();
            // Both add elements share the name OrderDataProvider, and only the first carries a
            // connectionStringName.
            doc.LoadXml("<Lanvoza><Core><providers>"
                + "<add name=\"OrderDataProvider\" type=\"" + typeof(OlderOrders).AssemblyQualifiedName + "\" connectionStringName=\"LanvozaSqlServer\" />"
                + "<add name=\"OrderDataProvider\" type=\"" + typeof(NewerOrders).AssemblyQualifiedName + "\" />"
                + "</providers></Core></Lanvoza>");
            // One entry is looked up by name; which class it produces depends on the base class
            // that asks.
            Provider entry = (Provider)new HiConfiguration(doc).Providers["OrderDataProvider"];

            // Create casts with as, so a provider of the wrong type comes back as null and fails
            // the IsType check.
            OlderOrderBase older = OlderOrderBase.Create(entry);
            Assert.IsType<OlderOrders>(older);
            // The connectionStringName attribute is expected to reach the single-string
            // constructor of OlderOrders.
            Assert.Equal("LanvozaSqlServer", ((OlderOrders)older).ConnectionStringName);
            // NewerOrders has only the implicit parameterless constructor, so this entry must be
            // created without arguments.
            Assert.IsType<NewerOrders>(NewerOrderBase.Create(entry));
        }

        private abstract class OlderOrderBase
        {
            public static OlderOrderBase Create(Provider entry)
            {
                return DataProviders.CreateInstance(entry) as OlderOrderBase;
            }
        }

        private abstract class NewerOrderBase
        {
            public static NewerOrderBase Create(Provider entry)
            {
                return DataProviders.CreateInstance(entry) as NewerOrderBase;
            }
        }

        private class OlderOrders : OlderOrderBase
        {
            public OlderOrders(string connectionStringName)
            {
                this.ConnectionStringName = connectionStringName;
            }

            public string ConnectionStringName { get; private set; }
        }

        private class NewerOrders : NewerOrderBase
        {
        }

        [Fact]
        public void Secrets_DecryptWithTheSameKeyToWhatWasEncrypted_AndNotWithAnother()
        {
            string key = "HhTGAD/Ddv/A4awu6GEsUg==";
            string iv = "DanPshKuf5ZKZsYW77U8MA==";
            string cipher;
            // The encrypting and decrypting instances are built with their two flags swapped, over
            // the same key and iv strings.
            using (HiCryptographer encryptor = new HiCryptographer(false, true, key, iv))
            {
                cipher = encryptor.Encrypt("smtp-密码-123");
            }

            Assert.NotEqual("smtp-密码-123", cipher);
            using (HiCryptographer decryptor = new HiCryptographer(true, false, key, iv))
            {
                Assert.Equal("smtp-密码-123", decryptor.Decrypt(cipher));
            }
            // Only the key differs here. A wrong key may throw CryptographicException on padding
            // or return other text, and either way decrypted is not the original.
            using (HiCryptographer other = new HiCryptographer(true, false, "DanPshKuf5ZKZsYW77U8MA==", iv))
            {
                string decrypted = null;
                try
                {
                    decrypted = other.Decrypt(cipher);
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                }
                Assert.NotEqual("smtp-密码-123", decrypted);
            }
        }
    }
}
