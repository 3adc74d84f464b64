/*
 * Implements the member data provider against SQL Server by building stored-procedure or
 * parameterised SQL commands through the helper created in the constructor, then mapping the
 * readers into domain objects or record tables. Every method goes through the same
 * `dataHelper.Database` object, so the constructor choice decides which connection all calls use.
 * Batch updates reuse one command and reset its parameter values for each entry, while paged
 * lookups read rows from the first result set and, when a count is requested, a total from the
 * second. No call has to come before another, since no method keeps state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.SqlCommonDataProvider
{
    /// <summary>
    /// 会员 SQLServer 数据提供商.
    /// </summary>
    public class Member : MemberDataProvider
    {
        /// <summary>
        /// Holds the data access helper for every command in this class; each constructor assigns
        /// it, so it is never null after construction.
        /// </summary>
        private DataHelperProvider dataHelper = null;

        /// <summary>
        /// 获取数据访问辅助类对象.
        /// </summary>
        public DataHelperProvider DataHelper
        {
            // Exposes the same helper instance the methods use internally, so callers can share
            // its connection settings.
            get { return this.dataHelper; }
        }

        #region 构造函数
        /// <summary>
        /// 创建Member类新的实例.
        /// </summary>
        public Member()
        {
            // Builds a helper with its parameterless constructor, so commands use whatever
            // connection that helper picks by default.
            this.dataHelper = new SqlDataHelper();
        }
        /// <summary>
        /// 创建指定连接的Member类的新实例
        /// </summary>
        /// <param name="providerName">链接名称</param>
        public Member(string providerName)
        {
            // Passes the connection name straight to the helper; every later command in this
            // instance runs against that connection.
            this.dataHelper = new SqlDataHelper(providerName);
        }

        #endregion

        #region 会员等级

        /// <summary>
        /// 新增，修改，或删除会员等级
        /// </summary>
        /// <param name="action">添加或删除会员等级.</param>
        /// <param name="memberRank">要编辑，删除或增加的会员等级.</param>
        /// <returns>操作状态</returns>
        public override MemberRankActionStatus CreateUpdateDeleteMemberRank(MemberRankInfo memberRank, DataProviderAction action)
        {
            // A null rank returns UnknowError before any command is built, so nothing reaches the
            // database.
            if (memberRank == null)
            {
                return MemberRankActionStatus.UnknowError;
            }

            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_MemberRank_CreateUpdateDelete");
            // The enum is sent as its integer value, and the stored procedure branches on it to
            // choose create, update or delete.
            this.dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            // The output parameter is registered before execution so its value can be read back
            // after ExecuteNonQuery; the size 4 matches a 32-bit integer.
            this.dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            // Create is the only action with no RankId, since the rank does not exist yet; Update
            // and Delete both need it to find the row.
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, memberRank.RankId);
            }

            this.dataHelper.Database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, memberRank.IsMemberCreated);

            // CreatorUserId is sent only when the rank is member-created and the nullable id has a
            // value; in every other case the parameter is left out of the call.
            if (memberRank.IsMemberCreated)
            {
                if (memberRank.CreatorUserId != null)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "CreatorUserId", DbType.Int32, memberRank.CreatorUserId.Value);
                }
            }

            // Delete needs only the action, RankId and creator fields, so the descriptive fields
            // are bound only for Create and Update.
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, memberRank.Name);
                this.dataHelper.Database.AddInParameter(dbCommand, "Description", DbType.String, memberRank.Description);
                // With a nullable Point, the lifted comparison `> 0` is already false for null, so
                // the parameter is added only for positive values; zero, negative or null leaves
                // it out.
                if (memberRank.Point > 0 && memberRank.Point != null)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "Point", DbType.Int32, memberRank.Point);
                }

                // Expenditure follows the same rule as Point: it is sent only when positive, and
                // as Currency so it keeps its decimal precision.
                if (memberRank.Expenditure > 0 && memberRank.Expenditure != null)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "Expenditure", DbType.Currency, memberRank.Expenditure);
                }

                if (memberRank.OrderQuantity > 0 && memberRank.OrderQuantity != null)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "OrderQuantity", DbType.Int32, memberRank.OrderQuantity);
                }

                // DiscountRate and IsDefault are always bound for Create and Update, unlike the
                // optional thresholds above.
                this.dataHelper.Database.AddInParameter(dbCommand, "DiscountRate", DbType.Currency, memberRank.DiscountRate);
                this.dataHelper.Database.AddInParameter(dbCommand, "IsDefault", DbType.Boolean, memberRank.IsDefault);
            }

            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
            // The output parameter is read only after execution and cast to the status enum, so
            // the procedure must set Status on every path or the cast receives whatever the
            // parameter holds.
            return (MemberRankActionStatus)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }

        /// <summary>
        /// 删除会员等级
        /// </summary>
        /// <param name="listRankId">要删除的等级id的列表 </param>
        /// <returns>操作成功删除的数量</returns>
        public override int DeleteMemberRanks(List<int> listRankId)
        {
            // Counts loop iterations, not rows affected, so an id with no matching row or a
            // repeated id still adds one.
            int number = 0;
            DbCommand dbCommand = this.DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_MemberRanks WHERE RankId=@RankId");
            // The parameter is created once without a value, and each loop pass only swaps its
            // value, so one command object serves the whole list.
            dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32);
            // An empty list returns 0 without touching the database, and a null list throws at the
            // foreach; each delete is a separate execution, so deletes that ran before a failure
            // stay in place.
            foreach (var rankId in listRankId)
            {
                dataHelper.Database.SetParameterValue(dbCommand, "RankId", rankId);
                dataHelper.Database.ExecuteNonQuery(dbCommand);
                number++;
            }
            return number;
        }

        /// <summary>
        /// 获取会员等级列表
        /// </summary>
        /// <param name="isMemberCreated">是否皆是管理员创建</param>
        /// <param name="creatorUserId">创建者编号，如果用户创建会员等级</param>
        /// <returns>会员等级列表</returns>
        public override IList<MemberRankInfo> GetMemberRanks(bool isMemberCreated, int? creatorUserId)
        {
            IList<MemberRankInfo> items = new List<MemberRankInfo>();
            // The filter starts with IsMemberCreated alone; rows created by administrators need no
            // creator filter.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_MemberRanks WHERE IsMemberCreated = @IsMemberCreated");
            this.dataHelper.Database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, isMemberCreated);
            // For member-created ranks the creator condition is appended to the SQL text and its
            // parameter added, narrowing the list to one creator's ranks.
            if (isMemberCreated)
            {
                dbCommand.CommandText += " AND CreatorUserId = @CreatorUserId";
                this.dataHelper.Database.AddInParameter(dbCommand, "CreatorUserId", DbType.Int32, creatorUserId);
            }

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each row is mapped on its own, and an empty result gives an empty list
                    // rather than null.
                    items.Add(DataMapper.PopupMemberRank(reader));
                }
            }

            return items;
        }

        /// <summary>
        /// 获取会员等级
        /// </summary>
        /// <param name="rankId">编号</param>
        /// <returns>会员等级</returns>
        public override MemberRankInfo GetMemberRank(int rankId)
        {
            // Stays null when no row has this RankId, so callers must check for null.
            MemberRankInfo item = null;
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_MemberRanks WHERE RankId = @RankId");
            this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Only the first row is read; RankId is expected to match at most one row.
                if (reader.Read())
                {
                    item = DataMapper.PopupMemberRank(reader);
                }
            }

            return item;
        }

        /// <summary>
        /// 默认会员等级
        /// </summary>
        /// <param name="isMemberCreated">是否管理员创建</param>
        /// <param name="creatorUserId">子商户编号</param>
        /// <returns>等级编号</returns>
        public override int GetDefaultMemberRank(bool isMemberCreated, int? creatorUserId)
        {
            // Returns 0 when the procedure gives back no row, so 0 means no default rank was
            // found.
            int rankId = 0;
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_DefaultMemberRank_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "IsMemberCreated", DbType.Boolean, isMemberCreated);
            // The parameter is added with no value and filled in only when the rank is
            // member-created and a creator id is present; otherwise it goes to the procedure
            // without a set value.
            this.dataHelper.Database.AddInParameter(dbCommand, "CreatorUserId", DbType.Int32);
            if (isMemberCreated && creatorUserId.HasValue)
            {
                this.dataHelper.Database.SetParameterValue(dbCommand, "CreatorUserId", creatorUserId.Value);
            }

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The rank id comes from the first column of the first row, whatever its name
                    // is.
                    rankId = reader.GetInt32(0);
                }
            }

            return rankId;
        }

        #endregion

        #region 会员

        /// <summary>
        /// 获取会员
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>会员列表</returns>
        public override RecordSet<int, User> GetMembers(MemberQuery query)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Users_Get");
            // Starts empty, so a query with no matching rows returns a record set with no entries.
            RecordSet<int, User> recordSet = new RecordSet<int, User>();
            // Paging values come straight from the query; a null query throws here at the first
            // member access.
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.PageSize);
            // The generator turns the query object into a SQL fragment, which the procedure
            // receives as a string parameter together with the paging values.
            this.dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildMemberQuery(query, this.dataHelper));
            this.dataHelper.Database.AddInParameter(dbCommand, "SearchText", DbType.String, query.SearchText);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each member is keyed by its hi_UserId column, converted with the invariant
                    // culture, and the rest of the row is mapped by the core service populator.
                    recordSet.RecordDictionary.Add(
                            Convert.ToInt32(reader["hi_UserId"], CultureInfo.InvariantCulture), CoreServiceDataProvider.hi_PopulateUserFromIDataReader(reader, false));
                }

                // The total lives in a second result set; the IsCount flag is not sent to this
                // procedure, so it only decides here whether that set is read.
                if (reader.NextResult())
                {
                    if (query.IsCount)
                    {
                        reader.Read();
                        // The count is unboxed straight to int, so the procedure must return an
                        // int column; when IsCount is false TotalRecords keeps its default value.
                        recordSet.TotalRecords = (int)reader[0];
                    }
                }

                // Closing early is harmless because the using block also disposes the reader.
                reader.Close();
            }

            return recordSet;
        }

        /// <summary>
        /// 获取会员数量
        /// </summary>
        /// <param name="memberRankId">会员等级编号</param>
        /// <returns>会员数量</returns>
        public override int GetMemberCount(int memberRankId)
        {
            // Counts rows in the full-member view whose UserRank equals the given rank id.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT COUNT(hi_UserId) FROM vw_Users_FullUserMember WHERE UserRank = @UserRank");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserRank", DbType.Int32, memberRankId);
            // COUNT in SQL Server returns int, so the direct unbox works; a rank with no members
            // gives 0.
            return (int)this.dataHelper.Database.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// 修改会员等级
        /// </summary>
        /// <param name="memberRankList">更改等级的会员列表</param>
        /// <returns>修改成功的数量</returns>
        public override int UpdateMemberRanks(IDictionary memberRankList)
        {
            // Counts the entries processed, not rows changed, so a user id with no row still adds
            // one.
            int number = 0;
            DbCommand dbCommand = this.DataHelper.Database.GetSqlStringCommand("Update Lanvoza_Members Set UserRank = @UserRank WHERE UserId = @UserId ");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "UserRank", DbType.Int32);
            // Keys are user ids and values are rank ids; both are unboxed with (int), so any entry
            // holding another type throws InvalidCastException in the middle of the batch.
            foreach (DictionaryEntry de in memberRankList)
            {
                this.dataHelper.Database.SetParameterValue(dbCommand, "UserId", (int)de.Key);
                this.dataHelper.Database.SetParameterValue(dbCommand, "UserRank", (int)de.Value);
                // Each entry runs as its own statement against the same command, so earlier
                // updates stay in place if a later one fails.
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                number++;
            }

            return number;
        }

        /// <summary>
        /// 修改指定会员等级
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="rankId">等级编号</param>
        /// <returns>是否修改成功</returns>
        public override bool SetMemberRank(int userId, int rankId)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Members SET UserRank = @UserRank WHERE UserId = @UserId");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserRank", DbType.Int32, rankId);
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            // Returns true only when exactly one row changed; an unknown user id gives 0 and
            // false.
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand) == 1;
        }

        #endregion

        #region 代理商等级

        /// <summary>
        /// 获代理商等级
        /// </summary>
        /// <param name="rankId">等级编号</param>
        /// <returns>代理商等级</returns>
        public override AgentialRankInfo GetAgentialRank(int rankId)
        {
            // Stays null when no agent rank has this id.
            AgentialRankInfo item = null;
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_AgentialRanks WHERE RankId = @RankId");
            this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // Uses the agent rank mapper, not the member rank mapper, because this table
                    // holds a different rank type.
                    item = DataMapper.PopupAgentRank(reader);
                }
            }

            return item;
        }

        /// <summary>
        /// 修改代理商价格模板
        /// </summary>
        /// <param name="priceTempletList">更改价格模板的会员列表，其中权中为用户的编号，边为价格模板的Id</param>
        /// <returns>修改成功的数量</returns>
        public override int UpdateAgentPriceTemplets(IDictionary priceTempletList)
        {
            // Counts dictionary entries sent to the procedure, not rows updated.
            int number = 0;
            DbCommand dbCommand = this.DataHelper.Database.GetStoredProcCommand("spb_AgentPriceTemplets_Update");
            // Both parameters are declared once without values and refilled on each pass of the
            // loop below.
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "TempletId", DbType.Int32);
            foreach (DictionaryEntry de in priceTempletList)
            {
                // Key is the user id and value is the template id, unboxed to int, the same layout
                // the member template method uses.
                this.dataHelper.Database.SetParameterValue(dbCommand, "UserId", (int)de.Key);
                this.dataHelper.Database.SetParameterValue(dbCommand, "TempletId", (int)de.Value);
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                number++;
            }

            return number;
        }

        /// <summary>
        /// 修改会员价格模板
        /// </summary>
        /// <param name="priceTempletList">更改价格模板的会员列表，其中权中为用户的编号，边为价格模板的Id</param>
        /// <returns>修改成功的数量</returns>
        public override int UpdateMemberPriceTemplets(IDictionary priceTempletList)
        {
            // Works like the agent template update but calls the member template procedure, so the
            // two batches write separate assignments.
            int number = 0;
            DbCommand dbCommand = this.DataHelper.Database.GetStoredProcCommand("spb_MemberPriceTemplets_Update");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "TempletId", DbType.Int32);
            // An empty dictionary returns 0 without calling the database.
            foreach (DictionaryEntry de in priceTempletList)
            {
                this.dataHelper.Database.SetParameterValue(dbCommand, "UserId", (int)de.Key);
                this.dataHelper.Database.SetParameterValue(dbCommand, "TempletId", (int)de.Value);
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                number++;
            }

            return number;
        }

        #endregion

        #region 分佣账户

        /// <summary>
        /// 获取账户摘要
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>账户摘要</returns>
        public override AccountSummaryInfo GetAccountSummary(int userId)
        {
            // Stays null when the procedure returns no rows.
            AccountSummaryInfo summary = null;
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_AccountSummary_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Every row overwrites summary, so if more than one row comes back the last one
                // wins.
                while (reader.Read())
                {
                    summary = DataMapper.PopupAccountSummary(reader);
                }
            }

            return summary;
        }

        /// <summary>
        /// 插入余额详细信息
        /// </summary>
        /// <param name="balanceDetails">余额详细信息</param>
        /// <param name="dbTran">事务，为空时不在事务中执行</param>
        /// <returns>影响行数</returns>
        public override int InsertBalanceDetail(BalanceDetailsInfo balanceDetails, DbTransaction dbTran = null)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_BalanceDetails (UserId, TradeDate, TradeType, Income, Expenses, Balance, Payer, Payee, VerifyCode) VALUES(@UserId, @TradeDate, @TradeType, @Income, @Expenses, @Balance, @Payer, @Payee, @VerifyCode)");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, balanceDetails.UserId);
            this.dataHelper.Database.AddInParameter(dbCommand, "TradeDate", DbType.DateTime, balanceDetails.TradeDate);
            // The trade type enum is stored as its integer value.
            this.dataHelper.Database.AddInParameter(dbCommand, "TradeType", DbType.Int32, (int)balanceDetails.TradeType);
            this.dataHelper.Database.AddInParameter(dbCommand, "Income", DbType.Currency, balanceDetails.Income);
            this.dataHelper.Database.AddInParameter(dbCommand, "Expenses", DbType.Currency, balanceDetails.Expenses);
            this.dataHelper.Database.AddInParameter(dbCommand, "Balance", DbType.Currency, balanceDetails.Balance);
            this.dataHelper.Database.AddInParameter(dbCommand, "Payer", DbType.Int32, balanceDetails.Payer);
            this.dataHelper.Database.AddInParameter(dbCommand, "Payee", DbType.Int32, balanceDetails.Payee);
            this.dataHelper.Database.AddInParameter(dbCommand, "VerifyCode", DbType.String, balanceDetails.VerifyCode);
            // With a transaction the insert joins it and commits or rolls back with the caller's
            // other work; without one it runs on its own.
            return (dbTran != null) ? this.dataHelper.Database.ExecuteNonQuery(dbCommand, dbTran) : this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 插入奖励请求
        /// </summary>
        /// <param name="deductRequest">奖励请求</param>
        /// <returns>影响行数</returns>
        public override int InsertDeduct(DeductRequestInfo deductRequest)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_DeductRequest (DeductType, UserId, KidUserId, OrderId, DeductDate, DeductValues) VALUES (@DeductType, @UserId, @KidUserId, @OrderId, @DeductDate, @DeductValues)");
            // The deduct type enum is stored as its integer value, and the amount is bound as
            // Currency to keep decimals.
            this.dataHelper.Database.AddInParameter(dbCommand, "DeductType", DbType.Int32, (int)deductRequest.DeductType);
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, deductRequest.UserId);
            this.dataHelper.Database.AddInParameter(dbCommand, "KidUserId", DbType.Int32, deductRequest.KidUserId);
            this.dataHelper.Database.AddInParameter(dbCommand, "OrderId", DbType.String, deductRequest.OrderId);
            this.dataHelper.Database.AddInParameter(dbCommand, "DeductDate", DbType.DateTime, deductRequest.DeductDate);
            this.dataHelper.Database.AddInParameter(dbCommand, "DeductValues", DbType.Currency, deductRequest.DeductValues);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 获取余额详细信息记录集
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="query">查询条件</param>
        /// <returns>余额详细信息记录集</returns>
        public override RecordTable GetBalanceDetails(int userId, BalanceDetailsQuery query)
        {
            // A null query returns an empty table without a database call, so callers always get a
            // non-null result.
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_BalanceDetails_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            // Unlike GetMembers, IsCount is also passed to the procedure, and it decides below
            // whether the second result set is read.
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // The filter is built from the user id and the query, and the procedure receives it as
            // a SQL fragment.
            this.dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildBalanceDetailsQuery(userId, query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                // The conversion consumes the first result set; NextResult then moves the same
                // reader on to the total row.
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        // Reads the total with GetInt32, which needs an int column; when IsCount
                        // is false TotalRecords keeps its default.
                        recordTable.TotalRecords = reader.GetInt32(0);
                    }
                }
            }

            return recordTable;
        }

        /// <summary>
        /// 获取余额体现请求记录集
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="query">查询条件</param>
        /// <returns>余额提现请求记录集</returns>
        public override RecordTable GetBalanceDrawRequests(int userId, BalanceDrawRequestQuery query)
        {
            // Same shape as GetBalanceDetails: a null query returns an empty table and no command
            // is run.
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_BalanceDrawRequests_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // Only the filter builder and the procedure name differ from the other paged balance
            // lookups.
            this.dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildBalanceDrawRequestQuery(userId, query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        // The total is unboxed from the first column, so the procedure must return
                        // it as int.
                        recordTable.TotalRecords = (int)reader[0];
                    }
                }
            }

            return recordTable;
        }

        /// <summary>
        /// 获取余额冻结记录集
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="query">查询条件</param>
        /// <returns>余额冻结记录集</returns>
        public override RecordTable GetBalanceFreezeDetails(int userId, BalanceFreezeDetailsQuery query)
        {
            // A null query short-circuits to an empty table, as in the other paged balance
            // lookups.
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_BalanceFreezeDetails_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // The freeze-record filter is built by its own generator from the user id and query.
            this.dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildBalanceFreezeDetailsQuery(userId, query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Page rows come from the first result set, and the optional total from the
                // second.
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        recordTable.TotalRecords = (int)reader[0];
                    }
                }
            }

            return recordTable;
        }

        /// <summary>
        /// 获取佣金请求记录集
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <param name="query">查询条件</param>
        /// <returns>佣金请求记录集</returns>
        public override RecordTable GetTakePercentageRecords(int userId, DeductRequestQuery query)
        {
            // A null query returns an empty table without touching the database.
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            // The commission request rows come from this procedure, paged with the same three
            // parameters as the balance lookups.
            DbCommand dbCommand = this.DataHelper.Database.GetStoredProcCommand("spf_DeductRequest_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildDeductRequestQuery(userId, query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Rows are loaded first so that the reader can then move past them to the count
                // result set.
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        // Reads the total as an int from the first column of the count row.
                        recordTable.TotalRecords = reader.GetInt32(0);
                    }
                }
            }

            return recordTable;
        }

        #endregion

        #region 会员扩展方法

        /// <summary>
        /// 获取推荐人编号
        /// </summary>
        /// <param name="userName">用户编号</param>
        /// <returns>推荐人编号</returns>
        public override int GetCommendUserId(string userName)
        {
            // Looks the user up by name in the full-user view and returns that user's id, which is
            // used as the referrer id.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("Select hi_UserId from vw_Users_FullUser WHERE UserName = @UserName  ");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserName", DbType.String, userName);

            // 0 is returned when no user has that name, so 0 means no referrer found.
            int commendUserId = 0;
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // Only the first matching row is used, and the column is unboxed straight to
                    // int.
                    commendUserId = (int)reader["hi_UserId"];
                }

                reader.Close();
            }

            return commendUserId;
        }

        /// <summary>
        /// 注册时设置新会员等级
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="userRank">用户等级Id</param>
        public override void RegisterMemberRank(int userId, int userRank)
        {
            // The rank is set through a stored procedure and the result is not checked, so a
            // failure shows up only as an exception from the call.
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("sp_RegisterMemberRank_Set");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            this.dataHelper.Database.AddInParameter(dbCommand, "UserRank", DbType.Int32, userRank);
            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        #endregion
    }
}
