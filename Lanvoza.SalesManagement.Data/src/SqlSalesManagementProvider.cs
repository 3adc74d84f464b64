/*
 * Implements the sales-management data provider on SQL Server through the Enterprise Library
 * Database object. It covers currencies, payment modes, regions and shipping areas, shipping
 * modes, express templates, shippers, and sales, member and ranking statistics. Most methods build
 * one parameterised command, run it, and map each row through helpers such as PopupRegion or
 * PopulateShipper. Shipping-mode saves and bulk currency deletes share one explicit connection and
 * transaction; every other write is a single command or batch. Statistics queries assemble SQL in
 * a StringBuilder, add filters through AddDateRange and AddQueryKey, load every matching row into
 * a DataTable, and page it in memory with PageTable, so reported totals are unpaged row counts.
 */
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using UserStatisticsInfo = Lanvoza.SalesManagement.Components.UserStatisticsInfo;

namespace Lanvoza.SalesManagement.Data
{
    /// <summary>
    /// 币种、支付方式、地区、配送方式、发货人、电子面单和销售统计的Sql数据提供者类。
    /// 统计中的销售额和利润只计已付款且未关闭的订单。
    /// </summary>
    public class SqlSalesManagementProvider : SalesManagementProvider
    {
        /// <summary>
        /// Created once per provider instance from the default Enterprise Library configuration and
        /// shared by every method. Commands run without a transaction let this object open and
        /// close their connection; the transactional methods create their own connection from it.
        /// </summary>
        private Database database = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// 已付款且未关闭的订单
        /// </summary>
        private const string SaleOrderCondition = "PaymentStatus = 1 AND ISNULL(ActivityStatus, 0) <> 1";

        #region 公用
        /// <summary>
        /// Loads the whole result into memory, then disposes the reader before returning, so the
        /// underlying connection is released even if the conversion throws. Statistics methods
        /// count and page this table afterwards instead of paging in SQL.
        /// </summary>
        private DataTable ExecuteDataTable(DbCommand sqlCommand)
        {
            DataTable table = null;
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                table = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return table;
        }

        private int ExecuteInt(DbCommand sqlCommand)
        {
            object value = this.database.ExecuteScalar(sqlCommand);
            // A missing row (null) and SQL NULL (DBNull) both become 0, so callers cannot tell an
            // empty result from a real zero count.
            return (value == null || value == DBNull.Value) ? 0 : Convert.ToInt32(value);
        }

        private decimal ExecuteDecimal(DbCommand sqlCommand)
        {
            object value = this.database.ExecuteScalar(sqlCommand);
            // Uses the same rule as ExecuteInt: no row or SQL NULL gives 0M, which the sales
            // totals rely on for periods with no orders.
            return (value == null || value == DBNull.Value) ? 0M : Convert.ToDecimal(value);
        }

        /// <summary>
        /// 取出第 PageIndex 页（从 1 开始）的行；pagin 为 null 或页大小不大于 0 时返回全部
        /// </summary>
        private static DataTable PageTable(DataTable table, Pagination pagin)
        {
            // A null table, a null pagination, or a page size of zero or less returns the input
            // unchanged, so the caller receives every row.
            if (table == null || pagin == null || pagin.PageSize <= 0)
            {
                return table;
            }
            // Clone copies only the column schema, so the page has the same columns as the source
            // and starts with no rows.
            DataTable page = table.Clone();
            // Page numbers start at 1 and any index below 1 is read as page 1. For PageIndex 3 and
            // PageSize 20, start is (3 − 1) × 20 = 40, so rows 40 to 59 are copied.
            int start = (Math.Max(pagin.PageIndex, 1) - 1) * pagin.PageSize;
            // The loop also stops at the last row, so a short final page holds fewer rows and a
            // page past the end comes back empty rather than throwing.
            for (int i = start; i < table.Rows.Count && i < start + pagin.PageSize; i++)
            {
                page.ImportRow(table.Rows[i]);
            }
            return page;
        }

        /// <summary>
        /// Appends " AND column ..." text, so the SQL must already contain a WHERE clause. The
        /// parameter names StartDate and EndDate are fixed, so this may be called only once per
        /// command.
        /// </summary>
        private static void AddDateRange(System.Text.StringBuilder sql, Database database, DbCommand sqlCommand, string column, DateTime? startDate, DateTime? endDate)
        {
            if (startDate.HasValue)
            {
                // The start bound is inclusive and keeps whatever time of day the value carries.
                sql.AppendFormat(" AND {0} >= @StartDate", column);
                database.AddInParameter(sqlCommand, "StartDate", DbType.DateTime, startDate.Value);
            }
            if (endDate.HasValue)
            {
                sql.AppendFormat(" AND {0} < @EndDate", column);
                // The end is moved to midnight after the end date and compared with <, so the
                // whole end day counts regardless of its time part. An end value at any time on
                // day D becomes midnight starting day D+1, which includes an order at 23:59 on D.
                database.AddInParameter(sqlCommand, "EndDate", DbType.DateTime, endDate.Value.Date.AddDays(1));
            }
        }

        /// <summary>
        /// 有关键字时只取 column 中含关键字的行
        /// </summary>
        private static void AddQueryKey(System.Text.StringBuilder sql, Database database, DbCommand sqlCommand, string column, string queryKey)
        {
            // A null or empty key adds no condition at all.
            if (!string.IsNullOrEmpty(queryKey))
            {
                sql.AppendFormat(" AND {0} LIKE @QueryKey", column);
                // The key is wrapped in % for a contains match and passed as a parameter, never
                // spliced into the SQL text. The parameter name is fixed, so one call per command.
                database.AddInParameter(sqlCommand, "QueryKey", DbType.String, "%" + queryKey + "%");
            }
        }
        #endregion

