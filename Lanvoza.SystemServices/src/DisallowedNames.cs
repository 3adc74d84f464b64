namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// User names nobody may register (besides "anonymous"), kept by the core data provider of the
    /// older parts and cached until one changes.
    /// </summary>
    public static class DisallowedNames
    {
        private const string CacheKey = "DisallowedNames-All";

        public static IList<string> GetNames()
        {
            IList<string> names = HiCache.Get(CacheKey) as IList<string>;
            if (names == null)
            {
                CoreServiceDataProvider provider = CoreServiceDataProvider.Instance();
                names = (provider == null) ? new List<string>() : provider.GetDisallowedNames();
                HiCache.Max(CacheKey, names);
            }
            return names;
        }

        public static void CreateName(string name)
        {
            CoreServiceDataProvider.Instance().CreateUpdateDeleteDisallowedName(name, null, DataProviderAction.Create);
            HiCache.Remove(CacheKey);
        }

        /// <summary>
        /// Replaces the disallowed name oldName by newName.
        /// </summary>
        public static void UpdateName(string newName, string oldName)
        {
            CoreServiceDataProvider.Instance().CreateUpdateDeleteDisallowedName(oldName, newName, DataProviderAction.Update);
            HiCache.Remove(CacheKey);
        }

        public static void DeleteName(string name)
        {
            CoreServiceDataProvider.Instance().CreateUpdateDeleteDisallowedName(name, null, DataProviderAction.Delete);
            HiCache.Remove(CacheKey);
        }

        /// <summary>
        /// True for "anonymous" and for every disallowed name (letter case ignored).
        /// </summary>
        public static bool IsDisallowed(string username)
        {
            if (string.Equals(username, "anonymous", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            foreach (string name in GetNames())
            {
                if (string.Equals(name, username, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
