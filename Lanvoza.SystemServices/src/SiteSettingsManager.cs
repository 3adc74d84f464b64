namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// Loads and saves the site settings (Lanvoza_SiteSettings.SettingsXml through the core data
    /// provider) and the settings of agents' own sites, keeping both in the cache.
    /// </summary>
    public static class SiteSettingsManager
    {
        private const string MasterCacheKey = "SiteSettings-Master";
        private const string AgentCacheKeyPrefix = "SiteSettings-Agent-";

        /// <summary>
        /// Marks in the cache a host name that is not an agent's site.
        /// </summary>
        private static readonly object NoAgentSite = new object();

        public static SiteSettings GetSiteSettings()
        {
            return GetSiteSettings(true);
        }

        /// <summary>
        /// The settings of the main site; with cacheable false they are read from the database
        /// again. A site without a settings row gets the defaults.
        /// </summary>
        public static SiteSettings GetSiteSettings(bool cacheable)
        {
            SiteSettings settings = cacheable ? (HiCache.Get(MasterCacheKey) as SiteSettings) : null;
            if (settings == null)
            {
                settings = CoreDataProvider.Instance().LoadSiteSettings();
                if (settings == null)
                {
                    settings = new SiteSettings();
                }
                HiCache.Max(MasterCacheKey, settings);
            }
            return settings;
        }

        public static SiteSettings GetMasterSettings(bool cacheable)
        {
            return GetSiteSettings(cacheable);
        }

        /// <summary>
        /// The agent site bound to the host name, or null when the host is not an agent's site.
        /// </summary>
        public static SubSiteSettings GetSubSiteSettings(string siteUrl)
        {
            if (string.IsNullOrEmpty(siteUrl))
            {
                return null;
            }
            string key = AgentCacheKeyPrefix + siteUrl.ToLowerInvariant();
            object cached = HiCache.Get(key);
            if (cached != null)
            {
                return cached as SubSiteSettings;
            }
            SubSiteSettings settings = CoreDataProvider.Instance().GetSubSiteSettings(siteUrl);
            HiCache.Insert(key, (settings == null) ? NoAgentSite : settings, 600);
            return settings;
        }

        /// <summary>
        /// Forgets the cached settings of the agent site of that host name.
        /// </summary>
        public static void FlushAgentSettings(string siteUrl)
        {
            if (!string.IsNullOrEmpty(siteUrl))
            {
                HiCache.Remove(AgentCacheKeyPrefix + siteUrl.ToLowerInvariant());
            }
        }

        /// <summary>
        /// Saves the settings: an agent's site into the agent's profile, the main site's into
        /// Lanvoza_SiteSettings; the cached copy is dropped.
        /// </summary>
        public static void Save(SiteSettings settings)
        {
            if (settings == null)
            {
                return;
            }
            // The upload settings page keeps the pictures' folder without its leading "/"; the
            // product pages join it to the application path with it ("/Storage/master/"). An
            // address of another server (an FTP store's "http://img.example.com/") stays as given.
            if ((settings.ImageUrlPrefix ?? string.Empty).IndexOf("://", StringComparison.Ordinal) < 0)
            {
                settings.ImageUrlPrefix = "/" + (settings.ImageUrlPrefix ?? string.Empty).TrimStart('/');
            }
            SubSiteSettings subSite = settings as SubSiteSettings;
            if (subSite != null)
            {
                User agent = Users.GetUser(subSite.UserId, true);
                if (agent != null)
                {
                    agent.Settings = subSite;
                    Users.UpdateUser(agent);
                }
                FlushAgentSettings(subSite.SiteUrl);
                return;
            }
            CoreDataProvider.Instance().SaveSiteSettings(settings);
            HiCache.Remove(MasterCacheKey);
        }
    }
}
