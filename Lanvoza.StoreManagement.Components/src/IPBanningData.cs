/*
 * Static helpers that add or remove banned single IP addresses and IP networks through the shared
 * CoreDataProvider instance. Each helper passes a DataProviderAction to one combined
 * create/update/delete method. Merge reads both stored collections and flattens them into a single
 * list for callers that need every ban at once.
 */
namespace Lanvoza.StoreManagement.Components
{
    using System.Collections;
    using System.Collections.Generic;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 禁止访问的 IP 地址与 IP 段
    /// </summary>
    public static class IPBanningData
    {
        public static void AddBannedAddress(BannedAddress address)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedAddress(address, DataProviderAction.Create);
        }

        public static void DeleteBannedAddress(BannedAddress address)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedAddress(address, DataProviderAction.Delete);
        }

        public static void AddBannedNetwork(BannedNetwork network)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedNetwork(network, DataProviderAction.Create);
        }

        public static void DeleteBannedNetwork(BannedNetwork network)
        {
            CoreDataProvider.Instance().CreateUpdateDeleteBannedNetwork(network, DataProviderAction.Delete);
        }

        /// <summary>
        /// 单个地址在前，IP 段在后的一个列表
        /// </summary>
        public static IList<BannedAddress> Merge()
        {
            // A new list is built on every call, so callers may change it without affecting the
            // provider's data.
            List<BannedAddress> list = new List<BannedAddress>();
            IDictionary addresses = CoreDataProvider.Instance().FetchBannedAddresses();
            // A null dictionary from the provider is skipped rather than enumerated, so when
            // nothing is stored Merge returns an empty list, never null.
            if (addresses != null)
            {
                foreach (object value in addresses.Values)
                {
                    list.Add((BannedAddress)value);
                }
            }
            IDictionary networks = CoreDataProvider.Instance().FetchBannedNetworks();
            if (networks != null)
            {
                // Network entries go through the same BannedAddress cast, so the list uses one
                // element type and networks follow all single addresses.
                foreach (object value in networks.Values)
                {
                    list.Add((BannedAddress)value);
                }
            }
            return list;
        }
    }
}
