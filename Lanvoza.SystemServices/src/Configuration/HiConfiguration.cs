namespace Lanvoza.SystemServices.Configuration
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Web.Hosting;
    using System.Xml;

    /// <summary>
    /// The site's own configuration file, config/Lanvoza.config under the web root:
    /// &lt;Lanvoza&gt;&lt;Core filesPath="/Storage" ssl="Ignore"&gt;&lt;providers&gt;&lt;add name="..." type="..."/&gt;...&lt;/providers&gt;&lt;/Core&gt;&lt;Jobs&gt;...&lt;/Jobs&gt;&lt;/Lanvoza&gt;.
    /// Read once and kept in the cache until the file changes.
    /// </summary>
    public class HiConfiguration
    {
        public const string CacheKey = "FileCache-Configuragion";
        public const string ConfigFileName = "config/Lanvoza.config";

        private XmlDocument document;
        private Hashtable providers = new Hashtable();
        private string filesPath = "/Storage";
        private SSLSettings ssl = SSLSettings.Ignore;
        private System.Collections.Specialized.StringCollection imageTypes = new System.Collections.Specialized.StringCollection();
        private System.Collections.Specialized.NameValueCollection integratedApplications = new System.Collections.Specialized.NameValueCollection();

        public HiConfiguration(XmlDocument doc)
        {
            this.document = doc;
            this.LoadValuesFromConfigurationXml();
        }

        /// <summary>
        /// The configuration of this application; the file is read on first use.
        /// </summary>
        public static HiConfiguration GetConfig()
        {
            HiConfiguration config = HiCache.Get(CacheKey) as HiConfiguration;
            if (config == null)
            {
                string path = GetConfigFilePath();
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                config = new HiConfiguration(doc);
                HiCache.Max(CacheKey, config, new System.Web.Caching.CacheDependency(path));
            }
            return config;
        }

        /// <summary>
        /// The physical path of the configuration file: under the web root when running in the site,
        /// else under the application's base folder.
        /// </summary>
        public static string GetConfigFilePath()
        {
            if (HostingEnvironment.IsHosted)
            {
                return HostingEnvironment.MapPath("~/" + ConfigFileName);
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName);
        }

        public XmlDocument Document
        {
            get { return this.document; }
        }

        /// <summary>
        /// The provider entries by name (each a Provider).
        /// </summary>
        public Hashtable Providers
        {
            get { return this.providers; }
        }

        /// <summary>
        /// The folder under the web root that holds themes and uploaded files.
        /// </summary>
        public string FilesPath
        {
            get { return this.filesPath; }
        }

        public SSLSettings SSL
        {
            get { return this.ssl; }
        }

        /// <summary>
        /// The file extensions (lower case, with the dot) accepted as images: the Core attribute
        /// imageTypes (";" separated), else .jpg .jpeg .gif .png .bmp.
        /// </summary>
        public System.Collections.Specialized.StringCollection ImageTypes
        {
            get { return this.imageTypes; }
        }

        /// <summary>
        /// The forum integration plug-ins: application name to "Class, Assembly"
        /// (&lt;IntegratedApplications&gt;&lt;add name="..." type="..."/&gt;).
        /// </summary>
        public System.Collections.Specialized.NameValueCollection IntegratedApplications
        {
            get { return this.integratedApplications; }
        }

        /// <summary>
        /// The Jobs node, or null when the file has none.
        /// </summary>
        public XmlNode GetJobsNode()
        {
            return this.document.SelectSingleNode("/Lanvoza/Jobs");
        }

        private void LoadValuesFromConfigurationXml()
        {
            foreach (XmlNode node in this.document.SelectNodes("/Lanvoza/IntegratedApplications/add"))
            {
                this.integratedApplications[node.Attributes["name"].Value] = node.Attributes["type"].Value;
            }
            XmlNode core = this.document.SelectSingleNode("/Lanvoza/Core");
            string imageTypes = (core == null || core.Attributes["imageTypes"] == null) ? ".jpg;.jpeg;.gif;.png;.bmp" : core.Attributes["imageTypes"].Value;
            foreach (string imageType in imageTypes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                this.imageTypes.Add(imageType.Trim().ToLowerInvariant());
            }
            if (core == null)
            {
                return;
            }
            XmlAttribute attribute = core.Attributes["filesPath"];
            if (attribute != null)
            {
                this.filesPath = attribute.Value;
            }
            attribute = core.Attributes["ssl"];
            if (attribute != null)
            {
                this.ssl = (SSLSettings)Enum.Parse(typeof(SSLSettings), attribute.Value, true);
            }
            foreach (XmlNode node in core.ChildNodes)
            {
                if (node.Name == "providers")
                {
                    this.GetProviders(node, this.providers);
                }
            }
        }

        internal void GetProviders(XmlNode node, Hashtable table)
        {
            foreach (XmlNode provider in node.ChildNodes)
            {
                switch (provider.Name)
                {
                    case "add":
                        Provider existing = table[provider.Attributes["name"].Value] as Provider;
                        if (existing != null)
                        {
                            existing.AddType(provider.Attributes["type"].Value);
                        }
                        else
                        {
                            table[provider.Attributes["name"].Value] = new Provider(provider.Attributes);
                        }
                        break;
                    case "remove":
                        table.Remove(provider.Attributes["name"].Value);
                        break;
                    case "clear":
                        table.Clear();
                        break;
                }
            }
        }
    }
}
