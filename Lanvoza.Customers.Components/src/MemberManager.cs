/*
 * Handles member rank upkeep and member searches by forwarding to CustomerDataProvider and
 * CoreDataProvider. Ranks fall into two groups: the site's own ranks, which are neither agent
 * ranks nor member-created, and ranks an agent creates for its members, which are member-created
 * and have a creator. Every method that takes a UserRankInfo returns false for null without
 * touching the store. Both delete methods first load the rank through GetMemberRank, so unknown
 * IDs and agent ranks are refused before the member count and default flag are checked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Lanvoza.SystemServices;

namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 会员管理
    /// </summary>
    public static class MemberManager
    {
        /// <summary>
        /// 某等级下的会员数
        /// </summary>
        public static int GetMemberCount(int rankId)
        {
            return CustomerDataProvider.Instance().GetMemberCount(rankId);
        }

        /// <summary>
        /// 会员等级（代理商等级或者没有该等级时为 null）
        /// </summary>
        public static UserRankInfo GetMemberRank(int rankId)
        {
            UserRankInfo userRank = CoreDataProvider.Instance().GetUserRank(rankId);
            // Agent ranks share the rank table and are filtered out here, so DeleteMemberRank and
            // DeleteMemberRanks never remove an agent rank.
            if (userRank == null || userRank.IsAgentRank)
            {
                return null;
            }
            return userRank;
        }

        /// <summary>
        /// 站点自己的会员等级
        /// </summary>
        public static IList<UserRankInfo> GetMemberRanks()
        {
            UserRankQuery query = new UserRankQuery();
            // With both flags false, only ranks that are neither agent ranks nor created for an
            // agent's members are returned.
            query.IsAgentRank = false;
            query.IsMemberCreated = false;
            return CoreDataProvider.Instance().GetUserRanks(query);
        }

        /// <summary>
        /// 所有代理商建立的会员等级
        /// </summary>
        public static IList<UserRankInfo> GetAgentMemberRanks()
        {
            UserRankQuery query = new UserRankQuery();
            query.IsAgentRank = false;
            query.IsMemberCreated = true;
            return CoreDataProvider.Instance().GetUserRanks(query);
        }

        /// <summary>
        /// 某代理商建立的会员等级
        /// </summary>
        public static IList<UserRankInfo> GetAgentMemberRanks(int agentId)
        {
            UserRankQuery query = new UserRankQuery();
            query.IsAgentRank = false;
            query.IsMemberCreated = true;
            // Adding the creator narrows the member-created ranks to those of one agent.
            query.CreatorUserId = agentId;
            return CoreDataProvider.Instance().GetUserRanks(query);
        }

        /// <summary>
        /// 添加会员等级；由代理商建立（有创建者）的等级为代理商的会员等级
        /// </summary>
        public static bool CreateMemberRank(UserRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return false;
            }
            memberRank.IsAgentRank = false;
            // A positive creator marks the rank as an agent's member rank. CreatorUserId 7 gives
            // true, while null or 0 gives a site rank.
            memberRank.IsMemberCreated = memberRank.CreatorUserId.HasValue && memberRank.CreatorUserId.Value > 0;
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank, null, DataProviderAction.Create);
        }

        /// <summary>
        /// 为代理商添加其会员的等级
        /// </summary>
        public static bool CreateAgentMemberRank(UserRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return false;
            }
            memberRank.IsAgentRank = false;
            // Unlike CreateMemberRank, the member-created flag is forced on whatever CreatorUserId
            // holds, and the creator is stored as given.
            memberRank.IsMemberCreated = true;
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank, null, DataProviderAction.Create);
        }

        /// <summary>
        /// 修改会员等级的名称、描述、积分和默认标志
        /// </summary>
        public static bool UpdateMemberRankInfo(UserRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return false;
            }
            return CustomerDataProvider.Instance().UpdateUserRankInfo(memberRank);
        }

        /// <summary>
        /// 修改会员等级（有 categoryId 时为该分类）的价格设置，并按价格设置重算 categoryId 下（为空则为全部）商品的等级价
        /// </summary>
        public static bool UpdateMemberRank(UserRankInfo memberRank, int? categoryId)
        {
            if (memberRank == null)
            {
                return false;
            }
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank, categoryId, DataProviderAction.Update);
        }

        /// <summary>
        /// 设为默认等级；同一创建者的其它等级不再是默认等级
        /// </summary>
        public static bool UpdateDefaultMemberRank(UserRankInfo memberRank)
        {
            if (memberRank == null)
            {
                return false;
            }
            // In SqlCustomerDataProvider the Update action first clears the default flag on ranks
            // with the same agent flag, member-created flag and creator. It then writes the price
            // settings held by memberRank, so the object passed must carry the rank's current
            // prices or they are overwritten and product prices recomputed.
            memberRank.IsDefault = true;
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank, null, DataProviderAction.Update);
        }

        /// <summary>
        /// 删除会员等级：还有会员的等级和默认等级不能删除
        /// </summary>
        public static MemberRankActionStatus DeleteMemberRank(int rankId)
        {
            // Checks run in this order: a missing or agent rank gives UnknowError, a rank still
            // holding members gives HaveUsedRank, then a default rank gives IsDefault. A rank that
            // is both used and default reports HaveUsedRank.
            UserRankInfo memberRank = MemberManager.GetMemberRank(rankId);
            if (memberRank == null)
            {
                return MemberRankActionStatus.UnknowError;
            }
            if (CustomerDataProvider.Instance().GetMemberCount(rankId) > 0)
            {
                return MemberRankActionStatus.HaveUsedRank;
            }
            if (memberRank.IsDefault)
            {
                return MemberRankActionStatus.IsDefault;
            }
            // A false result from the delete transaction is also reported as UnknowError.
            if (!CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(memberRank, null, DataProviderAction.Delete))
            {
                return MemberRankActionStatus.UnknowError;
            }
            return MemberRankActionStatus.Success;
        }

        /// <summary>
        /// 批量删除会员等级，跳过还有会员的等级和默认等级；返回删除的个数
        /// </summary>
        public static int DeleteMemberRanks(List<int> listRankId)
        {
            List<int> list = new List<int>();
            // Ranks that fail any check are skipped without notice, so the result can be lower
            // than the number of IDs given. A null list throws when enumerated.
            foreach (int rankId in listRankId)
            {
                UserRankInfo memberRank = MemberManager.GetMemberRank(rankId);
                if (memberRank != null && !memberRank.IsDefault && CustomerDataProvider.Instance().GetMemberCount(rankId) <= 0)
                {
                    list.Add(rankId);
                }
            }
            // Returns 0 without calling the store when nothing qualifies, including when the input
            // list is empty.
            if (list.Count == 0)
            {
                return 0;
            }
            return CoreDataProvider.Instance().DeleteUserRanks(list);
        }

        /// <summary>
        /// 同一创建者（站点）是否已有别的等级使用同样的积分
        /// </summary>
        public static bool HasSamePointsRank(int rankId, int point)
        {
            // Passing no creator compares against ranks whose creator is null or 0, which are the
            // site's own ranks.
            return CustomerDataProvider.Instance().HasSamePointsRank(rankId, point, null);
        }

        /// <summary>
        /// 批量修改会员等级（键为会员 ID，值为等级 ID）；返回修改的个数
        /// </summary>
        public static int UpdateMembersRank(IDictionary memberRankList)
        {
            return CoreDataProvider.Instance().UpdateUserRanks(memberRankList);
        }

        /// <summary>
        /// 批量修改代理商等级（键为代理商 ID，值为代理商等级 ID）；返回修改的个数
        /// </summary>
        public static int UpdateAgentsRank(IDictionary agentRankList)
        {
            return CoreDataProvider.Instance().UpdateUserRanks(agentRankList);
        }

        /// <summary>
        /// 分页查询会员（或按 query 的标志查询代理商）
        /// </summary>
        public static DbQueryResult GetMembers(UserSearchQuery query)
        {
            return CustomerDataProvider.Instance().GetMembers(query);
        }

        /// <summary>
        /// 不分页查询会员的资料（导出、发邮件用）
        /// </summary>
        public static DataTable GetMembersNoPage(UserSearchQuery query)
        {
            return CustomerDataProvider.Instance().GetMembersNoPage(query);
        }
    }
}
