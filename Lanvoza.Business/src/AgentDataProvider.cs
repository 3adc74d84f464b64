/*
 * Abstract data-access contract for agent operations: moving balance to a member, paying a
 * member's order, listing member orders and setting a parent user. It uses the same provider
 * plumbing as AccountDataProvider. A default is built once from the "AgentDataProvider"
 * configuration entry in the static constructor and returned by Instance(). Instance(Provider)
 * serves instances from HiCache by provider name and creates one on a miss.
 */
namespace Lanvoza.Business
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;
    using System;
    using System.Data;

    public abstract class AgentDataProvider
    {
        private const string AgentDataProviderName = "AgentDataProvider";
        private static AgentDataProvider _defaultInstance;

        static AgentDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        public abstract bool AgentBalanceToMember(int agentId, int memberId, decimal amount, string remark);
        public abstract bool AgentPayForMember(OrderInfo order, int agentId);
        public abstract DataTable GetAgentMemberOrders(int userId, OrdersQuery query, out int totalUserOrders);
        /// <summary>
        /// Returns null if the configured type is not an AgentDataProvider, since the default is
        /// taken with as.
        /// </summary>
        public static AgentDataProvider Instance()
        {
            return _defaultInstance;
        }


        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["AgentDataProvider"];
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as AgentDataProvider;
        }
        public static AgentDataProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            AgentDataProvider provider = HiCache.Get(dataProvider.Name) as AgentDataProvider;
            if (provider == null)
            {
                provider = DataProviders.Invoke(dataProvider) as AgentDataProvider;
                HiCache.Max(dataProvider.Name, provider);
            }
            return provider;
        }

        public abstract bool SetParentUserId(int userId, int parentUserId);
    }
}
