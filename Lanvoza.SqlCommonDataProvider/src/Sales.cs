/*
 * Reads and writes sales-side records (votes, advertisements, price templates, per-template and
 * per-rank product prices, shipping addresses, online service items, regions and payment modes)
 * through the Database held by a DataHelperProvider. Single-record getters run a parameterised
 * SELECT, map only the first row with DataMapper and return null when nothing matches. List
 * getters map every row into a new list that is empty, not null, when no rows come back. Paged
 * getters call stored procedures that return the data rows and, when Page.IsCount is set, a
 * following total-count result set; they also pass a SQL fragment built by SqlGenerator as
 * SqlPopulate. Batch savers build one stored-procedure command and then change its parameter
 * values and execute it once per item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lanvoza.SystemServices;
using System.Text;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.CoreService.Data;
using Lanvoza.SqlCommonDataProvider;

namespace Lanvoza.SqlCommonDataProvider
{
    /// <summary>
    /// 表示支持Sql Server的销售数据提供类
    /// </summary>
    public class Sales : SalesDataProvider
    {
        /// <summary>
        /// Every method reaches the database only through this helper; it is assigned once in a
        /// constructor and never reassigned in this class, although its Database can still be
        /// swapped through the helper itself.
        /// </summary>
        private DataHelperProvider dataHelper;

        /// <summary>
        /// 获取数据访问助手
        /// </summary>
        public DataHelperProvider DataHelper
        {
            get { return this.dataHelper; }
        }

        public Sales()
        {
            // The helper made by the parameterless SqlDataHelper constructor has no Database, so
            // one must be supplied through its RefreshDatabase before any query method here runs.
            this.dataHelper = new SqlDataHelper();
        }

        public Sales(string providerName)
        {
            // providerName is handed on to SqlDataHelper, which asks the Enterprise Library
            // DatabaseFactory for the database configured under that name.
            this.dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// 根据投票Id获取投票信息
        /// </summary>
        /// <param name="voteId">投票Id</param>
        /// <returns>投票信息</returns>
        public override VoteInfo GetVoteById(long voteId)
        {
            // The subquery adds a VoteCounts column with the sum of ItemCount over the vote's
            // items, so the vote and its total come back in one row; it is NULL when the vote has
            // no items. Both @VoteId occurrences bind to the single parameter added below.
            string sql = "SELECT *, (SELECT SUM(ItemCount) FROM Lanvoza_VoteItems WHERE VoteId = @VoteId) AS VoteCounts FROM Lanvoza_Votes WHERE VoteId = @VoteId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "VoteId", DbType.Int64, voteId);
            VoteInfo voteInfo = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                // Only the first row is mapped; an unknown id leaves voteInfo null, which is
                // returned.
                if (reader.Read())
                {
                    voteInfo = DataMapper.PopupVote(reader);
                }
            }

            return voteInfo;
        }

        /// <summary>
        /// 获取某投票的所有选项
        /// </summary>
        /// <param name="voteId">投票Id</param>
        /// <returns>表示投票选项的IList对象</returns>
        public override IList<VoteItemInfo> GetVoteItems(long voteId)
        {
            // Returns every option of the vote in whatever order the database yields, since there
            // is no ORDER BY.
            string sql = "SELECT * FROM Lanvoza_VoteItems WHERE VoteId = @VoteId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "VoteId", DbType.Int64, voteId);
            IList<VoteItemInfo> voteItemInfoList = new List<VoteItemInfo>();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                VoteItemInfo voteItem = null;
                // A vote with no items gives an empty list rather than null.
                while (reader.Read())
                {
                    voteItem = DataMapper.PopupVoteItem(reader);
                    voteItemInfoList.Add(voteItem);
                }
            }
            return voteItemInfoList;
        }

        /// <summary>
        /// 根据投票选项Id获取投票选项信息
        /// </summary>
        /// <param name="voteItemId">投票选项Id</param>
        /// <returns>表示投票选项信息的对象</returns>
        public override VoteItemInfo GetVoteItemById(long voteItemId)
        {
            // Looks up one vote item by its own id rather than by the owning vote.
            string sql = "SELECT * FROM Lanvoza_VoteItems WHERE VoteItemId = @VoteItemId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "VoteItemId", DbType.Int64, voteItemId);
            VoteItemInfo voteItemInfo = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {

                // With no match the method returns null.
                if (reader.Read())
                {
                    voteItemInfo = DataMapper.PopupVoteItem(reader);
                }
            }
            return voteItemInfo;
        }

        /// <summary>
        /// 获取某投票的投票总数(即该投票下的所有选项的得票数之和)
        /// </summary>
        /// <param name="voteId">投票Id</param>
        /// <returns>整数</returns>
        public override int VoteCounts(long voteId)
        {
            // SUM over zero rows yields NULL, which ExecuteScalar returns as DBNull rather than a
            // null reference, so the ToString call below does not throw.
            string sql = "SELECT SUM(ItemCount) FROM Lanvoza_VoteItems WHERE VoteId = @VoteId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "VoteId", DbType.Int64, voteId);
            object result = dataHelper.Database.ExecuteScalar(command);

            // Globals.SafeInt converts the text with 0 given as its fallback; for example, items
            // with counts 3, 5 and 2 give 10.
            return Globals.SafeInt(result.ToString(), 0);
        }

        /// <summary>
        /// 根据广告位Id获取广告位信息
        /// </summary>
        /// <param name="advPositionId">广告位Id</param>
        /// <returns>表示广告位信息的对象</returns>
        public override AdvPositionInfo GetAdvPositionById(long advPositionId)
        {
            // Reads one advertising position by id; no match returns null.
            string sql = "SELECT * FROM Lanvoza_AdvPositions WHERE AdvPositionId = @AdvPositionId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "AdvPositionId", DbType.Int64, advPositionId);
            AdvPositionInfo advPosition = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {

                if (reader.Read())
                {
                    advPosition = DataMapper.PopupAdvPosition(reader);
                }
            }

            return advPosition;
        }

        /// <summary>
        /// 获取某广告位下的所有广告
        /// </summary>
        /// <param name="advPositionId">广告位Id</param>
        /// <returns>表示广告信息的IList对象</returns>
        public override IList<AdvertisementInfo> GetAdvertisements(long advPositionId)
        {
            // Lists every advertisement placed in the given position; none gives an empty list.
            string sql = "SELECT * FROM Lanvoza_Advertisements WHERE AdvPositionId = @AdvPositionId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "AdvPositionId", DbType.Int64, advPositionId);
            IList<AdvertisementInfo> advertisementInfoList = new List<AdvertisementInfo>();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                AdvertisementInfo advertisement = null;
                while (reader.Read())
                {
                    advertisement = DataMapper.PopupAdvertisement(reader);
                    advertisementInfoList.Add(advertisement);
                }
            }

            return advertisementInfoList;
        }

        /// <summary>
        /// 根据广告Id获取广告信息
        /// </summary>
        /// <param name="advertisementId">广告Id</param>
        /// <returns>表示广告信息的对象</returns>
        public override AdvertisementInfo GetAdvertisementById(long advertisementId)
        {
            // Reads one advertisement by its own id; no match returns null.
            string sql = "SELECT * FROM Lanvoza_Advertisements WHERE AdvertisementId = @AdvertisementId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "AdvertisementId", DbType.Int64, advertisementId);
            AdvertisementInfo advertisement = null;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {

                if (reader.Read())
                {
                    advertisement = DataMapper.PopupAdvertisement(reader);
                }
            }

            return advertisement;
        }

        /// <summary>
        /// Runs create, update or delete of a price template through one stored procedure, choosing
        /// which parameters to send from the action, and returns the status code the procedure
        /// writes to its Status output.
        /// </summary>
        public override PriceTempletActionStatus CreateUpdateDeletePriceTemplet(PriceTempletInfo priceTemplet, DataProviderAction action)
        {
            // A null template returns UnknowError without touching the database.
            if (priceTemplet == null)
            {
                return PriceTempletActionStatus.UnknowError;
            }

            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_PriceTemplet_CreateUpdateDelete");
            // Action tells the shared procedure which operation to run; Status is an output
            // parameter of size 4 that holds the outcome after execution.
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            // Only Create sends ownership data: IsMemberCreated always, CreatorUserId only for
            // member-created templates that have a creator, and ApplyTempletId only when it has a
            // value; parameters left out are not sent at all.
            if (action == DataProviderAction.Create)
            {
                this.dataHelper.Database.AddInParameter(command, "IsMemberCreated", DbType.Boolean, priceTemplet.IsMemberCreated);
                if (priceTemplet.IsMemberCreated)
                {
                    if (priceTemplet.CreatorUserId != null)
                    {
                        this.dataHelper.Database.AddInParameter(command, "CreatorUserId", DbType.Int32, priceTemplet.CreatorUserId.Value);
                    }
                }
                if (priceTemplet.ApplyTempletId != null)
                {
                    this.dataHelper.Database.AddInParameter(command, "ApplyTempletId", DbType.Int32, priceTemplet.ApplyTempletId);
                }

            }
            // Update and Delete identify the row by TempletId; Create sends no TempletId.
            if (action != DataProviderAction.Create)
            {

                this.dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32, priceTemplet.TempletId);
            }
            // Create and Update send Name, and send Remark only when it is non-empty, so an empty
            // remark is treated the same as a missing one.
            if (action != DataProviderAction.Delete)
            {
                this.dataHelper.Database.AddInParameter(command, "Name", DbType.String, priceTemplet.Name);
                if (!string.IsNullOrEmpty(priceTemplet.Remark))
                {
                    this.dataHelper.Database.AddInParameter(command, "Remark", DbType.String, priceTemplet.Remark);
                }
            }
            dataHelper.Database.ExecuteNonQuery(command);
            // The output value is readable only after ExecuteNonQuery has finished; it is unboxed
            // as int and cast to PriceTempletActionStatus.
            return (PriceTempletActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");

        }

        public override int DeletePriceTemplets(IList<int> templetIdList)
        {
            int rowsAffected = 0;
            // One command serves every id: Action and Status are fixed, and TempletId is added
            // without a value so the loop can set it for each id before executing.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_PriceTemplet_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)DataProviderAction.Delete);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32);
            // The result adds up ExecuteNonQuery's reported row counts, e.g. two deletes reporting
            // 1 each give 2; the Status output is never read here, and an empty list returns 0
            // without executing anything.
            foreach (int templetId in templetIdList)
            {
                this.dataHelper.Database.SetParameterValue(command, "TempletId", templetId);
                rowsAffected += dataHelper.Database.ExecuteNonQuery(command);
            }
            return rowsAffected;
        }

        public override RecordTable GetPriceTemplets(PriceTempletQuery query)
        {
            // A null query returns an empty RecordTable without calling the database.
            if (query == null)
            {
                return new RecordTable();
            }
            RecordTable list = new RecordTable();
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_PriceTemplets_Get");
            this.dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            //生成Sql
            this.dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildPriceTempletQuery(query, this.dataHelper));
            // ConverDataReaderToDataTable consumes only the first result set; NextResult then
            // moves on to the count set, and its single value in column 0 becomes TotalRecords.
            // Without IsCount, TotalRecords is left at its default.
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                list.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    list.TotalRecords = reader.GetInt32(0);
                }
            }
            return list;
        }

        public override IList<PriceTempletInfo> GetPriceTemplets(bool isMemberCreated, int? creatorUserId)
        {
            IList<PriceTempletInfo> result = new List<PriceTempletInfo>();
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_PriceTempletsList_Get");
            this.dataHelper.Database.AddInParameter(command, "IsMemberCreated", DbType.Boolean, isMemberCreated);
            // CreatorUserId is sent only for member-created templates, and even then it may be
            // null.
            if (isMemberCreated)
            {
                this.dataHelper.Database.AddInParameter(command, "CreatorUserId", DbType.Int32, creatorUserId);
            }
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    result.Add(DataMapper.PopupPriceTemplet(reader));
                }
            }
            return result;
        }

        public override PriceTempletInfo GetPriceTemplet(int templetId)
        {
            PriceTempletInfo priceTemplet = null;

            // Reads one template by id; no match returns null.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PriceTemplets WHERE TempletId = @TempletId");
            dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32, templetId);

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                // A while loop is used, so if several rows matched, the last one read would be
                // returned.
                while (reader.Read())
                {
                    priceTemplet = DataMapper.PopupPriceTemplet(reader);
                }
            }
            return priceTemplet;
        }

        public override RecordTable GetProductTempletPriceSettings(int templetId, ProductQuery query)
        {
            // A null query returns an empty RecordTable and skips the database.
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable list = new RecordTable();
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductTempletPrices_Get");
            this.dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            // CategoryId is added only when it has a value; TempletId is always sent, and the
            // product filter comes from SqlGenerator.BuildProductBrowseQuery.
            if (query.CategoryId != null)
            {
                this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, query.CategoryId.Value);
            }
            this.dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32, templetId);
            //生成Sql
            this.dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuery(query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                // Same layout as the template list: product rows first, then the optional count
                // set.
                list.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    list.TotalRecords = reader.GetInt32(0);
                }
            }

            return list;
        }

        public override int SaveProductTempletPriceSettings(int templetId, IList<ProductTempletPriceInfo> templetPrices)
        {
            int rowsAffected = 0;
            // Writes one template sale price per product by running sp_ProductTempletPrice_Set
            // once per entry; TempletId stays fixed while ProductId and SalePrice are reset on
            // each pass.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductTempletPrice_Set");

            this.dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32, templetId);
            this.dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency);
            foreach (ProductTempletPriceInfo templetPrice in templetPrices)
            {
                this.dataHelper.Database.SetParameterValue(command, "SalePrice", templetPrice.SalePrice);
                this.dataHelper.Database.SetParameterValue(command, "ProductId", templetPrice.ProductId);
                // Row counts reported by each execution are summed; an empty list returns 0.
                rowsAffected += dataHelper.Database.ExecuteNonQuery(command);
            }

            return rowsAffected;
        }

        public override ProductLookupListPriceSet GetLookupListTempletPriceSettings(int templetId, ProductQuery query)
        {
            // A null query returns an empty ProductLookupListPriceSet.
            if (query == null)
            {
                return new ProductLookupListPriceSet();
            }

            ProductLookupListPriceSet list = new ProductLookupListPriceSet();

            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductLookupListTempletPrices_Get");
            this.dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            // Here CategoryId is always added, even when it has no value, unlike the product
            // browse query, which leaves it out.
            this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, query.CategoryId);
            this.dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32, templetId);
            //生成Sql
            this.dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildProductLookuplistPricesQuery(query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                // Result sets are read strictly in order into Products, LookupLists,
                // LookupListItems and, when IsCount is set, the total. If an earlier NextResult
                // returns false, the later calls return false too, so the tables that follow stay
                // unfilled.
                list.FillData(reader, "Products");
                if (reader.NextResult())
                {
                    list.FillData(reader, "LookupLists");
                }
                if (reader.NextResult())
                {
                    list.FillData(reader, "LookupListItems");
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    list.TotalRecords = reader.GetInt32(0);
                }
                // SetRelations is called only after every table has been filled, still inside the
                // using block.
                list.SetRelations();
            }
            return list;
        }

        public override int SaveLookupListTempletPriceSettings(int templetId, IList<ProductLookupListTempletPriceInfo> templetPrices)
        {
            int rowsAffected = 0;
            // Writes one sale price per product, lookup list and list item for the template;
            // CLListId and CLLItemId are set with ProductId and SalePrice on each pass.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductLookupListTempletPrice_Set");

            this.dataHelper.Database.AddInParameter(command, "TempletId", DbType.Int32, templetId);
            this.dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency);
            foreach (ProductLookupListTempletPriceInfo templetPrice in templetPrices)
            {
                this.dataHelper.Database.SetParameterValue(command, "SalePrice", templetPrice.SalePrice);
                this.dataHelper.Database.SetParameterValue(command, "ProductId", templetPrice.ProductId);
                this.dataHelper.Database.SetParameterValue(command, "CLListId", templetPrice.CLListId);
                this.dataHelper.Database.SetParameterValue(command, "CLLItemId", templetPrice.CLLItemId);
                this.dataHelper.Database.ExecuteNonQuery(command);
                // This returns the number of entries executed, not the rows reported, e.g. three
                // entries give 3 even if the procedure changes no row.
                rowsAffected++;
            }

            return rowsAffected;
        }

        public override RecordTable GetProductMemberPriceSettings(int rankId, ProductQuery query)
        {
            // A null query returns an empty RecordTable.
            if (query == null)
            {
                return new RecordTable();
            }

            RecordTable list = new RecordTable();

            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductMemberPrices_Get");
            this.dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            // CategoryId is sent only when it is positive, so both null and 0 leave it out.
            if (query.CategoryId != null && query.CategoryId > 0)
            {
                this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, query.CategoryId);
            }
            // Prices are keyed by member rank here instead of by template; the filter and result
            // layout match GetProductTempletPriceSettings.
            this.dataHelper.Database.AddInParameter(command, "RankId", DbType.Int32, rankId);

            //生成Sql
            this.dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuery(query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                list.Items = this.dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    list.TotalRecords = reader.GetInt32(0);
                }
            }

            return list;
        }

        public override int SaveProductMemberPriceSettings(int rankId, IList<ProductMemberPriceInfo> memberPrices)
        {
            int rowsAffected = 0;
            // Writes one member-rank sale price per product; RankId stays fixed while ProductId
            // and SalePrice change on each execution.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductMemberPrice_Set");

            this.dataHelper.Database.AddInParameter(command, "RankId", DbType.Int32, rankId);
            this.dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency);

            foreach (ProductMemberPriceInfo memberPrice in memberPrices)
            {
                this.dataHelper.Database.SetParameterValue(command, "SalePrice", memberPrice.SalePrice);
                this.dataHelper.Database.SetParameterValue(command, "ProductId", memberPrice.ProductId);
                // Reported row counts are summed, as in the template price saver.
                rowsAffected += dataHelper.Database.ExecuteNonQuery(command);
            }
            return rowsAffected;
        }

        public override ProductLookupListPriceSet GetLookupListMemberPriceSettings(int rankId, ProductQuery query)
        {
            // A null query returns an empty set.
            if (query == null)
            {
                return new ProductLookupListPriceSet();
            }

            ProductLookupListPriceSet list = new ProductLookupListPriceSet();

            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductLookupListMemberPrices_Get");
            this.dataHelper.Database.AddInParameter(command, "PageIndex", DbType.Int32, query.Page.PageIndex);
            this.dataHelper.Database.AddInParameter(command, "PageSize", DbType.Int32, query.Page.PageSize);
            this.dataHelper.Database.AddInParameter(command, "IsCount", DbType.Boolean, query.Page.IsCount);
            this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, query.CategoryId);
            // Keyed by RankId; otherwise the parameters and the four-result-set reading below
            // match GetLookupListTempletPriceSettings, including CategoryId being sent even when
            // it has no value.
            this.dataHelper.Database.AddInParameter(command, "RankId", DbType.Int32, rankId);
            //生成Sql
            this.dataHelper.Database.AddInParameter(command, "SqlPopulate", DbType.String, SqlGenerator.BuildProductLookuplistPricesQuery(query, this.dataHelper));

            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                list.FillData(reader, "Products");
                if (reader.NextResult())
                {
                    list.FillData(reader, "LookupLists");
                }
                if (reader.NextResult())
                {
                    list.FillData(reader, "LookupListItems");
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    list.TotalRecords = reader.GetInt32(0);
                }
                // Relations are set only after all tables are loaded.
                list.SetRelations();
            }
            return list;
        }

        public override int SaveLookupListMemberPriceSettings(int rankId, IList<ProductLookupListMemberPriceInfo> memberPrices)
        {
            int rowsAffected = 0;
            // Writes per-rank prices for each product lookup list item, reusing one command across
            // entries.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("sp_ProductLookupListMemberPrice_Set");

            this.dataHelper.Database.AddInParameter(command, "RankId", DbType.Int32, rankId);
            this.dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32);
            this.dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency);
            foreach (ProductLookupListMemberPriceInfo memberPrice in memberPrices)
            {
                this.dataHelper.Database.SetParameterValue(command, "SalePrice", memberPrice.SalePrice);
                this.dataHelper.Database.SetParameterValue(command, "ProductId", memberPrice.ProductId);
                this.dataHelper.Database.SetParameterValue(command, "CLListId", memberPrice.CLListId);
                this.dataHelper.Database.SetParameterValue(command, "CLLItemId", memberPrice.CLLItemId);
                this.dataHelper.Database.ExecuteNonQuery(command);
                // Counts entries executed rather than rows reported.
                rowsAffected++;
            }

            return rowsAffected;
        }

        /// <summary>
        /// 根据配送信息Id获取配送信息
        /// </summary>
        /// <param name="shippingId">配送信息Id</param>
        /// <returns>配送信息</returns>
        public override ShippingAddressInfo GetUserShippingAddress(int shippingId)
        {
            // Reads one shipping address by ShippingId; no match returns null.
            string sql = "SELECT * FROM Lanvoza_UserShippingAddresses WHERE ShippingId = @ShippingId";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            dataHelper.Database.AddInParameter(command, "ShippingId", DbType.Int32, shippingId);

            ShippingAddressInfo shippingAddress = null;

            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    shippingAddress = DataMapper.PopupShippingAddress(reader);
                }
            }

            return shippingAddress;
        }

        /// <summary>
        /// 得有效的在线客服
        /// </summary>
        public override IList<OnlineServiceInfo> GetEffectiveOnlineServiceItemList()
        {
            IList<OnlineServiceInfo> onlineServiceItems = new List<OnlineServiceInfo>();

            // Only items with IsShowItem = 1 are returned, ordered by DisplaySequence; none gives
            // an empty list.
            string sql = "SELECT * FROM Lanvoza_OnlineServiceItem WHERE IsShowItem=1 ORDER BY DisplaySequence";
            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    onlineServiceItems.Add(DataMapper.PopupOnlineServiceItem(reader));
                }
            }

            return onlineServiceItems;
        }

        public override IList<RegionsInfo> GetRegions(int? parentId)
        {
            IList<RegionsInfo> list = new List<RegionsInfo>();
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT * FROM Lanvoza_Regions");
            // A value selects the children of that parent; null selects top-level regions, meaning
            // rows whose ParentId is NULL or 0.
            if (parentId.HasValue)
            {
                sql.Append(" Where ParentId=@ParentId");
            }
            else
            {
                sql.Append(" Where ParentId IS NULL OR ParentId =0");
            }
            sql.Append(" ORDER BY DisplaySequence ");

            DbCommand command = this.dataHelper.Database.GetSqlStringCommand(sql.ToString());
            // The parameter is added only in the branch whose SQL contains @ParentId.
            if (parentId.HasValue)
            {
                this.dataHelper.Database.AddInParameter(command, "ParentId", DbType.Int32, parentId);
            }
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                RegionsInfo regionsInfo = null;
                while (reader.Read())
                {
                    regionsInfo = DataMapper.PopupRegion(reader);
                    list.Add(regionsInfo);
                }
            }
            return list;
        }

        public override RegionsInfo GetRegionsInfo(int regionsId)
        {
            RegionsInfo regionsInfo = null;
            // Reads one region by RegionId; no match returns null.
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE RegionId=@RegionId");
            this.dataHelper.Database.AddInParameter(command, "RegionId", DbType.Int32, regionsId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    regionsInfo = DataMapper.PopupRegion(reader);
                }
            }
            return regionsInfo;
        }

        public override int GetMaxRegionLevel()
        {
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT MAX(Depth) AS Depth FROM Lanvoza_Regions");
            object result = this.dataHelper.Database.ExecuteScalar(command);
            // MAX over an empty table yields DBNull, so 0 is returned; otherwise the value must be
            // a boxed int for the cast, e.g. depths 1, 2 and 3 give 3.
            if (result != DBNull.Value)
            {
                return (int)result;
            }
            return 0;
        }

        /// <summary>
        /// 获得所有支付方式显示列表
        /// </summary>
        public override IList<PaymentModeInfo> GetPaymentModes()
        {
            IList<PaymentModeInfo> paymentInfoList = new List<PaymentModeInfo>();

            // Returns all payment modes, with no filter, in DisplaySequence order.
            string sql = "SELECT * FROM Lanvoza_PaymentModes "
                  + " Order by DisplaySequence ";

            DbCommand command = dataHelper.Database.GetSqlStringCommand(sql);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {

                while (reader.Read())
                {
                    paymentInfoList.Add(DataMapper.PopupPayment(reader));
                }
            }
            return paymentInfoList;
        }
    }
}
