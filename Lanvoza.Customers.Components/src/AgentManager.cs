/*
 * Manages agent ranks and agents. An agent rank is a UserRankInfo flagged IsAgentRank, and
 * GetAgentialRank is the gate that both delete and upgrade pass through. Rank reads go through
 * CoreDataProvider, while rank writes go through CustomerDataProvider. Upgrading a member runs in
 * a fixed order: check the target rank, reload the stored user, write the upgrade, and only then
 * switch the login roles from Member to Agent.
 */
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 代理商管理：代理商等级、代理商查询、会员升级为代理商、代理商站点
    /// </summary>
    public static class AgentManager
    {
        /// <summary>
        /// 代理商等级（会员等级或者没有该等级时为 null）
        /// </summary>
        public static UserRankInfo GetAgentialRank(int rankId)
        {
            UserRankInfo userRank = CoreDataProvider.Instance().GetUserRank(rankId);
            // A rank that exists but is not flagged as an agent rank is treated exactly like a
            // missing one.
            if (userRank == null || !userRank.IsAgentRank)
            {
                return null;
            }
            return userRank;
        }

        public static IList<UserRankInfo> GetAgentialRanks()
        {
            UserRankQuery query = new UserRankQuery();
            query.IsAgentRank = true;
            query.IsMemberCreated = false;
            return CoreDataProvider.Instance().GetUserRanks(query);
        }

        public static bool CreateAgentialRank(UserRankInfo agentialRank)
        {
            if (agentialRank == null)
            {
                return false;
            }
            // Overrides whatever the caller set and changes the passed object itself: the rank is
            // always saved as an agent rank with no member creator.
            agentialRank.IsAgentRank = true;
            agentialRank.IsMemberCreated = false;
            agentialRank.CreatorUserId = null;
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(agentialRank, null, DataProviderAction.Create);
        }

        /// <summary>
        /// 修改代理商等级的名称、描述、积分和默认标志
        /// </summary>
        public static bool UpdateAgentialRankInfo(UserRankInfo agentialRank)
        {
            if (agentialRank == null)
            {
                return false;
            }
            return CustomerDataProvider.Instance().UpdateUserRankInfo(agentialRank);
        }

        /// <summary>
        /// 修改代理商等级（有 categoryId 时为该分类）的价格设置，并按价格设置重算 categoryId 下（为空则为全部）商品的等级价
        /// </summary>
        public static bool UpdateAgentialRank(UserRankInfo agentialRank, int? categoryId)
        {
            if (agentialRank == null)
            {
                return false;
            }
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(agentialRank, categoryId, DataProviderAction.Update);
        }

        /// <summary>
        /// 删除代理商等级：还有代理商的等级不能删除
        /// </summary>
        public static bool DeleteAgentialRank(int rankId)
        {
            UserRankInfo agentialRank = AgentManager.GetAgentialRank(rankId);
            // Refused when the id is not an agent rank or any user still holds it. Because of
            // short-circuit evaluation, the count query runs only after the rank check succeeds.
            if (agentialRank == null || CustomerDataProvider.Instance().GetMemberCount(rankId) > 0)
            {
                return false;
            }
            return CustomerDataProvider.Instance().CreateUpdateDeleteUserRank(agentialRank, null, DataProviderAction.Delete);
        }

        /// <summary>
        /// 批量删除代理商等级，跳过还有代理商的等级；返回删除的个数
        /// </summary>
        public static int DeleteAgentialRanks(List<int> listRankId)
        {
            List<int> list = new List<int>();
            foreach (int rankId in listRankId)
            {
                // Ids that fail either check are skipped without notice; an id repeated in the
                // input passes twice and appears twice in the list.
                if (AgentManager.GetAgentialRank(rankId) != null && CustomerDataProvider.Instance().GetMemberCount(rankId) <= 0)
                {
                    list.Add(rankId);
                }
            }
            // An empty input, or one where every id was skipped, returns 0 without calling
            // DeleteUserRanks.
            if (list.Count == 0)
            {
                return 0;
            }
            return CoreDataProvider.Instance().DeleteUserRanks(list);
        }

        /// <summary>
        /// 分页查询代理商
        /// </summary>
        public static DbQueryResult GetAgents(UserSearchQuery query)
        {
            // Sets the flag on the caller's query object, so it stays set after the call.
            query.IsAgentSearch = true;
            return CustomerDataProvider.Instance().GetAgents(query);
        }

        /// <summary>
        /// 把会员升级为代理商：user 给出会员 ID、代理商等级和站点到期时间。已是代理商或者不是会员的不能升级
        /// </summary>
        public static bool UpgradeMemberToAgent(User user)
        {
            // The argument is only a carrier: UserId picks the member, UserRank names the target
            // rank (which must be an agent rank), and Settings.Expires supplies the site end time.
            if (user == null || !user.UserRank.HasValue || user.Settings == null || AgentManager.GetAgentialRank(user.UserRank.Value) == null)
            {
                return false;
            }
            User member = Users.GetUser(user.UserId, false);
            // Status is judged from the stored record, not from the argument, so flags set on the
            // passed user have no effect.
            if (member == null || member.IsAgent || !member.IsMember)
            {
                return false;
            }
            if (!CustomerDataProvider.Instance().UpgradeMemberToAgent(user.UserId, user.UserRank.Value, user.Settings.Expires))
            {
                return false;
            }
            // Roles change only after the provider reports success, so a failed write leaves them
            // as they were. The username comes from the reloaded record.
            Roles.RemoveUserFromRole(member.Username, Roles.Member);
            Roles.AddUserToRole(member.Username, Roles.Agent);
            return true;
        }

        /// <summary>
        /// 独立域名是否已被别的代理商使用
        /// </summary>
        public static bool IsExitSitUrl(string siteUrl, int userId)
        {
            if (string.IsNullOrEmpty(siteUrl))
            {
                return false;
            }
            // Whitespace-only input passes the empty check and is trimmed to an empty string
            // before the query; " x " is sent as "x".
            return CustomerDataProvider.Instance().IsExitSitUrl(siteUrl.Trim(), userId);
        }

        /// <summary>
        /// 代理商可以使用的模板换成 themes
        /// </summary>
        public static void AgentThemesSet(int userId, IList<string> themes)
        {
            CustomerDataProvider.Instance().AgentThemesSet(userId, themes);
        }

        /// <summary>
        /// 代理商是否可以使用该模板
        /// </summary>
        public static bool IsAgentThemeSet(int userId, string themeName)
        {
            return CustomerDataProvider.Instance().IsAgentThemeSet(userId, themeName);
        }
    }
}
