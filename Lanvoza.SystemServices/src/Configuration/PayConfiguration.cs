namespace Lanvoza.SystemServices.Configuration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// The payment gateway plug-ins, read from the Payment node of the site's configuration file
    /// (config/Lanvoza.config): &lt;Payment&gt;&lt;providers&gt;&lt;add name="..." .../&gt;...&lt;/providers&gt;&lt;/Payment&gt;.
    /// A payment mode names its gateway; Providers finds the gateway by that name whatever its case
    /// (the newer pages look it up lowercased, the older ones as stored). Keys lists the names in file order.
    /// </summary>
    public class PayConfiguration
    {
        public const string CacheKey = "FileCache-PayConfiguration";

        private Hashtable providers = new Hashtable(StringComparer.OrdinalIgnoreCase);
        private List<string> keys = new List<string>();
        private HiConfiguration source;

        public PayConfiguration(XmlDocument doc)
        {
            XmlNode node = doc.SelectSingleNode("/Lanvoza/Payment/providers");
            if (node == null)
            {
                return;
            }
            foreach (XmlNode provider in node.ChildNodes)
            {
                if (provider.Name != "add")
                {
                    continue;
                }
                GatewayProvider gateway = new GatewayProvider(provider.Attributes);
                if (!this.providers.ContainsKey(gateway.Name))
                {
                    this.keys.Add(gateway.Name);
                }
                this.providers[gateway.Name] = gateway;
            }
        }

        /// <summary>
        /// The payment configuration of this application; rebuilt when the configuration file changes.
        /// </summary>
        public static PayConfiguration GetConfig()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            PayConfiguration pay = HiCache.Get(CacheKey) as PayConfiguration;
            if ((pay == null) || (pay.source != config))
            {
                pay = new PayConfiguration(config.Document);
                pay.source = config;
                HiCache.Max(CacheKey, pay);
            }
            return pay;
        }

        /// <summary>
        /// The gateways by name (each a GatewayProvider).
        /// </summary>
        public Hashtable Providers
        {
            get { return this.providers; }
        }

        /// <summary>
        /// The gateway names in the order of the configuration file.
        /// </summary>
        public IList<string> Keys
        {
            get { return this.keys; }
        }
    }
}
