/*
 * Static facade over the member data provider: every public method fetches
 * MemberDataProvider.Instance() and passes its arguments straight through, returning the
 * provider's result unchanged. The private constructor keeps the class from being instantiated, so
 * callers use only the static members. No state is held between calls.
 */
using System.Collections;
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    /// <summary>
    /// 表示一个会员
    /// </summary>
    public sealed class Member
    {
        /// <summary>
        /// 初始化 Member 类的新实例。
        /// </summary>
        private Member()
        {

        }

        /// <summary>
        /// 获取会员等级
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        public static MemberRankInfo GetMemberRank(int rankId)
        {
            // Pure pass-through; whatever the provider returns for a given rankId reaches the
            // caller as is.
            return MemberDataProvider.Instance().GetMemberRank(rankId);
        }

        /// <summary>
        /// 更新会员折扣。
        /// </summary>
        /// <param name="memberRankList">要更新的会员折扣列表</param>
        public static int UpdateMemberRanks(IDictionary memberRankList)
        {
            // The dictionary goes to the provider untouched, and its int result is returned
            // without any check; the two price-template updates below work the same way.
            return MemberDataProvider.Instance().UpdateMemberRanks(memberRankList);
        }


        /// <summary>
        /// 更新分销商折扣设置
        /// </summary> 
        /// <param name="priceTempletList">要更新的会员折扣列表</param>
        public static int UpdateAgentPriceTemplets(IDictionary priceTempletList)
        {
            return MemberDataProvider.Instance().UpdateAgentPriceTemplets(priceTempletList);
        }

        /// <summary>
        /// 更新会员特价
        /// </summary>
        /// <param name="priceTempletList">要更新的会员折扣列表</param>
        public static int UpdateMemberPriceTemplets(IDictionary priceTempletList)
        {
            return MemberDataProvider.Instance().UpdateMemberPriceTemplets(priceTempletList);
        }

        /// <summary>
        /// 根据分销等级Id获取等级配置信息
        /// </summary>
        /// <param name="rankId"></param>
        /// <returns></returns>
        public static AgentialRankInfo GetAgentialRank(int rankId)
        {
            return MemberDataProvider.Instance().GetAgentialRank(rankId);
        }

        public static int GetCommendUserId(string userName)
        {
            // Returns the provider's int for userName as is; the name is not checked here.
            return MemberDataProvider.Instance().GetCommendUserId(userName);
        }

        public static void RegisterMemberRank(int userId)
        {
            // Two provider calls in order: first the default rank for the false/null pair, then
            // registration of userId with that rank. It is the same default that
            // GetDefaultMemberRank() returns.
            MemberDataProvider.Instance().RegisterMemberRank(userId, MemberDataProvider.Instance().GetDefaultMemberRank(false, null));
        }

        public static int GetDefaultMemberRank()
        {
            // The false/null pair is the counterpart of the true/agentId pair passed by
            // GetAgentDefaultMemberRank.
            return MemberDataProvider.Instance().GetDefaultMemberRank(false, null);
        }


        /// <summary>
        /// 获得指定分销商的默认会员等级
        /// </summary>
        /// <param name="agentId"></param>
        /// <returns></returns>
        public static int GetAgentDefaultMemberRank(int agentId)
        {
            return MemberDataProvider.Instance().GetDefaultMemberRank(true, agentId);
        }

        /// <summary>
        /// 帐户概要数据
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static AccountSummaryInfo GetAccountSummary(int userId)
        {
            return MemberDataProvider.Instance().GetAccountSummary(userId);
        }

        /// <summary>
        /// The three balance queries share one shape: userId plus a query object go to the provider
        /// and come back as a RecordTable.
        /// </summary>
        public static RecordTable GetBalanceDetails(int userId, BalanceDetailsQuery query)
        {
            return MemberDataProvider.Instance().GetBalanceDetails(userId, query);
        }

        public static RecordTable GetBalanceDrawRequests(int userId, BalanceDrawRequestQuery query)
        {
            return MemberDataProvider.Instance().GetBalanceDrawRequests(userId, query);
        }

        public static RecordTable GetBalanceFreezeDetails(int userId, BalanceFreezeDetailsQuery query)
        {
            return MemberDataProvider.Instance().GetBalanceFreezeDetails(userId, query);
        }

        /// <summary>
        /// 获取抽成记录
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static RecordTable GetTakePercentageRecords(int userId, DeductRequestQuery query)
        {
            return MemberDataProvider.Instance().GetTakePercentageRecords(userId, query);
        }

        /// <summary>
        /// 获取所有的会员等级的信息。
        /// </summary>
        /// <returns>会员等级列表</returns>
        public static IList<MemberRankInfo> GetMemberRanks()
        {
            // Same as calling the provider with false and null, the pair also used for the default
            // rank lookup.
            return MemberDataProvider.Instance().GetMemberRanks(false, null);
        }

        public static IList<MemberRankInfo> GetMemberRanks(bool isMemberCreated, int creatorUserId)
        {
            // isMemberCreated and creatorUserId are forwarded as given, unlike the parameterless
            // overload, which passes false and null.
            return MemberDataProvider.Instance().GetMemberRanks(isMemberCreated, creatorUserId);
        }

        


    }
}
