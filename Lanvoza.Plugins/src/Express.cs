namespace Lanvoza.Plugins
{
    using System.Xml;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// The express tracking service the shop links a shipped order to, named by the Express node of
    /// the site's configuration file: &lt;Express type="kuaidi100" /&gt;.
    /// </summary>
    public static class Express
    {
        /// <summary>
        /// The configured tracking service, or an empty string when none is configured.
        /// </summary>
        public static string GetExpressType()
        {
            XmlNode node = HiConfiguration.GetConfig().Document.SelectSingleNode("/Lanvoza/Express/@type");
            if (node == null)
            {
                return string.Empty;
            }
            return node.Value;
        }
    }
}
