/*
 * Declares member-rank, agent-rank, price-templet, account balance, deduction and GetCommendUserId
 * lookups as abstract operations. It supplies the same configuration-driven instance access as the
 * other provider classes. The default instance is built from the MemberDataProvider entry when the
 * type is first touched. Instance(Provider) keeps further instances in HiCache keyed by provider
 * name.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Collections.Generic;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public abstract class MemberDataProvider
    {
        private const string MemberDataProviderName = "MemberDataProvider";
        private static MemberDataProvider _defaultInstance = null;

        /// <summary>
        /// A single member covers several kinds of change; the DataProviderAction argument picks
        /// the operation, and the outcome comes back as a MemberRankActionStatus rather than a
        /// bool.
        /// </summary>
        public abstract MemberRankActionStatus CreateUpdateDeleteMemberRank(MemberRankInfo memberRank, DataProviderAction action);

        public abstract int DeleteMemberRanks(List<int> listRankId);

        public abstract IList<MemberRankInfo> GetMemberRanks(bool isMemberCreated, int? creatorUserId);

        public abstract MemberRankInfo GetMemberRank(int rankId);

        public abstract int GetDefaultMemberRank(bool isMemberCreated, int? creatorUserId);

        public abstract RecordSet<int, User> GetMembers(MemberQuery query);

        public abstract int GetMemberCount(int memberRankId);

        /// <summary>
        /// UpdateMemberRanks, UpdateAgentPriceTemplets and UpdateMemberPriceTemplets take an
        /// untyped IDictionary, so the key and value types are not checked at compile time.
        /// </summary>
        public abstract int UpdateMemberRanks(IDictionary memberRankList);

        public abstract bool SetMemberRank(int userId, int rankId);

        public abstract AgentialRankInfo GetAgentialRank(int rankId);

        public abstract int UpdateAgentPriceTemplets(IDictionary priceTempletList);

        public abstract int UpdateMemberPriceTemplets(IDictionary priceTempletList);

        public abstract AccountSummaryInfo GetAccountSummary(int userId);

        /// <summary>
        /// dbTran defaults to null, so callers may omit it; when it is given, the transaction comes
        /// from the caller, which lets this insert share it with other writes.
        /// </summary>
        public abstract int InsertBalanceDetail(BalanceDetailsInfo balanceDetail, DbTransaction dbTran = null);

        public abstract int InsertDeduct(DeductRequestInfo deductRequest);

        public abstract RecordTable GetBalanceDetails(int userId, BalanceDetailsQuery query);

        public abstract RecordTable GetBalanceDrawRequests(int userId, BalanceDrawRequestQuery query);

        public abstract RecordTable GetBalanceFreezeDetails(int userId, BalanceFreezeDetailsQuery query);

        public abstract RecordTable GetTakePercentageRecords(int userId, DeductRequestQuery query);

        public abstract int GetCommendUserId(string userName);


        public abstract void RegisterMemberRank(int userId, int userRank);

        static MemberDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        public static MemberDataProvider Instance()
        {
            return _defaultInstance;
        }

        public static MemberDataProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            MemberDataProvider instance = HiCache.Get(dataProvider.Name) as MemberDataProvider;
            if (instance == null)
            {
                instance = DataProviders.Invoke(dataProvider) as MemberDataProvider;
                HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = config.Providers[MemberDataProviderName] as Provider;
            // If DataProviders.CreateInstance yields an object of another type, the as cast leaves
            // _defaultInstance null, and Instance() then returns null.
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as MemberDataProvider;
        }
    }
}