        #region 币种
        /// <summary>
        /// Returns null when no currency has the code; only the first row read is mapped.
        /// </summary>
        public override CurrencyInfo GetCurrency(string code)
        {
            CurrencyInfo currency = null;
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Currencys WHERE Code = @Code");
            this.database.AddInParameter(sqlCommand, "Code", DbType.String, code);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    currency = PopulateCurrencyFromDataReader(reader);
                }
            }
            return currency;
        }

        /// <summary>
        /// Rows come back ordered by Code; an empty table gives an empty list, never null.
        /// </summary>
        public override IList<CurrencyInfo> GetCurrencys()
        {
            IList<CurrencyInfo> list = new List<CurrencyInfo>();
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Currencys ORDER BY Code");
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(PopulateCurrencyFromDataReader(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// A null currency returns UnknowError without touching the database. The stored procedure
        /// decides the outcome and reports it through the Status output. That value is cast
        /// straight to CurrencyActionStatus, so the procedure's codes must line up with that enum.
        /// </summary>
        public override CurrencyActionStatus CreateUpdateDeleteCurrency(CurrencyInfo currency, DataProviderAction action)
        {
            if (currency == null)
                return CurrencyActionStatus.UnknowError;
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_Currency_CreateUpdateDelete");
            this.database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int)action);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            this.database.AddInParameter(storedProcCommand, "Code", DbType.String, currency.Code);
            this.database.AddInParameter(storedProcCommand, "Name", DbType.String, currency.Name);
            this.database.AddInParameter(storedProcCommand, "Symbol", DbType.String, currency.Symbol);
            this.database.AddInParameter(storedProcCommand, "ExchangeRate", DbType.Decimal, currency.ExchangeRate);
            this.database.ExecuteNonQuery(storedProcCommand);
            return (CurrencyActionStatus)(int)this.database.GetParameterValue(storedProcCommand, "Status");
        }

        /// <summary>
        /// A null or empty list returns 0 without opening a connection.
        /// </summary>
        public override int DeleteCurrency(IList<string> code)
        {
            if (code == null || code.Count == 0)
                return 0;
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                // Every delete shares this transaction, so either all listed codes are removed or,
                // after any exception, none are.
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    // One command is built once; only its Code value changes for each item.
                    DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Currencys WHERE Code = @Code");
                    this.database.AddInParameter(sqlCommand, "Code", DbType.String);
                    foreach (string item in code)
                    {
                        this.database.SetParameterValue(sqlCommand, "Code", item);
                        this.database.ExecuteNonQuery(sqlCommand, dbTran);
                    }
                    dbTran.Commit();
                    // Returning 1 means the transaction committed. Codes that matched no row are
                    // not counted and do not change the result.
                    return 1;
                }
                catch
                {
                    // Any failure rolls back the whole batch and returns 0. The exception is
                    // swallowed, not rethrown.
                    dbTran.Rollback();
                    return 0;
                }
            }
        }
        #endregion

        #region 支付方式
        /// <summary>
        /// The SortAction is passed as its integer value, and the procedure performs the
        /// reordering.
        /// </summary>
        public override void SortPaymentMode(int modeId, SortAction action)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_PaymentMode_Sequence");
            this.database.AddInParameter(storedProcCommand, "ModeId", DbType.Int32, modeId);
            this.database.AddInParameter(storedProcCommand, "Sort", DbType.Int32, (int)action);
            this.database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// A null payment mode returns UnknowError without a query. The parameters depend on the
        /// action. Create declares ModeId as an output so the procedure can hand back the new id,
        /// Update and Delete pass the existing id, and Delete sends nothing beyond Action, Status
        /// and ModeId.
        /// </summary>
        public override PaymentModeActionStatus CreateUpdateDeletePaymentMode(PaymentModeInfo paymentMode, DataProviderAction action)
        {
            if (paymentMode == null)
                return PaymentModeActionStatus.UnknowError;
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_PaymentMode_CreateUpdateDelete");
            this.database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int)action);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            if (action == DataProviderAction.Create)
            {
                this.database.AddOutParameter(storedProcCommand, "ModeId", DbType.Int32, 4);
            }
            else
            {
                this.database.AddInParameter(storedProcCommand, "ModeId", DbType.Int32, paymentMode.ModeId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.database.AddInParameter(storedProcCommand, "MerchantCode", DbType.String, paymentMode.MerchantCode);
                this.database.AddInParameter(storedProcCommand, "EmailAddress", DbType.String, paymentMode.EmailAddress);
                this.database.AddInParameter(storedProcCommand, "SecretKey", DbType.String, paymentMode.SecretKey);
                this.database.AddInParameter(storedProcCommand, "SecondKey", DbType.String, paymentMode.SecondKey);
                this.database.AddInParameter(storedProcCommand, "Password", DbType.String, paymentMode.Password);
                this.database.AddInParameter(storedProcCommand, "Partner", DbType.String, paymentMode.Partner);
                this.database.AddInParameter(storedProcCommand, "Name", DbType.String, paymentMode.Name);
                this.database.AddInParameter(storedProcCommand, "Description", DbType.String, paymentMode.Description);
                this.database.AddInParameter(storedProcCommand, "Gateway", DbType.String, paymentMode.Gateway);
                // DisplaySequence is sent only when positive. With zero or less the parameter is
                // omitted, and the procedure's own handling of a missing value applies.
                if (paymentMode.DisplaySequence > 0)
                {
                    this.database.AddInParameter(storedProcCommand, "DisplaySequence", DbType.Int32, paymentMode.DisplaySequence);
                }
                this.database.AddInParameter(storedProcCommand, "Charge", DbType.Currency, paymentMode.Charge);
                this.database.AddInParameter(storedProcCommand, "IsPercent", DbType.Boolean, paymentMode.IsPercent);
            }
            this.database.ExecuteNonQuery(storedProcCommand);
            // Status is readable only after ExecuteNonQuery has run. It is cast directly to
            // PaymentModeActionStatus, so its values must match that enum.
            PaymentModeActionStatus status = (PaymentModeActionStatus)(int)this.database.GetParameterValue(storedProcCommand, "Status");
            if (status == PaymentModeActionStatus.Success && action == DataProviderAction.Create)
            {
                // The new id is copied back before the AllowRecharge update below, because that
                // update finds its row by paymentMode.ModeId.
                paymentMode.ModeId = (int)this.database.GetParameterValue(storedProcCommand, "ModeId");
            }
            // Runs only on success and never for Delete. It is a separate command with no shared
            // transaction, so if it throws, the procedure's changes stay and the exception reaches
            // the caller.
            if (status == PaymentModeActionStatus.Success && action != DataProviderAction.Delete)
            {
                // 是否允许用于充值不在存储过程的参数中，单独保存
                DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_PaymentModes SET AllowRecharge = @AllowRecharge WHERE ModeId = @ModeId");
                this.database.AddInParameter(sqlCommand, "AllowRecharge", DbType.Boolean, paymentMode.AllowRecharge);
                this.database.AddInParameter(sqlCommand, "ModeId", DbType.Int32, paymentMode.ModeId);
                this.database.ExecuteNonQuery(sqlCommand);
            }
            return status;
        }

        /// <summary>
        /// Returns null when no row has this ModeId.
        /// </summary>
        public override PaymentModeInfo GetPaymentMode(int modeId)
        {
            PaymentModeInfo paymentMode = null;
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PaymentModes WHERE ModeId = @ModeId");
            this.database.AddInParameter(sqlCommand, "ModeId", DbType.Int32, modeId);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    paymentMode = PopupPayment(reader);
                }
            }
            return paymentMode;
        }

        public override PaymentModeInfo GetPaymentMode(string gateway)
        {
            PaymentModeInfo paymentMode = null;
            // If several modes share the gateway, the one first in display order is returned; null
            // when none match.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT TOP 1 * FROM Lanvoza_PaymentModes WHERE Gateway = @Gateway ORDER BY DisplaySequence");
            this.database.AddInParameter(sqlCommand, "Gateway", DbType.String, gateway);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    paymentMode = PopupPayment(reader);
                }
            }
            return paymentMode;
        }

        /// <summary>
        /// 给出配送方式时只返回该配送方式可用的支付方式（Lanvoza_ShippingPayments），否则返回全部支付方式
        /// </summary>
        public override IList<PaymentModeInfo> GetPaymentModes(int? shippingModeId)
        {
            IList<PaymentModeInfo> list = new List<PaymentModeInfo>();
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_PaymentModes WHERE @ShippingModeId IS NULL OR ModeId IN (SELECT PaymentModeId FROM Lanvoza_ShippingPayments WHERE ShippingModeId = @ShippingModeId) ORDER BY DisplaySequence");
            // A null id is sent as DBNull. This makes "@ShippingModeId IS NULL" true, so the
            // subquery filter is skipped and every mode is returned.
            this.database.AddInParameter(sqlCommand, "ShippingModeId", DbType.Int32, shippingModeId.HasValue ? (object)shippingModeId.Value : DBNull.Value);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(PopupPayment(reader));
                }
            }
            return list;
        }
        #endregion

        #region 地区
        public override int GetRegionId(string area, string city, string prov)
        {
            // 省、市、区逐级按名称查找，找不到下一级时返回已找到的最深一级
            int regionId = 0;
            // Lookups go province, then city, then area, and each id found becomes the ParentId
            // for the next name.
            string[] names = new string[] { prov, city, area };
            // ParentId 0 matches top-level rows stored with a NULL or 0 parent. TOP 1 picks a
            // single row if one parent holds duplicate names.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT TOP 1 RegionId FROM Lanvoza_Regions WHERE RegionName = @RegionName AND ((@ParentId = 0 AND (ParentId IS NULL OR ParentId = 0)) OR ParentId = @ParentId)");
            this.database.AddInParameter(sqlCommand, "RegionName", DbType.String);
            this.database.AddInParameter(sqlCommand, "ParentId", DbType.Int32);
            // Trace: the province is found as 10, the city is found as 25 under parent 10, and the
            // area is not found, so 25 is returned. An empty province returns 0 without any query.
            foreach (string name in names)
            {
                if (string.IsNullOrEmpty(name))
                {
                    // An empty name ends the walk, so an area is ignored when the city is empty.
                    break;
                }
                this.database.SetParameterValue(sqlCommand, "RegionName", name);
                this.database.SetParameterValue(sqlCommand, "ParentId", regionId);
                int id = this.ExecuteInt(sqlCommand);
                if (id == 0)
                {
                    break;
                }
                regionId = id;
            }
            return regionId;
        }

        /// <summary>
        /// Returns null when no row has this RegionId.
        /// </summary>
        public override RegionInfo GetRegion(int regionId)
        {
            RegionInfo region = null;
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE RegionId = @RegionId");
            this.database.AddInParameter(sqlCommand, "RegionId", DbType.Int32, regionId);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    region = PopupRegion(reader);
                }
            }
            return region;
        }

        /// <summary>
        /// A null region returns false without a query. Only Status 0 counts as success; any other
        /// status gives false.
        /// </summary>
        public override bool CreateUpdateDeleteRegion(RegionInfo regionsInfo, DataProviderAction action)
        {
            if (regionsInfo == null)
                return false;
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_Regions_CreateUpdateDelete");
            this.database.AddInParameter(storedProcCommand, "Action", DbType.Int32, (int)action);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            // RegionId is sent for Update and Delete only. Create sends none, and no new id is
            // read back onto the object.
            if (action != DataProviderAction.Create)
            {
                this.database.AddInParameter(storedProcCommand, "RegionId", DbType.Int32, regionsInfo.RegionId);
            }
            if (action != DataProviderAction.Delete)
            {
                this.database.AddInParameter(storedProcCommand, "RegionName", DbType.String, regionsInfo.RegionName);
                // AreaId and ParentId are left out entirely when null, rather than being sent as
                // DBNull.
                if (regionsInfo.AreaId.HasValue)
                {
                    this.database.AddInParameter(storedProcCommand, "AreaId", DbType.Int32, regionsInfo.AreaId.Value);
                }
                if (regionsInfo.ParentId.HasValue)
                {
                    this.database.AddInParameter(storedProcCommand, "ParentId", DbType.Int32, regionsInfo.ParentId.Value);
                }
                this.database.AddInParameter(storedProcCommand, "DisplaySequence", DbType.Int32, regionsInfo.DisplaySequence);
            }
            this.database.ExecuteNonQuery(storedProcCommand);
            return (int)this.database.GetParameterValue(storedProcCommand, "Status") == 0;
        }

        /// <summary>
        /// A null pagination returns an empty DbQueryResult with no query. Otherwise the procedure
        /// runs with IsCount true and must return the page rows first, then a result set whose
        /// first column is the total. When that second set is missing, TotalRecords keeps its
        /// default.
        /// </summary>
        private DbQueryResult GetRegionPage(string procedureName, int? parentId, Pagination pagin)
        {
            DbQueryResult result = new DbQueryResult();
            if (pagin == null)
            {
                return result;
            }
            DbCommand storedProcCommand = this.database.GetStoredProcCommand(procedureName);
            this.database.AddInParameter(storedProcCommand, "PageIndex", DbType.Int32, pagin.PageIndex);
            this.database.AddInParameter(storedProcCommand, "PageSize", DbType.Int32, pagin.PageSize);
            this.database.AddInParameter(storedProcCommand, "IsCount", DbType.Boolean, true);
            if (parentId.HasValue)
            {
                this.database.AddInParameter(storedProcCommand, "ParentId", DbType.Int32, parentId.Value);
            }
            using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
            {
                result.Data = DataHelper.ConverDataReaderToDataTable(reader);
                if (reader.NextResult() && reader.Read())
                {
                    result.TotalRecords = Convert.ToInt32(reader[0]);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes the parent id, so the procedure pages only that region's children.
        /// </summary>
        public override DbQueryResult GetSubRegions(int parentId, Pagination pagin)
        {
            return this.GetRegionPage("spb_SubRegions_Get", parentId, pagin);
        }

        /// <summary>
        /// True when the user has at least one shipping address in exactly this region; addresses
        /// in its child regions do not count.
        /// </summary>
        public override bool ShippingAddressRegionExitis(int userId, int regionId)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_UserShippingAddresses WHERE UserId = @UserId AND RegionId = @RegionId");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            this.database.AddInParameter(sqlCommand, "RegionId", DbType.Int32, regionId);
            return this.ExecuteInt(sqlCommand) > 0;
        }

        /// <summary>
        /// Sends no ParentId parameter, so the procedure pages the top-level regions.
        /// </summary>
        public override DbQueryResult GetMainRegions(Pagination pagin)
        {
            return this.GetRegionPage("spb_MainRegions_Get", null, pagin);
        }

        /// <summary>
        /// The SortAction is passed as its integer value; the procedure does the reordering.
        /// </summary>
        public override void UpdateRegionsDisplaySequence(int regionId, SortAction action)
        {
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_Regions_Sequence");
            this.database.AddInParameter(storedProcCommand, "RegionId", DbType.Int32, regionId);
            this.database.AddInParameter(storedProcCommand, "Sort", DbType.Int32, (int)action);
            this.database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// 只删除没有子地区的地区；全部删除成功返回 1，否则返回 0
        /// </summary>
        public override int DeleteRegions(IList<int> regionsId)
        {
            // A null or empty list returns 0 without any query.
            if (regionsId == null || regionsId.Count == 0)
                return 0;
            int result = 1;
            // The NOT EXISTS check makes a region that still has children affect 0 rows. A
            // nonexistent id also affects 0 rows.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Regions WHERE RegionId = @RegionId AND NOT EXISTS (SELECT 1 FROM (SELECT RegionId FROM Lanvoza_Regions WHERE ParentId = @RegionId) c)");
            this.database.AddInParameter(sqlCommand, "RegionId", DbType.Int32);
            // Deletes run one by one without a transaction, and the loop continues after a miss,
            // so earlier deletes stay. List order matters: [parent, child] fails on the parent and
            // returns 0 even though the child is removed, while [child, parent] removes both and
            // returns 1.
            foreach (int regionId in regionsId)
            {
                this.database.SetParameterValue(sqlCommand, "RegionId", regionId);
                if (this.database.ExecuteNonQuery(sqlCommand) != 1)
                {
                    result = 0;
                }
            }
            return result;
        }

        public override IList<RegionInfo> GetRegions(int? parentId)
        {
            IList<RegionInfo> list = new List<RegionInfo>();
            DbCommand sqlCommand;
            // A null, zero or negative parentId returns the top-level regions, whose ParentId is
            // NULL or 0.
            if (parentId.HasValue && parentId.Value > 0)
            {
                sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE ParentId = @ParentId ORDER BY DisplaySequence");
                this.database.AddInParameter(sqlCommand, "ParentId", DbType.Int32, parentId.Value);
            }
            else
            {
                sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE ParentId IS NULL OR ParentId = 0 ORDER BY DisplaySequence");
            }
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(PopupRegion(reader));
                }
            }
            return list;
        }

        public override int GetMaxRegionLevel()
        {
            // Returns 0 when the table is empty, because ISNULL replaces the NULL that MAX yields.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT ISNULL(MAX(Depth), 0) FROM Lanvoza_Regions");
            return this.ExecuteInt(sqlCommand);
        }

        public override DataTable GetRegions()
        {
            // Ordering by Depth first lists every region of one level before any deeper region.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions ORDER BY Depth, DisplaySequence");
            return this.ExecuteDataTable(sqlCommand);
        }

        /// <summary>
        /// 第一个表为配送区域，第二个表为已划入配送区域的地区
        /// </summary>
        public override DataSet GetAreaRegion()
        {
            DataSet set = new DataSet();
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ShippingAreas ORDER BY AreaId");
            DataTable areas = this.ExecuteDataTable(sqlCommand);
            // Naming the tables "Areas" and "Regions" lets callers look them up by name instead of
            // by position.
            areas.TableName = "Areas";
            set.Tables.Add(areas);
            // Regions with AreaId NULL or 0 count as unassigned and are left out.
            sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Regions WHERE AreaId IS NOT NULL AND AreaId > 0 ORDER BY DisplaySequence");
            DataTable regions = this.ExecuteDataTable(sqlCommand);
            regions.TableName = "Regions";
            set.Tables.Add(regions);
            return set;
        }
        #endregion

        #region 配送区域
        public override bool AddArea(string name)
        {
            // True only when exactly one row is inserted.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ShippingAreas (Name) VALUES (@Name)");
            this.database.AddInParameter(sqlCommand, "Name", DbType.String, name);
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        public override IList<ShippingAreaInfo> GetShippingAreas()
        {
            IList<ShippingAreaInfo> list = new List<ShippingAreaInfo>();
            // Areas are listed by AreaId; an empty table gives an empty list.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ShippingAreas ORDER BY AreaId");
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(PopupShippingArea(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 删除配送区域，原属于该区域的地区不再属于任何区域
        /// </summary>
        public override bool DeleteShippingAreas(int areaId)
        {
            // Both statements run in one batch with the same parameter, and regions are detached
            // before the area row is removed. The result is true when the batch affects any row,
            // so detaching regions alone also yields true.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Regions SET AreaId = NULL WHERE AreaId = @AreaId; DELETE FROM Lanvoza_ShippingAreas WHERE AreaId = @AreaId");
            this.database.AddInParameter(sqlCommand, "AreaId", DbType.Int32, areaId);
            return this.database.ExecuteNonQuery(sqlCommand) > 0;
        }

        public override bool UpdateShippingArea(ShippingAreaInfo area)
        {
            // True only when exactly one area row changed; an unknown AreaId gives false.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ShippingAreas SET Name = @Name WHERE AreaId = @AreaId");
            this.database.AddInParameter(sqlCommand, "Name", DbType.String, area.Name);
            this.database.AddInParameter(sqlCommand, "AreaId", DbType.Int32, area.AreaId);
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        public override ShippingAreaInfo GetShippingArea(int areaId)
        {
            ShippingAreaInfo area = null;
            // One round trip returns two result sets: the area row, then its regions in display
            // order.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ShippingAreas WHERE AreaId = @AreaId; SELECT * FROM Lanvoza_Regions WHERE AreaId = @AreaId ORDER BY DisplaySequence");
            this.database.AddInParameter(sqlCommand, "AreaId", DbType.Int32, areaId);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    area = PopupShippingArea(reader);
                }
                // Regions are read only when the area row was found; a missing area returns null.
                if (area != null && reader.NextResult())
                {
                    while (reader.Read())
                    {
                        area.Regions.Add(PopupRegion(reader));
                    }
                }
            }
            return area;
        }
        #endregion

        #region 配送方式
        /// <summary>
        /// 返回全部配送方式，不按支付方式筛选
        /// </summary>
        public override IList<ShippingModeInfo> GetShippingModes(string paymentGateway)
        {
            IList<ShippingModeInfo> list = new List<ShippingModeInfo>();
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ShippingModes ORDER BY DisplaySequence");
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(PopupShippingMode(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 在事务中写入配送方式的分组和每组的地区
        /// </summary>
        private void SaveModeGroups(int modeId, ShippingModeInfo shippingMode, DbTransaction dbTran)
        {
            // Each group is inserted and its new identity read with SELECT @@IDENTITY in the same
            // batch. That id becomes GroupId for the group's regions. Every command joins the
            // caller's transaction, so the caller can roll everything back together.
            foreach (ShippingModeGroupInfo modeGroup in shippingMode.ModeGroup)
            {
                DbCommand groupCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ShippingModeGroups (ModeId, Price, AddPrice) VALUES (@ModeId, @Price, @AddPrice); SELECT @@IDENTITY");
                this.database.AddInParameter(groupCommand, "ModeId", DbType.Int32, modeId);
                this.database.AddInParameter(groupCommand, "Price", DbType.Currency, modeGroup.Price);
                this.database.AddInParameter(groupCommand, "AddPrice", DbType.Currency, modeGroup.AddPrice);
                int groupId = Convert.ToInt32(this.database.ExecuteScalar(groupCommand, dbTran));
                // A group whose ModeRegions is null is saved with no regions instead of throwing.
                if (modeGroup.ModeRegions == null)
                {
                    continue;
                }
                foreach (ShippingRegionInfo shippingRegion in modeGroup.ModeRegions)
                {
                    DbCommand regionCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ShippingRegions (ModeId, GroupId, RegionId) VALUES (@ModeId, @GroupId, @RegionId)");
                    this.database.AddInParameter(regionCommand, "ModeId", DbType.Int32, modeId);
                    this.database.AddInParameter(regionCommand, "GroupId", DbType.Int32, groupId);
                    this.database.AddInParameter(regionCommand, "RegionId", DbType.Int32, shippingRegion.RegionId);
                    this.database.ExecuteNonQuery(regionCommand, dbTran);
                }
            }
        }

        /// <summary>
        /// 在事务中写入配送方式可用的支付方式
        /// </summary>
        private void SaveShippingPayments(int modeId, ShippingModeInfo shippingMode, DbTransaction dbTran)
        {
            // Inserts one link row per entry between this mode and a payment mode. A null
            // ShippingPayments throws, which the callers' catch turns into a rollback.
            foreach (ShippingPaymentInfo shippingPayment in shippingMode.ShippingPayments)
            {
                DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ShippingPayments (ShippingModeId, PaymentModeId) VALUES (@ShippingModeId, @PaymentModeId)");
                this.database.AddInParameter(sqlCommand, "ShippingModeId", DbType.Int32, modeId);
                this.database.AddInParameter(sqlCommand, "PaymentModeId", DbType.Int32, shippingPayment.PaymentModeId);
                this.database.ExecuteNonQuery(sqlCommand, dbTran);
            }
        }

        /// <summary>
        /// Shared by create and update. It also declares the Status output that both procedures
        /// report through. A null AddWeight or AddPrice is sent as DBNull.
        /// </summary>
        private void AddShippingModeParameters(DbCommand storedProcCommand, ShippingModeInfo shippingMode)
        {
            this.database.AddInParameter(storedProcCommand, "Name", DbType.String, shippingMode.Name);
            this.database.AddInParameter(storedProcCommand, "Weight", DbType.Int32, shippingMode.Weight);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            this.database.AddInParameter(storedProcCommand, "AddWeight", DbType.Int32, shippingMode.AddWeight.HasValue ? (object)shippingMode.AddWeight.Value : DBNull.Value);
            this.database.AddInParameter(storedProcCommand, "Price", DbType.Currency, shippingMode.Price);
            this.database.AddInParameter(storedProcCommand, "AddPrice", DbType.Currency, shippingMode.AddPrice.HasValue ? (object)shippingMode.AddPrice.Value : DBNull.Value);
            this.database.AddInParameter(storedProcCommand, "Description", DbType.String, shippingMode.Description);
            this.database.AddInParameter(storedProcCommand, "DisplaySequence", DbType.Int32, shippingMode.DisplaySequence);
        }

        /// <summary>
        /// The express company fields are written by a separate UPDATE rather than through the
        /// procedure parameters. It joins the caller's transaction, so it commits or rolls back
        /// with the rest.
        /// </summary>
        private void SaveExpressCompany(int modeId, ShippingModeInfo shippingMode, DbTransaction dbTran)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ShippingModes SET ExpressCompanyName = @ExpressCompanyName, ExpressCompanyAbb = @ExpressCompanyAbb WHERE ModeId = @ModeId");
            this.database.AddInParameter(sqlCommand, "ExpressCompanyName", DbType.String, shippingMode.ExpressCompanyName);
            this.database.AddInParameter(sqlCommand, "ExpressCompanyAbb", DbType.String, shippingMode.ExpressCompanyAbb);
            this.database.AddInParameter(sqlCommand, "ModeId", DbType.Int32, modeId);
            this.database.ExecuteNonQuery(sqlCommand, dbTran);
        }

        /// <summary>
        /// Creates the mode and all its dependent rows on one connection and transaction. The
        /// procedure runs first, then the express company, the groups with their regions, and the
        /// payment links, all of which need the new ModeId.
        /// </summary>
        public override bool CreateShippingMode(ShippingModeInfo shippingMode)
        {
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_ShippingMode_Create");
                    this.AddShippingModeParameters(storedProcCommand, shippingMode);
                    this.database.AddOutParameter(storedProcCommand, "ModeId", DbType.Int32, 4);
                    this.database.ExecuteNonQuery(storedProcCommand, dbTran);
                    // A non-zero Status means the procedure did not create the mode. The
                    // transaction is rolled back and false returned before any dependent rows are
                    // written.
                    if ((int)this.database.GetParameterValue(storedProcCommand, "Status") != 0)
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    int modeId = (int)this.database.GetParameterValue(storedProcCommand, "ModeId");
                    this.SaveExpressCompany(modeId, shippingMode, dbTran);
                    this.SaveModeGroups(modeId, shippingMode, dbTran);
                    this.SaveShippingPayments(modeId, shippingMode, dbTran);
                    dbTran.Commit();
                    // ModeId is set on the object only after commit, so a failed create leaves the
                    // object's id unchanged.
                    shippingMode.ModeId = modeId;
                    return true;
                }
                catch
                {
                    // Any exception, including one from a null collection, rolls back every write
                    // and returns false; the exception is not rethrown.
                    dbTran.Rollback();
                    return false;
                }
            }
        }

        public override bool DeleteShippingMode(int modeId)
        {
            // Success is Status 0; any other value gives false.
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_ShippingModes_Delete");
            this.database.AddInParameter(storedProcCommand, "ModeId", DbType.Int32, modeId);
            this.database.AddOutParameter(storedProcCommand, "Status", DbType.Int32, 4);
            this.database.ExecuteNonQuery(storedProcCommand);
            return (int)this.database.GetParameterValue(storedProcCommand, "Status") == 0;
        }

        /// <summary>
        /// 修改配送方式，原有的分组和地区换成 shippingMode 中的
        /// </summary>
        public override bool UpdateShippingMode(ShippingModeInfo shippingMode)
        {
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    // Runs inside the transaction. A non-zero Status rolls everything back, as in
                    // CreateShippingMode.
                    DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_ShippingMode_Update");
                    this.AddShippingModeParameters(storedProcCommand, shippingMode);
                    this.database.AddInParameter(storedProcCommand, "ModeId", DbType.Int32, shippingMode.ModeId);
                    this.database.ExecuteNonQuery(storedProcCommand, dbTran);
                    if ((int)this.database.GetParameterValue(storedProcCommand, "Status") != 0)
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    this.SaveExpressCompany(shippingMode.ModeId, shippingMode, dbTran);
                    // The regions, which carry their group's GroupId, are removed before the
                    // groups themselves. SaveModeGroups then inserts fresh groups with new
                    // identity values, so earlier GroupIds are not kept.
                    DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ShippingRegions WHERE ModeId = @ModeId; DELETE FROM Lanvoza_ShippingModeGroups WHERE ModeId = @ModeId");
                    this.database.AddInParameter(sqlCommand, "ModeId", DbType.Int32, shippingMode.ModeId);
                    this.database.ExecuteNonQuery(sqlCommand, dbTran);
                    this.SaveModeGroups(shippingMode.ModeId, shippingMode, dbTran);
                    this.SaveShippingPayments(shippingMode.ModeId, shippingMode, dbTran);
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    return false;
                }
            }
        }

        public override void UpdateShippingModeSequence(int modeId, SortAction action)
        {
            // The SortAction is passed as its integer value; the procedure does the reordering.
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("spb_ShippingMode_Sequence");
            this.database.AddInParameter(storedProcCommand, "ModeId", DbType.Int32, modeId);
            this.database.AddInParameter(storedProcCommand, "Sort", DbType.Int32, (int)action);
            this.database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Without detail only the first result set is read. With detail, the procedure must return
        /// its sets in the order mode, groups, regions, payments, and each NextResult moves to the
        /// next one. A missing mode skips the detail sets and returns null.
        /// </summary>
        public override ShippingModeInfo GetShippingMode(int modeId, bool includeDetail)
        {
            ShippingModeInfo shippingMode = null;
            DbCommand storedProcCommand = this.database.GetStoredProcCommand("sp_ShippingMode_Get");
            this.database.AddInParameter(storedProcCommand, "ModeId", DbType.Int32, modeId);
            this.database.AddInParameter(storedProcCommand, "IncludeDetail", DbType.Boolean, includeDetail);
            using (IDataReader reader = this.database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    shippingMode = PopupShippingMode(reader);
                }
                if (includeDetail && shippingMode != null)
                {
                    reader.NextResult();
                    while (reader.Read())
                    {
                        ShippingModeGroupInfo modeGroup = PopupShippingModeGroup(reader);
                        // Each group gets a fresh empty region list, so its regions come only from
                        // the following result set.
                        modeGroup.ModeRegions = new List<ShippingRegionInfo>();
                        shippingMode.ModeGroup.Add(modeGroup);
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        // Each region row is attached to the group with the same GroupId by
                        // scanning every group. A row whose GroupId matches no group is dropped.
                        foreach (ShippingModeGroupInfo modeGroup in shippingMode.ModeGroup)
                        {
                            if (modeGroup.GroupId == (int)reader["GroupId"])
                            {
                                modeGroup.ModeRegions.Add(PopupShippingRegion(reader));
                            }
                        }
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        shippingMode.ShippingPayments.Add(PopupShippingPayment(reader));
                    }
                }
            }
            return shippingMode;
        }
        #endregion

        #region 统计
        /// <summary>
        /// 商品销售统计：按商品汇总销售数量和销售金额，销量高的在前
        /// </summary>
        private DataTable QueryProductSales(SaleStatisticsQuery productSale)
        {
            // Line profit is (adjusted price − cost) × quantity, with a missing cost taken as 0.
            // For example, price 30, cost 18 and quantity 2 give a sale of 60 and a profit of 24.
            // MAX(ItemDescription) supplies one name per product. The paid-and-open rule is
            // written out with the o. alias so it applies to the order row.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT i.ProductId, MAX(i.ItemDescription) AS ProductName, SUM(i.Quantity) AS ProductSaleCounts, SUM(i.ItemAdjustedPrice * i.Quantity) AS ProductSaleTotals,"
                + " SUM((i.ItemAdjustedPrice - ISNULL(i.CostPrice, 0)) * i.Quantity) AS ProductProfitsTotals FROM Lanvoza_OrderItems i INNER JOIN Lanvoza_Orders o ON o.OrderId = i.OrderId WHERE o.PaymentStatus = 1 AND ISNULL(o.ActivityStatus, 0) <> 1");
            // The command is created before the SQL is complete so the helpers can add parameters
            // as they append conditions. CommandText is assigned only once the text is finished.
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            AddDateRange(sql, this.database, sqlCommand, "o.OrderDate", productSale.StartDate, productSale.EndDate);
            AddQueryKey(sql, this.database, sqlCommand, "i.ItemDescription", productSale.QueryKey);
            // Date and keyword conditions must be appended before GROUP BY, since they filter
            // order lines rather than groups.
            sql.Append(" GROUP BY i.ProductId ORDER BY ProductSaleCounts DESC");
            sqlCommand.CommandText = sql.ToString();
            return this.ExecuteDataTable(sqlCommand);
        }

        public override DataTable GetProductSales(SaleStatisticsQuery productSale, out int totalProductSales)
        {
            DataTable table = this.QueryProductSales(productSale);
            // The total is the number of products before paging. Every matching row is loaded and
            // then cut to one page in memory.
            totalProductSales = table.Rows.Count;
            return PageTable(table, productSale.Page);
        }

        public override DataTable GetProductSalesNoPage(SaleStatisticsQuery productSale, out int totalProductSales)
        {
            // Same query and total as GetProductSales, but every row is returned.
            DataTable table = this.QueryProductSales(productSale);
            totalProductSales = table.Rows.Count;
            return table;
        }

        /// <summary>
        /// 各地区（省级）的会员数及会员总数
        /// </summary>
        public override IList<UserStatisticsInfo> GetUserStatistics(Pagination page, out int totalProductSaleVisits)
        {
            // For each top-level region, counts members whose region is that region itself, or any
            // region whose Path starts with the region's Path followed by its id and a comma.
            // AllUserCounts counts non-anonymous members only and repeats the same value on every
            // row.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT r.RegionId, r.RegionName, (SELECT COUNT(*) FROM vw_Users_FullUserMember p INNER JOIN Lanvoza_Regions pr ON pr.RegionId = p.RegionId"
                + " WHERE pr.RegionId = r.RegionId OR pr.Path LIKE CONCAT(r.Path, r.RegionId, ',%')) AS Usercounts, (SELECT COUNT(*) FROM vw_Users_FullUserMember WHERE IsAnonymous = 0) AS AllUserCounts"
                + " FROM Lanvoza_Regions r WHERE r.ParentId IS NULL OR r.ParentId = 0 ORDER BY Usercounts DESC, r.DisplaySequence");
            DataTable table = this.ExecuteDataTable(sqlCommand);
            // The total is the number of top-level regions before paging.
            totalProductSaleVisits = table.Rows.Count;
            IList<UserStatisticsInfo> list = new List<UserStatisticsInfo>();
            foreach (DataRow row in PageTable(table, page).Rows)
            {
                UserStatisticsInfo info = new UserStatisticsInfo();
                info.RegionId = Convert.ToInt32(row["RegionId"]);
                info.RegionName = (string)row["RegionName"];
                info.Usercounts = Convert.ToInt32(row["Usercounts"]);
                info.AllUserCounts = Convert.ToDecimal(row["AllUserCounts"]);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 订单明细及本页、全部结果的销售额、退款、利润和提成合计
        /// </summary>
        private OrderStatisticsInfo QueryUserOrders(UserOrderQuery userOrder, bool paging)
        {
            // RefundTotal equals the order total when RefundStatus is 2 and is 0 otherwise.
            // AgentDeduct and CommenderDeduct sum DeductValues for DeductType 1 and 2, and are 0
            // when the order has none. The LEFT JOIN keeps orders that have no profile row, but
            // the Parent and Referral filters below test profile columns and so drop those orders.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT o.OrderId, o.OrderDate, o.UserId, o.UserName, o.ShipTo, o.OrderTotal, o.OrderProfit, o.PaymentStatus, o.ShippingStatus, o.RefundStatus,"
                + " CASE WHEN o.RefundStatus = 2 THEN o.OrderTotal ELSE 0 END AS RefundTotal,"
                + " ISNULL((SELECT SUM(d.DeductValues) FROM Lanvoza_DeductRequest d WHERE d.OrderId = o.OrderId AND d.DeductType = 1), 0) AS AgentDeduct,"
                + " ISNULL((SELECT SUM(d.DeductValues) FROM Lanvoza_DeductRequest d WHERE d.OrderId = o.OrderId AND d.DeductType = 2), 0) AS CommenderDeduct"
                + " FROM Lanvoza_Orders o LEFT JOIN Lanvoza_UserProfile p ON p.UserId = o.UserId WHERE o.PaymentStatus = 1 AND ISNULL(o.ActivityStatus, 0) <> 1");
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            AddDateRange(sql, this.database, sqlCommand, "o.OrderDate", userOrder.StartDate, userOrder.EndDate);
            if (!string.IsNullOrEmpty(userOrder.OrderId))
            {
                // The order id must match exactly, unlike the user-name and ship-to filters, which
                // are contains matches.
                sql.Append(" AND o.OrderId = @OrderId");
                this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, userOrder.OrderId);
            }
            if (!string.IsNullOrEmpty(userOrder.UserName))
            {
                sql.Append(" AND o.UserName LIKE @UserName");
                this.database.AddInParameter(sqlCommand, "UserName", DbType.String, "%" + userOrder.UserName + "%");
            }
            if (!string.IsNullOrEmpty(userOrder.ShipTo))
            {
                sql.Append(" AND o.ShipTo LIKE @ShipTo");
                this.database.AddInParameter(sqlCommand, "ShipTo", DbType.String, "%" + userOrder.ShipTo + "%");
            }
            if (!string.IsNullOrEmpty(userOrder.Parent))
            {
                // Keeps orders whose user's ParentUserId belongs to a user with exactly this name;
                // Referral below works the same way on ReferralUserId.
                sql.Append(" AND p.ParentUserId IN (SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName = @Parent)");
                this.database.AddInParameter(sqlCommand, "Parent", DbType.String, userOrder.Parent);
            }
            if (!string.IsNullOrEmpty(userOrder.Referral))
            {
                sql.Append(" AND p.ReferralUserId IN (SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName = @Referral)");
                this.database.AddInParameter(sqlCommand, "Referral", DbType.String, userOrder.Referral);
            }
            sql.Append(" ORDER BY o.OrderDate DESC");
            sqlCommand.CommandText = sql.ToString();
            DataTable table = this.ExecuteDataTable(sqlCommand);

            OrderStatisticsInfo statistics = new OrderStatisticsInfo();
            // Search totals cover every matching row, computed before any paging.
            statistics.TotalCount = table.Rows.Count;
            foreach (DataRow row in table.Rows)
            {
                // A null OrderTotal or OrderProfit counts as 0, so one incomplete order does not
                // throw.
                statistics.TotalOfSearch += Convert.ToDecimal(row["OrderTotal"] == DBNull.Value ? 0M : row["OrderTotal"]);
                statistics.RefundOfSearch += Convert.ToDecimal(row["RefundTotal"]);
                statistics.ProfitsOfSearch += Convert.ToDecimal(row["OrderProfit"] == DBNull.Value ? 0M : row["OrderProfit"]);
                statistics.AgentDeductOfSearch += Convert.ToDecimal(row["AgentDeduct"]);
                statistics.CommenderDeductOfSearch += Convert.ToDecimal(row["CommenderDeduct"]);
            }
            // With paging false the page is the whole table, so the page totals equal the search
            // totals.
            DataTable page = paging ? PageTable(table, userOrder.Page) : table;
            foreach (DataRow row in page.Rows)
            {
                statistics.TotalOfPage += Convert.ToDecimal(row["OrderTotal"] == DBNull.Value ? 0M : row["OrderTotal"]);
                statistics.RefundOfPage += Convert.ToDecimal(row["RefundTotal"]);
                statistics.ProfitsOfPage += Convert.ToDecimal(row["OrderProfit"] == DBNull.Value ? 0M : row["OrderProfit"]);
                statistics.AgentDeductOfPage += Convert.ToDecimal(row["AgentDeduct"]);
                statistics.CommenderDeductOfPage += Convert.ToDecimal(row["CommenderDeduct"]);
            }
            // When paging, OrderTbl holds only the current page's rows, while TotalCount keeps the
            // full count.
            statistics.OrderTbl = page;
            return statistics;
        }

        public override OrderStatisticsInfo GetUserOrders(UserOrderQuery userOrder)
        {
            return this.QueryUserOrders(userOrder, true);
        }

        public override OrderStatisticsInfo GetUserOrdersNoPage(UserOrderQuery userOrder)
        {
            return this.QueryUserOrders(userOrder, false);
        }

        /// <summary>
        /// 后台首页的待办和今日、昨日统计
        /// </summary>
        public override StatisticsInfo GetStatistics()
        {
            // One round trip returns a single row of counters built from scalar subqueries.
            // "Today" figures use OrderDate >= @Today with no upper bound, and "yesterday" figures
            // use the half-open range from @Yesterday to @Today. The wait-for-shipment count keeps
            // only ActivityStatus 0 or NULL, which is narrower than SaleOrderCondition. Birthdays
            // match the month and day of BirthDate and ignore the year.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT"
                + " (SELECT COUNT(*) FROM Lanvoza_Orders WHERE PaymentStatus = 1 AND ShippingStatus = 0 AND ISNULL(ActivityStatus, 0) = 0) AS orderNumbWaitConsignment,"
                + " (SELECT COUNT(*) FROM Lanvoza_Orders WHERE RefundStatus = 1) AS OrderNumbApplyRefund,"
                + " (SELECT COUNT(*) FROM Lanvoza_BalanceDrawRequest) AS ApplyRequestWaitDispose,"
                + " (SELECT COUNT(*) FROM Lanvoza_SKUs WHERE Stock IS NOT NULL AND Stock <= 0) AS ProductNumStokWarning,"
                + " (SELECT COUNT(*) FROM Lanvoza_LeaveComments l WHERE NOT EXISTS (SELECT 1 FROM Lanvoza_LeaveCommentReplys r WHERE r.LeaveId = l.LeaveId)) AS LeaveComments,"
                + " (SELECT COUNT(*) FROM Lanvoza_ProductConsultations WHERE ReplyUserId IS NULL) AS ProductConsultations,"
                + " (SELECT COUNT(*) FROM Lanvoza_ReceivedMessages WHERE AddresseeId = 0 AND IsRead = 0) AS Messages,"
                + " (SELECT COUNT(*) FROM Lanvoza_OrderLeaveWords) AS OrderLeaveWords,"
                + " (SELECT COUNT(*) FROM Lanvoza_Orders WHERE OrderDate >= @Today AND " + SaleOrderCondition + ") AS OrderNumbToday,"
                + " (SELECT ISNULL(SUM(OrderTotal), 0) FROM Lanvoza_Orders WHERE OrderDate >= @Today AND " + SaleOrderCondition + ") AS OrderPriceToday,"
                + " (SELECT ISNULL(SUM(OrderProfit), 0) FROM Lanvoza_Orders WHERE OrderDate >= @Today AND " + SaleOrderCondition + ") AS OrderProfitToday,"
                + " (SELECT COUNT(*) FROM vw_Users_FullUserMember WHERE CreateDate >= @Today) AS UserNewAddToday,"
                + " (SELECT COUNT(*) FROM vw_Users_FullUserAgent WHERE CreateDate >= @Today) AS AgentNewAddToday,"
                + " (SELECT COUNT(*) FROM Lanvoza_UserProfile WHERE MONTH(BirthDate) = MONTH(@Today) AND DAY(BirthDate) = DAY(@Today)) AS userNumbBirthdayToday,"
                + " (SELECT COUNT(*) FROM Lanvoza_Orders WHERE OrderDate >= @Yesterday AND OrderDate < @Today AND " + SaleOrderCondition + ") AS OrderNumbYesterday,"
                + " (SELECT ISNULL(SUM(OrderTotal), 0) FROM Lanvoza_Orders WHERE OrderDate >= @Yesterday AND OrderDate < @Today AND " + SaleOrderCondition + ") AS OrderPriceYesterday,"
                + " (SELECT ISNULL(SUM(OrderProfit), 0) FROM Lanvoza_Orders WHERE OrderDate >= @Yesterday AND OrderDate < @Today AND " + SaleOrderCondition + ") AS OrderProfitYesterday,"
                + " (SELECT COUNT(*) FROM vw_Users_FullUserMember) AS UserNumb,"
                + " (SELECT COUNT(*) FROM vw_Users_FullUserAgent) AS AgentNumb,"
                + " (SELECT ISNULL(SUM(Balance), 0) FROM Lanvoza_UserProfile) AS Balance,"
                + " (SELECT ISNULL(SUM(RequestBalance), 0) FROM Lanvoza_UserProfile) AS BalanceDrawRequested,"
                + " (SELECT COUNT(*) FROM Lanvoza_Products WHERE UpSelling = 1) AS ProductNumbOnSale,"
                + " (SELECT COUNT(*) FROM Lanvoza_Products WHERE UpSelling = 0) AS ProductNumbInStock");
            // @Today is local midnight taken from the application's clock, not the database
            // server's clock.
            this.database.AddInParameter(sqlCommand, "Today", DbType.DateTime, DateTime.Today);
            this.database.AddInParameter(sqlCommand, "Yesterday", DbType.DateTime, DateTime.Today.AddDays(-1));
            DataTable table = this.ExecuteDataTable(sqlCommand);
            if (table.Rows.Count == 0)
            {
                // Returns null if the query yields no row.
                return null;
            }
            DataRow row = table.Rows[0];
            StatisticsInfo statistics = new StatisticsInfo();
            // Column names are read exactly as aliased in the query, including the two that start
            // with a lowercase letter.
            statistics.OrderNumbWaitConsignment = Convert.ToInt32(row["orderNumbWaitConsignment"]);
            statistics.OrderNumbApplyRefund = Convert.ToInt32(row["OrderNumbApplyRefund"]);
            statistics.ApplyRequestWaitDispose = Convert.ToInt32(row["ApplyRequestWaitDispose"]);
            statistics.ProductNumStokWarning = Convert.ToInt32(row["ProductNumStokWarning"]);
            statistics.LeaveComments = Convert.ToInt32(row["LeaveComments"]);
            statistics.ProductConsultations = Convert.ToInt32(row["ProductConsultations"]);
            statistics.Messages = Convert.ToInt32(row["Messages"]);
            statistics.OrderLeaveWords = Convert.ToInt32(row["OrderLeaveWords"]);
            statistics.OrderNumbToday = Convert.ToInt32(row["OrderNumbToday"]);
            statistics.OrderPriceToday = Convert.ToDecimal(row["OrderPriceToday"]);
            statistics.OrderProfitToday = Convert.ToDecimal(row["OrderProfitToday"]);
            statistics.UserNewAddToday = Convert.ToInt32(row["UserNewAddToday"]);
            statistics.AgentNewAddToday = Convert.ToInt32(row["AgentNewAddToday"]);
            statistics.UserNumbBirthdayToday = Convert.ToInt32(row["userNumbBirthdayToday"]);
            statistics.OrderNumbYesterday = Convert.ToInt32(row["OrderNumbYesterday"]);
            statistics.OrderPriceYesterday = Convert.ToDecimal(row["OrderPriceYesterday"]);
            statistics.OrderProfitYesterday = Convert.ToDecimal(row["OrderProfitYesterday"]);
            statistics.UserNumb = Convert.ToInt32(row["UserNumb"]);
            statistics.AgentNumb = Convert.ToInt32(row["AgentNumb"]);
            statistics.Balance = Convert.ToDecimal(row["Balance"]);
            statistics.BalanceDrawRequested = Convert.ToDecimal(row["BalanceDrawRequested"]);
            statistics.ProductNumbOnSale = Convert.ToInt32(row["ProductNumbOnSale"]);
            statistics.ProductNumbInStock = Convert.ToInt32(row["ProductNumbInStock"]);
            return statistics;
        }

        /// <summary>
        /// 最近 days 天每天的销售额，TimePoint 为日期中的日
        /// </summary>
        public override IList<OrderPriceStatisticsForChartInfo> GetOrderPriceStatisticsOfSevenDays(int days)
        {
            IList<OrderPriceStatisticsForChartInfo> list = new List<OrderPriceStatisticsForChartInfo>();
            // Days run oldest first: days = 7 gives six days ago through today, and days of 0 or
            // less gives an empty list. Each day costs one query.
            for (int i = days - 1; i >= 0; i--)
            {
                DateTime day = DateTime.Today.AddDays(-i);
                OrderPriceStatisticsForChartInfo info = new OrderPriceStatisticsForChartInfo();
                // TimePoint holds only the day of the month, so a range crossing a month end
                // reads, for example, 30, 31, 1.
                info.TimePoint = day.Day;
                // Always sums order totals, never profits.
                info.Price = this.GetDaySaleTotal(day.Year, day.Month, day.Day, SaleStatisticsType.SaleTotal);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// 客户统计：按会员汇总订单数和消费金额，消费多的在前
        /// </summary>
        private DataTable QueryMemberStatistics(SaleStatisticsQuery query)
        {
            // Produces one row per user. MAX(UserName) yields a single name for each user id, and
            // SaleTotals sums the paid, open orders.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT o.UserId, MAX(o.UserName) AS UserName, COUNT(o.OrderId) AS OrderCount, SUM(o.OrderTotal) AS SaleTotals FROM Lanvoza_Orders o WHERE o.PaymentStatus = 1 AND ISNULL(o.ActivityStatus, 0) <> 1");
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            AddDateRange(sql, this.database, sqlCommand, "o.OrderDate", query.StartDate, query.EndDate);
            // The keyword is matched against the order's user name.
            AddQueryKey(sql, this.database, sqlCommand, "o.UserName", query.QueryKey);
            sql.Append(" GROUP BY o.UserId ORDER BY SaleTotals DESC");
            sqlCommand.CommandText = sql.ToString();
            return this.ExecuteDataTable(sqlCommand);
        }

        public override DataTable GetMemberStatistics(SaleStatisticsQuery query, out int totalProductSales)
        {
            DataTable table = this.QueryMemberStatistics(query);
            totalProductSales = table.Rows.Count;
            return PageTable(table, query.Page);
        }

        public override DataTable GetMemberStatisticsNoPage(SaleStatisticsQuery query, out int totalProductSales)
        {
            DataTable table = this.QueryMemberStatistics(query);
            totalProductSales = table.Rows.Count;
            return table;
        }

        /// <summary>
        /// 商品访问和购买统计：访问次数、购买次数及购买转化率（%）
        /// </summary>
        private DataTable QueryProductVisitAndBuy(SaleStatisticsQuery query)
        {
            // The 100.0 makes SQL divide in decimal instead of integer arithmetic: 5 sold over 200
            // visits gives 2.5. Zero or missing visits give 0 instead of a division by zero.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT p.ProductId, p.ProductName, ISNULL(p.VistiCounts, 0) AS VistiCounts, ISNULL(s.SaleCounts, 0) AS SaleCounts,"
                + " CASE WHEN ISNULL(p.VistiCounts, 0) = 0 THEN 0 ELSE ISNULL(s.SaleCounts, 0) * 100.0 / p.VistiCounts END AS BuyPercentage"
                + " FROM Lanvoza_Products p LEFT JOIN (SELECT i.ProductId, SUM(i.Quantity) AS SaleCounts FROM Lanvoza_OrderItems i INNER JOIN Lanvoza_Orders o ON o.OrderId = i.OrderId WHERE o.PaymentStatus = 1 AND ISNULL(o.ActivityStatus, 0) <> 1");
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            // The date range sits inside the sales subquery, so every product still appears, with
            // SaleCounts 0 when nothing sold in the range.
            AddDateRange(sql, this.database, sqlCommand, "o.OrderDate", query.StartDate, query.EndDate);
            // WHERE 1 = 1 gives AddQueryKey a WHERE clause to append AND to, whether or not a key
            // is supplied.
            sql.Append(" GROUP BY i.ProductId) s ON s.ProductId = p.ProductId WHERE 1 = 1");
            AddQueryKey(sql, this.database, sqlCommand, "p.ProductName", query.QueryKey);
            sql.Append(" ORDER BY BuyPercentage DESC, VistiCounts DESC");
            sqlCommand.CommandText = sql.ToString();
            return this.ExecuteDataTable(sqlCommand);
        }

        public override DataTable GetProductVisitAndBuyStatistics(SaleStatisticsQuery query, out int totalProductSales)
        {
            DataTable table = this.QueryProductVisitAndBuy(query);
            // The total is the number of products before paging.
            totalProductSales = table.Rows.Count;
            return PageTable(table, query.Page);
        }

        public override DataTable GetProductVisitAndBuyStatisticsNoPage(SaleStatisticsQuery query, out int totalProductSales)
        {
            DataTable table = this.QueryProductVisitAndBuy(query);
            totalProductSales = table.Rows.Count;
            return table;
        }

        /// <summary>
        /// 已售出的订单商品明细，新订单在前
        /// </summary>
        private DataTable QuerySaleOrderLineItems(SaleStatisticsQuery query)
        {
            // Lists one row per order line, with ItemTotal computed as adjusted price × quantity.
            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT o.OrderId, o.OrderDate, o.UserName, i.ProductId, i.SKU, i.ItemDescription, i.Quantity, i.ItemAdjustedPrice, i.ItemAdjustedPrice * i.Quantity AS ItemTotal"
                + " FROM Lanvoza_OrderItems i INNER JOIN Lanvoza_Orders o ON o.OrderId = i.OrderId WHERE o.PaymentStatus = 1 AND ISNULL(o.ActivityStatus, 0) <> 1");
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            AddDateRange(sql, this.database, sqlCommand, "o.OrderDate", query.StartDate, query.EndDate);
            AddQueryKey(sql, this.database, sqlCommand, "i.ItemDescription", query.QueryKey);
            sql.Append(" ORDER BY o.OrderDate DESC");
            sqlCommand.CommandText = sql.ToString();
            return this.ExecuteDataTable(sqlCommand);
        }

        public override DbQueryResult GetSaleOrderLineItemsStatistics(SaleStatisticsQuery query)
        {
            DataTable table = this.QuerySaleOrderLineItems(query);
            DbQueryResult result = new DbQueryResult();
            // TotalRecords counts every matching line; Data holds only the requested page.
            result.TotalRecords = table.Rows.Count;
            result.Data = PageTable(table, query.Page);
            return result;
        }

        public override DbQueryResult GetSaleOrderLineItemsStatisticsNoPage(SaleStatisticsQuery query)
        {
            DataTable table = this.QuerySaleOrderLineItems(query);
            DbQueryResult result = new DbQueryResult();
            // Same query as the paged version, with every row returned in Data.
            result.TotalRecords = table.Rows.Count;
            result.Data = table;
            return result;
        }

        /// <summary>
        /// 销售目标分析：访问次数、下单数、付款订单数、付款金额及各项转化率（%）
        /// </summary>
        public override DbQueryResult SaleTargetAnalyseStatistics()
        {
            // Returns one row. OrderNumb counts every order with IsTemporary 0, paid or not, while
            // PayOrderNumb and SaleTotal use only the paid, open orders.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT (SELECT ISNULL(SUM(VistiCounts), 0) FROM Lanvoza_Products) AS VistiCounts,"
                + " (SELECT COUNT(*) FROM Lanvoza_Orders WHERE IsTemporary = 0) AS OrderNumb,"
                + " (SELECT COUNT(*) FROM Lanvoza_Orders WHERE " + SaleOrderCondition + ") AS PayOrderNumb,"
                + " (SELECT ISNULL(SUM(OrderTotal), 0) FROM Lanvoza_Orders WHERE " + SaleOrderCondition + ") AS SaleTotal");
            DataTable table = this.ExecuteDataTable(sqlCommand);
            // The three ratio columns are added after loading and filled in C#, not in SQL.
            table.Columns.Add("OrderPercentage", typeof(decimal));
            table.Columns.Add("PayPercentage", typeof(decimal));
            table.Columns.Add("AvgOrderPrice", typeof(decimal));
            foreach (DataRow row in table.Rows)
            {
                decimal visits = Convert.ToDecimal(row["VistiCounts"]);
                decimal orders = Convert.ToDecimal(row["OrderNumb"]);
                decimal payOrders = Convert.ToDecimal(row["PayOrderNumb"]);
                // Example: 1000 visits, 50 orders and 40 paid orders totalling 6000 give
                // OrderPercentage 5, PayPercentage 80 and AvgOrderPrice 150. Each ratio is 0 when
                // its divisor is 0.
                row["OrderPercentage"] = (visits == 0M) ? 0M : (orders * 100M / visits);
                row["PayPercentage"] = (orders == 0M) ? 0M : (payOrders * 100M / orders);
                row["AvgOrderPrice"] = (payOrders == 0M) ? 0M : (Convert.ToDecimal(row["SaleTotal"]) / payOrders);
            }
            DbQueryResult result = new DbQueryResult();
            result.Data = table;
            result.TotalRecords = table.Rows.Count;
            return result;
        }
        #endregion

        #region 统计总额
        /// <summary>
        /// 一段时间内的销售额或利润
        /// </summary>
        private decimal GetSaleTotal(DateTime start, DateTime end, SaleStatisticsType saleStatisticsType)
        {
            // Profits selects OrderProfit, and every other type sums OrderTotal. The column name
            // comes only from these two fixed strings, never from input.
            string column = (saleStatisticsType == SaleStatisticsType.Profits) ? "OrderProfit" : "OrderTotal";
            // The range is half-open, from start up to but not including end, so an order exactly
            // at midnight is counted in only one of two adjacent periods.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT ISNULL(SUM(" + column + "), 0) FROM Lanvoza_Orders WHERE OrderDate >= @StartDate AND OrderDate < @EndDate AND " + SaleOrderCondition);
            this.database.AddInParameter(sqlCommand, "StartDate", DbType.DateTime, start);
            this.database.AddInParameter(sqlCommand, "EndDate", DbType.DateTime, end);
            return this.ExecuteDecimal(sqlCommand);
        }

        /// <summary>
        /// Date holds a day or month number, not a date. Percentage and Lenth are filled by
        /// InsertToTable.
        /// </summary>
        private static DataTable CreateTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Date", typeof(int)));
            table.Columns.Add(new DataColumn("SaleTotal", typeof(decimal)));
            table.Columns.Add(new DataColumn("Percentage", typeof(decimal)));
            table.Columns.Add(new DataColumn("Lenth", typeof(decimal)));
            return table;
        }

        /// <summary>
        /// Percentage 为占合计的百分比，Lenth 为图示长度（百分比 × 4）
        /// </summary>
        private static void InsertToTable(DataTable table, int date, decimal salesTotal, decimal allSalesTotal)
        {
            DataRow row = table.NewRow();
            row["Date"] = date;
            row["SaleTotal"] = salesTotal;
            // Example: 250 out of 1000 gives 25 percent and a Lenth of 100. A total of 0 gives 0
            // for both instead of dividing by zero.
            decimal percentage = (allSalesTotal != 0M) ? (salesTotal / allSalesTotal) * 100M : 0M;
            row["Percentage"] = percentage;
            row["Lenth"] = percentage * 4M;
            table.Rows.Add(row);
        }

        /// <summary>
        /// 今天及之前六天每天的金额，占这七天合计的百分比
        /// </summary>
        public override DataTable GetWeekSaleTota(SaleStatisticsType saleStatisticsType)
        {
            DateTime today = DateTime.Today;
            // The total spans six days ago through the end of today. Each daily row's percentage
            // is taken against this one total.
            decimal allSalesTotal = this.GetSaleTotal(today.AddDays(-6), today.AddDays(1), saleStatisticsType);
            DataTable table = CreateTable();
            // Rows go newest first, starting with today. The method makes eight queries in all:
            // one total plus seven days.
            for (int i = 0; i < 7; i++)
            {
                DateTime day = today.AddDays(-i);
                InsertToTable(table, day.Day, this.GetSaleTotal(day, day.AddDays(1), saleStatisticsType), allSalesTotal);
            }
            return table;
        }

        public override DataTable GetDaySaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // An invalid month throws from the DateTime constructor before any query runs.
            DateTime first = new DateTime(year, month, 1);
            decimal monthSaleTotal = this.GetSaleTotal(first, first.AddMonths(1), saleStatisticsType);
            int days = DateTime.DaysInMonth(year, month);
            // For the current month (by DateTime.Now), only days up to today are listed. The month
            // total is still taken over the whole month.
            if (year == DateTime.Now.Year && month == DateTime.Now.Month)
            {
                days = DateTime.Now.Day;
            }
            DataTable table = CreateTable();
            for (int i = 1; i <= days; i++)
            {
                DateTime day = new DateTime(year, month, i);
                InsertToTable(table, i, this.GetSaleTotal(day, day.AddDays(1), saleStatisticsType), monthSaleTotal);
            }
            return table;
        }

        public override decimal GetDaySaleTotal(int year, int month, int day, SaleStatisticsType saleStatisticsType)
        {
            // Covers exactly one calendar day; an invalid date throws from the DateTime
            // constructor.
            DateTime start = new DateTime(year, month, day);
            return this.GetSaleTotal(start, start.AddDays(1), saleStatisticsType);
        }

        public override decimal GetMonthSaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            DateTime start = new DateTime(year, month, 1);
            // Covers the whole month from its first day to the first day of the next.
            return this.GetSaleTotal(start, start.AddMonths(1), saleStatisticsType);
        }

        public override DataTable GetMonthSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            decimal yearSaleTotal = this.GetYearSaleTotal(year, saleStatisticsType);
            // The current year stops at the current month; any other year lists all 12 months.
            // Each month's percentage is taken against the full-year total.
            int months = (year == DateTime.Now.Year) ? DateTime.Now.Month : 12;
            DataTable table = CreateTable();
            for (int i = 1; i <= months; i++)
            {
                InsertToTable(table, i, this.GetMonthSaleTotal(year, i, saleStatisticsType), yearSaleTotal);
            }
            return table;
        }

        public override decimal GetYearSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            // Covers the calendar year from January 1 up to the next January 1.
            DateTime start = new DateTime(year, 1, 1);
            return this.GetSaleTotal(start, start.AddYears(1), saleStatisticsType);
        }
        #endregion

        #region 用户新增
        private int GetUserAddCount(DateTime start, DateTime end)
        {
            // Counts only non-anonymous members, in a half-open range of creation dates.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT COUNT(*) FROM vw_Users_FullUserMember WHERE IsAnonymous = 0 AND CreateDate >= @StartDate AND CreateDate < @EndDate");
            this.database.AddInParameter(sqlCommand, "StartDate", DbType.DateTime, start);
            this.database.AddInParameter(sqlCommand, "EndDate", DbType.DateTime, end);
            return this.ExecuteInt(sqlCommand);
        }

        /// <summary>
        /// Runs one count query per call and appends a single point.
        /// </summary>
        private void AddUserCount(IList<UserStatisticsForDate> list, int timePoint, DateTime start, DateTime end)
        {
            UserStatisticsForDate info = new UserStatisticsForDate();
            info.TimePoint = timePoint;
            info.UserCounts = this.GetUserAddCount(start, end);
            list.Add(info);
        }

        /// <summary>
        /// 只给年：该年每月的新增用户；给年和月：该月每天的；再给日：该天每小时的；只给日数：到今天为止这几天每天的（时间点为几号）
        /// </summary>
        public override IList<UserStatisticsForDate> GetUserAdd(int? year, int? month, int? days)
        {
            IList<UserStatisticsForDate> list = new List<UserStatisticsForDate>();
            // The year defaults to the current year. The days-only branch below does not use it.
            int y = year ?? DateTime.Now.Year;
            // Branch order decides the meaning of days. With a month it is a day of the month,
            // giving 24 hourly points; for example, point 13 counts members created from 13:00 up
            // to 14:00.
            if (month.HasValue && days.HasValue)
            {
                DateTime day = new DateTime(y, month.Value, days.Value);
                for (int i = 0; i < 24; i++)
                {
                    this.AddUserCount(list, i, day.AddHours(i), day.AddHours(i + 1));
                }
            }
            else if (month.HasValue)
            {
                DateTime first = new DateTime(y, month.Value, 1);
                // Each point is a day number of the month; the month's length comes from
                // DaysInMonth, so leap years get 29 February points.
                for (int i = 1; i <= DateTime.DaysInMonth(y, month.Value); i++)
                {
                    this.AddUserCount(list, i, first.AddDays(i - 1), first.AddDays(i));
                }
            }
            else if (days.HasValue)
            {
                // Covers the last N days ending today, oldest first, with TimePoint set to the day
                // of the month.
                for (int i = days.Value - 1; i >= 0; i--)
                {
                    DateTime day = DateTime.Today.AddDays(-i);
                    this.AddUserCount(list, day.Day, day, day.AddDays(1));
                }
            }
            else
            {
                // With neither month nor days given, the method returns 12 monthly points for year
                // y.
                DateTime first = new DateTime(y, 1, 1);
                for (int i = 1; i <= 12; i++)
                {
                    this.AddUserCount(list, i, first.AddMonths(i - 1), first.AddMonths(i));
                }
            }
            return list;
        }

        /// <summary>
        /// 某年新增的用户数
        /// </summary>
        public override decimal GetAddUserTotal(int year)
        {
            DateTime start = new DateTime(year, 1, 1);
            // The integer count is returned widened to decimal.
            return this.GetUserAddCount(start, start.AddYears(1));
        }
        #endregion

        #region 电子面单模板
        public override bool AddExpressTemplate(string expressName, string xmlFile)
        {
            // A new template starts enabled, with IsUse set to 1.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ExpressTemplates (ExpressName, XmlFile, IsUse) VALUES (@ExpressName, @XmlFile, 1)");
            this.database.AddInParameter(sqlCommand, "ExpressName", DbType.String, expressName);
            this.database.AddInParameter(sqlCommand, "XmlFile", DbType.String, xmlFile);
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        public override bool UpdateExpressTemplate(int expressId, string expressName)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ExpressTemplates SET ExpressName = @ExpressName WHERE ExpressId = @ExpressId");
            this.database.AddInParameter(sqlCommand, "ExpressName", DbType.String, expressName);
            this.database.AddInParameter(sqlCommand, "ExpressId", DbType.Int32, expressId);
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        /// <summary>
        /// 切换模板的启用状态
        /// </summary>
        public override bool SetExpressIsUse(int expressId)
        {
            // 1 − IsUse turns 1 into 0 and 0 into 1 in a single statement. False when no template
            // has this id.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ExpressTemplates SET IsUse = 1 - IsUse WHERE ExpressId = @ExpressId");
            this.database.AddInParameter(sqlCommand, "ExpressId", DbType.Int32, expressId);
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        public override bool DeleteExpressTemplate(int expressId)
        {
            // True only when exactly one template row is removed.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ExpressTemplates WHERE ExpressId = @ExpressId");
            this.database.AddInParameter(sqlCommand, "ExpressId", DbType.Int32, expressId);
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        public override DataTable GetExpressTemplates()
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ExpressTemplates ORDER BY ExpressId");
            return this.ExecuteDataTable(sqlCommand);
        }

        public override DataTable GetIsUserExpressTemplates()
        {
            // Lists only templates whose IsUse is 1, ordered by ExpressId.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ExpressTemplates WHERE IsUse = 1 ORDER BY ExpressId");
            return this.ExecuteDataTable(sqlCommand);
        }
        #endregion

        #region 发货人
        /// <summary>
        /// Adds the parameters shared by insert and update; UpdateShipper adds ShipperId itself.
        /// </summary>
        private void AddShipperParameters(DbCommand sqlCommand, ShippersInfo shipper)
        {
            this.database.AddInParameter(sqlCommand, "IsDefault", DbType.Boolean, shipper.IsDefault);
            this.database.AddInParameter(sqlCommand, "ShipperTag", DbType.String, shipper.ShipperTag);
            this.database.AddInParameter(sqlCommand, "ShipperName", DbType.String, shipper.ShipperName);
            this.database.AddInParameter(sqlCommand, "RegionId", DbType.Int32, shipper.RegionId);
            this.database.AddInParameter(sqlCommand, "Address", DbType.String, shipper.Address);
            this.database.AddInParameter(sqlCommand, "CellPhone", DbType.String, shipper.CellPhone);
            this.database.AddInParameter(sqlCommand, "TelPhone", DbType.String, shipper.TelPhone);
            this.database.AddInParameter(sqlCommand, "Zipcode", DbType.String, shipper.Zipcode);
            this.database.AddInParameter(sqlCommand, "Remark", DbType.String, shipper.Remark);
        }

        /// <summary>
        /// 新的默认发货人取代原来的默认发货人
        /// </summary>
        public override bool AddShipper(ShippersInfo shipper)
        {
            // When the new shipper is the default, every existing shipper loses the flag in the
            // same batch before the insert, which leaves the new row as the only default.
            DbCommand sqlCommand = this.database.GetSqlStringCommand((shipper.IsDefault ? "UPDATE Lanvoza_Shippers SET IsDefault = 0; " : string.Empty)
                + "INSERT INTO Lanvoza_Shippers (IsDefault, ShipperTag, ShipperName, RegionId, Address, CellPhone, TelPhone, Zipcode, Remark) VALUES (@IsDefault, @ShipperTag, @ShipperName, @RegionId, @Address, @CellPhone, @TelPhone, @Zipcode, @Remark)");
            this.AddShipperParameters(sqlCommand, shipper);
            // Uses > 0 because the batch count can include rows whose flag was cleared, not only
            // the inserted row.
            return this.database.ExecuteNonQuery(sqlCommand) > 0;
        }

        public override bool UpdateShipper(ShippersInfo shipper)
        {
            // When this shipper becomes the default, the flag is cleared on every other shipper
            // but not on this one.
            DbCommand sqlCommand = this.database.GetSqlStringCommand((shipper.IsDefault ? "UPDATE Lanvoza_Shippers SET IsDefault = 0 WHERE ShipperId <> @ShipperId; " : string.Empty)
                + "UPDATE Lanvoza_Shippers SET IsDefault = @IsDefault, ShipperTag = @ShipperTag, ShipperName = @ShipperName, RegionId = @RegionId, Address = @Address, CellPhone = @CellPhone, TelPhone = @TelPhone, Zipcode = @Zipcode, Remark = @Remark WHERE ShipperId = @ShipperId");
            this.AddShipperParameters(sqlCommand, shipper);
            this.database.AddInParameter(sqlCommand, "ShipperId", DbType.Int32, shipper.ShipperId);
            return this.database.ExecuteNonQuery(sqlCommand) > 0;
        }

        public override bool DeleteShipper(int shipperId)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_Shippers WHERE ShipperId = @ShipperId");
            this.database.AddInParameter(sqlCommand, "ShipperId", DbType.Int32, shipperId);
            // True only when exactly one shipper row is removed.
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }

        public override ShippersInfo GetShipper(int shipperId)
        {
            ShippersInfo shipper = null;
            // Returns null when no row has this ShipperId.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Shippers WHERE ShipperId = @ShipperId");
            this.database.AddInParameter(sqlCommand, "ShipperId", DbType.Int32, shipperId);
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                if (reader.Read())
                {
                    shipper = PopulateShipper(reader);
                }
            }
            return shipper;
        }

        public override IList<ShippersInfo> GetShippers()
        {
            IList<ShippersInfo> list = new List<ShippersInfo>();
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_Shippers ORDER BY ShipperId");
            using (IDataReader reader = this.database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    list.Add(PopulateShipper(reader));
                }
            }
            return list;
        }

        public override void SetDefalutShipper(int shipperId)
        {
            // A single statement sets this shipper's flag to 1 and every other shipper's to 0. An
            // unknown id leaves no default at all.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Shippers SET IsDefault = CASE WHEN ShipperId = @ShipperId THEN 1 ELSE 0 END");
            this.database.AddInParameter(sqlCommand, "ShipperId", DbType.Int32, shipperId);
            this.database.ExecuteNonQuery(sqlCommand);
        }
        #endregion

        #region 排行
        /// <summary>
        /// 在售商品按销量（总、本年、本月、今天）或访问次数排行
        /// </summary>
        private DataTable QueryTopProducts(RankingsState state, int maxNum, int? categoryId)
        {
            // The command is created first so parameters can be added while the SQL text is still
            // being built.
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // The TOP count is formatted as an integer, and negatives become 0, which returns no
            // rows. Sales come from paid, open orders in the subquery, and products with no
            // matching sales show 0.
            sql.AppendFormat("SELECT TOP {0} p.ProductId, p.ProductName, p.SalePrice, p.MarketPrice, p.ThumbnailsUrl, ISNULL(p.VistiCounts, 0) AS VistiCounts, ISNULL(s.SaleCounts, 0) AS SaleCounts FROM Lanvoza_Products p"
                + " LEFT JOIN (SELECT i.ProductId, SUM(i.Quantity) AS SaleCounts FROM Lanvoza_OrderItems i INNER JOIN Lanvoza_Orders o ON o.OrderId = i.OrderId WHERE o.PaymentStatus = 1 AND ISNULL(o.ActivityStatus, 0) <> 1", Math.Max(maxNum, 0));
            DateTime? start = null;
            // YearSell counts from January 1 of this year, MonthSell from the first of this month,
            // and DaySell from today's midnight. Every other state has no date bound.
            if (state == RankingsState.YearSell)
                start = new DateTime(DateTime.Now.Year, 1, 1);
            else if (state == RankingsState.MonthSell)
                start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            else if (state == RankingsState.DaySell)
                start = DateTime.Today;
            if (start.HasValue)
            {
                sql.Append(" AND o.OrderDate >= @StartDate");
                this.database.AddInParameter(sqlCommand, "StartDate", DbType.DateTime, start.Value);
            }
            sql.Append(" GROUP BY i.ProductId) s ON s.ProductId = p.ProductId WHERE p.UpSelling = 1");
            if (categoryId.HasValue)
            {
                // Matches the category itself and every category whose Path starts with that
                // category's Path followed by '|'.
                sql.Append(" AND (p.CategoryId = @CategoryId OR p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE CONCAT((SELECT Path FROM Lanvoza_Categories WHERE CategoryId = @CategoryId), '|%')))");
                this.database.AddInParameter(sqlCommand, "CategoryId", DbType.Int32, categoryId.Value);
            }
            // Clicked ranks by visits and every other state by sales. ProductId DESC breaks ties,
            // so equal counts list the higher id first.
            sql.Append(state == RankingsState.Clicked ? " ORDER BY VistiCounts DESC, p.ProductId DESC" : " ORDER BY SaleCounts DESC, p.ProductId DESC");
            sqlCommand.CommandText = sql.ToString();
            return this.ExecuteDataTable(sqlCommand);
        }

        public override DataTable GetSaleTopProductList(RankingsState state, int maxNum)
        {
            // Applies no category filter.
            return this.QueryTopProducts(state, maxNum, null);
        }

        public override DataTable GetVisitTopProductList(int maxNum)
        {
            // Always ranks by visits, with no category filter and no date bound.
            return this.QueryTopProducts(RankingsState.Clicked, maxNum, null);
        }

        public override DataTable GetSaleTopMoreProductList(RankingsState state, int maxNum, int? categoryId)
        {
            // A null categoryId ranks across all categories.
            return this.QueryTopProducts(state, maxNum, categoryId);
        }
        #endregion
    }
}
