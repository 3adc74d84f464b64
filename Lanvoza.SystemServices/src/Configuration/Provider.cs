namespace Lanvoza.SystemServices.Configuration
{
    using System;
    using System.Collections.Specialized;
    using System.Xml;

    /// <summary>
    /// One &lt;add name="..." type="Class, Assembly" .../&gt; entry of the providers list of the
    /// configuration file; every attribute other than name and type is kept in Attributes.
    /// The older and the newer parts look some providers up by the same name (OrderDataProvider,
    /// PromoteDataProvider, AgentDataProvider ...), so a name may be added more than once with
    /// different types: Types lists them all and DataProviders creates the one the asking class
    /// can use.
    /// </summary>
    public class Provider
    {
        private string name;
        private string providerType;
        private NameValueCollection providerAttributes = new NameValueCollection();
        private System.Collections.Generic.List<string> types = new System.Collections.Generic.List<string>();

        public Provider(XmlAttributeCollection attributes)
        {
            this.name = attributes["name"].Value;
            this.providerType = attributes["type"].Value;
            this.types.Add(this.providerType);
            foreach (XmlAttribute attribute in attributes)
            {
                if ((attribute.Name != "name") && (attribute.Name != "type"))
                {
                    this.providerAttributes.Add(attribute.Name, attribute.Value);
                }
            }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Type
        {
            get { return this.providerType; }
        }

        public NameValueCollection Attributes
        {
            get { return this.providerAttributes; }
        }

        /// <summary>
        /// Every type added under this name, the first one first.
        /// </summary>
        public System.Collections.Generic.IList<string> Types
        {
            get { return this.types; }
        }

        /// <summary>
        /// Adds the type of another entry of the same name.
        /// </summary>
        public void AddType(string type)
        {
            if (!this.types.Contains(type))
            {
                this.types.Add(type);
            }
        }
    }
}
