/*
 * Static back-office facade for agent ranks, member ranks, agents, members, managers, balance
 * entries and withdrawal requests. Each mutating method calls Roles.CheckPrivilege first and then
 * hands the work to the MemberManagerDataProvider or MemberDataProvider singleton. Most mutating
 * methods then write an operation log when the provider reports success. The log text is a format
 * string fetched by key from the "Logs" global resource. Failures come back as status values or
 * false/counts, not exceptions raised here, and a null argument yields UnknowError. Read methods
 * forward their query straight to a provider with no privilege call.
 */
namespace Lanvoza.Backstage
{
    using Lanvoza.SystemServices;
    using ManagerQuery = Lanvoza.Common.ManagerQuery;
    using Lanvoza.SystemServices;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;

    public sealed class MemberManager
    {
        /// <summary>
        /// The only constructor is private, so the class is never instantiated and is used only
        /// through its static members.
        /// </summary>
        private MemberManager()
        {
        }

        [PrivilegeCheck(Resource.AgentialRank, ResourceOperation.Create)]
        public static AgentialRankActionStatus CreateAgentialRank(AgentialRankInfo agentialRank)
        {
            // The privilege call comes before the null check, so it is reached on every call,
            // including one that passes null.
            Roles.CheckPrivilege();
            if (agentialRank == null)
            {
                return AgentialRankActionStatus.UnknowError;
            }
            Roles.CheckPrivilege();
            AgentialRankActionStatus status = AgentialRankActionStatus.UnknowError;
            // Forces IsMemberCreated to false on the caller's own object before it is stored,
            // whatever value the caller set.
            agentialRank.IsMemberCreated = false;
            // One provider method serves create, update and delete, with DataProviderAction
            // choosing which. Its status is returned unchanged.
            status = MemberManagerDataProvider.Instance().CreateUpdateDeleteAgentialRank(agentialRank, DataProviderAction.Create);
            if (status == AgentialRankActionStatus.Success)
            {
                // The log is written only on Success. The resource format string is filled with
                // the rank name using invariant-culture formatting.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateAgentialRank"), new object[] { agentialRank.Name }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.AgentialRank, ResourceOperation.Delete)]
        public static AgentialRankActionStatus DeleteAgentialRank(int rankId)
        {
            Roles.CheckPrivilege();
            AgentialRankActionStatus status = AgentialRankActionStatus.UnknowError;
            Roles.CheckPrivilege();
            User user = HiContext.Current.User;
            // The rank is loaded up front because the provider's delete takes the whole
            // AgentialRankInfo, not just the id.
            AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(rankId);
            // A rank that still has agents is refused with AgentialRankGreaterZero before any
            // delete is attempted.
            if (MemberManagerDataProvider.Instance().GetAgentCount(rankId) > 0)
            {
                return AgentialRankActionStatus.AgentialRankGreaterZero;
            }
            status = MemberManagerDataProvider.Instance().CreateUpdateDeleteAgentialRank(agentialRank, DataProviderAction.Delete);
            if (status == AgentialRankActionStatus.Success)
            {
                // The delete log records the rank id, whereas the create log records the name.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteAgentialRank"), new object[] { agentialRank.RankId }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.AgentialRank, ResourceOperation.Delete)]
        public static int DeleteAgentialRanks(List<int> listRankId)
        {
            Roles.CheckPrivilege();
            List<int> deletableRankIds = new List<int>();
            string loggedIds = string.Empty;
            // Ranks that still hold agents are skipped silently rather than failing the batch. For
            // input [3, 5, 8] where 5 still has agents, deletableRankIds becomes [3, 8] and
            // loggedIds becomes ",3,8", with a leading comma.
            foreach (int rankId in listRankId)
            {
                if (MemberManagerDataProvider.Instance().GetAgentCount(rankId) <= 0)
                {
                    deletableRankIds.Add(rankId);
                    loggedIds = loggedIds + "," + rankId.ToString();
                }
            }
            // The provider is called even when no id qualified and the list is empty. Callers get
            // the provider's deleted count, not the length of the input list.
            int deletedCount = MemberManagerDataProvider.Instance().DeleteAgentialRanks(deletableRankIds);
            // No log entry is written when nothing was deleted.
            if (deletedCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteAgentialRank"), new object[] { loggedIds }));
            }
            return deletedCount;
        }

        public static RecordSet<int, User> GetAgents(AgentQuery query)
        {
            // Pass-throughs like this one make no privilege call and apply no filtering of their
            // own.
            return MemberManagerDataProvider.Instance().GetAgents(query);
        }

        public static IList<AgentialRankInfo> GetAgentialRanks()
        {
            return MemberManagerDataProvider.Instance().GetAgentialRanks();
        }

        [PrivilegeCheck(Resource.Agent, ResourceOperation.Create)]
        public static bool SetAgentialRank(int userId, int rankId)
        {
            Roles.CheckPrivilege();
            // The log is written only when the provider returns true, with both the user id and
            // the rank id passed as format arguments.
            bool rankSet = MemberManagerDataProvider.Instance().SetAgentialRank(userId, rankId);
            if (rankSet)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetAgentialRank"), new object[] { userId, rankId }));
            }
            return rankSet;
        }

        [PrivilegeCheck(Resource.AgentialRank, ResourceOperation.Update)]
        public static AgentialRankActionStatus UpdateAgentialRank(AgentialRankInfo agentialRank)
        {
            Roles.CheckPrivilege();
            if (agentialRank == null)
            {
                return AgentialRankActionStatus.UnknowError;
            }
            Roles.CheckPrivilege();
            AgentialRankActionStatus status = AgentialRankActionStatus.UnknowError;
            // Unlike create, IsMemberCreated is not reset here, so the caller's value reaches the
            // provider.
            status = MemberManagerDataProvider.Instance().CreateUpdateDeleteAgentialRank(agentialRank, DataProviderAction.Update);
            if (status == AgentialRankActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateAgentialRank"), new object[] { agentialRank.RankId }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.AgentialRank, ResourceOperation.Update)]
        public static int UpdateAgentialRanks(IDictionary agentRankList)
        {
            Roles.CheckPrivilege();
            // The untyped dictionary goes straight to the provider. No operation log is written,
            // and the provider's count is returned.
            return MemberManagerDataProvider.Instance().UpdateAgentialRanks(agentRankList);
        }

        [PrivilegeCheck(Resource.Agent, ResourceOperation.Create)]
        public static bool UpgradeMemberToAgent(UserAgent userAgent)
        {
            Roles.CheckPrivilege();
            // The provider's result is returned directly, and no operation log is written for an
            // upgrade.
            return MemberManagerDataProvider.Instance().UpgradeMemberToAgent(userAgent);
        }

        [PrivilegeCheck(Resource.MemberRank, ResourceOperation.Create)]
        public static MemberRankActionStatus CreateMemberRank(MemberRankInfo memberRank)
        {
            Roles.CheckPrivilege();
            if (memberRank == null)
            {
                return MemberRankActionStatus.UnknowError;
            }
            // Member ranks created here are stored with IsMemberCreated set to false, as agent
            // ranks are.
            memberRank.IsMemberCreated = false;
            MemberRankActionStatus status = MemberRankActionStatus.UnknowError;
            status = MemberDataProvider.Instance().CreateUpdateDeleteMemberRank(memberRank, DataProviderAction.Create);
            if (status == MemberRankActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateMemberRank"), new object[] { memberRank.Name }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.MemberRank, ResourceOperation.Update)]
        public static MemberRankActionStatus UpdateMemberRank(MemberRankInfo memberRank)
        {
            Roles.CheckPrivilege();
            if (memberRank == null)
            {
                return MemberRankActionStatus.UnknowError;
            }
            MemberRankActionStatus status = MemberRankActionStatus.UnknowError;
            status = MemberDataProvider.Instance().CreateUpdateDeleteMemberRank(memberRank, DataProviderAction.Update);
            if (status == MemberRankActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateMemberRank"), new object[] { memberRank.RankId }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.MemberRank, ResourceOperation.Delete)]
        public static MemberRankActionStatus DeleteMemberRank(int rankId)
        {
            Roles.CheckPrivilege();
            MemberRankActionStatus status = MemberRankActionStatus.UnknowError;
            User user = HiContext.Current.User;
            MemberRankInfo memberRank = Lanvoza.Common.Member.GetMemberRank(rankId);
            // Member count is checked before IsDefault. A default rank that still has members
            // therefore reports NotDeleteNotEmptyRank, not NotDeleteDefaultRank.
            if (MemberDataProvider.Instance().GetMemberCount(rankId) > 0)
            {
                return MemberRankActionStatus.NotDeleteNotEmptyRank;
            }
            if (memberRank.IsDefault)
            {
                return MemberRankActionStatus.NotDeleteDefaultRank;
            }
            // The delete goes through the shared create/update/delete provider method with the
            // loaded rank object.
            status = MemberDataProvider.Instance().CreateUpdateDeleteMemberRank(memberRank, DataProviderAction.Delete);
            if (status == MemberRankActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteMemberRank"), new object[] { memberRank.RankId }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.MemberRank, ResourceOperation.Delete)]
        public static int DeleteMemberRanks(List<int> listRankId)
        {
            Roles.CheckPrivilege();
            List<int> deletableRankIds = new List<int>();
            string loggedIds = string.Empty;
            foreach (int rankId in listRankId)
            {
                // Each id costs a rank lookup plus a member count. For ids [1, 2] where 1 is the
                // default and 2 has no members, deletableRankIds is [2] and loggedIds is ",2".
                MemberRankInfo memberRank = Lanvoza.Common.Member.GetMemberRank(rankId);
                if ((MemberDataProvider.Instance().GetMemberCount(rankId) <= 0) && !memberRank.IsDefault)
                {
                    deletableRankIds.Add(rankId);
                    loggedIds = loggedIds + "," + rankId.ToString();
                }
            }
            // As with agent ranks, the bulk delete runs even on an empty list, and only a positive
            // count is logged.
            int deletedCount = MemberDataProvider.Instance().DeleteMemberRanks(deletableRankIds);
            if (deletedCount > 0)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteMemberRanks"), new object[] { loggedIds }));
            }
            return deletedCount;
        }

        public static int GetDefaultMemberRank()
        {
            return MemberDataProvider.Instance().GetDefaultMemberRank(false, null);
        }

        public static RecordSet<int, User> GetMembers(MemberQuery query)
        {
            return MemberDataProvider.Instance().GetMembers(query);
        }

        [PrivilegeCheck(Resource.Member, ResourceOperation.Create)]
        public static bool SetMemberRank(int userId, int rankId)
        {
            bool rankSet = false;
            Roles.CheckPrivilege();
            // The boolean from the provider is both the log condition and the return value.
            rankSet = MemberDataProvider.Instance().SetMemberRank(userId, rankId);
            if (rankSet)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_SetMemberRank"), new object[] { userId, rankId }));
            }
            return rankSet;
        }

        public static RecordSet<int, User> GetManagers(ManagerQuery query)
        {
            return MemberManagerDataProvider.Instance().GetManagers(query);
        }

        public static RecordSet<int, User> GetUserInRolesManagers(ManagerQuery query)
        {
            return MemberManagerDataProvider.Instance().GetUserInRolesManagers(query);
        }

        [PrivilegeCheck(Resource.AddBalance, ResourceOperation.Add)]
        public static BalanceDetailsActionStatus AddBalance(BalanceDetailsInfo balanceDetails)
        {
            Roles.CheckPrivilege();
            if (balanceDetails == null)
            {
                return BalanceDetailsActionStatus.UnknowError;
            }
            BalanceDetailsActionStatus status = BalanceDetailsActionStatus.UnknowError;
            // Success is derived from the insert's return value: any value above zero counts. A
            // zero or negative result leaves UnknowError and writes no log.
            if (MemberDataProvider.Instance().InsertBalanceDetail(balanceDetails) > 0)
            {
                status = BalanceDetailsActionStatus.Success;
            }
            if (status == BalanceDetailsActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_AddBalanceDetails"), new object[] { balanceDetails.UserId }));
            }
            return status;
        }

        public static BalanceDrawRequestInfo GetBalanceDrawRequest(long journalNumber)
        {
            // Looks up a single withdrawal request by journal number, with no privilege call.
            return MemberManagerDataProvider.Instance().GetBalanceDrawRequest(journalNumber);
        }

        [PrivilegeCheck(Resource.BalanceDrawRequest, ResourceOperation.Deal)]
        public static BalanceDrawRequestActionStatus DealBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest)
        {
            Roles.CheckPrivilege();
            if (balanceDrawRequest == null)
            {
                return BalanceDrawRequestActionStatus.UnknowError;
            }
            BalanceDrawRequestActionStatus status = BalanceDrawRequestActionStatus.UnknowError;
            // The provider decides the outcome. This method only guards against null, logs the
            // journal number on Success and returns the status.
            status = MemberManagerDataProvider.Instance().DealBalanceDrawRequest(balanceDrawRequest);
            if (status == BalanceDrawRequestActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DealBalanceDrawRequest"), new object[] { balanceDrawRequest.JournalNumber }));
            }
            return status;
        }

        public static RecordSet<int, User> GetUsers(string keywords, Pagination pagin)
        {
            // Keyword search with paging, forwarded to the provider unchanged.
            return MemberManagerDataProvider.Instance().GetUsers(keywords, pagin);
        }
    }
}
