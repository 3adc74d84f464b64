/*
 * Reads and writes customer accounts in SQL Server through an Enterprise Library Database: points,
 * balances and their details, draw requests and freezes, commissions, member ranks with product
 * prices, shipping addresses, agent themes and OpenID settings. Point and balance detail rows hold
 * the running total after each trade, and the matching UserProfile column is overwritten with that
 * total right after the row is inserted. Methods that take a DbTransaction join it when one is
 * given, which lets ExecuteInTransaction group several writes and roll them all back on failure.
 * Paged lists hand a SQL string from SqlGenerator to a stored procedure and read the rows plus a
 * total count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Customers.Data
{
    /// <summary>
    /// 基于Sql的会员、代理商账户数据提供者类
    /// </summary>
    public class SqlCustomerDataProvider : CustomerDataProvider
    {
        /// <summary>
        /// Created once per provider from the default database in configuration; every command and
        /// connection below comes from it.
        /// </summary>
        private Database database;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SqlCustomerDataProvider()
        {
            this.database = DatabaseFactory.CreateDatabase();
        }

        /// <summary>
        /// Joins dbTran when one is given. With null, the command runs on its own connection
        /// outside any transaction, so helpers such as InsertDeduct work both alone and inside
        /// ExecuteInTransaction.
        /// </summary>
        private int ExecuteNonQuery(DbCommand sqlCommand, DbTransaction dbTran)
        {
            if (dbTran != null)
                return this.database.ExecuteNonQuery(sqlCommand, dbTran);
            else
                return this.database.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// 查询的第一个值，没有值时为 0
        /// </summary>
        private int ExecuteInt(DbCommand sqlCommand)
        {
            // No row and a NULL column both give 0. So GetUserPoint returns 0 for a user with no
            // point details, and GetCreaterUserId returns 0 when the profile joins no rank.
            object value = this.database.ExecuteScalar(sqlCommand);
            if (value == null || value == DBNull.Value)
                return 0;
            return Convert.ToInt32(value);
        }

        public override int GetUserPoint(int userId)
        {
            // Reads the Points recorded on the user's detail row with the highest JournalNumber,
            // not a sum over the rows.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT TOP 1 Points FROM Lanvoza_PointDetails WHERE UserId = @UserId ORDER BY JournalNumber DESC");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            return this.ExecuteInt(sqlCommand);
        }

        public override int GetHistoryPoint(int userId)
        {
            // Sums only Increased, so points spent never lower this figure, and SUM skips rows
            // whose Increased is NULL. Example: rows with Increased 100, Reduced 40 and Increased
            // 50 give 150.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT ISNULL(SUM(Increased), 0) FROM Lanvoza_PointDetails WHERE UserId = @UserId");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            return this.ExecuteInt(sqlCommand);
        }

        public override bool AddUserPoint(UserPointInfo userPoint, DbTransaction dbTran)
        {
            // Points is stored exactly as given, so the caller must already have computed the
            // balance after this trade.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_PointDetails (OrderId, UserId, TradeDate, TradeType, Increased, Reduced, Points) VALUES (@OrderId, @UserId, @TradeDate, @TradeType, @Increased, @Reduced, @Points)");
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, userPoint.OrderId);
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userPoint.UserId);
            this.database.AddInParameter(sqlCommand, "TradeDate", DbType.DateTime, userPoint.TradeDate);
            this.database.AddInParameter(sqlCommand, "TradeType", DbType.Int32, (int)userPoint.TradeType);
            // Increased and Reduced are each optional; a null value is written as NULL rather than
            // 0.
            this.database.AddInParameter(sqlCommand, "Increased", DbType.Int32, userPoint.Increased.HasValue ? (object)userPoint.Increased.Value : DBNull.Value);
            this.database.AddInParameter(sqlCommand, "Reduced", DbType.Int32, userPoint.Reduced.HasValue ? (object)userPoint.Reduced.Value : DBNull.Value);
            this.database.AddInParameter(sqlCommand, "Points", DbType.Int32, userPoint.Points);
            // If the detail row is not inserted, the profile is left alone; true reports that the
            // detail row was written.
            if (this.ExecuteNonQuery(sqlCommand, dbTran) != 1)
                return false;

            // 会员的积分即明细中的积分余额
            DbCommand updateCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Points = @Points WHERE UserId = @UserId");
            this.database.AddInParameter(updateCommand, "Points", DbType.Int32, userPoint.Points);
            this.database.AddInParameter(updateCommand, "UserId", DbType.Int32, userPoint.UserId);
            this.ExecuteNonQuery(updateCommand, dbTran);
            return true;
        }

        public override bool UpdateUserAccount(decimal orderTotal, int points, int userId, DbTransaction dbTran)
        {
            // Expenditure and OrderNumber grow with this order, while Points is overwritten with
            // the value passed, and ISNULL lets empty columns start from 0. Example: Expenditure
            // NULL, OrderNumber 2 and orderTotal 80 give Expenditure 80 and OrderNumber 3.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Expenditure = ISNULL(Expenditure, 0) + @OrderTotal, OrderNumber = ISNULL(OrderNumber, 0) + 1, Points = @Points WHERE UserId = @UserId");
            this.database.AddInParameter(sqlCommand, "OrderTotal", DbType.Currency, orderTotal);
            this.database.AddInParameter(sqlCommand, "Points", DbType.Int32, points);
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            return this.ExecuteNonQuery(sqlCommand, dbTran) == 1;
        }

        public override int GetCreaterUserId(int userId)
        {
            // The creator comes from the rank the user currently holds. A rank without a creator,
            // a missing user or a missing rank all yield 0, the value used for site ranks.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT ISNULL(r.CreatorUserId, 0) FROM Lanvoza_UserRanks r INNER JOIN Lanvoza_UserProfile p ON p.UserRank = r.RankId WHERE p.UserId = @UserId");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            return this.ExecuteInt(sqlCommand);
        }

        public override void ChangeMemberRank(int userId, int currentRankId, int historyPoints, int createrUserId, DbTransaction dbTran)
        {
            // 同一创建者的会员等级中，积分不超过累计积分且高于当前等级积分的最高一级
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT TOP 1 RankId FROM Lanvoza_UserRanks WHERE IsAgentRank = 0 AND ISNULL(CreatorUserId, 0) = @CreatorUserId AND Point <= @HistoryPoints"
                + " AND Point > ISNULL((SELECT Point FROM Lanvoza_UserRanks WHERE RankId = @CurrentRankId), 0) ORDER BY Point DESC");
            this.database.AddInParameter(sqlCommand, "CreatorUserId", DbType.Int32, createrUserId);
            this.database.AddInParameter(sqlCommand, "HistoryPoints", DbType.Int32, historyPoints);
            this.database.AddInParameter(sqlCommand, "CurrentRankId", DbType.Int32, currentRankId);
            // Example: with ranks at 0, 100, 500 and 1000 points, a current rank at 100 and
            // historyPoints 600, the 500 rank is chosen. A currentRankId that matches no rank
            // counts as 0 points.
            object newRankId = (dbTran != null) ? this.database.ExecuteScalar(sqlCommand, dbTran) : this.database.ExecuteScalar(sqlCommand);
            // With no qualifying rank the profile is not touched, so this method never moves a
            // member to a lower rank.
            if (newRankId == null || newRankId == DBNull.Value)
                return;

            DbCommand updateCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET UserRank = @UserRank WHERE UserId = @UserId");
            this.database.AddInParameter(updateCommand, "UserRank", DbType.Int32, Convert.ToInt32(newRankId));
            this.database.AddInParameter(updateCommand, "UserId", DbType.Int32, userId);
            this.ExecuteNonQuery(updateCommand, dbTran);
        }

        public override AccountSummaryInfo GetAccountSummary(int userId)
        {
            AccountSummaryInfo summary = null;
            // Returns null when the procedure yields no row; only the first row is read.
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_AccountSummary_Get");
            this.database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, userId);
            using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    summary = CustomerDataProvider.PopupAccountSummary(reader);
                }
            }
            return summary;
        }

        public override bool InsertBalanceDetail(BalanceDetailInfo balanceDetail, DbTransaction dbTran)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_BalanceDetails (UserId, TradeDate, TradeType, Income, Expenses, Balance, Payer, Payee, Remark) VALUES (@UserId, @TradeDate, @TradeType, @Income, @Expenses, @Balance, @Payer, @Payee, @Remark)");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, balanceDetail.UserId);
            this.database.AddInParameter(sqlCommand, "TradeDate", DbType.DateTime, balanceDetail.TradeDate);
            this.database.AddInParameter(sqlCommand, "TradeType", DbType.Int32, (int)balanceDetail.TradeType);
            // Income, Expenses, Payer and Payee are optional and stored as NULL when absent.
            // Balance is stored as given and must already reflect this trade.
            this.database.AddInParameter(sqlCommand, "Income", DbType.Currency, balanceDetail.Income.HasValue ? (object)balanceDetail.Income.Value : DBNull.Value);
            this.database.AddInParameter(sqlCommand, "Expenses", DbType.Currency, balanceDetail.Expenses.HasValue ? (object)balanceDetail.Expenses.Value : DBNull.Value);
            this.database.AddInParameter(sqlCommand, "Balance", DbType.Currency, balanceDetail.Balance);
            this.database.AddInParameter(sqlCommand, "Payer", DbType.Int32, balanceDetail.Payer.HasValue ? (object)balanceDetail.Payer.Value : DBNull.Value);
            this.database.AddInParameter(sqlCommand, "Payee", DbType.Int32, balanceDetail.Payee.HasValue ? (object)balanceDetail.Payee.Value : DBNull.Value);
            this.database.AddInParameter(sqlCommand, "Remark", DbType.String, balanceDetail.Remark);
            if (this.ExecuteNonQuery(sqlCommand, dbTran) != 1)
                return false;

            // 账户余额即明细中的余额
            DbCommand updateCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET Balance = @Balance WHERE UserId = @UserId");
            this.database.AddInParameter(updateCommand, "Balance", DbType.Currency, balanceDetail.Balance);
            this.database.AddInParameter(updateCommand, "UserId", DbType.Int32, balanceDetail.UserId);
            // True here requires the profile row to be updated as well. A missing profile
            // therefore fails the call and lets an enclosing ExecuteInTransaction roll back the
            // detail insert.
            return this.ExecuteNonQuery(updateCommand, dbTran) == 1;
        }

        public override bool InsertDeduct(DeductRequestInfo deduct, DbTransaction dbTran)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_DeductRequest (DeductType, UserId, KidUserId, OrderId, DeductDate, DeductValues) VALUES (@DeductType, @UserId, @KidUserId, @OrderId, @DeductDate, @DeductValues)");
            // The type is stored as its number, so the aliases in DeductRequestType land on the
            // same two values.
            this.database.AddInParameter(sqlCommand, "DeductType", DbType.Int32, (int)deduct.DeductType);
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, deduct.UserId);
            this.database.AddInParameter(sqlCommand, "KidUserId", DbType.Int32, deduct.KidUserId);
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, deduct.OrderId);
            this.database.AddInParameter(sqlCommand, "DeductDate", DbType.DateTime, deduct.DeductDate);
            this.database.AddInParameter(sqlCommand, "DeductValues", DbType.Currency, deduct.DeductValues);
            return this.ExecuteNonQuery(sqlCommand, dbTran) == 1;
        }

        public override bool UpdateUserRankInfo(UserRankInfo userRank)
        {
            // Writes the descriptive fields and the default flag directly, without clearing other
            // defaults and without touching price settings or product prices. A null
            // NumberOfMemberRanks is stored as 0, and the result is true when any row matched
            // RankId.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserRanks SET Name = @Name, Description = @Description, Point = @Point, IsDefault = @IsDefault, NumberOfMemberRanks = @NumberOfMemberRanks WHERE RankId = @RankId");
            this.database.AddInParameter(sqlCommand, "Name", DbType.String, userRank.Name);
            this.database.AddInParameter(sqlCommand, "Description", DbType.String, userRank.Description);
            this.database.AddInParameter(sqlCommand, "Point", DbType.Int32, userRank.Point);
            this.database.AddInParameter(sqlCommand, "IsDefault", DbType.Boolean, userRank.IsDefault);
            this.database.AddInParameter(sqlCommand, "NumberOfMemberRanks", DbType.Int32, userRank.NumberOfMemberRanks ?? 0);
            this.database.AddInParameter(sqlCommand, "RankId", DbType.Int32, userRank.RankId);
            return this.database.ExecuteNonQuery(sqlCommand) > 0;
        }

        public override bool CreateUpdateDeleteUserRank(UserRankInfo userRank, int? categoryId, DataProviderAction action)
        {
            // A null rank fails before any connection is opened.
            if (userRank == null)
                return false;

            return this.ExecuteInTransaction(dbTran =>
            {
                DbCommand sqlCommand;
                if (action == DataProviderAction.Delete)
                {
                    // Removes the rank's product prices and category price rules together with the
                    // rank in one batch. The result is true unless the batch throws, in which case
                    // ExecuteInTransaction rolls back and returns false.
                    sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductPrices WHERE RankId = @RankId; DELETE FROM Lanvoza_CategoryRankPrice WHERE RankId = @RankId; DELETE FROM Lanvoza_UserRanks WHERE RankId = @RankId");
                    this.database.AddInParameter(sqlCommand, "RankId", DbType.Int32, userRank.RankId);
                    this.database.ExecuteNonQuery(sqlCommand, dbTran);
                    return true;
                }

                // 同一创建者只有一个默认等级
                if (userRank.IsDefault)
                {
                    // Runs before the insert or update so that the rank being saved is the only
                    // default left in its group. The group is the same agent flag, member-created
                    // flag and creator, with a null creator matched as 0.
                    sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserRanks SET IsDefault = 0 WHERE IsAgentRank = @IsAgentRank AND IsMemberCreated = @IsMemberCreated AND ISNULL(CreatorUserId, 0) = @CreatorUserId");
                    this.database.AddInParameter(sqlCommand, "IsAgentRank", DbType.Boolean, userRank.IsAgentRank);
                    this.database.AddInParameter(sqlCommand, "IsMemberCreated", DbType.Boolean, userRank.IsMemberCreated);
                    this.database.AddInParameter(sqlCommand, "CreatorUserId", DbType.Int32, userRank.CreatorUserId ?? 0);
                    this.database.ExecuteNonQuery(sqlCommand, dbTran);
                }

                if (action == DataProviderAction.Create)
                {
                    // INSERT yields no result set, so ExecuteScalar below reads the new identity
                    // from SELECT @@IDENTITY.
                    sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_UserRanks (Name, Description, IsAgentRank, IsMemberCreated, CreatorUserId, IsDefault, Point, PriceType, PriceOperations, PriceValue, NumberOfMemberRanks) VALUES (@Name, @Description, @IsAgentRank, @IsMemberCreated, @CreatorUserId, @IsDefault, @Point, @PriceType, @PriceOperations, @PriceValue, @NumberOfMemberRanks); SELECT @@IDENTITY");
                }
                else if (categoryId.HasValue)
                {
                    // 某分类的价格设置为该分类的规则（该分类新加的商品按它定价），等级自己的价格设置不变
                    sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_CategoryRankPrice WHERE RankId = @RankId AND CategoryId = @CategoryId; INSERT INTO Lanvoza_CategoryRankPrice (RankId, CategoryId, PriceType, PriceOperations, PriceValue) VALUES (@RankId, @CategoryId, @PriceType, @PriceOperations, @PriceValue); SELECT @RankId");
                    // Here the rank row itself stays unchanged. The category rule is replaced by a
                    // delete followed by an insert, and the trailing SELECT returns RankId for the
                    // shared code below.
                    this.database.AddInParameter(sqlCommand, "RankId", DbType.Int32, userRank.RankId);
                    this.database.AddInParameter(sqlCommand, "CategoryId", DbType.Int32, categoryId.Value);
                }
                else
                {
                    // 修改只写价格设置（名称、描述、积分由 UpdateUserRankInfo 写）；默认标志只会被设上
                    sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserRanks SET IsDefault = CASE WHEN @IsDefault = 1 THEN 1 ELSE IsDefault END, PriceType = @PriceType, PriceOperations = @PriceOperations, PriceValue = @PriceValue WHERE RankId = @RankId; SELECT @RankId");
                    this.database.AddInParameter(sqlCommand, "RankId", DbType.Int32, userRank.RankId);
                }
                this.database.AddInParameter(sqlCommand, "Name", DbType.String, userRank.Name);
                this.database.AddInParameter(sqlCommand, "Description", DbType.String, userRank.Description);
                this.database.AddInParameter(sqlCommand, "IsAgentRank", DbType.Boolean, userRank.IsAgentRank);
                this.database.AddInParameter(sqlCommand, "IsMemberCreated", DbType.Boolean, userRank.IsMemberCreated);
                this.database.AddInParameter(sqlCommand, "CreatorUserId", DbType.Int32, userRank.CreatorUserId.HasValue ? (object)userRank.CreatorUserId.Value : DBNull.Value);
                this.database.AddInParameter(sqlCommand, "IsDefault", DbType.Boolean, userRank.IsDefault);
                this.database.AddInParameter(sqlCommand, "Point", DbType.Int32, userRank.Point);
                this.database.AddInParameter(sqlCommand, "PriceType", DbType.String, userRank.PriceType);
                this.database.AddInParameter(sqlCommand, "PriceOperations", DbType.String, userRank.PriceOperations);
                this.database.AddInParameter(sqlCommand, "PriceValue", DbType.Currency, userRank.PriceValue);
                this.database.AddInParameter(sqlCommand, "NumberOfMemberRanks", DbType.Int32, userRank.NumberOfMemberRanks ?? 0);
                // Reads the first column of the batch's first result set: the new identity on
                // create, otherwise the echoed @RankId. No value makes the lambda return false,
                // which also rolls back the default-flag change.
                object rankId = this.database.ExecuteScalar(sqlCommand, dbTran);
                if (rankId == null || rankId == DBNull.Value)
                {
                    return false;
                }
                // Storing the ID on the object lets a caller of a create see the new RankId, and
                // the price recompute below targets it.
                userRank.RankId = Convert.ToInt32(rankId);

                // 按等级的价格设置重算该等级的商品价格（categoryId 为空时为全部商品）
                if (!string.IsNullOrEmpty(userRank.PriceType) && !string.IsNullOrEmpty(userRank.PriceOperations))
                {
                    string productQuery = SqlGenerator.BuildSetPriceProductQuery(userRank, categoryId);
                    // The product query is spliced in twice. Old prices for the selected products
                    // are deleted, then one row per selected product is inserted with its computed
                    // SalePrice; products outside the set, or outside categoryId when given, keep
                    // their prices.
                    sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ProductPrices WHERE RankId = @RankId AND ProductId IN (SELECT ProductId FROM (" + productQuery + ") sp);"
                        + " INSERT INTO Lanvoza_ProductPrices (ProductId, RankId, SalePrice) SELECT ProductId, @RankId, SalePrice FROM (" + productQuery + ") sp");
                    this.database.AddInParameter(sqlCommand, "RankId", DbType.Int32, userRank.RankId);
                    this.database.ExecuteNonQuery(sqlCommand, dbTran);
                }
                return true;
            });
        }

        public override int GetDefaultMemberRank(bool isAgentCreated, int agentId)
        {
            // With isAgentCreated false, site ranks with creator 0 are matched and agentId is
            // ignored. When several defaults exist the lowest RankId wins, and finding none gives
            // 0 through ExecuteInt.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT TOP 1 RankId FROM Lanvoza_UserRanks WHERE IsAgentRank = 0 AND IsDefault = 1 AND IsMemberCreated = @IsMemberCreated AND ISNULL(CreatorUserId, 0) = @CreatorUserId ORDER BY RankId");
            this.database.AddInParameter(sqlCommand, "IsMemberCreated", DbType.Boolean, isAgentCreated);
            this.database.AddInParameter(sqlCommand, "CreatorUserId", DbType.Int32, isAgentCreated ? agentId : 0);
            return this.ExecuteInt(sqlCommand);
        }

        public override bool HasSamePointsRank(int rankId, int point, int? creatorUserId)
        {
            // Counts non-agent ranks that have this point value and the same creator, with a null
            // creator matched as 0. Rank rankId itself is left out, so a rank being edited is
            // never compared with itself.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_UserRanks WHERE IsAgentRank = 0 AND Point = @Point AND RankId <> @RankId AND ISNULL(CreatorUserId, 0) = @CreatorUserId");
            this.database.AddInParameter(sqlCommand, "Point", DbType.Int32, point);
            this.database.AddInParameter(sqlCommand, "RankId", DbType.Int32, rankId);
            this.database.AddInParameter(sqlCommand, "CreatorUserId", DbType.Int32, creatorUserId ?? 0);
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand)) == 0;
        }

        public override int GetMemberCount(int rankId)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_UserProfile WHERE UserRank = @UserRank");
            this.database.AddInParameter(sqlCommand, "UserRank", DbType.Int32, rankId);
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand));
        }

        /// <summary>
        /// 在新的事务中执行 work：work 返回 true 时提交；返回 false 或出错时回滚，返回 false
        /// </summary>
        private bool ExecuteInTransaction(Func<DbTransaction, bool> work)
        {
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                // The connection and transaction are owned here. work must pass dbTran to every
                // command so it takes part, and the using block closes the connection on every
                // path.
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    // A false from work rolls back everything it wrote, so a failed check late in
                    // work also undoes its earlier statements.
                    if (!work(dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    // Exceptions are swallowed, so callers only see false and cannot tell a failed
                    // check from an error.
                    dbTran.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Paging comes from a separate Pagination object, which the list methods below pass as
        /// query.Page; IsCount is forwarded to the procedure.
        /// </summary>
        private DbQueryResult ExecutePagedQuery(string procedureName, Pagination page, string sqlPopulate)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand(procedureName);
            this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, page.PageIndex);
            this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, page.PageSize);
            this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, page.IsCount);
            this.database.AddInParameter(storedProcCommand, "SqlPopulate", DbType.String, sqlPopulate);
            return this.ExecuteQueryResult(storedProcCommand);
        }

        /// <summary>
        /// 分页存储过程的结果：第一个结果集为本页的行，第二个为总记录数
        /// </summary>
        private DbQueryResult ExecuteQueryResult(DbCommand storedProcCommand)
        {
            DbQueryResult result = new DbQueryResult();
            using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
            {
                // The first result set is read completely before NextResult moves to the count. If
                // no second set or row comes back, TotalRecords keeps its default.
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
                if (reader.NextResult() && reader.Read())
                {
                    result.TotalRecords = Convert.ToInt32(reader[0]);
                }
            }
            return result;
        }

        private DbQueryResult GetUsers(string sqlPopulate, UserSearchQuery query)
        {
            // UserSearchQuery is itself the Pagination, so its own PageIndex and PageSize are
            // used, and no IsCount parameter is sent to sp_Users_Get.
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_Users_Get");
            this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, query.PageIndex);
            this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, query.PageSize);
            this.database.AddInParameter(storedProcCommand, "sqlPopulate", DbType.String, sqlPopulate);
            return this.ExecuteQueryResult(storedProcCommand);
        }

        public override DbQueryResult GetMembers(UserSearchQuery query)
        {
            // The member and agent lists share sp_Users_Get and differ only in the SQL text built
            // from the query.
            return this.GetUsers(SqlGenerator.BuildMemberQuery(query), query);
        }

        public override DbQueryResult GetAgents(UserSearchQuery query)
        {
            return this.GetUsers(SqlGenerator.BuildAgentQuery(query), query);
        }

        public override DataTable GetMembersNoPage(UserSearchQuery query)
        {
            // The SQL text from SqlGenerator runs as is, with no parameters and no paging. The
            // reader is copied into a DataTable before it is disposed.
            DbCommand sqlCommand = this.database.GetSqlStringCommand(SqlGenerator.BuildEmailMemberQuery(query));
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                return DataHelper.ConverDataReaderToDataTable(reader);
            }
        }

        /// <summary>
        /// The older admin's upgrade (spb_UpgradeMemberToAgent): the member's Lanvoza_Agents row in place of its
        /// Lanvoza_Members row, its rank and expiry in the profile; status 0 when upgraded.
        /// </summary>
        public override bool UpgradeMemberToAgent(int userId, int agentRankId, DateTime expires)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_UpgradeMemberToAgent");
            this.database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, userId);
            // The template ID is fixed at 0 and URL binding at not approved; Status is a 4-byte
            // output parameter read after execution.
            this.database.AddInParameter(storedProcCommand, "TempletId", DbType.Int32, 0);
            this.database.AddInParameter(storedProcCommand, "AgentRank", DbType.Int32, agentRankId);
            this.database.AddInParameter(storedProcCommand, "Expires", DbType.DateTime, expires);
            this.database.AddInParameter(storedProcCommand, "IsUrlBindApproved", DbType.Boolean, false);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            this.database.ExecuteNonQuery(storedProcCommand);
            return (int)this.database.GetParameterValue(storedProcCommand, "Status") == 0;
        }

        public override bool IsExitSitUrl(string siteUrl, int userId)
        {
            // The URL is compared without regard to case and the user's own profile is left out,
            // so saving an agent's existing URL again does not count as taken.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_UserProfile WHERE LOWER(Agent_SiteUrl) = LOWER(@SiteUrl) AND UserId <> @UserId");
            this.database.AddInParameter(sqlCommand, "SiteUrl", DbType.String, siteUrl);
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand)) > 0;
        }

        public override void AgentThemesSet(int userId, IList<string> themes)
        {
            // Replaces the whole theme set in one transaction: all rows are deleted first, then
            // one row is inserted per name, and a null list just clears the set. Unlike
            // ExecuteInTransaction, an error here is rethrown after rollback.
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    DbCommand deleteCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_AgentThemes WHERE UserId = @UserId");
                    this.database.AddInParameter(deleteCommand, "UserId", DbType.Int32, userId);
                    this.database.ExecuteNonQuery(deleteCommand, dbTran);
                    if (themes != null)
                    {
                        foreach (string theme in themes)
                        {
                            // A new command is built for each theme, so parameters never carry
                            // over between inserts; duplicate names in the list become duplicate
                            // rows.
                            DbCommand insertCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_AgentThemes (UserId, ThemeName) VALUES (@UserId, @ThemeName)");
                            this.database.AddInParameter(insertCommand, "UserId", DbType.Int32, userId);
                            this.database.AddInParameter(insertCommand, "ThemeName", DbType.String, theme);
                            this.database.ExecuteNonQuery(insertCommand, dbTran);
                        }
                    }
                    dbTran.Commit();
                }
                catch
                {
                    dbTran.Rollback();
                    throw;
                }
            }
        }

        public override bool IsAgentThemeSet(int userId, string themeName)
        {
            // Theme names are matched without regard to case.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_AgentThemes WHERE UserId = @UserId AND LOWER(ThemeName) = LOWER(@ThemeName)");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            this.database.AddInParameter(sqlCommand, "ThemeName", DbType.String, themeName);
            return Convert.ToInt32(this.database.ExecuteScalar(sqlCommand)) > 0;
        }

        public override IList<ShippingAddressInfo> GetShippingAddress(int userId)
        {
            IList<ShippingAddressInfo> list = new List<ShippingAddressInfo>();
            // Rows come back ordered by ShippingId; a user with no addresses gets an empty list,
            // not null.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_UserShippingAddresses WHERE UserId = @UserId ORDER BY ShippingId");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(CustomerDataProvider.PopupShippingAddress(reader));
                }
            }
            return list;
        }

        public override ShippingAddressInfo GetUserShippingAddress(int shippingId)
        {
            // Stays null when no address has this ID.
            ShippingAddressInfo shippingAddress = null;
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_UserShippingAddresses WHERE ShippingId = @ShippingId");
            this.database.AddInParameter(sqlCommand, "ShippingId", DbType.Int32, shippingId);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    shippingAddress = CustomerDataProvider.PopupShippingAddress(reader);
                }
            }
            return shippingAddress;
        }

        public override bool CreateUpdateDeleteShippingAddress(ShippingAddressInfo shippingAddress, DataProviderAction action)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_ShippingAddress_CreateUpdateDelete");
            this.database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int)action);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            // The ID is sent only for update and delete, and the address fields only for create
            // and update, so a delete needs nothing but ShippingId.
            if (action != DataProviderAction.Create)
            {
                this.database.AddInParameter(storedProcCommand, "ShippingId", DbType.Int32, shippingAddress.ShippingId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.database.AddInParameter(storedProcCommand, "RegionId", DbType.Int32, shippingAddress.RegionId);
                this.database.AddInParameter(storedProcCommand, "UserId", DbType.Int32, shippingAddress.UserId);
                this.database.AddInParameter(storedProcCommand, "ShipTo", DbType.String, shippingAddress.ShipTo);
                this.database.AddInParameter(storedProcCommand, "Address", DbType.String, shippingAddress.Address);
                this.database.AddInParameter(storedProcCommand, "Zipcode", DbType.String, shippingAddress.Zipcode);
                this.database.AddInParameter(storedProcCommand, "EmailAddress", DbType.String, shippingAddress.EmailAddress);
                this.database.AddInParameter(storedProcCommand, "TelPhone", DbType.String, shippingAddress.TelPhone);
                this.database.AddInParameter(storedProcCommand, "CellPhone", DbType.String, shippingAddress.CellPhone);
            }
            this.database.ExecuteNonQuery(storedProcCommand);
            object status = this.database.GetParameterValue(storedProcCommand, "Status");
            // Success means a Status of 0; a missing output value counts as failure.
            return status != null && status != DBNull.Value && Convert.ToInt32(status) == 0;
        }

        public override bool AddBalance(BalanceDetailInfo balanceDetail)
        {
            return this.ExecuteInTransaction(dbTran =>
            {
                // 交易后的余额以账户中的余额为准
                DbCommand balanceCommand = this.database.GetSqlStringCommand("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @UserId");
                this.database.AddInParameter(balanceCommand, "UserId", DbType.Int32, balanceDetail.UserId);
                // The stored balance is read inside the transaction, and a missing user or NULL
                // balance fails the whole call.
                object balance = this.database.ExecuteScalar(balanceCommand, dbTran);
                if (balance == null || balance == DBNull.Value)
                {
                    return false;
                }
                // Example: a stored balance of 120 and Income of 30 give 150, which
                // InsertBalanceDetail writes to both the detail and the profile. Income must be
                // set, because a null Income throws and ExecuteInTransaction turns that into
                // false.
                balanceDetail.Balance = Convert.ToDecimal(balance) + balanceDetail.Income.Value;
                return this.InsertBalanceDetail(balanceDetail, dbTran);
            });
        }

        public override DbQueryResult GetBalanceDetails(BalanceDetailQuery query)
        {
            return this.ExecutePagedQuery("sp_BalanceDetails_Get", query.Page, SqlGenerator.BuildBalanceDetailsQuery(query));
        }

        public override BalanceDrawRequestInfo GetBalanceDrawRequest(long journalNumber)
        {
            // Stays null when the journal number is unknown.
            BalanceDrawRequestInfo balanceDrawRequest = null;
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_BalanceDrawRequest WHERE JournalNumber = @JournalNumber");
            this.database.AddInParameter(sqlCommand, "JournalNumber", DbType.Int64, journalNumber);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    balanceDrawRequest = CustomerDataProvider.PopupBalanceDrawRequest(reader);
                }
            }
            return balanceDrawRequest;
        }

        public override DbQueryResult GetBalanceDrawRequests(BalanceDrawRequestQuery query)
        {
            return this.ExecutePagedQuery("sp_BalanceDrawRequests_Get", query.Page, SqlGenerator.BuildBalanceDrawRequestQuery(query));
        }

        public override bool DealBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest)
        {
            return this.ExecuteInTransaction(dbTran =>
            {
                // 只处理仍在处理中的申请
                DbCommand updateCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_BalanceDrawRequest SET RequestStatus = @RequestStatus WHERE JournalNumber = @JournalNumber AND RequestStatus = @Dealing");
                this.database.AddInParameter(updateCommand, "RequestStatus", DbType.Int32, (int)balanceDrawRequest.RequestStatus);
                this.database.AddInParameter(updateCommand, "JournalNumber", DbType.Int64, balanceDrawRequest.JournalNumber);
                this.database.AddInParameter(updateCommand, "Dealing", DbType.Int32, (int)BalanceDrawRequestStatus.Dealing);
                // The status check in the WHERE clause makes each request settle only once. An
                // unknown journal number, or a request already finished or declined, updates no
                // row, so the call returns false with nothing changed.
                if (this.database.ExecuteNonQuery(updateCommand, dbTran) != 1)
                {
                    return false;
                }

                // Amount and applicant are read from the stored request, not from
                // balanceDrawRequest, after the status update and in the same transaction.
                DbCommand amountCommand = this.database.GetSqlStringCommand("SELECT Amount, Applicant FROM Lanvoza_BalanceDrawRequest WHERE JournalNumber = @JournalNumber");
                this.database.AddInParameter(amountCommand, "JournalNumber", DbType.Int64, balanceDrawRequest.JournalNumber);
                decimal amount = 0m;
                int applicant = 0;
                using (IDataReader reader = this.database.ExecuteReader(amountCommand, dbTran))
                {
                    if (reader.Read())
                    {
                        amount = (decimal)reader["Amount"];
                        applicant = (int)reader["Applicant"];
                    }
                }

                // 申请的金额不再冻结
                DbCommand requestBalanceCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_UserProfile SET RequestBalance = CASE WHEN RequestBalance > @Amount THEN RequestBalance - @Amount ELSE 0 END WHERE UserId = @UserId");
                // RequestBalance drops by the amount but never below 0. Example: 500 frozen with
                // 200 settled leaves 300, while 150 frozen leaves 0.
                this.database.AddInParameter(requestBalanceCommand, "Amount", DbType.Currency, amount);
                this.database.AddInParameter(requestBalanceCommand, "UserId", DbType.Int32, applicant);
                this.database.ExecuteNonQuery(requestBalanceCommand, dbTran);

                // 申请时记下的冻结明细（申请人、金额与申请时间）随之删除
                DbCommand freezeCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_BalanceFreezeDetails WHERE UserId = @UserId AND Amount = @Amount AND FreezeTime = (SELECT RequestTime FROM Lanvoza_BalanceDrawRequest WHERE JournalNumber = @JournalNumber)");
                this.database.AddInParameter(freezeCommand, "UserId", DbType.Int32, applicant);
                this.database.AddInParameter(freezeCommand, "Amount", DbType.Currency, amount);
                this.database.AddInParameter(freezeCommand, "JournalNumber", DbType.Int64, balanceDrawRequest.JournalNumber);
                this.database.ExecuteNonQuery(freezeCommand, dbTran);

                // Only a finished draw takes money out; any other new status ends once the freeze
                // is released, leaving Balance as it was.
                if (balanceDrawRequest.RequestStatus == BalanceDrawRequestStatus.DrawFinished)
                {
                    DbCommand balanceCommand = this.database.GetSqlStringCommand("SELECT Balance FROM Lanvoza_UserProfile WHERE UserId = @UserId");
                    this.database.AddInParameter(balanceCommand, "UserId", DbType.Int32, applicant);
                    // Example: a balance of 500 and an amount of 200 record Expenses 200 with
                    // Balance 300, and InsertBalanceDetail then sets the profile balance to 300.
                    decimal balance = Convert.ToDecimal(this.database.ExecuteScalar(balanceCommand, dbTran));

                    BalanceDetailInfo balanceDetail = new BalanceDetailInfo();
                    balanceDetail.UserId = applicant;
                    balanceDetail.TradeDate = DateTime.Now;
                    balanceDetail.TradeType = TradeTypes.DrawRequest;
                    balanceDetail.Expenses = amount;
                    balanceDetail.Balance = balance - amount;
                    balanceDetail.Payer = applicant;
                    balanceDetail.Remark = balanceDrawRequest.Remark;
                    // A failed detail insert or profile update also rolls back the status change
                    // and the released freeze.
                    if (!this.InsertBalanceDetail(balanceDetail, dbTran))
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        public override DbQueryResult GetBalanceFreezeDetails(BalanceFreezeDetailQuery query)
        {
            return this.ExecutePagedQuery("sp_BalanceFreezeDetails_Get", query.Page, SqlGenerator.BuildBalanceFreezeDetailsQuery(query));
        }

        public override DbQueryResult GetDeductRequests(int userId, DeductRequestQuery query)
        {
            // Unlike the other list methods, the user filter is passed separately from the query
            // and built into the SQL text by SqlGenerator.
            return this.ExecutePagedQuery("spf_DeductRequest_Get", query.Page, SqlGenerator.BuildDeductRequestQuery(userId, query));
        }

        public override IList<OpenIdSettingsInfo> GetOpenIdSettings()
        {
            IList<OpenIdSettingsInfo> list = new List<OpenIdSettingsInfo>();
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT OpenIdType, Name, Description, Settings FROM Lanvoza_OpenIdSettings ORDER BY Name");
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    OpenIdSettingsInfo settings = new OpenIdSettingsInfo();
                    // as string turns DBNull into null, so missing text columns come back as null
                    // instead of throwing.
                    settings.OpenIdType = reader["OpenIdType"] as string;
                    settings.Name = reader["Name"] as string;
                    settings.Description = reader["Description"] as string;
                    settings.Settings = reader["Settings"] as string;
                    list.Add(settings);
                }
            }
            return list;
        }

        public override void DeleteOpenIdSettings(string openIdType)
        {
            // The type is matched without regard to case, and the method does not report whether
            // any row was removed.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_OpenIdSettings WHERE LOWER(OpenIdType) = LOWER(@OpenIdType)");
            this.database.AddInParameter(sqlCommand, "OpenIdType", DbType.String, openIdType);
            this.database.ExecuteNonQuery(sqlCommand);
        }
    }
}
