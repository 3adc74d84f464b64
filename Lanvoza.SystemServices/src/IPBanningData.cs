/*
 * Decides whether a client IP is banned by checking exact banned addresses first and then
 * inclusive IPv4 ranges. Both lists are read from CoreDataProvider on first use and kept in
 * HiCache under separate keys. Each add or delete writes through the provider and then removes
 * only the key of the list it changed, so the next lookup reloads that list alone.
 */
namespace Lanvoza.SystemServices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// The IP addresses and address ranges that may not use the site, kept by the core data
    /// provider and cached until one is added or deleted.
    /// </summary>
    public static class IPBanningData
    {
        private const string AddressesCacheKey = "IPBanning-Addresses";
        private const string NetworksCacheKey = "IPBanning-Networks";

        public static void AddBannedAddress(BannedAddress address)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedAddress(address, DataProviderAction.Create);
            // Dropping the cached addresses makes the next IsBanned or Merge read them again from
            // the provider, so the new entry counts at once.
            HiCache.Remove(AddressesCacheKey);
        }

        public static void DeleteBannedAddress(BannedAddress address)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedAddress(address, DataProviderAction.Delete);
            HiCache.Remove(AddressesCacheKey);
        }

        public static void AddBannedNetwork(BannedNetwork network)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedNetwork(network, DataProviderAction.Create);
            HiCache.Remove(NetworksCacheKey);
        }

        public static void DeleteBannedNetwork(BannedNetwork network)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedNetwork(network, DataProviderAction.Delete);
            HiCache.Remove(NetworksCacheKey);
        }

        /// <summary>
        /// The banned addresses and then the banned ranges, in one list.
        /// </summary>
        public static ArrayList Merge()
        {
            ArrayList list = new ArrayList();
            list.AddRange(GetBannedAddresses().Values);
            list.AddRange(GetBannedNetworks().Values);
            return list;
        }

        /// <summary>
        /// True when the address is banned or lies in a banned range (IPv4, both ends included).
        /// </summary>
        public static bool IsBanned(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                return false;
            }
            // Exact string match against the keys of the address dictionary, tried before any
            // parsing, so it also matches a non-IPv4 string stored as a banned address.
            if (GetBannedAddresses().Contains(ipAddress))
            {
                return true;
            }
            long value = ToNumber(ipAddress);
            // Anything that is not IPv4, including IPv6 and unparsable text, cannot fall in a
            // range.
            if (value < 0)
            {
                return false;
            }
            foreach (BannedNetwork network in GetBannedNetworks().Values)
            {
                long start = ToNumber(network.Address);
                long end = ToNumber(network.EndAddress);
                if (start >= 0 && end >= 0 && value >= Math.Min(start, end) && value <= Math.Max(start, end))
                {
                    return true;
                }
            }
            return false;
        }

        private static IDictionary GetBannedAddresses()
        {
            IDictionary addresses = HiCache.Get(AddressesCacheKey) as IDictionary;
            if (addresses == null)
            {
                addresses = CoreDataProvider.Instance().FetchBannedAddresses();
                // The freshly fetched dictionary is handed to HiCache.Max under the addresses key,
                // where the next call looks for it.
                HiCache.Max(AddressesCacheKey, addresses);
            }
            return addresses;
        }

        private static IDictionary GetBannedNetworks()
        {
            IDictionary networks = HiCache.Get(NetworksCacheKey) as IDictionary;
            if (networks == null)
            {
                networks = CoreDataProvider.Instance().FetchBannedNetworks();
                HiCache.Max(NetworksCacheKey, networks);
            }
            return networks;
        }

        /// <summary>
        /// An IPv4 address as a number, or -1 for anything else.
        /// </summary>
        private static long ToNumber(string address)
        {
            IPAddress parsed;
            if (string.IsNullOrEmpty(address) || !IPAddress.TryParse(address.Trim(), out parsed) || parsed.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return -1;
            }
            byte[] bytes = parsed.GetAddressBytes();
            return ((long)bytes[0] << 24) | ((long)bytes[1] << 16) | ((long)bytes[2] << 8) | bytes[3];
        }
    }
}
