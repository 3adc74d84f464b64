namespace Lanvoza.SystemServices
{
    using System;
    using System.Data;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Loads and saves the site settings record for the older parts. The configuration entry
    /// "ProviderHelper" names the class that implements it.
    /// </summary>
    public abstract class ProviderHelper
    {
        public const string ProviderHelperName = "ProviderHelper";

        private static ProviderHelper defaultInstance;
        private static readonly object instanceLock = new object();

        public static ProviderHelper Instance()
        {
            if (defaultInstance == null)
            {
                lock (instanceLock)
                {
                    if (defaultInstance == null)
                    {
                        Provider provider = (Provider)HiConfiguration.GetConfig().Providers[ProviderHelperName];
                        defaultInstance = DataProviders.Invoke(provider) as ProviderHelper;
                    }
                }
            }
            return defaultInstance;
        }

        public abstract SiteSettings LoadSiteSettings();

        public abstract void SaveSiteSettings(SiteSettings siteSettings);

        /// <summary>
        /// The settings of a row of Lanvoza_SiteSettings; unreadable XML throws HiException
        /// SiteSettingSerializationError.
        /// </summary>
        public static SiteSettings PopulateSiteSettingsFromIDataReader(IDataReader reader)
        {
            return CoreDataProvider.PopulateSiteSettingsFromIDataReader(reader);
        }
    }
}
