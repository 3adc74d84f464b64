namespace Lanvoza.SystemServices.Configuration
{
    using System;
    using System.Collections.Specialized;
    using System.Xml;

    /// <summary>
    /// One &lt;add name="..." type="Class, Assembly" .../&gt; entry of the providers list of the
    /// configuration file; every attribute other than name and type is kept in Attributes.
    /// </summary>
    public class Provider
    {
        private string name;
        private string providerType;
        private NameValueCollection providerAttributes = new NameValueCollection();

        public Provider(XmlAttributeCollection attributes)
        {
            this.name = attributes["name"].Value;
            this.providerType = attributes["type"].Value;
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
    }
}
