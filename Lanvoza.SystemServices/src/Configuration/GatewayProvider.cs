namespace Lanvoza.SystemServices.Configuration
{
    using System.Collections.Specialized;
    using System.Xml;

    /// <summary>
    /// One payment gateway plug-in of the payment configuration:
    /// &lt;add name="alipaydirect" displayName="..." requestType="Class, Assembly" notifyType="Class, Assembly" .../&gt;.
    /// requestType builds the request that sends the buyer to the gateway, notifyType reads the
    /// gateway's answer; every other attribute (logo, urlFormat ...) is kept in Attributes.
    /// </summary>
    public class GatewayProvider
    {
        private string name;
        private string displayName;
        private string requestType;
        private string notifyType;
        private NameValueCollection providerAttributes = new NameValueCollection();
        private StringCollection supportedCurrencys = new StringCollection();

        public GatewayProvider(XmlAttributeCollection attributes)
        {
            this.name = attributes["name"].Value;
            foreach (XmlAttribute attribute in attributes)
            {
                switch (attribute.Name)
                {
                    case "name":
                        break;
                    case "displayName":
                        this.displayName = attribute.Value;
                        break;
                    case "requestType":
                        this.requestType = attribute.Value;
                        break;
                    case "notifyType":
                        this.notifyType = attribute.Value;
                        break;
                    case "supportedCurrencys":
                        foreach (string code in attribute.Value.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            this.supportedCurrencys.Add(code.Trim());
                        }
                        break;
                    default:
                        this.providerAttributes.Add(attribute.Name, attribute.Value);
                        break;
                }
            }
            if (string.IsNullOrEmpty(this.displayName))
            {
                this.displayName = this.name;
            }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string DisplayName
        {
            get { return this.displayName; }
        }

        public string RequestType
        {
            get { return this.requestType; }
        }

        public string NotifyType
        {
            get { return this.notifyType; }
        }

        /// <summary>
        /// The currency codes the gateway takes (attribute supportedCurrencys="CNY,USD"); none when not given.
        /// </summary>
        public StringCollection SupportedCurrencys
        {
            get { return this.supportedCurrencys; }
        }

        public NameValueCollection Attributes
        {
            get { return this.providerAttributes; }
        }
    }
}
