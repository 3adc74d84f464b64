// Stand-in for WSE 3's configuration section handler (Microsoft.Web.Services3.Configuration.WebServicesConfiguration):
// hands on the <microsoft.web.services3> section, from which the UsernameToken manager is taken.
namespace Microsoft.Web.Services3.Configuration
{
    using System;
    using System.Configuration;
    using System.Xml;
    using Microsoft.Web.Services3.Security.Tokens;

    public sealed class WebServicesConfiguration : IConfigurationSectionHandler
    {
        private const string SectionName = "microsoft.web.services3";
        private const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        private static readonly object SyncRoot = new object();
        private static UsernameTokenManager usernameTokenManager;

        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }

        /// <summary>
        /// The manager named for UsernameToken under security/securityTokenManager; without one, the
        /// base manager, which authenticates nobody.
        /// </summary>
        internal static UsernameTokenManager UsernameTokenManager
        {
            get
            {
                lock (SyncRoot)
                {
                    if (usernameTokenManager == null)
                    {
                        usernameTokenManager = CreateUsernameTokenManager(ConfigurationManager.GetSection(SectionName) as XmlNode);
                    }
                    return usernameTokenManager;
                }
            }
        }

        /// <summary>
        /// Only the UsernameToken entry is read; WSE 3 also takes managers for other token types,
        /// such as X.509, from the same securityTokenManager list.
        /// </summary>
        private static UsernameTokenManager CreateUsernameTokenManager(XmlNode section)
        {
            XmlElement entry = null;
            if (section != null)
            {
                foreach (XmlNode node in section.SelectNodes("security/securityTokenManager/add"))
                {
                    XmlElement element = node as XmlElement;
                    string ns = element == null ? null : element.GetAttribute("namespace");
                    if (element != null && element.GetAttribute("localName") == "UsernameToken" && (string.IsNullOrEmpty(ns) || ns == WsseNamespace))
                    {
                        entry = element;
                    }
                }
            }
            if (entry == null)
            {
                return new UsernameTokenManager();
            }
            Type type = Type.GetType(entry.GetAttribute("type"), true);
            if (!typeof(UsernameTokenManager).IsAssignableFrom(type))
            {
                throw new ConfigurationErrorsException("The type '" + type.FullName + "' is not a UsernameTokenManager.");
            }
            if (type.GetConstructor(new Type[] { typeof(XmlNodeList) }) != null)
            {
                return (UsernameTokenManager)Activator.CreateInstance(type, new object[] { entry.ChildNodes });
            }
            return (UsernameTokenManager)Activator.CreateInstance(type);
        }
    }
}
