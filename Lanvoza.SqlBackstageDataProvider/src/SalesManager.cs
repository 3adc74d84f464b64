/*
 * Reads and writes the back-office sales data: payment modes with their supported currencies,
 * regions, agent prices, votes, advertisement positions, friendly links, online service items, and
 * sales or user statistics. Each method gets a DbCommand from the shared dataHelper, either a
 * stored procedure or inline parameterised SQL, binds its inputs, runs it, and maps the reader,
 * scalar or output parameters into the return value. The create/update/delete methods share one
 * shape: an Action code and a Status output parameter, with the key sent only when not creating
 * and the editable fields sent only when not deleting. The statistics methods all draw their SQL
 * from BuiderSqlStringByType and fill a four-column table made by CreateTable through
 * InsertToTable, so those two helpers must keep the same column names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Lanvoza.Backstage;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using SortAction = Lanvoza.Backstage.SortAction;
using Lanvoza.SystemServices;
using Lanvoza.SqlCommonDataProvider;

namespace Lanvoza.SqlBackstageDataProvider
{
    /// <summary>
    /// An instance keeps only the data helper chosen by its constructor, so each method builds its
    /// own command, and calls on one instance do not depend on each other's order.
    /// </summary>
    public class SalesManager : Lanvoza.Backstage.SalesManagerDataProvider
    {
        /// <summary>
        /// Every query in this class goes through this helper, whether a method reaches it through
        /// the field or the DataHelper property, because both refer to the same object.
        /// </summary>
        private DataHelperProvider dataHelper;
        public DataHelperProvider DataHelper { get { return this.dataHelper; } }

        /// <summary>
        /// Uses the helper's default database setup. The other constructor lets the caller pick a
        /// provider by name.
        /// </summary>
        public SalesManager()
        {
            this.dataHelper = new SqlDataHelper();
        }

        /// <summary>
        /// Passes providerName straight to SqlDataHelper, which decides how that name selects the
        /// database.
        /// </summary>
        public SalesManager(string providerName)
        {
            this.dataHelper = new SqlDataHelper(providerName);
        }

        #region override
        /// <summary>
        /// The SortAction value is cast to int and passed as Sort, so the stored procedure alone
        /// decides how a mode moves relative to its neighbours.
        /// </summary>
        public override void SortPaymentMode(int modeId, SortAction action)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_PaymentMode_Sequence");
            this.dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, modeId);
            this.dataHelper.Database.AddInParameter(dbCommand, "Sort", DbType.Int32, (int)action);
            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs the create, update or delete procedure and returns the status it reports. For a
        /// create or update that lists supported currencies, it also rewrites the currency rows in
        /// the same transaction. A null paymentMode returns OtherError before any database work.
        /// </summary>
        public override PaymentModeActionStatus CreateUpdateDeletePaymentMode(PaymentModeInfo paymentMode, DataProviderAction action)
        {
            if (paymentMode == null)
                return Lanvoza.SalesManagement.Components.PaymentModeActionStatus.OtherError;

            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_PaymentMode_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, action);
            // Status is read back after execution and cast to PaymentModeActionStatus. Its size of
            // 4 matches a 32-bit integer.
            this.dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            // On Create, ModeId is an output so that the new key can be read back and used for the
            // currency rows. Update and Delete send the existing ModeId as an input.
            if (action == DataProviderAction.Create)
            {
                this.dataHelper.Database.AddOutParameter(dbCommand, "ModeId", DbType.Int32, 4);
            }
            else
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, paymentMode.ModeId);
            }
            // A Delete needs only the key, so the descriptive, credential and pricing fields are
            // bound only for Create and Update.
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "MerchantCode", DbType.String, paymentMode.MerchantCode);
                this.dataHelper.Database.AddInParameter(dbCommand, "EmailAddress", DbType.String, paymentMode.EmailAddress);
                this.dataHelper.Database.AddInParameter(dbCommand, "SecretKey", DbType.String, paymentMode.SecretKey);
                this.dataHelper.Database.AddInParameter(dbCommand, "SecondKey", DbType.String, paymentMode.SecondKey);
                this.dataHelper.Database.AddInParameter(dbCommand, "Password", DbType.String, paymentMode.Password);
                this.dataHelper.Database.AddInParameter(dbCommand, "Partner", DbType.String, paymentMode.Partner);
                this.dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, paymentMode.Name);
                this.dataHelper.Database.AddInParameter(dbCommand, "Description", DbType.String, paymentMode.Description);
                this.dataHelper.Database.AddInParameter(dbCommand, "Gateway", DbType.String, paymentMode.Gateway);
                // A DisplaySequence of zero or less is not sent at all, which leaves the stored
                // procedure to choose the position.
                if (paymentMode.DisplaySequence > 0)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, paymentMode.DisplaySequence);
                }
                this.dataHelper.Database.AddInParameter(dbCommand, "Charge", DbType.Currency, paymentMode.Charge);
                this.dataHelper.Database.AddInParameter(dbCommand, "IsPercent", DbType.Boolean, paymentMode.IsPercent);
            }

            // Starts as OtherError, so any path that never reads Status returns a failure.
            PaymentModeActionStatus PaymentModeActionStatus = PaymentModeActionStatus.OtherError;
            // The transaction path is used only when currency rows must be written. A Delete, or a
            // save with an empty SupportedCurrencys list, runs the procedure alone in the else
            // branch. In that case an Update with no currencies leaves the existing currency rows
            // as they are.
            if (action != DataProviderAction.Delete && paymentMode.SupportedCurrencys.Count > 0)
            {
                using (DbConnection conn = this.dataHelper.Database.CreateConnection())
                {
                    conn.Open();
                    // The mode row and its currency rows must both commit or both roll back. For
                    // that, both commands run on this one transaction and connection.
                    DbTransaction trans = conn.BeginTransaction();
                    try
                    {
                        this.dataHelper.Database.ExecuteNonQuery(dbCommand, trans);
                        // Status is checked before the currency batch is built. A non-success
                        // status rolls back the procedure's own changes and returns that status
                        // unchanged.
                        PaymentModeActionStatus = (PaymentModeActionStatus)this.dataHelper.Database.GetParameterValue(dbCommand, "Status");

                        // On Create, the new key comes only from the output parameter, because
                        // paymentMode.ModeId is not sent or refreshed.
                        int modeId = (action == DataProviderAction.Create) ? (int)this.dataHelper.Database.GetParameterValue(dbCommand, "ModeId") : paymentMode.ModeId;

                        if (PaymentModeActionStatus == PaymentModeActionStatus.Success)
                        {
                            //插入支持的货币
                            DbCommand dbCommandOfSupportedCurrency = this.dataHelper.Database.GetSqlStringCommand(" ");
                            // The command text starts as a single space and is replaced once the
                            // batch is built. The shared @ModeId parameter is bound now so every
                            // INSERT in the batch can use it.
                            this.dataHelper.Database.AddInParameter(dbCommandOfSupportedCurrency, "ModeId", DbType.Int32, modeId);
                            StringBuilder sqlOfSupportedCurrency = new StringBuilder();

                            //如果是修改，清空原有的记录
                            if (action == DataProviderAction.Update)
                            {
                                // An Update first clears every currency row of this mode, so the
                                // list that follows replaces the stored set rather than adding to
                                // it.
                                sqlOfSupportedCurrency.Append("DELETE  From  Lanvoza_PaymentCurrencys Where ModeId=@ModeId");
                            }

                            // @intErrorCode adds up @@ERROR after each INSERT, so the final SELECT
                            // returns zero only if every statement succeeded.
                            sqlOfSupportedCurrency.Append(" DECLARE @intErrorCode INT;SET @intErrorCode = 0;");
                            int i = 0;
                            foreach (string code in paymentMode.SupportedCurrencys)
                            {
                                // Each currency gets its own INSERT with a numbered parameter. For
                                // a list of two codes the batch holds VALUES(@ModeId,@Code0) and
                                // VALUES(@ModeId,@Code1), with @Code0 and @Code1 bound to the
                                // first and second code.
                                sqlOfSupportedCurrency.Append("INSERT INTO Lanvoza_PaymentCurrencys(ModeId,Code) Values(")
                                .Append("@ModeId").Append(",@Code").Append(i).Append(");SET @intErrorCode = @intErrorCode + @@ERROR;");
                                // The suffix i keeps the parameter names unique. It must advance
                                // in step with the text appended above, or the names would not
                                // match.
                                this.dataHelper.Database.AddInParameter(dbCommandOfSupportedCurrency, "Code" + i, DbType.String, code);
                                i++;
                            }
                            // The closing SELECT makes the accumulated error code the batch's
                            // first result, which ExecuteScalar reads below.
                            dbCommandOfSupportedCurrency.CommandText = sqlOfSupportedCurrency.Append("SELECT @intErrorCode;").ToString();

                            // Zero commits the mode and currency rows together. Any other sum
                            // rolls back both and reports OtherError, even though the procedure
                            // itself returned Success.
                            int result = (int)this.dataHelper.Database.ExecuteScalar(dbCommandOfSupportedCurrency, trans);
                            if (result == 0)
                                trans.Commit();
                            else
                            {
                                trans.Rollback();
                                PaymentModeActionStatus = PaymentModeActionStatus.OtherError;
                            }
                        }
                        else
                            trans.Rollback();
                    }
                    catch
                    {
                        // Any exception from either command, or from the casts of output values,
                        // rolls back everything and reports OtherError instead of throwing to the
                        // caller.
                        trans.Rollback();
                        PaymentModeActionStatus = PaymentModeActionStatus.OtherError;
                    }
                    conn.Close();
                }

            }
            else
            {
                // Without currency rows the procedure runs on its own connection with no explicit
                // transaction, and its Status output becomes the result directly.
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                PaymentModeActionStatus = (PaymentModeActionStatus)this.dataHelper.Database.GetParameterValue(dbCommand, "Status");
            }

            return PaymentModeActionStatus;
        }

        /// <summary>
        /// One batch returns the mode row and then its currency codes. If no mode row exists, the
        /// result is a new, empty PaymentModeInfo rather than null.
        /// </summary>
        public override PaymentModeInfo GetPaymentMode(int modeId)
        {
            PaymentModeInfo paymentModeInfo = new PaymentModeInfo();
            // Both statements share the single @ModeId parameter, so the currency list always
            // belongs to the same mode as the first result.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PaymentModes WHERE ModeId = @ModeId;SELECT Code FROM Lanvoza_PaymentCurrencys WHERE ModeId = @ModeId");
            this.dataHelper.Database.AddInParameter(dbCommand, "ModeId", DbType.Int32, modeId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    paymentModeInfo = DataMapper.PopupPayment(reader);
                }
                // NextResult moves to the currency codes. The first column of each row is read as
                // a string and added to SupportedCurrencys.
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        paymentModeInfo.SupportedCurrencys.Add(reader.GetString(0));
                    }
                }
            }
            return paymentModeInfo;
        }

        /// <summary>
        /// Follows the shared create/update/delete shape and returns the procedure's Status. A null
        /// regionsInfo returns OtherError without a query.
        /// </summary>
        public override RegionsActionStatus CreateUpdateDeleteRegion(RegionsInfo regionsInfo, DataProviderAction action)
        {
            if (regionsInfo == null)
                return RegionsActionStatus.OtherError;

            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Regions_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, action);
            this.dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, regionsInfo.RegionId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "RegionName", DbType.String, regionsInfo.RegionName);
                // AreaId and ParentId are sent only when they have values. A region without them
                // leaves both parameters out, so the stored procedure's defaults apply.
                if (regionsInfo.AreaId.HasValue)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "AreaId", DbType.Int32, regionsInfo.AreaId);
                }
                if (regionsInfo.ParentId.HasValue)
                {
                    this.dataHelper.Database.AddInParameter(dbCommand, "ParentId", DbType.Int32, regionsInfo.ParentId);
                }

                this.dataHelper.Database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, regionsInfo.DisplaySequence);
            }

            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
            return (RegionsActionStatus)this.dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }

        /// <summary>
        /// Returns true as soon as any shipping address of this user uses the region. Only the
        /// first row is read.
        /// </summary>
        public override bool ShippingAddressRegionExitis(int userId, int regionId)
        {
            bool result = false;
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT RegionId FROM Lanvoza_UserShippingAddresses WHERE UserID =@UserID AND  RegionId=@RegionId");
            this.dataHelper.Database.AddInParameter(dbCommand, "UserID", DbType.Int32, userId);
            this.dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, regionId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns one page of top-level regions. A null pagination returns an empty RecordTable
        /// without querying.
        /// </summary>
        public override RecordTable GetMainRegions(Pagination pagin)
        {
            if (pagin == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_MainRegions_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, pagin.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, pagin.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, pagin.IsCount);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                // The total comes from a second result set. It is read only when IsCount was
                // requested and that set exists; otherwise TotalRecords keeps its default.
                if (pagin.IsCount && reader.NextResult())
                {
                    reader.Read();
                    recordTable.TotalRecords = reader.GetInt32(0);
                }
            }

            return recordTable;
        }

        /// <summary>
        /// Works like GetMainRegions but adds ParentId, so the paging applies only to the children
        /// of that region.
        /// </summary>
        public override RecordTable GetSubRegions(int ParentId, Pagination pagin)
        {
            if (pagin == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_SubRegions_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, pagin.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, pagin.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, pagin.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "ParentId", DbType.Int32, ParentId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (pagin.IsCount && reader.NextResult())
                {
                    reader.Read();
                    recordTable.TotalRecords = reader.GetInt32(0);
                }
            }

            return recordTable;
        }

        /// <summary>
        /// Passes the region and the SortAction as an int to the sequence procedure, which performs
        /// the reorder.
        /// </summary>
        public override void UpdateRegionsDisplaySequence(int regionId, SortAction action)
        {
            DbCommand dbCommand = this.DataHelper.Database.GetStoredProcCommand("spb_Regions_Sequence");
            this.dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32, regionId);
            this.dataHelper.Database.AddInParameter(dbCommand, "Sort", DbType.Int32, (int)action);
            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// One command is prepared once and its RegionId value reset for each id. The count adds
        /// one for every id attempted, whether or not a row matched, and there is no transaction,
        /// so an exception part-way leaves earlier deletions in place.
        /// </summary>
        public override int DeleteRegions(IList<int> regionsId)
        {
            int processedCount = 0;
            DbCommand dbCommand = this.DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Regions WHERE RegionId=@RegionId");
            this.dataHelper.Database.AddInParameter(dbCommand, "RegionId", DbType.Int32);
            foreach (int id in regionsId)
            {
                this.dataHelper.Database.SetParameterValue(dbCommand, "RegionId", id);
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                processedCount++;
            }
            return processedCount;
        }

        /// <summary>
        /// Returns the products, lookup lists and list items for agent pricing as related tables. A
        /// null query returns an empty set.
        /// </summary>
        public override ProductLookupListPriceSet GetLookupListAgentPriceSettings(int rankId, ProductQuery query)
        {
            if (query == null)
            {
                return new ProductLookupListPriceSet();
            }

            ProductLookupListPriceSet productLookupListPriceSet = new ProductLookupListPriceSet();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ProductLookupListAgentPrices_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId);
            this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);
            // SqlGenerator turns the query's filters into a SQL fragment that the stored procedure
            // receives as a string.
            this.dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductLookuplistPricesQuery(query, this.dataHelper));
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                // The result sets arrive in a fixed order, Products, LookupLists, LookupListItems,
                // then an optional count. Each is loaded into the table of that name, and later
                // sets are skipped if the reader runs out.
                productLookupListPriceSet.FillData(reader, "Products");
                if (reader.NextResult())
                {
                    productLookupListPriceSet.FillData(reader, "LookupLists");
                }
                if (reader.NextResult())
                {
                    productLookupListPriceSet.FillData(reader, "LookupListItems");
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    productLookupListPriceSet.TotalRecords = reader.GetInt32(0);
                }
                // SetRelations runs after all tables are filled, since it links the Products,
                // LookupLists and LookupListItems tables to each other.
                productLookupListPriceSet.SetRelations();
            }
            return productLookupListPriceSet;
        }

        /// <summary>
        /// Saves one agent price per list entry for the given rank and returns how many entries
        /// were sent. Parameters are declared once without values and reassigned for each item.
        /// </summary>
        public override int SaveLookupListAgentPriceSettings(int rankId, IList<ProductLookupListAgentPriceInfo> agentPrices)
        {
            int savedCount = 0;
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ProductLookupListAgentPrice_Set");
            this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);
            this.dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "CLListId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "CLLItemId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "SalePrice", DbType.Currency);

            // Each item runs in its own call without a transaction, so a failure partway leaves
            // the earlier prices saved.
            foreach (ProductLookupListAgentPriceInfo agentPrice in agentPrices)
            {
                this.dataHelper.Database.SetParameterValue(dbCommand, "SalePrice", agentPrice.SalePrice);
                this.dataHelper.Database.SetParameterValue(dbCommand, "ProductId", agentPrice.ProductId);
                this.dataHelper.Database.SetParameterValue(dbCommand, "CLListId", agentPrice.CLListId);
                this.dataHelper.Database.SetParameterValue(dbCommand, "CLLItemId", agentPrice.CLLItemId);
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                savedCount++;
            }

            return savedCount;
        }

        /// <summary>
        /// Returns one page of products with their agent prices for the rank. A null query returns
        /// an empty RecordTable.
        /// </summary>
        public override RecordTable GetProductAgentPriceSettings(int rankId, ProductQuery query)
        {
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable recordTable = new RecordTable();
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ProductAgentPrices_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // The category filter is added only for a positive CategoryId. Otherwise the parameter
            // is left out and the stored procedure's default applies.
            if (query.CategoryId > 0 && query.CategoryId.HasValue)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId);
            }
            this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);
            // This method uses the browse-query fragment, unlike the lookup-list method above,
            // which uses the lookup-list prices fragment.
            this.dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuery(query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                recordTable.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    recordTable.TotalRecords = reader.GetInt32(0);
                }
            }

            return recordTable;
        }

        /// <summary>
        /// Same per-item pattern as the lookup-list save, but keyed only by product. The return
        /// value counts the items sent, not the rows changed.
        /// </summary>
        public override int SaveProductAgentPriceSettings(int rankId, IList<ProductAgentPriceInfo> agentPrices)
        {
            int savedCount = 0;
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ProductAgentPrice_Set");
            this.dataHelper.Database.AddInParameter(dbCommand, "RankId", DbType.Int32, rankId);
            this.dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(dbCommand, "SalePrice", DbType.Currency);

            foreach (ProductAgentPriceInfo agentPrice in agentPrices)
            {
                this.dataHelper.Database.SetParameterValue(dbCommand, "SalePrice", agentPrice.SalePrice);
                this.dataHelper.Database.SetParameterValue(dbCommand, "ProductId", agentPrice.ProductId);
                this.dataHelper.Database.ExecuteNonQuery(dbCommand);
                savedCount++;
            }

            return savedCount;
        }

        /// <summary>
        /// Returns the page of votes as a DataSet. TotalVotes is read from the output parameter
        /// once ExecuteDataSet has finished reading the results.
        /// </summary>
        public override DataSet GetVotes(Lanvoza.Common.VoteQuery voteQuery, out int totalVote)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Votes_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, voteQuery.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, voteQuery.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, voteQuery.Page.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildVotesQuery(voteQuery, this.dataHelper));
            this.dataHelper.Database.AddOutParameter(dbCommand, "TotalVotes", DbType.Int32, 4);
            DataSet result = this.dataHelper.Database.ExecuteDataSet(dbCommand);
            totalVote = (int)this.dataHelper.Database.GetParameterValue(dbCommand, "TotalVotes");
            return result;
        }

        /// <summary>
        /// Returns the affected-row count reported by the stored procedure call.
        /// </summary>
        public override int SetVoteIsBackup(long voteId)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Vote_IsBackup");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns the new VoteId from the output parameter. It returns 0 when ExecuteNonQuery
        /// reports no affected rows, and in that case the output is not read.
        /// </summary>
        public override long CreateVote(Lanvoza.Common.VoteInfo vote)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_Votes_Create");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteName", DbType.String, vote.VoteName);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsBackup", DbType.Boolean, vote.IsBackup);
            this.dataHelper.Database.AddInParameter(dbCommand, "MaxCheck", DbType.Int32, vote.MaxCheck);
            this.dataHelper.Database.AddOutParameter(dbCommand, "VoteId", DbType.Int64, 8);
            long result = 0L;
            if (this.dataHelper.Database.ExecuteNonQuery(dbCommand) > 0)
            {
                result = (long)this.dataHelper.Database.GetParameterValue(dbCommand, "VoteId");
            }
            return result;
        }

        /// <summary>
        /// Updates a vote's name, backup flag and MaxCheck, keyed by VoteId, and returns the
        /// affected-row count.
        /// </summary>
        public override int UpdateVote(Lanvoza.Common.VoteInfo vote)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Votes SET VoteName = @VoteName, IsBackup = @IsBackup, MaxCheck = @MaxCheck WHERE VoteId = @VoteId");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteName", DbType.String, vote.VoteName);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsBackup", DbType.Boolean, vote.IsBackup);
            this.dataHelper.Database.AddInParameter(dbCommand, "MaxCheck", DbType.Int32, vote.MaxCheck);
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteId", DbType.Int64, vote.VoteId);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Both statements run in one batch, removing the vote and then all of its items with the
        /// same VoteId.
        /// </summary>
        public override int DeleteVote(long voteId)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Votes WHERE VoteId = @VoteId; DELETE FROM Lanvoza_VoteItems WHERE VoteId = @VoteId");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteId);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Inserts the item with the caller's ItemCount rather than a fixed starting value.
        /// </summary>
        public override int CreateVoteItem(VoteItemInfo voteItem)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_VoteItems(VoteId, VoteItemName, ItemCount) Values(@VoteId, @VoteItemName, @ItemCount)");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteId", DbType.Int64, voteItem.VoteId);
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteItemName", DbType.String, voteItem.VoteItemName);
            this.dataHelper.Database.AddInParameter(dbCommand, "ItemCount", DbType.Int32, voteItem.ItemCount);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Only the item name changes. VoteId and ItemCount stay as stored.
        /// </summary>
        public override int UpdateVoteItem(VoteItemInfo voteItem)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("Update Lanvoza_VoteItems SET VoteItemName = @VoteItemName WHERE VoteItemId = @VoteItemId");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteItemName", DbType.String, voteItem.VoteItemName);
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteItemId", DbType.Int64, voteItem.VoteItemId);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes one vote item by its key and returns the affected-row count.
        /// </summary>
        public override int DeleteVoteItem(long voteItemId)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_VoteItems WHERE VoteItemId = @VoteItemId");
            this.dataHelper.Database.AddInParameter(dbCommand, "VoteItemId", DbType.Int64, voteItemId);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Loads every advertisement position, in the order the database returns them, through
        /// DataMapper.
        /// </summary>
        public override IList<AdvPositionInfo> GetAdvPositions()
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_AdvPositions");
            IList<AdvPositionInfo> list = new List<AdvPositionInfo>();
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                AdvPositionInfo advPositionInfo = null;
                while (reader.Read())
                {
                    advPositionInfo = DataMapper.PopupAdvPosition(reader);
                    list.Add(advPositionInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// Rewrites every editable column of one advertisement position and returns the
        /// affected-row count.
        /// </summary>
        public override int UpdateAdvPosition(AdvPositionInfo advPosition)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_AdvPositions SET AdvPositionName = @AdvPositionName, Width = @Width, Height = @Height, ShowType = @ShowType, RepeatColumns = @RepeatColumns, AdvHtml = @AdvHtml WHERE AdvPositionId = @AdvPositionId");
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advPosition.AdvPositionId);
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvPositionName", DbType.String, advPosition.AdvPositionName);
            this.dataHelper.Database.AddInParameter(dbCommand, "ShowType", DbType.Int32, advPosition.ShowType);
            // A null RepeatColumns still declares the parameter, only without a value, because the
            // UPDATE text always refers to @RepeatColumns.
            if (advPosition.RepeatColumns.HasValue)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "RepeatColumns", DbType.Int32, advPosition.RepeatColumns);
            }
            else
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "RepeatColumns", DbType.Int32);
            }
            this.dataHelper.Database.AddInParameter(dbCommand, "Width", DbType.Int32, advPosition.Width);
            this.dataHelper.Database.AddInParameter(dbCommand, "Height", DbType.Int32, advPosition.Height);
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvHtml", DbType.String, advPosition.AdvHtml);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Inserts an advertisement under its position, with the caller's Impressions value, and
        /// returns the affected-row count.
        /// </summary>
        public override int CreateAdvertisement(AdvertisementInfo advertisement)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("INSERT INTO Lanvoza_Advertisements(AdvPositionId, AdvertisementName, AlternateText, NavigateUrl, ImageUrl, Impressions) VALUES (@AdvPositionId, @AdvertisementName, @AlternateText, @NavigateUrl, @ImageUrl, @Impressions)");
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvPositionId", DbType.Int64, advertisement.AdvPositionId);
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvertisementName", DbType.String, advertisement.AdvertisementName);
            this.dataHelper.Database.AddInParameter(dbCommand, "AlternateText", DbType.String, advertisement.AlternateText);
            this.dataHelper.Database.AddInParameter(dbCommand, "NavigateUrl", DbType.String, advertisement.NavigateUrl);
            this.dataHelper.Database.AddInParameter(dbCommand, "ImageUrl", DbType.String, advertisement.ImageUrl);
            this.dataHelper.Database.AddInParameter(dbCommand, "Impressions", DbType.Int32, advertisement.Impressions);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The position an advertisement belongs to is not part of this update. Only the name,
        /// texts, URLs and Impressions change.
        /// </summary>
        public override int UpdateAdvertisement(AdvertisementInfo advertisement)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_Advertisements SET AdvertisementName = @AdvertisementName, AlternateText = @AlternateText, ImageUrl = @ImageUrl, NavigateUrl = @NavigateUrl, Impressions = @Impressions WHERE AdvertisementId = @AdvertisementId");
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvertisementName", DbType.String, advertisement.AdvertisementName);
            this.dataHelper.Database.AddInParameter(dbCommand, "AlternateText", DbType.String, advertisement.AlternateText);
            this.dataHelper.Database.AddInParameter(dbCommand, "NavigateUrl", DbType.String, advertisement.NavigateUrl);
            this.dataHelper.Database.AddInParameter(dbCommand, "ImageUrl", DbType.String, advertisement.ImageUrl);
            this.dataHelper.Database.AddInParameter(dbCommand, "Impressions", DbType.Int32, advertisement.Impressions);
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisement.AdvertisementId);

            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Deletes one advertisement by its key and returns the affected-row count.
        /// </summary>
        public override int DeleteAdvertisement(long advertisementId)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Advertisements WHERE AdvertisementId = @AdvertisementId");
            this.dataHelper.Database.AddInParameter(dbCommand, "AdvertisementId", DbType.Int64, advertisementId);
            return this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns all friendly links ordered by DisplaySequence, the same order the sequence
        /// procedure maintains.
        /// </summary>
        public override IList<FriendlyLinksInfo> GetFriendlyLinks()
        {
            IList<FriendlyLinksInfo> list = new List<FriendlyLinksInfo>();
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_FriendlyLinks ORDER BY DisplaySequence");
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopupFriendlyLink(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// A missing link yields a new, empty FriendlyLinksInfo rather than null.
        /// </summary>
        public override FriendlyLinksInfo GetFriendlyLink(int linkId)
        {
            FriendlyLinksInfo friendlyLinksInfo = new FriendlyLinksInfo();
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_FriendlyLinks WHERE LinkId=@LinkId");
            this.dataHelper.Database.AddInParameter(dbCommand, "LinkId", DbType.Int32, linkId);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    friendlyLinksInfo = DataMapper.PopupFriendlyLink(reader);
                }
            }
            return friendlyLinksInfo;
        }

        /// <summary>
        /// Uses the shared create/update/delete shape. A null link returns OtherError, otherwise
        /// the procedure's Status is cast to the enum.
        /// </summary>
        public override FriendlyLinksActionStatus CreateUpdateDeleteFriendlyLink(FriendlyLinksInfo friendlyLink, DataProviderAction action)
        {
            if (friendlyLink == null)
                return FriendlyLinksActionStatus.OtherError;

            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_FriendlyLink_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, action);
            this.dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "LinkId", DbType.Int32, friendlyLink.LinkId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "ImageUrl", DbType.String, friendlyLink.ImageUrl);
                this.dataHelper.Database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, friendlyLink.DisplaySequence);
                this.dataHelper.Database.AddInParameter(dbCommand, "LinkUrl", DbType.String, friendlyLink.LinkUrl);
                this.dataHelper.Database.AddInParameter(dbCommand, "Title", DbType.String, friendlyLink.Title);
                this.dataHelper.Database.AddInParameter(dbCommand, "Visible", DbType.Boolean, friendlyLink.Visible);
            }

            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
            return (FriendlyLinksActionStatus)((int)this.dataHelper.Database.GetParameterValue(dbCommand, "Status"));
        }

        /// <summary>
        /// Deletes by id with inline SQL instead of the stored procedure, and returns the
        /// affected-row count rather than a status.
        /// </summary>
        public override int FriendlyLinkDelete(int linkId)
        {
            DbCommand dbCommand = this.DataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_FriendlyLinks WHERE linkid = @linkid");
            this.dataHelper.Database.AddInParameter(dbCommand, "Linkid", DbType.Int32, linkId);
            return this.DataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Passes the SortAction to the sequence procedure, which moves the link forward or back.
        /// </summary>
        public override void UpdateFriendlyLinkDisplaySequence(int linkid, SortAction action)
        {
            DbCommand dbCommand = this.DataHelper.Database.GetStoredProcCommand("spb_FriendlyLink_Sequence");
            this.dataHelper.Database.AddInParameter(dbCommand, "LinkId", DbType.Int32, linkid);
            this.dataHelper.Database.AddInParameter(dbCommand, "Sort", DbType.Int32, action);
            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns one page of product sales as a table, with the total count in the out parameter.
        /// </summary>
        public override DataTable GetProductSales(SaleStatisticsQuery productSale, out int totalProductSales)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ProductSales_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, productSale.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, productSale.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, productSale.Page.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildProductSaleQuery(productSale, this.dataHelper));
            this.dataHelper.Database.AddOutParameter(dbCommand, "TotalProductSales", DbType.Int32, 4);
            DataTable value = null;
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                value = this.dataHelper.ConverDataReaderToDataTable(reader);
            }
            // The output parameter is read only after the reader's using block has closed it,
            // because output values are filled in once the reader is closed.
            totalProductSales = (int)this.dataHelper.Database.GetParameterValue(dbCommand, "TotalProductSales");
            return value;
        }

        /// <summary>
        /// Maps each row to UserStatisticsInfo. The total is read after the reader closes, for the
        /// same output-parameter reason as above.
        /// </summary>
        public override IList<UserStatisticsInfo> GetUserStatistics(Pagination page, out int totalRegionsUsers)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_RegionsUsers_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, page.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildRegionsUserQuery(page, this.dataHelper));
            this.dataHelper.Database.AddOutParameter(dbCommand, "TotalRegionsUsers", DbType.Int32, 4);
            IList<UserStatisticsInfo> list = new List<UserStatisticsInfo>();
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    UserStatisticsInfo userStatisticsInfo = DataMapper.PopupUserStatistics(reader);
                    list.Add(userStatisticsInfo);
                }
            }
            // The output value is cast straight to int once the reader has been disposed.
            totalRegionsUsers = (int)this.dataHelper.Database.GetParameterValue(dbCommand, "TotalRegionsUsers");
            return list;
        }

        /// <summary>
        /// Returns one page of per-user order statistics. The row count comes back through
        /// totalUserOrders.
        /// </summary>
        public override DataTable GetUserOrders(SaleStatisticsQuery userOrder, out int totalUserOrders)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_UserOrders_Get");
            this.dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, userOrder.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, userOrder.Page.PageSize);
            this.dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, userOrder.Page.IsCount);
            this.dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildUserOrderQuery(userOrder, this.dataHelper));
            this.dataHelper.Database.AddOutParameter(dbCommand, "TotalUserOrders", DbType.Int32, 4);
            DataTable value = null;
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                value = this.dataHelper.ConverDataReaderToDataTable(reader);
            }
            // Read after the reader is disposed, as in GetProductSales, so the output value is
            // available.
            totalUserOrders = (int)this.dataHelper.Database.GetParameterValue(dbCommand, "TotaluserOrders");
            return value;
        }

        /// <summary>
        /// Returns the most recent statistics row by DateCreated, or null when the table is empty.
        /// </summary>
        public override StatisticsInfo GetStatistics()
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT TOP 1 * FROM Lanvoza_Statistics ORDER BY DateCreated DESC");
            StatisticsInfo statisticsInfo = null;
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    statisticsInfo = DataMapper.PopupStatistics(reader);
                }
            }
            return statisticsInfo;
        }

        /// <summary>
        /// Builds seven rows, today and the six days before it in UTC, newest first. Each row holds
        /// the day of the month, that day's total and its share of the period total. Returns null
        /// only if the SQL builder returns null.
        /// </summary>
        public override DataTable GetWeekSaleTota(SaleStatisticsType saleStatisticsType)
        {
            string sqlString = this.BuiderSqlStringByType(saleStatisticsType);
            if (sqlString == null)
            {
                return null;
            }
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand(sqlString);
            // The period total starts at midnight seven days back and ends now. That window
            // reaches one calendar day further back than the oldest row, since the loop stops at
            // six days ago.
            DateTime date = System.DateTime.UtcNow.AddDays(-7);
            DateTime start = new DateTime(date.Year, date.Month, date.Day);
            DateTime end = System.DateTime.UtcNow;
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime, start);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime, end);

            decimal allSalesTotal = 0;
            object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
            if (scalar != null)
            {
                allSalesTotal = Globals.SafeDecimal(scalar.ToString(), 0M);
            }

            DataTable table = this.CreateTable();
            // Each pass runs a separate day query through GetDaySaleTotal. A week spanning a month
            // boundary gives Date values like 2, 1, 31, 30, since only the day number is kept.
            for (int i = 0; i < 7; i++)
            {
                DateTime dt = System.DateTime.UtcNow.AddDays(-i);
                decimal daySaleTotal = this.GetDaySaleTotal(dt.Year, dt.Month, dt.Day, saleStatisticsType);
                this.InsertToTable(table, dt.Day, daySaleTotal, allSalesTotal);
            }

            return table;
        }

        //获取日销售额
        public override decimal GetDaySaleTotal(int year, int month, int day, SaleStatisticsType saleStatisticsType)
        {
            // Returns the total for one calendar day, the span from its midnight to the next. The
            // query type decides whether this is an order count, a sales sum or a profit sum.
            string sqlString = this.BuiderSqlStringByType(saleStatisticsType);
            if (sqlString == null)
            {
                return 0M;
            }
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand(sqlString);
            // BETWEEN includes both ends, so a value stamped exactly at the next midnight falls in
            // this day and in the next one.
            DateTime start = new DateTime(year, month, day);
            DateTime end = start.AddDays(1.0);
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime, start);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime, end);
            object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
            decimal daySaleTotal = 0M;
            if (scalar != null)
            {
                // The scalar is converted through its string form, with 0 given as the default for
                // SafeDecimal.
                daySaleTotal = Globals.SafeDecimal(scalar.ToString(), 0M);
            }
            return daySaleTotal;
        }

        // 获取月销售额
        public override decimal GetMonthSaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // Uses the span from the first of the month to the first of the next, so December
            // rolls over into the next year through AddMonths.
            string sqlString = this.BuiderSqlStringByType(saleStatisticsType);
            if (sqlString == null)
            {
                return 0M;
            }
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand(sqlString);
            DateTime start = new DateTime(year, month, 1);
            DateTime end = start.AddMonths(1);
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime, start);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime, end);
            object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
            decimal monthSaleTotal = 0M;
            if (scalar != null)
            {
                monthSaleTotal = Globals.SafeDecimal(scalar.ToString(), 0M);
            }
            return monthSaleTotal;
        }
        // 获取日订单
        public override DataTable GetDaySaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // Returns one row per day of the month, each with its share of the whole month's
            // total. One command is reused, and only the two date values change on each pass.
            string sqlString = this.BuiderSqlStringByType(saleStatisticsType);
            if (sqlString == null)
            {
                return null;
            }
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand(sqlString);
            // The parameters are declared once without values. SetParameterValue fills them inside
            // the loop.
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime);
            DataTable table = this.CreateTable();
            decimal monthSaleTotal = this.GetMonthSaleTotal(year, month, saleStatisticsType);
            int dayCount = GetDayCount(year, month);
            // Uses local time, unlike the UTC-based weekly method. The current month stops at
            // today's day number, and any other month runs to the month's full length from
            // GetDayCount.
            int toDay = System.DateTime.Now.Day;
            if (year == System.DateTime.Now.Year && month == System.DateTime.Now.Month)
            {
                toDay = System.DateTime.Now.Day;
            }
            else
            {
                toDay = dayCount;
            }
            // Example: for a past 30-day month there are 30 queries and 30 rows, and each row's
            // Percentage is its day total divided by monthSaleTotal, times 100.
            for (int i = 1; i <= toDay; i++)
            {
                DateTime start = new DateTime(year, month, i);
                DateTime end = start.AddDays(1.0);
                this.dataHelper.Database.SetParameterValue(dbCommand, "@StartDate", start);
                this.dataHelper.Database.SetParameterValue(dbCommand, "@EndDate", end);
                object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
                decimal daySaleTotal = (scalar == null) ? 0M : Globals.SafeDecimal(scalar.ToString(), 0M);
                this.InsertToTable(table, i, daySaleTotal, monthSaleTotal);
            }
            return table;
        }

        //一个月最多多少天
        private int GetDayCount(int year, int month)
        {
            // Months outside 1 to 12 keep this default of 30, since neither branch below changes
            // it.
            int dayCount = 30;
            if (month == 2)
            {
                // Gregorian leap rule. A year divisible by 4 but not by 100 gives February 29
                // days, a year divisible by 400 also gives 29, and a year divisible by 100 but not
                // by 400 gives 28.
                if ((((year % 4) == 0) && ((year % 100) != 0)) || ((year % 400) == 0))
                {
                    dayCount = 29;
                }
                else
                {
                    dayCount = 28;
                }
            }
            else
            {
                switch (month)
                {
                    //大月
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        dayCount = 31;
                        break;
                    //小月
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        dayCount = 30;
                        break;
                }
            }
            return dayCount;
        }

        //获取年销售额
        public override decimal GetYearSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            // Year total over the span from January 1 to the next January 1. It serves as the
            // denominator in the monthly breakdown.
            string sqlString = this.BuiderSqlStringByType(saleStatisticsType);
            if (sqlString == null)
            {
                return 0M;
            }
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand(sqlString);
            DateTime start = new DateTime(year, 1, 1);
            DateTime end = start.AddYears(1);
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime, start);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime, end);
            object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
            decimal yearSaleTotal = 0M;
            if (scalar != null)
            {
                yearSaleTotal = Globals.SafeDecimal(scalar.ToString(), 0M);
            }
            return yearSaleTotal;
        }

        //获取月订单
        public override DataTable GetMonthSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            // One row per month, numbered 1 to 12, each with its share of the year's total. The
            // current local year stops at the current month.
            string sqlString = this.BuiderSqlStringByType(saleStatisticsType);
            if (sqlString == null)
            {
                return null;
            }
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand(sqlString);
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime);
            DataTable table = this.CreateTable();
            int monthCount = (year == System.DateTime.Now.Year) ? System.DateTime.Now.Month : 12;
            for (int i = 1; i <= monthCount; i++)
            {
                DateTime start = new DateTime(year, i, 1);
                DateTime end = start.AddMonths(1);
                this.dataHelper.Database.SetParameterValue(dbCommand, "@StartDate", start);
                this.dataHelper.Database.SetParameterValue(dbCommand, "@EndDate", end);
                object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
                decimal salesTotal = (scalar == null) ? 0M : Globals.SafeDecimal(scalar.ToString(), 0M);
                // The year total is queried again on every pass. It has the same value each time,
                // so each row costs two queries.
                decimal allSalesTotal = this.GetYearSaleTotal(year, saleStatisticsType);
                this.InsertToTable(table, i, salesTotal, allSalesTotal);
            }
            return table;
        }

        /// <summary>
        /// 通过指定 SaleStatisticsType 生成 SQLStringFormat
        /// </summary>
        private string BuiderSqlStringByType(SaleStatisticsType saleStatisticsType)
        {
            //订单数
            StringBuilder builder = new StringBuilder();
            // Each query keeps only orders that have a status change row whose StatusCode equals
            // the WAIT_BUYER_PAY status name. Status codes are therefore compared as the names
            // ToString produces, not as numbers.
            switch (saleStatisticsType)
            {
                case SaleStatisticsType.Orders:
                    // Counts orders dated in the window whose status history includes the matching
                    // status code.
                    builder.Append("SELECT COUNT(OrderId) FROM Lanvoza_Orders WHERE (OrderDate BETWEEN @StartDate AND @EndDate)");
                    builder.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE  EXISTS ");
                    builder.AppendFormat(" (SELECT StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId AND StatusCode = '{0}' AND StatusCode <> '{1}'))", OrderStatus.WAIT_BUYER_PAY.ToString(), OrderStatus.TRADE_CLOSED.ToString());
                    break;

                case SaleStatisticsType.SaleTotal:
                    // Sales value adds the order amount to the adjusted discount, freight, payment
                    // charge and option price, with ISNULL treating a missing adjustment as zero,
                    // taken from the vw_Orders_Price view.
                    builder.Append("SELECT SUM(Amount + ISNULL(AdjustedDiscount,0) + ISNULL(AdjustedFreight,0) + ISNULL(AdjustedPayCharge,0) + ISNULL(OptionPrice,0))");
                    builder.Append(" FROM vw_Orders_Price WHERE OrderId IN (SELECT OrderId FROM Lanvoza_Orders WHERE (OrderDate BETWEEN @StartDate AND @EndDate)");
                    builder.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE  EXISTS ");
                    builder.AppendFormat(" (SELECT StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId AND StatusCode = '{0}' AND StatusCode <> '{1}')))", OrderStatus.WAIT_BUYER_PAY.ToString(), OrderStatus.TRADE_CLOSED.ToString());
                    break;

                case SaleStatisticsType.ProfitTotal:
                    // Profit is the amount plus the adjusted discount minus the cost price, taken
                    // directly from the orders table.
                    builder.Append("SELECT SUM(Amount + ISNULL(AdjustedDiscount,0) - ISNULL(CostPrice,0)) FROM Lanvoza_Orders WHERE (OrderDate BETWEEN @StartDate AND @EndDate)");
                    builder.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE  EXISTS ");
                    builder.AppendFormat(" (SELECT StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId AND StatusCode = '{0}' AND StatusCode <> '{1}'))", OrderStatus.WAIT_BUYER_PAY.ToString(), OrderStatus.TRADE_CLOSED.ToString());
                    break;
            }
            // Any other SaleStatisticsType leaves the builder empty, so callers get an empty
            // string, not null.
            return builder.ToString();
        }

        /// <summary>
        /// 向DataTable插入
        /// </summary>
        private void InsertToTable(DataTable table, int date, decimal salesTotal, decimal allSalesTotal)
        {
            // Date holds whichever number the caller passes, a day of the month or a month number,
            // depending on the caller.
            DataRow row = table.NewRow();
            row["Date"] = date;
            row["SaleTotal"] = salesTotal;
            // A zero total gives a share of 0 instead of a division by zero. Example: salesTotal
            // 25 and allSalesTotal 200 give a Percentage of 12.5.
            if (allSalesTotal != 0M)
            {
                row["Percentage"] = (salesTotal / allSalesTotal) * 100M;
            }
            else
            {
                row["Percentage"] = 0;
            }
            // Lenth is the percentage times 4, so 12.5 becomes 50 and 100 percent becomes 400. The
            // cast works because the column is typed decimal, which also turns the 0 above into a
            // decimal.
            row["Lenth"] = ((decimal)row["Percentage"]) * 4M;
            table.Rows.Add(row);
        }

        /// <summary>
        /// Builds the shared result shape: Date as int, plus SaleTotal, Percentage and Lenth as
        /// decimals. InsertToTable writes to these exact names.
        /// </summary>
        private DataTable CreateTable()
        {
            DataTable table = new DataTable();
            DataColumn column = new DataColumn("Date", typeof(int));
            DataColumn saleTotalColumn = new DataColumn("SaleTotal", typeof(decimal));
            DataColumn percentageColumn = new DataColumn("Percentage", typeof(decimal));
            DataColumn lengthColumn = new DataColumn("Lenth", typeof(decimal));
            table.Columns.Add(column);
            table.Columns.Add(saleTotalColumn);
            table.Columns.Add(percentageColumn);
            table.Columns.Add(lengthColumn);
            return table;
        }
        /// <summary>
        /// Counts new users per month from both the member and agent views. The Date column holds
        /// the month number, and each share is taken against the year's total.
        /// </summary>
        public override DataTable GetMonthUserAdd(int year)
        {
            // The same two parameters are used in both sub-counts, so both views are filtered by
            // the same window.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT ((SELECT COUNT(hi_UserId) FROM vw_Users_FullUserMember WHERE CreateDate BETWEEN @StartDate AND @EndDate) + (SELECT COUNT(hi_UserId) FROM vw_Users_FullUserAgent WHERE CreateDate BETWEEN @StartDate AND @EndDate)) AS UserAdd");
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime);
            DataTable table = this.CreateTable();
            DateTime start = new DateTime(year, 1, 1);
            // The current local year stops at the current month, and any other year gives twelve
            // rows.
            int monthCount = (year == System.DateTime.Now.Year) ? System.DateTime.Now.Month : 12;
            for (int i = 1; i <= monthCount; i++)
            {
                // Each row's window is its own month. Row 1 covers 1 January to 1 February, and
                // row 3 covers 1 March to 1 April.
                DateTime end = start.AddMonths(i);
                this.dataHelper.Database.SetParameterValue(dbCommand, "@StartDate", start.AddMonths(i - 1));
                this.dataHelper.Database.SetParameterValue(dbCommand, "@EndDate", end);
                object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
                decimal salesTotal = (scalar == null) ? 0M : Globals.SafeDecimal(scalar.ToString(), 0M);
                // The yearly total is queried again for every month row, so each row also costs a
                // second query.
                decimal allSalesTotal = this.GetAddUserTotal(year);
                this.InsertToTable(table, i, salesTotal, allSalesTotal);
            }
            return table;
        }
        /// <summary>
        /// Counts users created in the year across both views, from January 1 to the next January
        /// 1, and returns 0 when the scalar is null.
        /// </summary>
        public override decimal GetAddUserTotal(int year)
        {
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT ((SELECT COUNT(hi_UserId) FROM vw_Users_FullUserMember WHERE CreateDate BETWEEN @StartDate AND @EndDate) + (SELECT COUNT(hi_UserId) FROM vw_Users_FullUserAgent WHERE CreateDate BETWEEN @StartDate AND @EndDate)) AS UserAdd");
            DateTime start = new DateTime(year, 1, 1);
            DateTime end = start.AddYears(1);
            this.dataHelper.Database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime, start);
            this.dataHelper.Database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime, end);
            object scalar = this.dataHelper.Database.ExecuteScalar(dbCommand);
            if (scalar != null)
            {
                return Globals.SafeDecimal(scalar.ToString(), 0M);
            }
            return 0M;
        }

        #region 客服设置
        /// <summary>
        /// 获取一个客服项
        /// </summary>
        public override OnlineServiceInfo GetOnlineServiceItemById(long serviceId)
        {
            // Returns null when no item has the given id, unlike the friendly-link lookup, which
            // returns an empty object.
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OnlineServiceItem WHERE ServiceID=@ServiceID");
            this.dataHelper.Database.AddInParameter(dbCommand, "ServiceID", DbType.Int64, serviceId);

            OnlineServiceInfo onlineServiceInfo = null;
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    onlineServiceInfo = DataMapper.PopupOnlineServiceItem(reader);
                }
            }
            return onlineServiceInfo;
        }

        /// <summary>
        /// 获取所有客服项列表
        /// </summary>
        public override IList<OnlineServiceInfo> GetOnlineServiceItemList()
        {
            // Items come back in DisplaySequence order, the order the sequence procedure
            // maintains.
            IList<OnlineServiceInfo> list = new List<OnlineServiceInfo>();
            DbCommand dbCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OnlineServiceItem ORDER BY DisplaySequence");
            
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopupOnlineServiceItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 保存客服项
        /// </summary>
        public override int CreateUpdateDeleteOnlineServiceItem(OnlineServiceInfo onlineServiceItem, DataProviderAction action)
        {
            // Same create/update/delete shape as the other entities, but the raw Status integer is
            // returned without an enum cast, and onlineServiceItem is not null-checked.
            DbCommand dbCommand = this.dataHelper.Database.GetStoredProcCommand("spb_OnlineServiceItem_CreateUpdateDelete");
            this.dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, (int)action);
            this.dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "ServiceId", DbType.Int64, onlineServiceItem.ServiceId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(dbCommand, "ServiceAccount", DbType.String, onlineServiceItem.ServiceAccount);
                this.dataHelper.Database.AddInParameter(dbCommand, "ServiceType", DbType.Int32, onlineServiceItem.ServiceType);
                this.dataHelper.Database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, onlineServiceItem.DisplaySequence);
                this.dataHelper.Database.AddInParameter(dbCommand, "IsShowItem", DbType.Boolean, onlineServiceItem.IsShowItem);
                this.dataHelper.Database.AddInParameter(dbCommand, "ServiceName", DbType.String, onlineServiceItem.ServiceName);
            }

            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
            return (int)this.dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }

        /// <summary>
        /// 向前或者向后移动客服项排序
        /// </summary>
        public override void UpdateOnlineServiceItemDisplaySequence(long serviceId, SortAction action)
        {
            // Sends the item id and the SortAction to the sequence procedure, which performs the
            // move.
            DbCommand dbCommand = this.DataHelper.Database.GetStoredProcCommand("spb_OnlineServiceItem_Sequence");
            this.dataHelper.Database.AddInParameter(dbCommand, "ServiceId", DbType.Int32, serviceId);
            this.dataHelper.Database.AddInParameter(dbCommand, "Sort", DbType.Int32, action);
            this.dataHelper.Database.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #endregion
    }
}
