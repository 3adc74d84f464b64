/*
 * Manages an agent's member ranks, together with balance transfers to members and per-rank product
 * prices. Create and update stamp the rank with the current context user and fixed flags before
 * storing it. Delete refuses ranks that still have members or are the default. Storage is split
 * across AgentDataProvider, CustomerDataProvider and PriceDataProvider, each reached through its
 * Instance().
 */
using Lanvoza.Commodities.Components;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using System.Collections.Generic;

namespace Lanvoza.Agents.Components
{
	public sealed class AgentMemberManage
	{
		/// <summary>
		/// For "CostPrice" the check is decided locally: "-" is rejected, "*" needs a value of at
		/// least 1, "/" needs a value of at most 1, and every other operation is accepted. For
		/// example, "*" with 0.8 gives false, "*" with 1.2 gives true, and "/" with 2 gives false.
		/// </summary>
		public static bool VilatKidMemberRankPrice(int agnetRankId, string priceType, string priceOperations, decimal PriceValue)
		{
            if (priceType == "CostPrice")
            {
                if (priceOperations == "-")
                { return false; }
                else if (priceOperations == "*" && PriceValue < 1)
                { return false; }
                else if (priceOperations == "/" && PriceValue > 1)
                { return false; }
                return true;
            }
		    // Any price type other than "CostPrice" is judged by the provider.
		    return AgentDataProvider.Instance().VilatKidMemberRankPrice(agnetRankId, priceType, priceOperations, PriceValue);
		}

        // 增加一登记会员
        public static bool CreateMemberRank(UserRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return false;
            }
            // Mutates the caller's object: it is flagged as member-created, owned by the current
            // context user (which must be set) and marked as not an agent rank.
            memberRank.IsMemberCreated = true;
            memberRank.CreatorUserId = HiContext.Current.User.UserId;
            memberRank.IsAgentRank = false;
            return AgentDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank,DataProviderAction.Create);
        }

        // 更新一登记会员
        public static bool UpdateMemberRank(UserRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return false;
            }
            memberRank.IsMemberCreated = true;
            memberRank.CreatorUserId = HiContext.Current.User.UserId;
            memberRank.IsAgentRank = false;
            // The same stamps are applied on update, so CreatorUserId becomes the user making the
            // change.
            return AgentDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank,DataProviderAction.Update);
        }

        /// <summary>
        /// Applies the same stamps as UpdateMemberRank, but stores through
        /// CustomerDataProvider.UpdateUserRankInfo.
        /// </summary>
        public static bool UpdateUserRankInfo(UserRankInfo memberRank)
        {
            if (null == memberRank)
            {
                return false;
            }
            memberRank.IsMemberCreated = true;
            memberRank.CreatorUserId = HiContext.Current.User.UserId;
            memberRank.IsAgentRank = false;
            return CustomerDataProvider.Instance().UpdateUserRankInfo(memberRank);
        }

        public static bool UpdateDefaultMemberRank(UserRankInfo memberRank)
        {
            return AgentDataProvider.Instance().UpdateDefaultMemberRank(memberRank);
        }


        // 删除一登记会员
        public static MemberRankActionStatus DeleteMemberRank(int rankId)
        {
            // The member count is checked first, so a default rank that still has members reports
            // HaveUsedRank rather than IsDefault.
            if (MemberManager.GetMemberCount(rankId) > 0)
            {
                return MemberRankActionStatus.HaveUsedRank;
            }
            UserRankInfo ranksInfo = Lanvoza.SystemServices.UserRanks.GetUserRank(rankId);
            if (ranksInfo.IsDefault)
            {
                return MemberRankActionStatus.IsDefault;
            }
            if (CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(ranksInfo, null, DataProviderAction.Delete))
            {
                return MemberRankActionStatus.Success;
            }
            return MemberRankActionStatus.UnknowError;
        }

        /// <summary>
        /// Counts the ranks that pass both checks and are sent to delete; the provider's result is
        /// not consulted. For example, ids [3,5,7] where 5 has members and 7 is the default give
        /// one delete and return 1.
        /// </summary>
        public static int DeleteMemberRanks(List<int> listRankId)
        {
            int DeleteDefaultRankCount = 0;
            UserRankInfo userRank;
            foreach (int rankId in listRankId)
            {
                userRank = Lanvoza.SystemServices.UserRanks.GetUserRank(rankId);
                if (MemberManager.GetMemberCount(rankId) <= 0 && !userRank.IsDefault)
                {
                    CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(userRank, null, DataProviderAction.Delete);
                    DeleteDefaultRankCount++;
                }
            }
            return DeleteDefaultRankCount;
        }

        public static int GetAgentDefaultMemberRank(int agentId)
        {
            return CustomerDataProvider.Instance().GetDefaultMemberRank(true, agentId);
        }

        public static bool HasSamePointsRank(int rankId, int point, int? creatorUserId)
        {
            return CustomerDataProvider.Instance().HasSamePointsRank(rankId, point, creatorUserId);
        }

        /// <summary>
        /// 代理商向会员转账
        /// </summary>
        public static bool AgentBalanceToMember(int agentId, int memberId, decimal amount, string remark)
        {
            return AgentDataProvider.Instance().AgentBalanceToMember(agentId, memberId, amount, remark);
        }

        public static DbQueryResult GetProductPriceSettings(int agnetRankId, int rankId, ProductQuery query)
        {
            // A null query returns null rather than an empty result, so callers must check for it.
            if (query == null)
            {
                return null;
            }
            return PriceDataProvider.Instance().GetProductPriceSettings(agnetRankId, rankId, query);
        }

        public static int SaveProductPriceSettings(int rankId, IList<ProductPriceInfo> priceSettings)
        {
            return PriceDataProvider.Instance().SaveProductPriceSettings(rankId, priceSettings);
        }
	}
}
