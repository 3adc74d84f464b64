/*
 * Stores and reads backstage member data (agential ranks, agents, managers, users and balance draw
 * requests) in a SQL database through the DataHelperProvider held in dataHelper. Each method
 * builds its own command from dataHelper.Database, binds parameters, runs it and maps the result.
 * Stored procedures that change data report their outcome through an output "Status" parameter,
 * which is read after execution. Paged listings read a first result set of user rows, then an
 * optional second set whose first column holds the total count. Batch methods reuse one command
 * and rebind its parameters for each item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Lanvoza.Backstage;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using ManagerQuery = Lanvoza.Common.ManagerQuery;
using Lanvoza.SystemServices;
using Lanvoza.SqlCommonDataProvider;

namespace Lanvoza.SqlBackstageDataProvider
{
    public class MemberManager : MemberManagerDataProvider
    {
        /// <summary>
        /// Set only by the constructors and used by every method to reach the database, so the
        /// provider choice made at construction applies to all calls.
        /// </summary>
        private Lanvoza.Common.DataHelperProvider dataHelper;

        public Lanvoza.Common.DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }
        public MemberManager()
        {
            this.dataHelper = new Lanvoza.SqlCommonDataProvider.SqlDataHelper();
        }
        /// <summary>
        /// providerName is passed unchanged to SqlDataHelper, which picks the database to use; the
        /// parameterless constructor leaves that choice to SqlDataHelper's defaults.
        /// </summary>
        public MemberManager(string providerName)
        {
            this.dataHelper = new Lanvoza.SqlCommonDataProvider.SqlDataHelper(providerName);

        }
        /// <summary>
        /// One stored procedure serves create, update and delete, with the action sent as its
        /// integer value. A null rank returns UnknowError without any database call.
        /// </summary>
        public override AgentialRankActionStatus CreateUpdateDeleteAgentialRank(AgentialRankInfo agentialRank, DataProviderAction action)
        {
            if (agentialRank == null)
            {
                return AgentialRankActionStatus.UnknowError;
            }
            DbCommand deleteCommand = this.dataHelper.Database.GetStoredProcCommand("spb_AgentialRank_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(deleteCommand, "Action", DbType.Int32, (int)action);
            this.dataHelper.Database.AddOutParameter(deleteCommand, "Status", DbType.Int32, 4);
            // RankId is sent for Update and Delete only. For Create the procedure works without
            // it.
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(deleteCommand, "RankId", DbType.Int32, agentialRank.RankId);
            }
            // Delete sends only Action and RankId; Create and Update also send the six descriptive
            // fields. For example, an Update sends eight input parameters, Action, RankId and
            // these six.
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(deleteCommand, "Name", DbType.String, agentialRank.Name);
                this.dataHelper.Database.AddInParameter(deleteCommand, "Description", DbType.String, agentialRank.Description);
                this.dataHelper.Database.AddInParameter(deleteCommand, "NumberOfAgentialRanks", DbType.Int32, agentialRank.NumberOfAgentialRanks);
                this.dataHelper.Database.AddInParameter(deleteCommand, "NumberOfMemberRanks", DbType.Int32, agentialRank.NumberOfMemberRanks);
                this.dataHelper.Database.AddInParameter(deleteCommand, "NumberOfPriceTemplets", DbType.Int32, agentialRank.NumberOfPriceTemplets);
                this.dataHelper.Database.AddInParameter(deleteCommand, "DiscountRate", DbType.Currency, agentialRank.DiscountRate);
            }
            this.dataHelper.Database.ExecuteNonQuery(deleteCommand);
            // The procedure's integer Status is cast straight to AgentialRankActionStatus, so its
            // meaning follows the enum's numbering.
            return (AgentialRankActionStatus)this.dataHelper.Database.GetParameterValue(deleteCommand, "Status");
        }

        /// <summary>
        /// Runs one DELETE per id with a single reused command. An empty list executes nothing and
        /// returns 0.
        /// </summary>
        public override int DeleteAgentialRanks(List<int> listRankId)
        {
            int n = 0;
            DbCommand deleteCommand = DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_AgentialRanks WHERE RankId=@RankId");
            // Declared once without a value; each loop pass sets RankId before executing.
            dataHelper.Database.AddInParameter(deleteCommand, "RankId", DbType.Int32);
            foreach (int rankId in listRankId)
            {
                dataHelper.Database.SetParameterValue(deleteCommand, "RankId", rankId);
                dataHelper.Database.ExecuteNonQuery(deleteCommand);
                // Counts statements run, not rows removed: an id with no matching row still adds
                // one. An exception on any id ends the method before a count is returned.
                n++;
            }
            return n;
        }

        public override IList<AgentialRankInfo> GetAgentialRanks()
        {
            IList<AgentialRankInfo> lstagentialRanks = new List<AgentialRankInfo>();
            // Only ranks with IsMemberCreated false are listed; with no such rows the returned
            // list is empty, never null.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_AgentialRanks WHERE  IsMemberCreated = @IsMemberCreated");
            dataHelper.Database.AddInParameter(cmd, "IsMemberCreated", DbType.Boolean, false);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                AgentialRankInfo lstNews = null;
                while (reader.Read())
                {
                    lstNews = DataMapper.PopupAgentRank(reader);
                    lstagentialRanks.Add(lstNews);
                }
            }

            return lstagentialRanks;
        }

        /// <summary>
        /// Pages agents through spb_Users_Get: PageIndex and PageSize choose the page, and
        /// SqlGenerator.BuildAgentQuery turns the query into the filter text sent as sqlPopulate.
        /// </summary>
        public override RecordSet<int, User> GetAgents(AgentQuery query)
        {
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_Users_Get");
            RecordSet<int, User> result = new RecordSet<int, User>();

            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.PageSize);
            dataHelper.Database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildAgentQuery(query,dataHelper));
            dataHelper.Database.AddInParameter(cmd, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    // Rows are keyed by hi_UserId, converted with the invariant culture; a user id
                    // that appears twice in the result makes Dictionary.Add throw.
                    result.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), CoreServiceDataProvider.hi_PopulateUserFromIDataReader(reader, false));
                }

                // NextResult runs even when IsCount is false, but the count is read only when it
                // is true; otherwise TotalRecords keeps its default.
                if (reader.NextResult() && query.IsCount)
                {
                    reader.Read();
                    result.TotalRecords = (int)reader[0];
                }
                reader.Close();
            }

            return result;
        }

        /// <summary>
        /// Keys are user ids and values are rank ids, both unboxed as int, so an entry holding
        /// another type throws InvalidCastException.
        /// </summary>
        public override int UpdateAgentialRanks(IDictionary agentRankList)
        {
            int n = 0;
            DbCommand updateCommand = DataHelper.Database.GetSqlStringCommand("Update Lanvoza_Agents Set AgentRank = @AgentRank WHERE UserId = @UserId");
            dataHelper.Database.AddInParameter(updateCommand, "UserId", DbType.Int32);
            dataHelper.Database.AddInParameter(updateCommand, "AgentRank", DbType.Int32);
            foreach (DictionaryEntry entry in agentRankList)
            {
                dataHelper.Database.SetParameterValue(updateCommand, "UserId", (int)entry.Key);
                dataHelper.Database.SetParameterValue(updateCommand, "AgentRank", (int)entry.Value);
                dataHelper.Database.ExecuteNonQuery(updateCommand);
                // The return value counts entries processed, not rows changed; a user id with no
                // Lanvoza_Agents row still counts.
                n++;
            }
            return n;
        }

        /// <summary>
        /// Counts users whose AgentRank equals the id by querying the full-user view;
        /// ExecuteScalar's result is unboxed as int.
        /// </summary>
        public override int GetAgentCount(int agentialRankId)
        {
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(hi_UserId) FROM vw_Users_FullUser WHERE AgentRank = @AgentRank");
            dataHelper.Database.AddInParameter(cmd, "AgentRank", DbType.Int32, agentialRankId);
            return (int)dataHelper.Database.ExecuteScalar(cmd);
        }

        public override bool SetAgentialRank(int userId, int rankId)
        {
            DbCommand updateCommand = DataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Agents SET AgentRank = @AgentRank WHERE UserId = @UserId");
            dataHelper.Database.AddInParameter(updateCommand, "AgentRank", DbType.Int32, rankId);
            dataHelper.Database.AddInParameter(updateCommand, "UserId", DbType.Int32, userId);
            // True only when exactly one row changed; a user with no Lanvoza_Agents row yields
            // false.
            return (1 == dataHelper.Database.ExecuteNonQuery(updateCommand));
        }

        /// <summary>
        /// Runs spb_UpgradeMemberToAgent and returns true only when its Status output is 0.
        /// </summary>
        public override bool UpgradeMemberToAgent(UserAgent userAgent)
        {
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_UpgradeMemberToAgent");
            dataHelper.Database.AddInParameter(cmd, "UserId", DbType.Int32, userAgent.UserId);
            // A missing TempletId is sent as 0.
            dataHelper.Database.AddInParameter(cmd, "TempletId", DbType.Int32, userAgent.TempletId.HasValue ? userAgent.TempletId.Value : 0);
            // AgentRank is read through Nullable.Value, so a null AgentRank throws
            // InvalidOperationException before anything is executed.
            dataHelper.Database.AddInParameter(cmd, "AgentRank", DbType.Int32, userAgent.AgentRank.Value);
            dataHelper.Database.AddInParameter(cmd, "Expires", DbType.DateTime, userAgent.Expires);
            dataHelper.Database.AddInParameter(cmd, "IsUrlBindApproved", DbType.Boolean, userAgent.IsUrlBindApproved);
            dataHelper.Database.AddOutParameter(cmd, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(cmd);
            return ((int)dataHelper.Database.GetParameterValue(cmd, "Status") == 0);
        }

        /// <summary>
        /// Follows the same path as GetAgents; only the filter text differs, built by
        /// SqlGenerator.BuildManagerQuery.
        /// </summary>
        public override RecordSet<int, User> GetManagers(ManagerQuery query)
        {
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_Users_Get");
            RecordSet<int, User> result = new RecordSet<int, User>();

            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.PageSize);
            dataHelper.Database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildManagerQuery(query,dataHelper));
            dataHelper.Database.AddInParameter(cmd, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    result.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), CoreServiceDataProvider.hi_PopulateUserFromIDataReader(reader, false));
                }

                if (reader.NextResult() && query.IsCount)
                {
                    reader.Read();
                    result.TotalRecords = (int)reader[0];
                }
                reader.Close();
            }

            return result;
        }

        /// <summary>
        /// 获得管理员信息
        /// </summary>
        public override RecordSet<int, User> GetUserInRolesManagers(ManagerQuery query)
        {
            // Same procedure and paging as GetManagers, with the filter built by
            // SqlGenerator.BuildUserInRoleManagerQuery.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_Users_Get");
            RecordSet<int, User> result = new RecordSet<int, User>();

            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.PageSize);
            dataHelper.Database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildUserInRoleManagerQuery(query,dataHelper));
            dataHelper.Database.AddInParameter(cmd, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    result.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), CoreServiceDataProvider.hi_PopulateUserFromIDataReader(reader, false));
                }

                if (reader.NextResult() && query.IsCount)
                {
                    reader.Read();
                    result.TotalRecords = (int)reader[0];
                }
                reader.Close();
            }

            return result;
        }       

        /// <summary>
        /// Uses a different procedure, spb_Get_Users, and sends no SearchText: keywords reach the
        /// database only through the filter text that SqlGenerator.BuildUserQuery builds.
        /// </summary>
        public override RecordSet<int, User> GetUsers(string keywords, Pagination pagin)
        {
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_Get_Users");
            RecordSet<int, User> result = new RecordSet<int, User>();
            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, pagin.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, pagin.PageSize);
            dataHelper.Database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildUserQuery(keywords, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    result.RecordDictionary.Add(Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), CoreServiceDataProvider.hi_PopulateUserFromIDataReader(reader, false));
                }

                // Unlike the other listings, the total is read whenever a second result set
                // exists, with no IsCount check.
                if (reader.NextResult())
                {
                    reader.Read();
                    result.TotalRecords = (int)reader[0];
                }
                reader.Close();
            }

            return result;
        }

        /// <summary>
        /// Returns null when no row matches the journal number; when a row is found, only that
        /// first row is mapped.
        /// </summary>
        public override BalanceDrawRequestInfo GetBalanceDrawRequest(long journalNumber)
        {
            BalanceDrawRequestInfo balanceDrawRequest = null;
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_BalanceDrawRequest WHERE JournalNumber = @JournalNumber");
            dataHelper.Database.AddInParameter(cmd, "JournalNumber", DbType.Int64, journalNumber);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    balanceDrawRequest = DataMapper.PopupBalanceDrawRequest(reader);
                }
            }
            return balanceDrawRequest;
        }

        /// <summary>
        /// Sends the journal number, the new RequestStatus as an int and the VerifyCode to
        /// spb_BalanceDrawRequest_Update. A null request returns UnknowError without touching the
        /// database.
        /// </summary>
        public override BalanceDrawRequestActionStatus DealBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest)
        {
            if (balanceDrawRequest == null)
            {
                return BalanceDrawRequestActionStatus.UnknowError;
            }
            DbCommand updateCommand = this.dataHelper.Database.GetStoredProcCommand("spb_BalanceDrawRequest_Update");
            this.dataHelper.Database.AddOutParameter(updateCommand, "Status", DbType.Int32, 4);
            this.dataHelper.Database.AddInParameter(updateCommand, "JournalNumber", DbType.Int64, balanceDrawRequest.JournalNumber);
            this.dataHelper.Database.AddInParameter(updateCommand, "RequestStatus", DbType.Int32, (int)balanceDrawRequest.RequestStatus);
            this.dataHelper.Database.AddInParameter(updateCommand, "VerifyCode", DbType.String, balanceDrawRequest.VerifyCode);
            this.dataHelper.Database.ExecuteNonQuery(updateCommand);
            // The Status output is cast to BalanceDrawRequestActionStatus, so callers see the
            // procedure's code through that enum.
            return (BalanceDrawRequestActionStatus)this.dataHelper.Database.GetParameterValue(updateCommand, "Status");
        }

    }
}
