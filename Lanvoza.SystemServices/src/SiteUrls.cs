namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Xml;

    /// <summary>
    /// The urls of the site, read from the data file config/SiteUrls.config under the web root:
    /// &lt;SiteUrls&gt;&lt;locations&gt;&lt;location name="admin" path="/admin/"/&gt;&lt;/locations&gt;
    /// &lt;urls&gt;&lt;url name="productDetails" path="/product_detail-{0}.aspx" pattern="/product_detail-(\d+)\.aspx" vanity="/ProductDetails.aspx?productId=$1"/&gt;...&lt;/urls&gt;&lt;/SiteUrls&gt;.
    /// A url is formatted by name; one with a pattern is also a friendly url that SiteUrlsModule
    /// rewrites to its vanity (real) address.
    /// </summary>
    public class SiteUrls
    {
        public const string CacheKey = "FileCache-SiteUrls";
        public const string DataFileName = "config/SiteUrls.config";

        private SiteUrlsData urlData;

        public SiteUrls(SiteUrlsData data)
        {
            this.urlData = data;
        }

        /// <summary>
        /// The urls of the site; the data file is read on first use and again after it changes or
        /// after ForceRefresh.
        /// </summary>
        public static SiteUrls Instance()
        {
            SiteUrls urls = HiCache.Get(CacheKey) as SiteUrls;
            if (urls == null)
            {
                string path = GetDataFilePath();
                urls = new SiteUrls(new SiteUrlsData(path));
                HiCache.Max(CacheKey, urls, new CacheDependency(path));
            }
            return urls;
        }

        /// <summary>
        /// Drops the cached urls, so the data file is read again.
        /// </summary>
        public static void ForceRefresh()
        {
            HiCache.Remove(CacheKey);
        }

        public static string GetDataFilePath()
        {
            if (HostingEnvironment.IsHosted)
            {
                return HostingEnvironment.MapPath("~/" + DataFileName);
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName);
        }

        public SiteUrlsData UrlData
        {
            get { return this.urlData; }
        }

        /// <summary>
        /// The folders of the site by name, e.g. Locations["admin"] is "/admin/".
        /// </summary>
        public NameValueCollection Locations
        {
            get { return this.urlData.Locations; }
        }

        public string Home
        {
            get { return this.urlData.FormatUrl("home"); }
        }

        public string Login
        {
            get { return this.urlData.FormatUrl("login"); }
        }

        public string Logout
        {
            get { return this.urlData.FormatUrl("logout"); }
        }

        public string AdminLogin
        {
            get { return this.urlData.FormatUrl("admin_Login"); }
        }

        /// <summary>
        /// The product list of a category: by its rewrite name when it has one, else by its id.
        /// </summary>
        public string SubCategory(int categoryId, string rewriteName)
        {
            if (string.IsNullOrEmpty(rewriteName))
            {
                return this.urlData.FormatUrl("subCategory", new object[] { categoryId });
            }
            return this.urlData.FormatUrl("subCategory_Rewrite", new object[] { categoryId, rewriteName });
        }
    }

    /// <summary>
    /// The url entries of the data file.
    /// </summary>
    public class SiteUrlsData
    {
        private Dictionary<string, string> paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private List<RewriteRule> rewriteRules = new List<RewriteRule>();
        private NameValueCollection locations = new NameValueCollection();

        public SiteUrlsData(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            this.Load(doc);
        }

        public SiteUrlsData(XmlDocument doc)
        {
            this.Load(doc);
        }

        public NameValueCollection Locations
        {
            get { return this.locations; }
        }

        /// <summary>
        /// The friendly urls with their real addresses, in the order of the data file.
        /// </summary>
        public IList<RewriteRule> RewriteRules
        {
            get { return this.rewriteRules; }
        }

        /// <summary>
        /// The url of the given name below the site's ApplicationPath, with {0}, {1} ... replaced
        /// by the parameters; a placeholder no parameter is given for becomes empty. An unknown name
        /// throws ResourceNotFoundException.
        /// </summary>
        public string FormatUrl(string name)
        {
            return this.FormatUrl(name, null);
        }

        public string FormatUrl(string name, params object[] parameters)
        {
            string path;
            if (name == null || !this.paths.TryGetValue(name, out path))
            {
                throw new ResourceNotFoundException("Unknown url name: " + name);
            }
            int count = 0;
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(path, @"\{(\d+)\}"))
            {
                count = Math.Max(count, int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) + 1);
            }
            if (count > 0)
            {
                object[] values = new object[Math.Max(count, (parameters == null) ? 0 : parameters.Length)];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = (parameters != null && i < parameters.Length && parameters[i] != null) ? parameters[i] : string.Empty;
                }
                path = string.Format(CultureInfo.InvariantCulture, path, values);
            }
            return Globals.ApplicationPath + path;
        }

        /// <summary>
        /// The raw path of the url of the given name (before formatting), or null.
        /// </summary>
        public string GetPath(string name)
        {
            string path;
            return this.paths.TryGetValue(name, out path) ? path : null;
        }

        private void Load(XmlDocument doc)
        {
            foreach (XmlNode node in doc.SelectNodes("/SiteUrls/locations/location"))
            {
                this.locations.Add(node.Attributes["name"].Value, node.Attributes["path"].Value);
            }
            foreach (XmlNode node in doc.SelectNodes("/SiteUrls/urls/url"))
            {
                string name = node.Attributes["name"].Value;
                string path = node.Attributes["path"].Value;
                this.paths[name] = path;
                XmlAttribute pattern = node.Attributes["pattern"];
                XmlAttribute vanity = node.Attributes["vanity"];
                if (pattern != null && vanity != null)
                {
                    this.rewriteRules.Add(new RewriteRule(name, pattern.Value, vanity.Value));
                }
            }
        }
    }

    /// <summary>
    /// A friendly url: a request path matching Pattern (a regular expression over the path below
    /// ApplicationPath, whole path, letter case ignored) is served by Vanity, where $1, $2 ... are the
    /// groups of the match.
    /// </summary>
    public class RewriteRule
    {
        private string name;
        private System.Text.RegularExpressions.Regex regex;
        private string vanity;

        public RewriteRule(string name, string pattern, string vanity)
        {
            this.name = name;
            this.regex = new System.Text.RegularExpressions.Regex("^" + pattern + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
            this.vanity = vanity;
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Vanity
        {
            get { return this.vanity; }
        }

        /// <summary>
        /// The real address for the path, or null when the path is not this friendly url.
        /// </summary>
        public string Rewrite(string path)
        {
            System.Text.RegularExpressions.Match match = this.regex.Match(path);
            if (!match.Success)
            {
                return null;
            }
            return match.Result(this.vanity);
        }
    }
}
