namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Hosting;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Helpers every page and component uses: paths and urls of the site, text encoding and safe
    /// conversions.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// The kinds of promotion a promotion list shows, numbered as the promotion components
        /// number their PromoteType.
        /// </summary>
        public enum ePromoteType
        {
            NotSet = 0,
            Present = 1,
            Discount = 2,
            Fee = 3,
            Give = 4,
            QuantityDiscount = 5
        }

        /// <summary>
        /// The virtual path of the site without a trailing slash: "" at the web root, "/shop" in a
        /// sub folder.
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                string path = HostingEnvironment.ApplicationVirtualPath;
                if (path == null && HttpContext.Current != null)
                {
                    path = HttpContext.Current.Request.ApplicationPath;
                }
                if (path == null || path == "/")
                {
                    return string.Empty;
                }
                return path.TrimEnd('/');
            }
        }

        /// <summary>
        /// The host of the current request (with its port when not the default), or the site url of the settings outside a request.
        /// </summary>
        public static string DomainName
        {
            get
            {
                if (HttpContext.Current == null)
                {
                    return HiContext.Current.SiteSettings.SiteUrl;
                }
                return HttpContext.Current.Request.Url.Authority;
            }
        }

        /// <summary>
        /// The url formats of the site (the SiteUrls data file).
        /// </summary>
        public static SiteUrls GetSiteUrls()
        {
            return SiteUrls.Instance();
        }

        /// <summary>
        /// The folder of the current theme: ApplicationPath + "/Templates/" + the theme of the agent's
        /// site on an agent request, else the site's DefaultTheme.
        /// </summary>
        public static string GetSkinPath()
        {
            HiContext context = HiContext.Current;
            string theme = context.SiteSettings.DefaultTheme;
            if (context.AgentSettings != null && !string.IsNullOrEmpty(context.AgentSettings.Theme))
            {
                theme = context.AgentSettings.Theme;
            }
            return ApplicationPath + "/Templates/" + theme;
        }

        /// <summary>
        /// "scheme://host[:port]" of the url, e.g. "http://127.0.0.1:8080".
        /// </summary>
        public static string HostPath(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }
            string port = uri.IsDefaultPort ? string.Empty : (":" + uri.Port.ToString(CultureInfo.InvariantCulture));
            return uri.Scheme + "://" + uri.Host + port;
        }

        /// <summary>
        /// The absolute url of a site-relative one ("/x.aspx" becomes "http://host/x.aspx").
        /// </summary>
        public static string FullPath(string local)
        {
            if (string.IsNullOrEmpty(local))
            {
                return local;
            }
            if (local.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || local.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                return local;
            }
            if (HttpContext.Current == null)
            {
                return "http://" + HiContext.Current.SiteSettings.SiteUrl + local;
            }
            return HostPath(HttpContext.Current.Request.Url) + local;
        }

        /// <summary>
        /// Sends the request to https when the configuration asks for secure pages at this level.
        /// </summary>
        public static void ValidateSecureConnection(SSLSettings ssl, HttpContext context)
        {
            if (context == null || HiConfiguration.GetConfig().SSL < ssl || context.Request.IsSecureConnection)
            {
                return;
            }
            if (HiConfiguration.GetConfig().SSL == SSLSettings.Ignore)
            {
                return;
            }
            context.Response.Redirect(context.Request.Url.ToString().Replace("http://", "https://"), true);
        }

        public static string HtmlEncode(string textToFormat)
        {
            if (string.IsNullOrEmpty(textToFormat))
            {
                return textToFormat;
            }
            return HttpUtility.HtmlEncode(textToFormat);
        }

        public static string HtmlDecode(string textToFormat)
        {
            if (string.IsNullOrEmpty(textToFormat))
            {
                return textToFormat;
            }
            return HttpUtility.HtmlDecode(textToFormat);
        }

        public static string UrlEncode(string urlToEncode)
        {
            if (string.IsNullOrEmpty(urlToEncode))
            {
                return urlToEncode;
            }
            return HttpUtility.UrlEncode(urlToEncode, Encoding.UTF8);
        }

        public static string UrlDecode(string urlToDecode)
        {
            if (string.IsNullOrEmpty(urlToDecode))
            {
                return urlToDecode;
            }
            return HttpUtility.UrlDecode(urlToDecode, Encoding.UTF8);
        }

        /// <summary>
        /// The text without any &lt;...&gt; tags.
        /// </summary>
        public static string StripHtmlXmlTags(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return content;
            }
            return Regex.Replace(content, "<[^>]+>", string.Empty, RegexOptions.Multiline);
        }

        /// <summary>
        /// The html without script and style elements, on* event attributes and javascript: urls.
        /// </summary>
        public static string StripScriptTags(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return content;
            }
            content = Regex.Replace(content, @"<script[^>]*>[\s\S]*?</script\s*>", string.Empty, RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"<script[^>]*/?>", string.Empty, RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"<style[^>]*>[\s\S]*?</style\s*>", string.Empty, RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"\s+on[a-z]+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", string.Empty, RegexOptions.IgnoreCase);
            content = Regex.Replace(content, @"javascript\s*:", string.Empty, RegexOptions.IgnoreCase);
            return content;
        }

        /// <summary>
        /// The items of the collection joined by the delimiter.
        /// </summary>
        public static string ToDelimitedString(IEnumerable collection, string delimiter)
        {
            if (collection == null)
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder();
            foreach (object item in collection)
            {
                if (builder.Length > 0)
                {
                    builder.Append(delimiter);
                }
                builder.Append(item);
            }
            return builder.ToString();
        }

        public static int SafeInt(string text, int defaultValue)
        {
            int result;
            if (!string.IsNullOrEmpty(text) && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static decimal SafeDecimal(string text, decimal defaultValue)
        {
            decimal result;
            if (!string.IsNullOrEmpty(text) && decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static DateTime SafeDateTime(string text, DateTime defaultValue)
        {
            DateTime result;
            if (!string.IsNullOrEmpty(text) && DateTime.TryParse(text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static bool SafeBool(string text, bool defaultValue)
        {
            bool result;
            if (!string.IsNullOrEmpty(text) && bool.TryParse(text.Trim(), out result))
            {
                return result;
            }
            return defaultValue;
        }
    }
}
