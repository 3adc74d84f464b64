/*
 * Back-office product management on SQL Server: each operation method builds a command from the
 * shared dataHelper.Database, binds typed parameters, runs it and maps the result into Lanvoza
 * info objects, paged RecordSet/RecordTable results or DataSets. Most writes go through
 * create/update/delete stored procedures that take an Action code and fill an integer Status
 * output, which is cast to the caller's status enum. Paged reads pass PageIndex, PageSize, IsCount
 * and a filter SQL string from SqlGenerator or BuildGiftQuery, then read the total from a second
 * result set when counting is requested. Multi-row inserts go as one batch of numbered parameters
 * that adds up @@ERROR, and where a transaction is opened it commits only when that sum is zero.
 * Apart from the helper chosen in the constructor, no state is kept between calls.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Lanvoza.Backstage;
using Lanvoza.SystemServices;
using Lanvoza.SqlCommonDataProvider;
namespace Lanvoza.SqlBackstageDataProvider
{

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using SortAction = Lanvoza.Backstage.SortAction;
    using Microsoft.Practices.EnterpriseLibrary.Data;



    /// <summary>
    /// 运营中心商品管理数据访问类
    /// </summary>
    public class ProductManager : ProductManagerDataProvider
    {
        #region SQL语句
        /// <summary>
        /// These three constants read whole tables with no filter and no ORDER BY, so the lists
        /// built from them come back in whatever order SQL Server returns the rows, and every
        /// column of the table reaches the mapping code that consumes them.
        /// </summary>
        private const string SQL_SELECT_RELATEDPRODUCTTYPES = "SELECT * FROM Lanvoza_RelatedProductTypes";
        private const string SQL_SELECT_PRODUCTIMAGETYPES = "SELECT * FROM Lanvoza_ProductImageTypes";
        private const string SQL_SELECT_SUPPLIERS = "SELECT * FROM Lanvoza_Suppliers";
        #endregion

        #region 构造函数

        /// <summary>
        /// The one helper every method uses: its Database creates all commands and connections, and
        /// it also provides CleanSearchString and ConverDataReaderToDataTable. It is set once in a
        /// constructor and never replaced afterwards.
        /// </summary>
        private DataHelperProvider dataHelper;

        #region 构造函数
        /// <summary>
        /// Gives out the same helper instance; UpdateProductListItemSequence reaches the database
        /// through this property, which is the same as using the field.
        /// </summary>
        public DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductManager()
        {
            // Built with no connection setting name, so SqlDataHelper alone decides which
            // connection every command of this instance uses.
            dataHelper = new SqlCommonDataProvider.SqlDataHelper();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="providerName">连接配置项名称</param>
        public ProductManager(string providerName)
        {
            // The name goes straight to SqlDataHelper, so all commands later issued by this
            // instance run against the connection that name selects.
            dataHelper = new SqlCommonDataProvider.SqlDataHelper(providerName);
        }
        #endregion

        #endregion

        #region 商品下架
        /// <summary>
        /// 检查商品是否下架
        /// </summary>
        public override void ProductUnder()
        {
            // Gives sp_ProductUnder the current UTC time and discards its affected-row count;
            // which products go off sale is decided entirely inside the procedure, and this method
            // reports no outcome.
            DbCommand spCommand = dataHelper.Database.GetStoredProcCommand("sp_ProductUnder");
            dataHelper.Database.AddInParameter(spCommand, "DateTime", DbType.DateTime, DateTime.UtcNow);
            dataHelper.Database.ExecuteNonQuery(spCommand);
        }
        #endregion

        #region 未分类商品
        /// <summary>
        /// 读取未分类商品列表，如果Query为null或未提供PageIndex及PageSize，则返回所有未分类商品。
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public override RecordTable GetUnclassifiedProducts(ProductQuery query)
        {
            //sp_Products_Get
            if (query == null)
            {
                // A null query returns an empty table without any database call, so TotalRecords
                // stays as RecordTable's constructor left it.
                return new RecordTable();
            }

            RecordTable table = new RecordTable();
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("sp_Products_Get");
            // query.Page is used without a check, so a query whose Page is null throws
            // NullReferenceException at this point.
            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            
            // CategoryId is sent only when the nullable has a value; otherwise the parameter is
            // left out and the procedure gets its declared default.
            if (query.CategoryId != null)
            {
                dataHelper.Database.AddInParameter(cmd, "CategoryId", DbType.Int32, query.CategoryId.Value);
            }
            // The filter text comes from SqlGenerator and travels as the SqlPopulate string; this
            // method never inspects it, so which rows are returned is settled between that
            // generator and sp_Products_Get.
            dataHelper.Database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildUnclassifiedProductBrowseQuery(query, dataHelper));
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                // The page rows must be read before NextResult: the procedure returns them first
                // and, when IsCount is true, a one-row result set with the total after them.
                // GetInt32(0) then needs that column to be a non-null int.
                table.Items = dataHelper.ConverDataReaderToDataTable(reader);
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    table.TotalRecords = reader.GetInt32(0);
                }
            }
            return table;
        }
        #endregion

        #region 团购商品
        /// <summary>
        /// 获取团购商品
        /// </summary>
        /// <returns></returns>
        public override Dictionary<int, int> GetGroupPurchaseOnSelling()
        {
            
            // Picks products whose ClosingTime is earlier than the current UTC instant and whose
            // AuctionType and UpSelling both equal 1; the instant is taken once before the query,
            // so all rows are compared against the same moment.
            DateTime dateTime = DateTime.UtcNow;
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            DbCommand sqlStringCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT ProductId, GroupQuantity FROM Lanvoza_Products Where ClosingTime < @DateTime AND AuctionType =1 AND UpSelling =1");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "DateTime", DbType.DateTime, dateTime);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(sqlStringCommand))
            {
                while (reader.Read())
                {
                    // Keys are ProductId and values GroupQuantity; Dictionary.Add throws
                    // ArgumentException if the same ProductId comes back twice, and both casts
                    // need non-null int columns.
                    dictionary.Add((int)reader["productId"], (int)reader["GroupQuantity"]);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 根据团购商品Id，获取该团购商品得到的团购金额
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public override int GetGroupPurchaseRecordByProductId(int productId)
        {
            int totalCount = 0;
            // ISNULL(SUM(Quantity),0) makes a product with no records give 0 instead of NULL, so
            // GetInt32 never meets DBNull. The result is the total quantity over the product's
            // records, e.g. records of 3 and 5 give 8.
            DbCommand sqlStringCommand = this.dataHelper.Database.GetSqlStringCommand("SELECT ISNULL(Sum(Quantity),0) FROM Lanvoza_GroupPurchaseRecords Where ProductId =@ProductId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(sqlStringCommand))
            {
                if (reader.Read())
                {
                    totalCount = reader.GetInt32(0);
                }
            }
            return totalCount;
        }

        /// <summary>
        /// 更新团购记录状态
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="status"></param>
        public override void UpdateGroupPurchaseRecordStatus(int productId, GroupPurchaseStatus status)
        {
            // Sets the same status on every record of the product in one statement; there is no
            // per-record filter, and the number of rows changed is discarded.
            DbCommand sqlStringCommand = this.dataHelper.Database.GetSqlStringCommand("Update Lanvoza_GroupPurchaseRecords Set GroupPurchaseStatus =@GroupPurchaseStatus Where ProductId =@ProductId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "GroupPurchaseStatus", DbType.Int32, (int)status);
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
            this.dataHelper.Database.ExecuteNonQuery(sqlStringCommand);
        }
        #endregion

        #region 缺货登记
        /// <summary>
        /// 库存更新通知
        /// </summary>
        public override IList<string> ProductStockUpdate(int productId)
        {
            IList<string> list = new List<string>();
            // Each row from spb_ProductNotify adds its first column as a string, in the order the
            // procedure returns them; GetString(0) throws on a NULL value, so that column must be
            // filled.
            DbCommand storedProcCommand = this.dataHelper.Database.GetStoredProcCommand("spb_ProductNotify");
            this.dataHelper.Database.AddInParameter(storedProcCommand, "ProductId", DbType.Int32, productId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    list.Add(reader.GetString(0));
                }
            }
            return list;
        }

        public override void DeleteProductNotify(int productId)
        {
            // Removes every notification row of the product in one statement; for a product with
            // none, nothing changes.
            DbCommand sqlStringCommand = this.dataHelper.Database.GetSqlStringCommand("Delete FROM Lanvoza_ProductNotify Where ProductId =@ProductId");
            this.dataHelper.Database.AddInParameter(sqlStringCommand, "ProductId", DbType.Int32, productId);
            this.dataHelper.Database.ExecuteNonQuery(sqlStringCommand);
        }
        #endregion

        #region 商品选项

        /// <summary>
        /// 检查选项列表是否已被商品使用
        /// </summary>
        public override bool ExistsProductOptionsList(int cLListId)
        {
            int count = 0;
            // COUNT(*) always returns exactly one row, so ExecuteScalar never yields null here;
            // any count above zero, e.g. 1 or 12, means at least one product option still refers
            // to the list.
            DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_ProductOptions WHERE CLListId = @CLListId");
            dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, cLListId);
            count = Convert.ToInt32(dataHelper.Database.ExecuteScalar(command), CultureInfo.InvariantCulture);
            if (count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建/修改/删除选项列表
        /// </summary>
        public override CustomerLookupListActionStatus CreateUpdateDeleteCustomerLookupList(CustomerLookupListInfo customerLookupList, DataProviderAction action)
        {
            // The parameters depend on the action: Create sends CategoryId and Name without
            // CLListId, Delete sends only CLListId, and any other action sends all three. Action
            // travels as its integer value.
            if (customerLookupList == null)
            {
                return CustomerLookupListActionStatus.UnknowError;
            }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_CustomerLookupList_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            // The four-byte Status output must be declared before execution so the procedure can
            // write it, and GetParameterValue can read it only after ExecuteNonQuery returns.
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, customerLookupList.CLListId);
            }
            if (action != DataProviderAction.Delete)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, customerLookupList.CategoryId);
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, customerLookupList.Name);
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (CustomerLookupListActionStatus)Convert.ToInt32(dataHelper.Database.GetParameterValue(command, "Status"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 批量删除选项列表
        /// </summary>
        public override int DeleteCustomerLookupLists(IList<int> cLListIdList)
        {
            // One command is prepared once and rerun for each id, with only the CLListId value
            // changing between runs; an empty list returns 0 without touching the database. The
            // Status output is overwritten on every run and not read, so a refused delete shows
            // only as a smaller total.
            int rows = 0;
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_CustomerLookupList_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)DataProviderAction.Delete);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32);
            foreach (int cLListId in cLListIdList)
            {
                dataHelper.Database.SetParameterValue(command, "CLListId", cLListId);
                // Each return value is added as it comes; for a stored procedure it is the row
                // count SQL Server reports for the statements inside it, so the sum need not equal
                // the number of lists removed.
                rows += dataHelper.Database.ExecuteNonQuery(command);
            }
            return rows;
        }

        /// <summary>
        /// 分页获取分类下的选项列表
        /// </summary>
        public override RecordSet<int, CustomerLookupListInfo> GetCustomerLookupLists(int categoryId, CustomerLookupListQuery query)
        {
            // query is used without a null check, so a null query throws. Rows are keyed by
            // CLListId, and Add throws if the procedure returns the same id twice on one page.
            RecordSet<int, CustomerLookupListInfo> dictionary = new RecordSet<int, CustomerLookupListInfo>();
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_CustomerLookupLists_Get");
            dataHelper.Database.AddInParameter(cmd, "CategoryId", DbType.Int32, categoryId);
            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildCustomerLookupListQuery(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                CustomerLookupListInfo lookupList = null;
                while (reader.Read())
                {
                    lookupList = DataMapper.PopupCustomerLookupList(reader);
                    dictionary.RecordDictionary.Add(lookupList.CLListId, lookupList);
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    // (int)reader[0] unboxes directly, so the count column must be an int, not a
                    // bigint or decimal.
                    dictionary.TotalRecords = (int)reader[0];
                }
                reader.Close();
            }
            return dictionary;
        }

        /// <summary>
        /// 获取分类下的全部选项列表
        /// </summary>
        public override RecordSet<int, CustomerLookupListInfo> GetCustomerLookupLists(int categoryId)
        {
            RecordSet<int, CustomerLookupListInfo> dictionary = new RecordSet<int, CustomerLookupListInfo>();
            // Reads Lanvoza_Options directly with no paging; each row is keyed by its CLListId
            // column, read before PopupCustomerLookupList maps the same row.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Options  Where CategoryId = @CategoryId");
            dataHelper.Database.AddInParameter(cmd, "CategoryId", DbType.Int32, categoryId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    dictionary.RecordDictionary.Add((int)reader["CLListId"], DataMapper.PopupCustomerLookupList(reader));
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 获取单个选项列表
        /// </summary>
        public override CustomerLookupListInfo GetCustomerLookupList(int cLListId)
        {
            // Stays null when nothing matches; the loop keeps the last row read, which with a
            // unique CLListId is the single match.
            CustomerLookupListInfo lookupList = null;
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Options WHERE CLListId = @CLListId");
            dataHelper.Database.AddInParameter(cmd, "CLListId", DbType.Int32, cLListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    lookupList = DataMapper.PopupCustomerLookupList(reader);
                }
            }
            return lookupList;
        }

        /// <summary>
        /// 检查选项值是否已被商品使用
        /// </summary>
        public override bool ExistsProductOptionsItem(int cLLItemId)
        {
            int count = 0;
            // Same one-row COUNT check as ExistsProductOptionsList, on the item column: any
            // nonzero count means the value is still used by a product option.
            DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT COUNT(*) FROM Lanvoza_ProductOptions WHERE CLLItemId = @CLLItemId");
            dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, cLLItemId);
            count = Convert.ToInt32(dataHelper.Database.ExecuteScalar(command), CultureInfo.InvariantCulture);
            if (count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建/修改/删除选项值
        /// </summary>
        public override CustomerLookupItemActionStatus CreateUpdateDeleteCustomerLookupItem(CustomerLookupItemInfo customerLookupItem, DataProviderAction action)
        {
            // Follows the same action rules as the list version, with CLLItemId as the key.
            // Non-delete calls always send CLListId and ItemValue, and send the image, weight,
            // stock and three prices only when supplied. An empty ImageUrl is treated like null
            // and left out, but a Weight, Stock or price of 0 is still sent because only HasValue
            // is checked.
            if (customerLookupItem == null)
            {
                return CustomerLookupItemActionStatus.UnknowError;
            }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_CustomerLookupItem_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32, customerLookupItem.CLLItemId);
            }
            if (action != DataProviderAction.Delete)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "CLListId", DbType.Int32, customerLookupItem.CLListId);
                dataHelper.Database.AddInParameter(command, "ItemValue", DbType.String, customerLookupItem.ItemValue);
                if (!string.IsNullOrEmpty(customerLookupItem.ImageUrl))
                {
                    dataHelper.Database.AddInParameter(command, "ImageUrl", DbType.String, customerLookupItem.ImageUrl);
                }
                if (customerLookupItem.Weight.HasValue)
                {
                    dataHelper.Database.AddInParameter(command, "Weight", DbType.Int32, customerLookupItem.Weight.Value);
                }
                if (customerLookupItem.Stock.HasValue)
                {
                    dataHelper.Database.AddInParameter(command, "Stock", DbType.Int32, customerLookupItem.Stock.Value);
                }
                if (customerLookupItem.CostPrice.HasValue)
                {
                    // Prices go as DbType.Currency, which SqlClient maps to the SQL Server money
                    // type.
                    dataHelper.Database.AddInParameter(command, "CostPrice", DbType.Currency, customerLookupItem.CostPrice.Value);
                }
                if (customerLookupItem.MarketPrice.HasValue)
                {
                    dataHelper.Database.AddInParameter(command, "MarketPrice", DbType.Currency, customerLookupItem.MarketPrice.Value);
                }
                if (customerLookupItem.SalePrice.HasValue)
                {
                    dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency, customerLookupItem.SalePrice.Value);
                }
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (CustomerLookupItemActionStatus)Convert.ToInt32(dataHelper.Database.GetParameterValue(command, "Status"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 批量删除选项值
        /// </summary>
        public override int DeleteCustomerLookupItems(IList<int> cLLItemIdList)
        {
            int rows = 0;
            // Reuses one prepared command in the same way as DeleteCustomerLookupLists, with
            // CLLItemId as the changing value; an empty list gives 0, and the result is the sum of
            // the counts each run reports.
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_CustomerLookupItem_CreateUpdateDelete");
            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)DataProviderAction.Delete);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            dataHelper.Database.AddInParameter(command, "CLLItemId", DbType.Int32);
            foreach (int cLLItemId in cLLItemIdList)
            {
                dataHelper.Database.SetParameterValue(command, "CLLItemId", cLLItemId);
                rows += dataHelper.Database.ExecuteNonQuery(command);
            }
            return rows;
        }

        /// <summary>
        /// 获取选项列表下的全部选项值
        /// </summary>
        public override IList<CustomerLookupItemInfo> GetCustomerLookupItems(int cLListId)
        {
            // Order and membership come from spb_CustomerLookupItems_Get; each row it returns is
            // mapped and appended, so a list with no items gives an empty list, not null.
            IList<CustomerLookupItemInfo> lookupItems = new List<CustomerLookupItemInfo>();
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_CustomerLookupItems_Get");
            dataHelper.Database.AddInParameter(cmd, "CLListId", DbType.Int32, cLListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    lookupItems.Add(DataMapper.PopupCustomerLookupItem(reader));
                }
            }
            return lookupItems;
        }

        /// <summary>
        /// 获取单个选项值
        /// </summary>
        public override CustomerLookupItemInfo GetCustomerLookupItem(int cLLItemId)
        {
            // null when no item has this id; otherwise the last matching row read.
            CustomerLookupItemInfo lookupItem = null;
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OptionItems WHERE CLLItemId = @CLLItemId");
            dataHelper.Database.AddInParameter(cmd, "CLLItemId", DbType.Int32, cLLItemId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    lookupItem = DataMapper.PopupCustomerLookupItem(reader);
                }
            }
            return lookupItem;
        }
        #endregion

        #region 属性管理


        #region 商品属性


        #region 查询

        /// <summary>
        /// 获取特定分类的全部属性
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public override DataSet GetAttributeSet(int categoryId)
        {
            // One command text holds two SELECT statements that both use @CategoryId, so
            // ExecuteDataSet fills Tables[0] with the category's attributes and Tables[1] with
            // their values, joined through Lanvoza_Attributes to keep only values of that
            // category.
            List<AttributeInfo> attrains = new List<AttributeInfo>();
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand(" SELECT * FROM Lanvoza_Attributes WHERE CategoryId = @CategoryId SELECT av.AttributeId,av.ListItemId,av.DisplayName FROM Lanvoza_AttributeValues av INNER Join Lanvoza_Attributes a On a.AttributeId =av.AttributeId  Where a.CategoryId = @CategoryId");
            this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, categoryId);

            DataSet ds = this.dataHelper.Database.ExecuteDataSet(command);
            // This DataRelation constructor creates constraints: a unique constraint on
            // Tables[0].AttributeId and a foreign key on Tables[1]. Duplicate attribute ids, or a
            // value row without its attribute, would throw. The join in the second SELECT makes
            // each value row match an attribute row of the same category, and callers reach values
            // through the "AttributeValue" relation.
            DataColumn parCol = ds.Tables[0].Columns["AttributeId"]; // 关系中的父列.
            DataColumn chilcol = ds.Tables[1].Columns["AttributeId"]; // 关系中的子列.
            DataRelation relCustOrder = new DataRelation("AttributeValue", parCol, chilcol); // 创建 DataRelation.
            ds.Relations.Add(relCustOrder); //将 DataRelation添加到 DataSet.
            return ds;
        }
        /// <summary>
        /// 将属性设置为搜索属性
        /// </summary>
        /// <param name="attributeId">属性ID</param>
        /// <returns></returns>
        public override void SetAttributeAllowSearch(int attributeId)
        {
            // The procedure alone decides what allowing search changes; no status or row count is
            // returned.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spb_Attribute_AllowSearch");
            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attributeId);
            this.dataHelper.Database.ExecuteNonQuery(command);
        }
        /// <summary>
        /// 获取属性名称
        /// </summary>
        /// <param name="attributeId">属性ID</param>
        /// <returns></returns>
        public override string GetAttributeName(int attributeId)
        {
            // Returns string.Empty, not null, when the attribute does not exist; a NULL Name would
            // make the string cast throw.
            string result = string.Empty;
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT  [Name]  FROM Lanvoza_Attributes WHERE AttributeId=@AttributeId");
            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attributeId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    result = (string)reader["Name"];
                }
            }
            return result;
        }

        /// <summary>
        /// 获取特定分类的所有属性
        /// </summary>
        /// <param name="categoryId">分类ID</param>
        /// <returns></returns>
        public override IList<AttributeInfo> GetAttributes(int categoryId)
        {
            // Rows come from spb_Attributes_Get in the order it returns them; an empty category
            // gives an empty list.
            IList<AttributeInfo> attrains = new List<AttributeInfo>();
            var command = this.dataHelper.Database.GetStoredProcCommand("spb_Attributes_Get");
            this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, categoryId);
            using (var reader = this.dataHelper.Database.ExecuteReader(command))
            {

                while (reader.Read())
                {
                    attrains.Add(DataMapper.PopupAttribute(reader));
                }
            }
            return attrains;
        }

        /// <summary>
        /// 获取属性信息
        /// </summary>
        /// <param name="attributeId">属性ID</param>
        /// <returns></returns>
        public override AttributeInfo GetAttrubute(int attributeId)
        {
            // Same lookup as GetAttribute, but without loading the attribute's list items; returns
            // null for an unknown id.
            AttributeInfo attribute = null;
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Attributes WHERE AttributeId=@AttributeId");
            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attributeId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    attribute = DataMapper.PopupAttribute(reader);                 
                }
            }
            return attribute;

        }


        #endregion

        #region 创建/修改/编辑／删除属性

        /// <summary>
        /// 添加属性
        /// </summary>
        /// <param name="attribute">属性信息</param>
        /// <returns></returns>
        public override ExtendAttributeActionStatus AddAttribute(AttributeInfo attribute)
        {
            // Action 0 asks spb_Attribute_CreateUpdate to create, and AttributeId is an output so
            // the new id can be read back. Without values the procedure runs once, outside any
            // transaction. With values, the procedure and the value inserts share one transaction,
            // so a failure in either step rolls back both.
            ExtendAttributeActionStatus result = ExtendAttributeActionStatus.UnknowError;
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spb_Attribute_CreateUpdate");
            this.dataHelper.Database.AddOutParameter(command, "AttributeId", DbType.Int32, 4);
            this.dataHelper.Database.AddInParameter(command, "Name", DbType.String, attribute.Name);
            this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, attribute.CategoryId);
            this.dataHelper.Database.AddInParameter(command, "AllowSearch", DbType.Boolean, attribute.AllowSearch);
            this.dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, 0);
            this.dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (attribute.Values != null && attribute.Values.Count > 0)
            {
                using (DbConnection conn = this.dataHelper.Database.CreateConnection())
                {
                    conn.Open();
                    // The transaction starts on a newly opened connection; passing tran to
                    // ExecuteNonQuery and ExecuteScalar makes Enterprise Library run both commands
                    // on that connection.
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        this.dataHelper.Database.ExecuteNonQuery(command, tran);
                        // Status and AttributeId are read before command is reassigned below;
                        // after that the procedure's output parameters can no longer be reached.
                        result = (ExtendAttributeActionStatus)this.dataHelper.Database.GetParameterValue(command, "Status");
                        if (result == ExtendAttributeActionStatus.Success)
                        {
                            var id = (int)this.dataHelper.Database.GetParameterValue(command, "AttributeId");
                            // A new text command with placeholder text; its CommandText is
                            // replaced once the batch has been built.
                            command = this.dataHelper.Database.GetSqlStringCommand(" ");

                            int i = 0;
                            StringBuilder sbSql = new StringBuilder();
                            sbSql.Append("DECLARE @ERR INT;SET @ERR = 0;");
                            foreach (string value in attribute.Values)
                            {

                                // Each value adds an INSERT bound to its own numbered parameter,
                                // followed by SELECT @ERR=@ERR+@@ERROR. @@ERROR is 0 after a
                                // statement that succeeded, so @ERR stays 0 only if every insert
                                // worked. For values Red and Blue the batch binds @DisplayName0
                                // and @DisplayName1 and ends with SELECT @ERR.
                                sbSql.Append(
                                    " INSERT INTO Lanvoza_AttributeValues(AttributeId,DisplayName) VALUES(@AttributeId,")
                                    .Append(" @DisplayName")
                                    .Append(i)
                                    .Append("); SELECT @ERR=@ERR+@@ERROR;");
                                this.dataHelper.Database.AddInParameter(command, "DisplayName" + i, DbType.String, value);
                                i++;
                            }
                            // AttributeId is bound after the loop; SqlClient matches parameters by
                            // name, so their order in the collection does not matter.
                            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, id);
                            command.CommandText = sbSql.Append("SELECT @ERR;").ToString();

                            // The SELECT @ERR=... assignments return no result set, so
                            // ExecuteScalar gets the final SELECT @ERR. The cast needs that int.
                            int resul = (int)this.dataHelper.Database.ExecuteScalar(command, tran);
                            if (resul == 0)
                            {
                                tran.Commit();
                                result = ExtendAttributeActionStatus.Success;
                            }
                            else
                            {
                                tran.Rollback();
                                result = ExtendAttributeActionStatus.UnknowError;
                            }
                        }
                        else
                        {
                            // A non-success status from the procedure is rolled back and reported
                            // as UnknowError, so on this path the caller does not see the
                            // procedure's own status.
                            tran.Rollback();
                            result = ExtendAttributeActionStatus.UnknowError;
                        }

                    }
                    catch
                    {
                        // Any exception from either command, including a failed cast, rolls back
                        // and becomes UnknowError; the exception itself is not passed on.
                        tran.Rollback();
                        result = ExtendAttributeActionStatus.UnknowError;
                    }
                    conn.Close();
                }

            }
            else
            {
                // No values to add: one call without a transaction, and the procedure's Status is
                // returned unchanged.
                this.dataHelper.Database.ExecuteNonQuery(command);
                result = (ExtendAttributeActionStatus)this.dataHelper.Database.GetParameterValue(command, "Status");
            }
            return result;
        }


        /// <summary>
        /// 更新属性
        /// </summary>
        /// <param name="attribute">属性信息</param>
        /// <returns></returns>
        public override ExtendAttributeActionStatus UpdateAttribute(AttributeInfo attribute)
        {
            // Action 1 on the same procedure sends only Name and AttributeId; CategoryId and
            // AllowSearch are not sent, so the procedure gets its declared defaults for them.
            if (attribute == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }

            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spb_Attribute_CreateUpdate");
            this.dataHelper.Database.AddInParameter(command, "Name", DbType.String, attribute.Name);
            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attribute.AttributeId);
            this.dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, 1);
            this.dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            this.dataHelper.Database.ExecuteNonQuery(command);

            return (ExtendAttributeActionStatus)this.dataHelper.Database.GetParameterValue(command, "Status");
        }

        /// <summary>
        /// 删除属性
        /// </summary>
        /// <param name="attributeId">属性Id</param>
        /// <returns></returns>
        public override ExtendAttributeActionStatus DeleteAttribute(int attributeId)
        {
            // Status is unboxed straight into the enum, so the procedure must leave an int in it;
            // DBNull would make the cast throw.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spb_Attribute_Delete");
            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attributeId);
            this.dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            this.dataHelper.Database.ExecuteNonQuery(command);

            return (ExtendAttributeActionStatus)this.dataHelper.Database.GetParameterValue(command, "Status");
        }

        #endregion

        #endregion

        #region 属性

        #region 查询

        /// <summary>
        /// 获取属性信息
        /// </summary>
        /// <param name="attributeId">属性ID</param>
        /// <returns></returns>
        public override AttributeInfo GetAttribute(int attributeId)
        {
            // When the row's LookupListId is not NULL, the list items are loaded by a second query
            // through GetAttributeListItems while this reader is still open; a NULL LookupListId
            // leaves AttributeListItem as PopupAttribute set it.
            AttributeInfo attribute = null;
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Attributes WHERE AttributeId=@AttributeId");
            this.dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attributeId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    attribute = DataMapper.PopupAttribute(reader);
                    if (reader["LookupListId"] != DBNull.Value)
                    {
                        attribute.AttributeListItem = GetAttributeListItems((int)reader["LookupListId"]);
                    }
                }
            }
            return attribute;
        }

        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <param name="LookupListId"></param>
        /// <returns></returns>
        private IList<AttributeListItemInfo> GetAttributeListItems(int LookupListId)
        {
            // Returns every value row of the lookup list in the order the table yields them, or an
            // empty list when there are none.
            IList<AttributeListItemInfo> attrainListItems = new List<AttributeListItemInfo>();
            DbCommand command = this.dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_AttributeValues WHERE LookupListId=@LookupListId");
            this.dataHelper.Database.AddInParameter(command, "LookupListId", DbType.Int32, LookupListId);
            using (IDataReader reader = this.dataHelper.Database.ExecuteReader(command))
            {

                while (reader.Read())
                {
                    attrainListItems.Add(DataMapper.PopupAttributeListItem(reader));
                }
            }
            return attrainListItems;
        }


        #endregion

        #region 插入/更新/删除属性
        /// <summary>
        /// 删除属性值
        ///</summary>
        public override bool DeleteAttributeListItem(int lookuplistId, bool deleteAll, DbTransaction dbTran)
        {
            // Runs inside the caller's transaction, so commit and rollback stay with the caller.
            // DeleteAll is passed through and the procedure chooses what it removes; the result is
            // true only when Status comes back 0.
            DbCommand command = this.dataHelper.Database.GetStoredProcCommand("spb_AttributeValue_Delete");
            this.dataHelper.Database.AddInParameter(command, "LookupListId", DbType.Int32, lookuplistId);
            this.dataHelper.Database.AddInParameter(command, "DeleteAll", DbType.Boolean, deleteAll);
            this.dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            this.dataHelper.Database.ExecuteNonQuery(command, dbTran);

            return 0 == (int)this.dataHelper.Database.GetParameterValue(command, "Status");

        }
        /// <summary>
        /// 添加属性值
        ///</summary>
        public override bool AddAttributeListItem(AttributeInfo attribute, DbTransaction dbTran)
        {
            bool result = false;
            // A null attribute returns false without touching the database. Otherwise this builds
            // the same @ERR batch as AddAttribute, keyed on LookupListId and taking each
            // DisplayName from the item objects, and runs it in the caller's transaction. With no
            // items the batch holds only the declaration and SELECT @ERR, which gives 0 and so
            // true.
            if (attribute == null)
            {
                return false;
            }
            var command = this.dataHelper.Database.GetSqlStringCommand(" ");
            this.dataHelper.Database.AddInParameter(command, "LookupListId", DbType.Int32, attribute.LookupListId);

            int i = 0;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("DECLARE @ERR INT;SET @ERR = 0;");
            foreach (AttributeListItemInfo value in attribute.AttributeListItem)
            {

                sbSql.Append(
                    " INSERT INTO Lanvoza_AttributeValues(LookupListId,DisplayName) VALUES(@LookupListId,")
                    .Append(" @DisplayName")
                    .Append(i)
                    .Append("); SELECT @ERR=@ERR+@@ERROR;");
                this.dataHelper.Database.AddInParameter(command, "DisplayName" + i, DbType.String, value.DisplayName);
                i++;
            }
            command.CommandText = sbSql.Append("SELECT @ERR;").ToString();

            // A nonzero sum means at least one insert failed; this only reports false and leaves
            // rollback to whoever owns dbTran.
            int resul = (int)this.dataHelper.Database.ExecuteScalar(command, dbTran);
            if (resul == 0)
            {
                result = true;
            }
            return result;
        }
        #endregion

        #endregion

        #region 创建/修改/编辑／删除属性
        /// <summary>
        /// 创建/修改/编辑／删除属性
        ///</summary>
        public override ExtendAttributeActionStatus CreateUpdateDeleteAttribute(AttributeInfo attribute, DataProviderAction action)
        {
            // Uses sp_Attribute_CreateUpdateDelete, a different procedure from the one
            // AddAttribute uses. On non-delete actions LookupListId is sent only when positive, so
            // 0 or a negative value is left out, and CustomerHelp is sent only when non-empty.
            if (attribute == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Attribute_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, attribute.AttributeId);
            }
            if (DataProviderAction.Delete != action)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, attribute.Name);
                dataHelper.Database.AddInParameter(command, "AllowSearch", DbType.Boolean, attribute.AllowSearch);
                if (attribute.LookupListId > 0)
                {
                    dataHelper.Database.AddInParameter(command, "LookupListId", DbType.Int32, attribute.LookupListId);
                }
                dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, attribute.CategoryId);

                if (!string.IsNullOrEmpty(attribute.CustomerHelp))
                {
                    dataHelper.Database.AddInParameter(command, "CustomerHelp", DbType.String, attribute.CustomerHelp);
                }
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (ExtendAttributeActionStatus)Convert.ToInt32(dataHelper.Database.GetParameterValue(command, "Status"), CultureInfo.InvariantCulture);
        }
        #endregion

        #region 创建/修改/编辑／删除属性属性

        /// <summary>
        /// 创建/修改/编辑／删除属性属性
        ///</summary>
        public override ExtendAttributeActionStatus CreateUpdateDeleteLookupListItem(AttributeListItemInfo listItem, DataProviderAction action)
        {
            // ListItemId identifies the item for update and delete, and AttributeId and
            // DisplayName are sent for create and update. Convert.ToInt32 turns the Status value
            // into an int even when it is not a boxed int, which the direct unboxing casts
            // elsewhere require.
            if (listItem == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_AttributeListItem_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, (int)action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "ListItemId", DbType.Int32, listItem.ListItemId);
            }
            if (action != DataProviderAction.Delete)  //非删除指令
            {
                
                dataHelper.Database.AddInParameter(command, "AttributeId", DbType.Int32, listItem.AttributeId);
                dataHelper.Database.AddInParameter(command, "DisplayName", DbType.String, listItem.DisplayName); 
            }
            dataHelper.Database.ExecuteNonQuery(command);

            return (ExtendAttributeActionStatus)Convert.ToInt32(dataHelper.Database.GetParameterValue(command, "Status"), CultureInfo.InvariantCulture);
        }
        #endregion

        #region 查询属性属性

        /// <summary>
        /// 查询属性属性
        ///</summary>
        public override IList<AttributeListItemInfo> GetAttributeLookupListItems(int attributeId)
        {
            // Mapped by the same PopupAttributeListItem as GetAttributeListItems, but selected by
            // attribute id through a procedure instead of by lookup list id.
            IList<AttributeListItemInfo> attrainListItems = new List<AttributeListItemInfo>();
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_AttributeListItems_Get");
            dataHelper.Database.AddInParameter(cmd, "AttributeId", DbType.Int32, attributeId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    attrainListItems.Add(DataMapper.PopupAttributeListItem(reader));
                }
            }
            return attrainListItems;
        }
        #endregion
        #endregion

        #region 商品类型管理

        #region 交换分类显示顺序
        /// <summary>
        /// 交换分类显示顺序（左右）组件内交换
        /// </summary> 
        public override void SwapCategorySequence(int categoryId, int categoryId2)
        {
            // Both ids must be positive; otherwise the call does nothing and gives no sign of it.
            // The exchange itself happens entirely in spb_Category_SwapDisplaySequence.
            if (categoryId > 0 && categoryId2 > 0)
            {
                var command = this.dataHelper.Database.GetStoredProcCommand("spb_Category_SwapDisplaySequence");
                this.dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, categoryId);
                this.dataHelper.Database.AddInParameter(command, "CategoryId2", DbType.Int32, categoryId2);
                this.dataHelper.Database.ExecuteNonQuery(command);
            }
        }
        #endregion

        #region 分类发行上下架
        /// <summary>
        /// 创建/更新/删除分类
        /// </summary>
        public override CategoryActionStatus CreateUpdateDeleteCategory(CategoryInfo category, DataProviderAction action)
        {
            if (category == null)
            {
                return CategoryActionStatus.UnknowError;
            }
            // Besides the common action rules, non-delete calls always send Name, DisplaySequence,
            // ParentCategoryId and the four Display flags, and send each text field only when it
            // is non-empty. An empty IconUrl or Notes is therefore handled like a null one: it is
            // not sent at all.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spb_Category_CreateUpdateDelete");
            // action is passed as the enum value with DbType.Int32, so the procedure receives its
            // underlying integer.
            dataHelper.Database.AddInParameter(dbCommand, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(dbCommand, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)
            {
                dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, category.CategoryId);
            }
            if (DataProviderAction.Delete != action)
            {
                dataHelper.Database.AddInParameter(dbCommand, "Name", DbType.String, category.Name);
                dataHelper.Database.AddInParameter(dbCommand, "DisplaySequence", DbType.Int32, category.DisplaySequence);
                if (!string.IsNullOrEmpty(category.IconUrl))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "IconUrl", DbType.String, category.IconUrl);
                }
                if (!string.IsNullOrEmpty(category.IndexChar))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "IndexChar", DbType.String, category.IndexChar);
                }
                if (!string.IsNullOrEmpty(category.Meta_Description))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "Meta_Description", DbType.String, category.Meta_Description);
                }
                if (!string.IsNullOrEmpty(category.Meta_Keywords))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "Meta_Keywords", DbType.String, category.Meta_Keywords);
                }
                if (!string.IsNullOrEmpty(category.Description))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "Description", DbType.String, category.Description);
                }
                if (!string.IsNullOrEmpty(category.Notes))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "Notes", DbType.String, category.Notes);
                }
                dataHelper.Database.AddInParameter(dbCommand, "ParentCategoryId", DbType.Int32, category.ParentCategoryId);
                dataHelper.Database.AddInParameter(dbCommand, "DisplayRecommend", DbType.Boolean, category.DisplayRecommend);
                dataHelper.Database.AddInParameter(dbCommand, "DisplayLatest", DbType.Boolean, category.DisplayLatest);
                dataHelper.Database.AddInParameter(dbCommand, "DisplayHotsale", DbType.Boolean, category.DisplayHotsale);
                dataHelper.Database.AddInParameter(dbCommand, "DisplaySpecial", DbType.Boolean, category.DisplaySpecial);
                if (!string.IsNullOrEmpty(category.RewriteName))
                {
                    dataHelper.Database.AddInParameter(dbCommand, "RewriteName", DbType.String, category.RewriteName);
                }
            }
            dataHelper.Database.ExecuteNonQuery(dbCommand);
            return (CategoryActionStatus)(int)dataHelper.Database.GetParameterValue(dbCommand, "Status");
        }


        /// <summary>
        /// 以移动的方式删除分类
        /// </summary>
        public override int DisplaceCategory(int fromCategoryId, int toCategory)
        {
            // Returns the raw affected-row count; what moving involves is decided entirely by
            // sp_DisplaceCategory, given the source fromCategoryId and the target toCategory.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("sp_DisplaceCategory");
            dataHelper.Database.AddInParameter(dbCommand, "fromCategoryId", DbType.Int32, fromCategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "toCategory", DbType.Int32, toCategory);
            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region 品牌分类

        #region 创建/编辑／删除品牌分类
        /// <summary>
        /// 创建/修改/编辑／删除品牌分类
        ///</summary>
        public override CategoryActionStatus CreateUpdateDeleteBrandCategory(BrandCategoryInfo brandCategory, DataProviderAction action)
        {
            // Keyed by BrandId. BrandName is always sent on create and update, while Logo,
            // CompanyUrl and Description are sent only when non-empty. The result uses
            // CategoryActionStatus, the same enum as categories.
            if (brandCategory == null)
            {
                return CategoryActionStatus.UnknowError;
            }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_BrandCategory_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "BrandId", DbType.Int32, brandCategory.BrandId);
            }
            if (DataProviderAction.Delete != action)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "BrandName", DbType.String, brandCategory.BrandName);
                if (!string.IsNullOrEmpty(brandCategory.Logo))
                {
                    dataHelper.Database.AddInParameter(command, "Logo", DbType.String, brandCategory.Logo);
                }
                if (!string.IsNullOrEmpty(brandCategory.CompanyUrl))
                {
                    dataHelper.Database.AddInParameter(command, "CompanyUrl", DbType.String, brandCategory.CompanyUrl);
                }
                if (!string.IsNullOrEmpty(brandCategory.Description))
                {
                    dataHelper.Database.AddInParameter(command, "Description", DbType.String, brandCategory.Description);
                }
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (CategoryActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }
        #endregion
        #endregion

        #region 商品扩展属性

        #region 相关商品类型

        #region 创建/修改/编辑／删除相关商品类型

        /// <summary>
        /// 创建/修改/编辑／删除相关商品类型
        ///</summary>
        public override RelatedTypeActionStatus CreateUpdateDeleteRelatedType(
         RelatedTypeInfo relatedType, DataProviderAction action)
        {
            // Only Name is sent besides the key, so create needs just a Name and delete needs just
            // RelatedTypeId.
            if (relatedType == null)
            {
                return RelatedTypeActionStatus.UnknowError;
            }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_RelatedProductType_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "RelatedTypeId", DbType.Int32, relatedType.RelatedTypeId);
            }
            if (DataProviderAction.Delete != action)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, relatedType.Name);
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (RelatedTypeActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }


        /// <summary>
        /// 执行删除相关商品类型操作
        ///</summary>
        public override int DeleteRelatedTypes(IList<int> relatedTypeIdList)
        {
            // All deletes reach the server as one batch with numbered parameters: ids 4 and 9 give
            // two DELETE statements bound to @RelatedTypeId0=4 and @RelatedTypeId1=9.
            // ExecuteNonQuery returns the rows removed across the whole batch, so ids that no
            // longer exist add nothing. This bypasses the procedure and any status it would
            // report.
            int i = 0;
            StringBuilder delSql = new StringBuilder();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(" ");
            foreach (int relatedTypeId in relatedTypeIdList)
            {
                delSql.Append(" DELETE FROM Lanvoza_RelatedProductTypes WHERE RelatedTypeId = @RelatedTypeId")
                    .Append(i);
                dataHelper.Database.AddInParameter(dbCommand, "RelatedTypeId" + i, DbType.Int32, relatedTypeId);
                i++;
            }
            dbCommand.CommandText = delSql.ToString();

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region 查询相关商品类型
        /// <summary>
        /// 查询相关商品类型
        ///</summary>
        public override IList<RelatedTypeInfo> GetRelatedTypes()
        {
            IList<RelatedTypeInfo> relatedTypes = new List<RelatedTypeInfo>();
            // Whole table mapped row by row; an empty table gives an empty list.
            DbCommand relatedTypesCmd = dataHelper.Database.GetSqlStringCommand(SQL_SELECT_RELATEDPRODUCTTYPES);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(relatedTypesCmd))
            {
                while (reader.Read())
                {
                    relatedTypes.Add(DataMapper.PopupRelatedType(reader));
                }
            }
            return relatedTypes;
        }
        #endregion

        #region 查询单个相关商品类型
        /// <summary>
        /// 查询单个相关商品类型
        ///</summary>
        public override RelatedTypeInfo GetRelatedType(int relatedTypeId)
        {
            // null when no related type has this id.
            RelatedTypeInfo relatedType = null;
            DbCommand relatedTypeCmd = dataHelper.Database.GetSqlStringCommand(
             "SELECT * FROM Lanvoza_RelatedProductTypes WHERE RelatedTypeId = @RelatedTypeId");
            dataHelper.Database.AddInParameter(relatedTypeCmd, "RelatedTypeId", DbType.Int32, relatedTypeId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(relatedTypeCmd))
            {
                while (reader.Read())
                {
                    relatedType = DataMapper.PopupRelatedType(reader);
                }
            }
            return relatedType;
        }

        #endregion

        #endregion

        #region 商品图片类型

        #region 创建/修改/编辑／删除商品图片类型
        /// <summary>
        /// 创建/修改/编辑／删除商品图片类型
        ///</summary>
        public override ImageTypeActionStatus CreateUpdateDeleteImageType(
         ImageTypeInfo imageType, DataProviderAction action)
        {
            // Mirrors CreateUpdateDeleteRelatedType, with ImageTypeId as the key and Name as the
            // only data field.
            if (imageType == null)
            {
                return ImageTypeActionStatus.UnknowError;
            }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_ProductImageType_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "ImageTypeId", DbType.Int32, imageType.ImageTypeId);
            }
            if (DataProviderAction.Delete != action)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, imageType.Name);
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (ImageTypeActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }

        /// <summary>
        /// 执行删除商品图片类型操作
        ///</summary>
        public override int DeleteImageTypes(IList<int> imageTypeIdList)
        {
            // Same single-batch delete as DeleteRelatedTypes, on Lanvoza_ProductImageTypes with
            // parameters ImageTypeId0, ImageTypeId1 and so on; the result is the total rows
            // removed.
            int i = 0;
            StringBuilder delSql = new StringBuilder();
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand(" ");
            foreach (int imageTypeId in imageTypeIdList)
            {
                delSql.Append(" DELETE FROM Lanvoza_ProductImageTypes WHERE ImageTypeId = @ImageTypeId")
                    .Append(i);
                dataHelper.Database.AddInParameter(dbCommand, "ImageTypeId" + i, DbType.Int32, imageTypeId);
                i++;
            }
            dbCommand.CommandText = delSql.ToString();

            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }
        #endregion
        #region 查询商品图片类型
        /// <summary>
        /// 查询商品图片类型
        ///</summary>
        public override IList<ImageTypeInfo> GetImageTypes()
        {
            // Whole table mapped by PopupImageType; empty when there are no image types.
            IList<ImageTypeInfo> imageTypes = new List<ImageTypeInfo>();
            DbCommand imageTypesCmd = dataHelper.Database.GetSqlStringCommand(SQL_SELECT_PRODUCTIMAGETYPES);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(imageTypesCmd))
            {
                while (reader.Read())
                {
                    imageTypes.Add(DataMapper.PopupImageType(reader));
                }
            }
            return imageTypes;
        }
        #endregion



        #region 查询单个商品图片类型
        /// <summary>
        /// 查询单个商品图片类型
        ///</summary>
        public override ImageTypeInfo GetImageType(int imageTypeId)
        {
            // null when no image type has this id.
            ImageTypeInfo imageType = null;
            DbCommand imageTypeCmd = dataHelper.Database.GetSqlStringCommand(
             "SELECT * FROM Lanvoza_ProductImageTypes WHERE ImageTypeId = @ImageTypeId");
            dataHelper.Database.AddInParameter(imageTypeCmd, "ImageTypeId", DbType.Int32, imageTypeId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(imageTypeCmd))
            {
                while (reader.Read())
                {
                    imageType = DataMapper.PopupImageType(reader);
                }
            }
            return imageType;
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region 供应商管理

        #region 创建/修改/编辑／删除供应商
        /// <summary>
        /// 创建/修改/编辑／删除供应商
        ///</summary>
        public override SupplierActionStatus CreateUpdateDeleteSupplier(SupplierInfo supplier, DataProviderAction action)
        {
            // Name is always sent on create and update, and the five contact fields only when
            // non-empty, so setting a field to an empty string sends nothing for it.
            if (supplier == null)
            {
                return SupplierActionStatus.UnknowError;
            }

            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_Supplier_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "SupplierId", DbType.Int32, supplier.SupplierId);
            }
            if (DataProviderAction.Delete != action)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, supplier.Name);
                if (!string.IsNullOrEmpty(supplier.TelPhone))
                {
                    dataHelper.Database.AddInParameter(command, "TelPhone", DbType.String, supplier.TelPhone);
                }
                if (!string.IsNullOrEmpty(supplier.CellPhone))
                {
                    dataHelper.Database.AddInParameter(command, "CellPhone", DbType.String, supplier.CellPhone);
                }
                if (!string.IsNullOrEmpty(supplier.Address))
                {
                    dataHelper.Database.AddInParameter(command, "Address", DbType.String, supplier.Address);
                }
                if (!string.IsNullOrEmpty(supplier.Remark))
                {
                    dataHelper.Database.AddInParameter(command, "Remark", DbType.String, supplier.Remark);
                }
                if (!string.IsNullOrEmpty(supplier.Contact))
                {
                    dataHelper.Database.AddInParameter(command, "Contact", DbType.String, supplier.Contact);
                }
            }
            dataHelper.Database.ExecuteNonQuery(command);
            return (SupplierActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
        }


        #endregion

        #region 查询供应商
        /// <summary>
        /// 查询供应商
        ///</summary>
        public override IList<SupplierInfo> GetSuppliers()
        {
            IList<SupplierInfo> suppliers = new List<SupplierInfo>();
            DbCommand supplierCmd = dataHelper.Database.GetSqlStringCommand(SQL_SELECT_SUPPLIERS);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(supplierCmd))
            {
                while (reader.Read())
                {
                    // Nullable text columns become null rather than DBNull; SupplierId and Name
                    // are cast directly and must not be NULL.
                    string telPhone = DBNull.Value == reader["TelPhone"] ? null : (string)reader["TelPhone"];
                    string cellPhone = DBNull.Value == reader["CellPhone"] ? null : (string)reader["CellPhone"];
                    string address = DBNull.Value == reader["Address"] ? null : (string)reader["Address"];
                    string remark = DBNull.Value == reader["Remark"] ? null : (string)reader["Remark"];
                    string contact = DBNull.Value == reader["Contact"] ? null : (string)reader["Contact"];
                    var supplier = new SupplierInfo
                      ((int)reader["SupplierId"], (string)reader["Name"], telPhone, cellPhone, address, remark, contact);
                    suppliers.Add(supplier);
                }
            }
            return suppliers;
        }
        #endregion

        #region 查询单个供应商



        /// <summary>
        /// 查询单个供应商
        ///</summary>
        public override SupplierInfo GetSupplier(int supplierId)
        {
            // Starts from a default SupplierInfo, so an unknown id returns that empty object
            // rather than null; callers must check its fields, not test for null.
            SupplierInfo supplier = new SupplierInfo();
            DbCommand supplierCmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Suppliers WHERE SupplierId=@SupplierId");
            dataHelper.Database.AddInParameter(supplierCmd, "SupplierId", DbType.Int32, supplierId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(supplierCmd))
            {
                if (reader.Read())
                {
                    string telPhone = DBNull.Value == reader["TelPhone"] ? null : (string)reader["TelPhone"];
                    string cellPhone = DBNull.Value == reader["CellPhone"] ? null : (string)reader["CellPhone"];
                    string address = DBNull.Value == reader["Address"] ? null : (string)reader["Address"];
                    string remark = DBNull.Value == reader["Remark"] ? null : (string)reader["Remark"];
                    string contact = DBNull.Value == reader["Contact"] ? null : (string)reader["Contact"];
                    supplier = new SupplierInfo
                      ((int)reader["SupplierId"], (string)reader["Name"], telPhone, cellPhone, address, remark, contact);

                }
            }
            return supplier;
        }

        #endregion

        #endregion

        #region 数字库存
        #region 点卡商品
        /// <summary>
        /// 添加数字仓库号码记录
        /// </summary>
        public override int AddGiftRechargeableCard(int giftId, IList<GiftRechargeableCardInfo> cardList)
        {
            int row = 0;
            // Builds one batch that inserts every card with numbered parameters sharing @GiftId,
            // e.g. two cards use @Numero0 to @DueTime0 and @Numero1 to @DueTime1. No transaction
            // is opened, and the method returns the affected-row total that ExecuteNonQuery
            // reports for the batch, e.g. 2 when both inserts succeed.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(" ");
            dataHelper.Database.AddInParameter(cmd, "GiftId", DbType.Int32, giftId);
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("DECLARE @ERR INT; Set @ERR =0;");

            int i = 0;
            foreach (GiftRechargeableCardInfo card in cardList)
            {
                sbSql.Append(" INSERT INTO [Lanvoza_Gifts_RechargeableCard] (GiftId,Numero,Password,WarehousingTime,DueTime) VALUES ( @GiftId,")
                        .Append("@Numero").Append(i)
                        .Append(",@Password").Append(i)
                        .Append(",@WarehousingTime").Append(i)
                        .Append(",@DueTime").Append(i)
                        .Append("); SELECT @ERR=@ERR+@@ERROR;");

                dataHelper.Database.AddInParameter(cmd, "Numero" + i, DbType.String, card.Numero);
                dataHelper.Database.AddInParameter(cmd, "Password" + i, DbType.String, card.Password);
                // DbType.Date sends only the date part, so any time of day in WarehousingTime or
                // DueTime is dropped.
                dataHelper.Database.AddInParameter(cmd, "WarehousingTime" + i, DbType.Date, card.WarehousingTime);
                dataHelper.Database.AddInParameter(cmd, "DueTime" + i, DbType.Date, card.DueTime);
                i++;
            }
            cmd.CommandText = sbSql.Append("SELECT @ERR;").ToString();
            row = dataHelper.Database.ExecuteNonQuery(cmd);
            return row;
        }
        /// <summary>
        /// 编辑数字商品号码记录
        /// </summary>
        public override bool EditGiftRechargeableCard(GiftRechargeableCardInfo card)
        {
            if (card == null)
            {
                return false;
            }
            // Every column is sent, so the card with this 64-bit CardId is overwritten in full;
            // only Status 0 gives true.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("sp_Update_GiftsRechargeableCard");
            dataHelper.Database.AddInParameter(cmd, "CardId", DbType.Int64, card.CardId);
            dataHelper.Database.AddInParameter(cmd, "GiftId", DbType.Int32, card.GiftId);
            dataHelper.Database.AddInParameter(cmd, "Numero", DbType.String, card.Numero);
            dataHelper.Database.AddInParameter(cmd, "Password", DbType.String, card.Password);
            dataHelper.Database.AddInParameter(cmd, "WarehousingTime", DbType.Date, card.WarehousingTime);
            dataHelper.Database.AddInParameter(cmd, "DueTime", DbType.Date, card.DueTime);
            dataHelper.Database.AddOutParameter(cmd, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(cmd);

            return 0 == (int)dataHelper.Database.GetParameterValue(cmd, "Status");
        }

        /// <summary>
        /// 根据CardId 获取该礼品记录
        /// </summary>
        public override GiftRechargeableCardInfo GetGiftCard(long cardId)
        {
            // null when no card has this id.
            GiftRechargeableCardInfo card = null;
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Gifts_RechargeableCard Where CardID=@CardID");
            dataHelper.Database.AddInParameter(cmd, "CardID", DbType.Int64, cardId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    card = DataMapper.PopupGiftRechargeableCard(reader);
                }
            }
            return card;
        }

        /// <summary>
        /// 获取数字仓库号码记录
        /// </summary>
        public override RecordSet<long, GiftRechargeableCardInfo> GetGiftCardList(GiftCardQuery query)
        {
            // A null query gives an empty set. Otherwise the results are paged like the other
            // searches, with RecordDictionary keyed by CardId and the total read from the second
            // result set when IsCount is true.
            if (query == null)
            {
                return new RecordSet<long, GiftRechargeableCardInfo>();
            }
            RecordSet<long, GiftRechargeableCardInfo> dictionary = new RecordSet<long, GiftRechargeableCardInfo>();
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("sp_GiftsCard_Search");
            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildGiftCardQuery(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                GiftRechargeableCardInfo card = null;
                while (reader.Read())
                {
                    card = DataMapper.PopupGiftRechargeableCard(reader);
                    dictionary.RecordDictionary.Add(card.CardId, card);
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    dictionary.TotalRecords = reader.GetInt32(0);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// 根据CardId 删除礼品记录
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public override bool RemoveGiftRechargeableCard(long cardId)
        {
            // True only when exactly one row was deleted; an unknown id gives false.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Gifts_RechargeableCard WHERE CardID=@CardID");
            dataHelper.Database.AddInParameter(cmd, "CardID", DbType.Int64, cardId);
            return 1 == dataHelper.Database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 批量删除指定数字仓库记录
        /// </summary>
        public override int RemoveGiftRechargeableCard(int giftId, IList<long> cardList)
        {
            int row = 0;
            // One command is reused for each card and also filters on GiftId, so a card that
            // belongs to another gift is neither deleted nor counted. The result counts cards
            // actually removed: three ids, one of them from another gift, give 2.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_Gifts_RechargeableCard Where GiftId= @GiftId AND CardId = @CardId");
            dataHelper.Database.AddInParameter(cmd, "GiftId", DbType.Int32, giftId);
            dataHelper.Database.AddInParameter(cmd, "CardId", DbType.Int64);
            foreach (long cardId in cardList)
            {
                dataHelper.Database.SetParameterValue(cmd, "CardId", cardId);
                if (dataHelper.Database.ExecuteNonQuery(cmd) > 0)
                {
                    row++;
                }
            }
            return row;
        }
        #endregion
        #endregion
        #region 点卡库存
        #region 添加记录
        /// <summary>
        /// 添加数字仓库号码记录
        /// </summary>
        public override int AddDigitInventoryItem(int productId, IList<DigitInventoryItemInfo> digitItemList)
        {
            // Same single-batch insert as AddGiftRechargeableCard, into Lanvoza_RechargeableCards
            // keyed by @ProductId instead of @GiftId; DbType.Date again drops the time of day.
            int row = 0;
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(" ");
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int32, productId);
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("DECLARE @ERR INT; Set @ERR =0;");

            int i = 0;
            foreach (DigitInventoryItemInfo item in digitItemList)
            {
                sbSql.Append(" INSERT INTO [Lanvoza_RechargeableCards] (ProductId,Numero,Password,WarehousingTime,DueTime) VALUES ( @ProductId,")
                        .Append("@Numero").Append(i)
                        .Append(",@Password").Append(i)
                        .Append(",@WarehousingTime").Append(i)
                        .Append(",@DueTime").Append(i)
                        .Append("); SELECT @ERR=@ERR+@@ERROR;");

                dataHelper.Database.AddInParameter(cmd, "Numero" + i, DbType.String, item.Numero);
                dataHelper.Database.AddInParameter(cmd, "Password" + i, DbType.String, item.Password);
                dataHelper.Database.AddInParameter(cmd, "WarehousingTime" + i, DbType.Date, item.WarehousingTime);
                dataHelper.Database.AddInParameter(cmd, "DueTime" + i, DbType.Date, item.DueTime);
                i++;
            }
            cmd.CommandText = sbSql.Append("SELECT @ERR;").ToString();
            row = dataHelper.Database.ExecuteNonQuery(cmd);
            return row;
        }
        /// <summary>
        /// 编辑数字仓库记录
        /// </summary>
        public override bool EditDigitInventoryItem(DigitInventoryItemInfo card)
        {
            if (card == null)
            {
                return false;
            }
            // Full overwrite of the inventory row with this CardId through
            // sp_Update_RechargeableCard; only Status 0 gives true.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("sp_Update_RechargeableCard");
            dataHelper.Database.AddInParameter(cmd, "CardId", DbType.Int64, card.CardId);
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int32, card.ProductId);
            dataHelper.Database.AddInParameter(cmd, "Numero", DbType.String, card.Numero);
            dataHelper.Database.AddInParameter(cmd, "Password", DbType.String, card.Password);
            dataHelper.Database.AddInParameter(cmd, "WarehousingTime", DbType.Date, card.WarehousingTime);
            dataHelper.Database.AddInParameter(cmd, "DueTime", DbType.Date, card.DueTime);
            dataHelper.Database.AddOutParameter(cmd, "Status", DbType.Int32, 4);
            dataHelper.Database.ExecuteNonQuery(cmd);

            return 0 == (int)dataHelper.Database.GetParameterValue(cmd, "Status");
        }
        #endregion
        #region 获取数字仓库记录
        /// <summary>
        /// 获取数字仓库号码记录
        /// </summary>
        public override RecordSet<long, DigitInventoryItemInfo> GetDigitInventoryList(DigitInventoryQuery query)
        {
            // Each item is built directly from named columns, without a DataMapper. Numero and
            // Password may be NULL and become null, while CardId must be a bigint, ProductId an
            // int and both dates non-null for the casts to succeed.
            RecordSet<long, DigitInventoryItemInfo> dictionary = new RecordSet<long, DigitInventoryItemInfo>();

            if (query == null)
            {
                return dictionary;
            }
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("sp_RechargeableCard_Search");
            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(cmd, "SqlPopulate", DbType.String, SqlGenerator.BuildDigitInventory(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                DigitInventoryItemInfo item = null;
                while (reader.Read())
                {
                    string numero = DBNull.Value == reader["Numero"] ? null : (string)reader["Numero"];
                    string password = DBNull.Value == reader["Password"] ? null : (string)reader["Password"];
                    item = new DigitInventoryItemInfo((long)reader["CardId"], (int)reader["ProductId"], numero, password,
                                                        (DateTime)reader["WarehousingTime"], (DateTime)reader["DueTime"]);
                    if (item != null)
                    {
                        dictionary.RecordDictionary.Add(item.CardId, item);
                    }
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    dictionary.TotalRecords = reader.GetInt32(0);
                }
            }

            return dictionary;
        }
        #endregion
        #region 删除指定记录

        /// <summary>
        /// 批量删除指定数字仓库记录
        /// </summary>
        public override int RemoveDigitInventoryItem(int productId, IList<long> cardList)
        {
            // Deletes run as one batch with a shared @ProductId and numbered @CardId0, @CardId1
            // and so on, so only cards of this product are removed; the result is the total rows
            // deleted.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(" ");
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int32, productId);
            StringBuilder sbSql = new StringBuilder();
            int i = 0;
            foreach (long cardId in cardList)
            {
                sbSql.Append(" DELETE FROM Lanvoza_RechargeableCards Where ProductId=@ProductId AND CardId =@CardId")
                    .Append(i);
                dataHelper.Database.AddInParameter(cmd, "CardId" + i, DbType.Int64, cardId);
                i++;
            }
            cmd.CommandText = sbSql.ToString();

            return dataHelper.Database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 根据CardId 删除礼品记录
        /// </summary>
        public override bool RemoveDigitInventoryItem(long cardId)
        {
            // True only when exactly one row was deleted.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("DELETE FROM Lanvoza_RechargeableCards WHERE CardID=@CardID");
            dataHelper.Database.AddInParameter(cmd, "CardID", DbType.Int64, cardId);
            return 1 == dataHelper.Database.ExecuteNonQuery(cmd);
        }
        #endregion

        #endregion

        #region 商品列表管理

        #region 创建/修改/编辑／删除


        /// <summary>
        /// 创建/修改/编辑／删除商品列表名称 
        ///</summary>
        public override ProductListActionStatus CreateUpdateDeleteProductList(ProductListInfo productList, DataProviderAction action)
        {
            // On create ProductListId is an output so the new id can be read; on update and delete
            // it is an input. Items in ProductListItems are inserted only on create and only when
            // the table has rows, and then the procedure and the inserts share one transaction. In
            // every other case the procedure runs alone and its Status is returned.
            if (productList == null)
            {
                return ProductListActionStatus.UnknowError;
            }
            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductList_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action == DataProviderAction.Create)
            {
                //如果是创建，则“商品列表编号”为输出参数
                dataHelper.Database.AddOutParameter(command, "ProductListId", DbType.Int32, 4);
            }
            else
            {
                //否则为通用输入参数
                dataHelper.Database.AddInParameter(command, "ProductListId", DbType.Int32, productList.ProductListId);
            }
            if (DataProviderAction.Delete != action)  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "CategoryId", DbType.Int32, productList.CategoryId);
                dataHelper.Database.AddInParameter(command, "ListName", DbType.String, productList.ListName);
            }

            ProductListActionStatus result = ProductListActionStatus.UnknowError;
            if (action == DataProviderAction.Create && productList.ProductListItems != null && productList.ProductListItems.Rows.Count > 0)
            {
                //创建商品列表，则需事务支持列表项的插入
                using (DbConnection conn = dataHelper.Database.CreateConnection())
                {
                    conn.Open();
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        dataHelper.Database.ExecuteNonQuery(command, tran);
                        // When the procedure reports anything other than Success, the transaction
                        // is rolled back and that status is returned as it is, whereas a failed
                        // item insert becomes UnknowError.
                        result = (ProductListActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");

                        if (result == ProductListActionStatus.Success)
                        {
                            int productListId = (int)dataHelper.Database.GetParameterValue(command, "ProductListId"); //获取新添加的Id
                            // The item batch starts with its own error counter, and the SQL is
                            // appended with +=, so this DECLARE stays at the front of the batch.
                            command = dataHelper.Database.GetSqlStringCommand("DECLARE @intErrorCode INT;SET @intErrorCode = 0;");
                            dataHelper.Database.AddInParameter(command, "ProductListId", DbType.Int32, productListId);
                            StringBuilder sql = new StringBuilder();

                            int i = 0;
                            foreach (DataRow dr in productList.ProductListItems.Rows)
                            {
                                sql.Append("INSERT INTO Lanvoza_ProductListItems (ProductListId,ProductId,ItemDescription,DisplaySequence)")
                                    .Append(" VALUES(@ProductListId")
                                    .Append(",@ProductId" + i)
                                    .Append(",@ItemDescription" + i)
                                    .Append(",@DisplaySequence" + i)
                                    .Append(");SET @intErrorCode = @intErrorCode + @@ERROR;");

                                // Each column parameter is added first and given a value only when
                                // the DataRow cell is not null; the (int) and (string) casts need
                                // those column types in the DataTable.
                                dataHelper.Database.AddInParameter(command, "ProductId" + i, DbType.Int32);
                                if (!dr.IsNull("ProductId"))
                                    dataHelper.Database.SetParameterValue(command, "ProductId" + i, (int)dr["ProductId"]);

                                dataHelper.Database.AddInParameter(command, "ItemDescription" + i, DbType.String);
                                if (!dr.IsNull("ItemDescription"))
                                    dataHelper.Database.SetParameterValue(command, "ItemDescription" + i, (string)dr["ItemDescription"]);

                                dataHelper.Database.AddInParameter(command, "DisplaySequence" + i, DbType.Int32);
                                if (!dr.IsNull("DisplaySequence"))
                                    dataHelper.Database.SetParameterValue(command, "DisplaySequence" + i, (int)dr["DisplaySequence"]);
                                i++;
                            }
                            command.CommandText += sql.Append("SELECT @intErrorCode;").ToString();
                            // A sum of zero commits the list and its items together; any nonzero
                            // sum rolls both back.
                            int resul = (int)dataHelper.Database.ExecuteScalar(command, tran);
                            if (resul == 0)
                            {
                                tran.Commit();
                            }
                            else
                            {
                                tran.Rollback();
                                result = ProductListActionStatus.UnknowError;
                            }
                        }
                        else
                        {
                            tran.Rollback();
                        }
                    }
                    catch
                    {
                        // An exception, e.g. from a column missing in ProductListItems, rolls back
                        // and returns UnknowError.
                        tran.Rollback();
                        result = ProductListActionStatus.UnknowError;

                    }
                }
            }
            else
            {
                dataHelper.Database.ExecuteNonQuery(command);
                result = (ProductListActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");
            }
            return result;
        }


        #endregion

        #region 查询
        /// <summary>
        /// 查询商品列表名称列表
        ///</summary>
        public override IList<ProductListInfo> GetProductLists()
        {
            // A NULL CategoryId becomes 0, so in the returned objects 0 marks a list without a
            // category.
            IList<ProductListInfo> productLists = new List<ProductListInfo>();
            DbCommand command = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductLists");

            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    int categoryId = DBNull.Value == reader["CategoryId"] ? 0 : (int)reader["CategoryId"];
                    var productList = new ProductListInfo((int)reader["ProductListId"], categoryId, (string)reader["ListName"]);
                    productLists.Add(productList);
                }
            }
            return productLists;
        }
        #endregion

        #region 查询单个

        /// <summary>
        /// 获取单个商品列表信息及列表项
        /// </summary>
        public override ProductListInfo GetProductList(int productListId, int userId)
        {
            // The procedure returns a header result set and then an items result set; a missing
            // header returns null before the items are read. userId is only forwarded to the
            // procedure.
            ProductListInfo productList;
            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductListDetails_Get");

            dataHelper.Database.AddInParameter(command, "ProductListId", DbType.Int32, productListId);
            dataHelper.Database.AddInParameter(command, "UserId", DbType.Int32, userId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                //商品列表信息
                if (reader.Read())
                {
                    int categoryId = DBNull.Value == reader["CategoryId"] ? 0 : (int)reader["CategoryId"];
                    productList = new ProductListInfo((int)reader["ProductListId"], categoryId, (string)reader["ListName"]);
                }
                else
                {
                    return null;
                }
                //商品列表项
                if (reader.NextResult())
                {
                    // RefreshItems receives the whole second result set as a DataTable; if there
                    // is no second set, the list keeps the items its constructor gave it.
                    productList.RefreshItems(dataHelper.ConverDataReaderToDataTable(reader));
                }
            }
            return productList;
        }



        /// <summary>
        /// Same two-result-set reading as the overload above, through sp_ProductList_Get and
        /// without a user id.
        /// </summary>
        public override ProductListInfo GetProductList(int productListId)
        {
            ProductListInfo productList;
            DbCommand command = dataHelper.Database.GetStoredProcCommand("sp_ProductList_Get");

            dataHelper.Database.AddInParameter(command, "ProductListId", DbType.Int32, productListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                //商品列表信息
                if (reader.Read())
                {
                    int categoryId = DBNull.Value == reader["CategoryId"] ? 0 : (int)reader["CategoryId"];
                    productList = new ProductListInfo((int)reader["ProductListId"], categoryId, (string)reader["ListName"]);
                }
                else
                {
                    return null;
                }
                //商品列表项
                if (reader.NextResult())
                {
                    productList.RefreshItems(dataHelper.ConverDataReaderToDataTable(reader));
                }
            }
            return productList;
        }



        #endregion

        #region 操作商品列表项

        /// <summary>
        /// 添加商品到商品列表
        ///</summary>
        public override int AddItemsToProductList(int productListId, IList<ProductListItemInfo> productListItems)
        {
            // Reuses one prepared procedure call per item and sums the row counts each call
            // reports; an empty ItemDescription is passed as DBNull rather than as an empty
            // string.
            int rows = 0;
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("sp_ProductListItem_Add");
            dataHelper.Database.AddInParameter(cmd, "ProductListId", DbType.Int32, productListId);
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int32);
            dataHelper.Database.AddInParameter(cmd, "ItemDescription", DbType.String);
            foreach (ProductListItemInfo productListItem in productListItems)
            {
                dataHelper.Database.SetParameterValue(cmd, "ProductId", productListItem.ProductId);
                dataHelper.Database.SetParameterValue(cmd, "ItemDescription", string.IsNullOrEmpty(productListItem.ItemDescription) ? (object)DBNull.Value : productListItem.ItemDescription);
                rows += dataHelper.Database.ExecuteNonQuery(cmd);
            }
            return rows;
        }

        /// <summary>
        /// 批量移除商品列表项
        ///<param name="productIdList">需要移除的商品在列表中对应的productId</param>
        ///</summary>
        public override int RemoveItemsFromProductList(int productListId, IList<int> productIdList)
        {
            // Deletes item by item with one reused command; products not in the list add 0, so the
            // result counts only rows actually removed.
            int rows = 0;
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(
             "DELETE FROM Lanvoza_ProductListItems WHERE ProductListId = @ProductListId AND ProductId = @ProductId");
            dataHelper.Database.AddInParameter(cmd, "ProductListId", DbType.Int32, productListId);
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int32);
            foreach (int productId in productIdList)
            {
                dataHelper.Database.SetParameterValue(cmd, "ProductId", productId);
                rows += dataHelper.Database.ExecuteNonQuery(cmd);
            }
            return rows;
        }
        /// <summary>
        /// 获取商品列表项
        ///</summary>
        public override DataSet GetProductList()
        {
            // The procedure returns lists in Tables[0] and their items in Tables[1]; the relation
            // is added with createConstraints false, so items without a parent list do not throw
            // and ProductListId is not forced to be unique.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_productListItems_Get");

            DataSet ds = dataHelper.Database.ExecuteDataSet(cmd);
            ds.Relations.Add("ProductListItem", ds.Tables[0].Columns["ProductListId"], ds.Tables[1].Columns["ProductListId"], false);
            return ds;
        }

        /// <summary>
        /// 更新列表项的排序顺序
        /// </summary>
        public override void UpdateProductListItemSequence(int productListId, int productId, SortAction action)
        {
            // SortAction is passed as its integer value, and the procedure decides how the item
            // moves.
            var command = DataHelper.Database.GetStoredProcCommand("spb_ProductListItems_Sequence");

            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(command, "ProductListId", DbType.Int32, productListId);
            dataHelper.Database.AddInParameter(command, "Sort", DbType.Int32, action);
            dataHelper.Database.ExecuteNonQuery(command);
        }


        #endregion

        public override string GetProductListName(int productListId)
        {
            // Returns an empty string, not null, when the list does not exist.
            string customerProductListName = string.Empty;
            DbCommand command = dataHelper.Database.GetSqlStringCommand(
               "SELECT ListName FROM Lanvoza_ProductLists Where ProductListId =@ProductListId");
            dataHelper.Database.AddInParameter(command, "ProductListId", DbType.Int32, productListId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    customerProductListName = (string)reader[0];
                    return customerProductListName;

                }
            }
            return customerProductListName;
        }

        #endregion

        #region 礼品目录管理

        #region 添加、修改、删除礼品商品
        /// <summary>
        /// 创建/编辑／删除礼品
        ///</summary>
        public override GiftActionStatus CreateUpdateDeleteGift(GiftInfo gift, DataProviderAction action)
        {
            if (gift == null)
            {
                return GiftActionStatus.UnknowError;
            }
            // GiftId is an output on create and an input otherwise; after execution only Status is
            // read.
            DbCommand command = dataHelper.Database.GetStoredProcCommand("spb_Gift_CreateUpdateDelete");

            dataHelper.Database.AddInParameter(command, "Action", DbType.Int32, action);
            dataHelper.Database.AddOutParameter(command, "Status", DbType.Int32, 4);
            if (action != DataProviderAction.Create)  //非创建指令
            {
                dataHelper.Database.AddInParameter(command, "GiftId", DbType.Int32, gift.GiftId);
            }
            else
            {
                dataHelper.Database.AddOutParameter(command, "GiftId", DbType.Int32, 4);

            }

            GiftActionStatus result = GiftActionStatus.UnknowError;

            if ((DataProviderAction.Delete != action))  //非删除指令
            {
                dataHelper.Database.AddInParameter(command, "Name", DbType.String, gift.Name);
                if (!string.IsNullOrEmpty(gift.SKU))
                {
                    dataHelper.Database.AddInParameter(command, "SKU", DbType.String, gift.SKU);
                }
                if (!string.IsNullOrEmpty(gift.ShortDescription))
                {
                    dataHelper.Database.AddInParameter(command, "ShortDescription", DbType.String, gift.ShortDescription);
                }
                if (!string.IsNullOrEmpty(gift.Unit))
                {
                    dataHelper.Database.AddInParameter(command, "Unit", DbType.String, gift.Unit);
                }
                if (!string.IsNullOrEmpty(gift.LongDescription))
                {
                    dataHelper.Database.AddInParameter(command, "LongDescription", DbType.String, gift.LongDescription);
                }

                dataHelper.Database.AddInParameter(command, "GiftType", DbType.Int32, gift.GiftType);
                // Stock exists only on GeneralGiftInfo, so for GiftTypes.General the object must
                // really be that subclass or the cast throws InvalidCastException.
                if (gift.GiftType == GiftTypes.General)
                {
                    dataHelper.Database.AddInParameter(command, "Stock", DbType.Int32, ((GeneralGiftInfo)gift).Stock);
                }
                if (!string.IsNullOrEmpty(gift.Title))
                {
                    dataHelper.Database.AddInParameter(command, "Title", DbType.String, gift.Title);
                }
                if (!string.IsNullOrEmpty(gift.Meta_Description))
                {
                    dataHelper.Database.AddInParameter(command, "Meta_Description", DbType.String, gift.Meta_Description);
                }
                if (!string.IsNullOrEmpty(gift.Meta_Keywords))
                {
                    dataHelper.Database.AddInParameter(command, "Meta_Keywords", DbType.String, gift.Meta_Keywords);
                }
                if (!string.IsNullOrEmpty(gift.ThumbnailsUrl))
                {
                    dataHelper.Database.AddInParameter(command, "ThumbnailsUrl", DbType.String, gift.ThumbnailsUrl);
                }
                if (!string.IsNullOrEmpty(gift.InFocusImageUrl))
                {
                    dataHelper.Database.AddInParameter(command, "InFocusImageUrl", DbType.String, gift.InFocusImageUrl);
                }
                // Prices are sent only when positive; a price of 0 or below is left out, like an
                // empty text field.
                if (gift.CostPrice > 0)
                {
                    dataHelper.Database.AddInParameter(command, "CostPrice", DbType.Currency, gift.CostPrice);
                }
                if (gift.MarketPrice > 0)
                {
                    dataHelper.Database.AddInParameter(command, "MarketPrice", DbType.Currency, gift.MarketPrice);
                }
                dataHelper.Database.AddInParameter(command, "Enabled", DbType.Boolean, gift.Enabled);
                // The whole gift is serialized to XML and stored alongside the separate columns;
                // GetBaseGiftFromDataReader rebuilds the object from that XML first and then
                // overwrites the fields that have columns.
                dataHelper.Database.AddInParameter(command, "AttributeXml", DbType.String, Serializer.ConvertToString(gift));
                if (gift.SalePrice > 0)
                {
                    dataHelper.Database.AddInParameter(command, "SalePrice", DbType.Currency, gift.SalePrice);
                }
                dataHelper.Database.AddInParameter(command, "Weight", DbType.Int32, gift.Weight);
                dataHelper.Database.AddInParameter(command, "ExchangePoints", DbType.Int32, gift.ExchangePoints);
            }
            dataHelper.Database.ExecuteNonQuery(command);
            result = (GiftActionStatus)(int)dataHelper.Database.GetParameterValue(command, "Status");

            return result;
        }


        /// <summary>
        /// 从DataReader中获取礼品信息
        /// </summary>
        private GiftInfo ConvertDataReaderToGift(IDataReader reader)
        {
            // Moves the reader forward one row and maps it; a null or exhausted reader gives null.
            if (reader == null)
            {
                return null;
            }
            GiftInfo gift = null;
            if (reader.Read())
            {
                gift = GetBaseGiftFromDataReader(reader);
            }
            return gift;
        }

        private GiftInfo GetBaseGiftFromDataReader(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }
            GiftInfo gift;

            // GiftType must be a non-null int column; it selects which subclass the XML is read
            // into.
            GiftTypes giftType = (GiftTypes)(int)reader["GiftType"];
            GiftInfo language = null;
            // Fallback order: the XML read into the matching subclass, then a blank instance of
            // that subclass. An unknown type gives null from both, and the method returns null
            // without reading the other columns.
            if (reader["AttributeXml"] != DBNull.Value)
                language = ReSerializerGift((string)reader["AttributeXml"], giftType);
            if (language == null)
                language = GetByGiftType(giftType);
            gift = language;
            if (gift != null)
            {
                // Column values override anything the XML supplied, so the XML only contributes
                // properties that have no column. NULL text becomes null and NULL prices or weight
                // become 0; Deleted, Enabled and ExchangePoints are cast directly and must not be
                // NULL.
                gift.GiftId = (int)reader["GiftId"];
                gift.Name = DBNull.Value == reader["Name"] ? null : (string)reader["Name"];
                gift.SKU = DBNull.Value == reader["SKU"] ? null : (string)reader["SKU"];
                gift.ShortDescription = DBNull.Value == reader["ShortDescription"] ? null : (string)reader["ShortDescription"];
                gift.Unit = DBNull.Value == reader["Unit"] ? null : (string)reader["Unit"];
                gift.LongDescription = DBNull.Value == reader["LongDescription"] ? null : (string)reader["LongDescription"];
                gift.Title = DBNull.Value == reader["Title"] ? null : (string)reader["Title"];
                gift.Meta_Description = DBNull.Value == reader["Meta_Description"] ? null : (string)reader["Meta_Description"];
                gift.Meta_Keywords = DBNull.Value == reader["Meta_Keywords"] ? null : (string)reader["Meta_Keywords"];
                gift.ThumbnailsUrl = DBNull.Value == reader["ThumbnailsUrl"] ? null : (string)reader["ThumbnailsUrl"];
                gift.InFocusImageUrl = DBNull.Value == reader["InFocusImageUrl"] ? null : (string)reader["InFocusImageUrl"];
                gift.CostPrice = DBNull.Value == reader["CostPrice"] ? 0M : (decimal)reader["CostPrice"];
                gift.MarketPrice = DBNull.Value == reader["MarketPrice"] ? 0M : (decimal)reader["MarketPrice"];
                gift.SalePrice = DBNull.Value == reader["SalePrice"] ? 0M : (decimal)reader["SalePrice"];
                gift.GiftType = giftType;
                if (gift.GiftType == GiftTypes.General)
                {
                    ((GeneralGiftInfo)gift).Stock = DBNull.Value == reader["Stock"] ? 0 : (int)reader["Stock"];
                }
                gift.Weight = DBNull.Value == reader["Weight"] ? 0 : (int)reader["Weight"];
                gift.Deleted = (bool)reader["Deleted"];
                gift.Enabled = (bool)reader["Enabled"];
                gift.ExchangePoints = (int)reader["ExchangePoints"];
            }

            return gift;
        }

        private GiftInfo GetByGiftType(GiftTypes giftType)
        {
            // Only General and Digit have subclasses here; any other value, including None, gives
            // null.
            switch (giftType)
            {
                case GiftTypes.General:
                    return new GeneralGiftInfo();
                case GiftTypes.Digit:
                    return new DigitGiftInfo();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the XML with Serializer into the subclass that matches giftType; any exception is
        /// caught and returned as null so the caller can fall back to a blank instance.
        /// </summary>
        private GiftInfo ReSerializerGift(string xml, GiftTypes giftType)
        {
            if (xml == null) return null;
            GiftInfo productLanguage;
            try
            {
                switch (giftType)
                {

                    case GiftTypes.General:
                        productLanguage = Serializer.ConvertToObject(xml, typeof(GeneralGiftInfo)) as GeneralGiftInfo;
                        break;
                    case GiftTypes.Digit:
                        productLanguage = Serializer.ConvertToObject(xml, typeof(DigitGiftInfo)) as DigitGiftInfo;
                        break;
                    default:
                        productLanguage = null;
                        break;
                }


            }
            catch
            {
                productLanguage = null;
            }
            return productLanguage;
        }



        #endregion

        #region 查询礼品

        /// <summary>
        /// 根据查询条件分页查询礼品列表
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public override RecordSet<int, GiftInfo> SearchGift(GiftQuery query)
        {
            // Rows whose gift type has no subclass come back null from GetBaseGiftFromDataReader
            // and are skipped, so a page can hold fewer entries than PageSize.
            if (query == null)
            {
                return new RecordSet<int, GiftInfo>();
            }

            RecordSet<int, GiftInfo> dictionary = new RecordSet<int, GiftInfo>();
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_Gifts_Search");
            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(cmd, "SqlPopulate", DbType.String, BuildGiftQuery(query));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                GiftInfo gift;
                while (reader.Read())
                {
                    gift = GetBaseGiftFromDataReader(reader);
                    if (gift != null)
                    {
                        dictionary.RecordDictionary.Add(gift.GiftId, gift);
                    }
                }
                if (query.Page.IsCount && reader.NextResult())
                {
                    reader.Read();
                    dictionary.TotalRecords = reader.GetInt32(0);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 分页
        /// </summary>
        private string BuildGiftQuery(GiftQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // HiContext.Current supplies SiteSettings, whose SearchKeywordLength caps each
            // keyword's length and SearchKeywordQuantity limits how many keywords are used; it
            // must be non-null when this runs.
            HiContext context = HiContext.Current;
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("SELECT GiftId FROM Lanvoza_Gifts");

            // Deleted gifts are always excluded; Enabled = 1 is added only when the query is not
            // for management, so management also sees disabled gifts.
            sbQuery.Append(" WHERE Deleted = 0");
            if (!query.GetForManage)
            {
                sbQuery.Append(" AND Enabled = 1");
            }
            if (query.GiftType != GiftTypes.None)
            {
                // The type is appended as its integer value, so it needs no quoting;
                // GiftTypes.None adds no filter.
                sbQuery.AppendFormat(" AND GiftType = {0}", (int)query.GiftType);
            }
            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                // The SKU is cleaned, lowercased with invariant rules, cut to SearchKeywordLength
                // characters and quote-doubled before it goes into N'%...%'. With a length of 5,
                // and if CleanSearchString leaves it unchanged, ABC123456 becomes abc12 and the
                // condition LOWER(SKU) LIKE N'%abc12%'.
                string targetKeyword = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                targetKeyword = targetKeyword.Length > context.SiteSettings.SearchKeywordLength ? targetKeyword.Substring(0, context.SiteSettings.SearchKeywordLength) : targetKeyword;
                sbQuery.AppendFormat(" AND LOWER(SKU) LIKE N'%{0}%'", EscapeSqlLiteral(targetKeyword));

            }
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                sbQuery.Append(" AND ((");
                // The condition i <= SearchKeywordQuantity allows indexes 0 through
                // SearchKeywordQuantity, so up to SearchKeywordQuantity + 1 keywords are used,
                // each as one LIKE on LOWER([Name]) inside its own parentheses.
                for (int i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    string targetKeyword = dataHelper.CleanSearchString(query.Keywords[i]).ToLower(CultureInfo.InvariantCulture);
                    targetKeyword = targetKeyword.Length > context.SiteSettings.SearchKeywordLength ? targetKeyword.Substring(0, context.SiteSettings.SearchKeywordLength) : targetKeyword;
                    sbQuery.AppendFormat("LOWER([Name]) LIKE N'%{0}%'", EscapeSqlLiteral(targetKeyword));

                    // The separator uses the same two limits as the loop, so the last keyword used
                    // closes the group with two parentheses. For red and box with a quantity of 5
                    // the fragment is AND ((LOWER([Name]) LIKE N'%red%') OR (LOWER([Name]) LIKE
                    // N'%box%')).
                    sbQuery.Append(i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                // SortBy is cleaned, stripped of outer brackets and bracketed again as one
                // identifier, and SortOrder is reduced to ASC or DESC, so the clause always holds
                // a single bracketed column name and one of two direction keywords.
                sbQuery.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), NormalizeSortOrder(query.Page.SortOrder));
            }
            return sbQuery.ToString();
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside the surrounding N'...' literal, e.g.
        /// it's becomes it''s; null becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Trims spaces and outer brackets, then lets SqlCommandBuilder.QuoteIdentifier wrap the
        /// name in brackets and double any inner ]: " [Name] " gives [Name], a]b gives [a]]b], and
        /// null gives [].
        /// </summary>
        private static string QuoteSortColumn(string column)
        {
            string name = (column ?? string.Empty).Trim().TrimStart('[').TrimEnd(']');
            return new SqlCommandBuilder().QuoteIdentifier(name);
        }

        /// <summary>
        /// desc, " DESC " and Desc all give DESC; null, empty or any other text gives ASC.
        /// </summary>
        private static string NormalizeSortOrder(string sortOrder)
        {
            return string.Equals((sortOrder ?? string.Empty).Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
        }


        /// <summary>
        /// 获取礼品列表
        /// </summary>
        public override IList<GiftInfo> GetGiftList(GiftTypes giftType)
        {
            // Deleted and disabled gifts are included here, and a row whose type has no subclass
            // is added as a null entry instead of being skipped.
            IList<GiftInfo> giftList = new List<GiftInfo>();
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Gifts Where GiftType=@GiftType");
            dataHelper.Database.AddInParameter(cmd, "GiftType", DbType.Int32, (int)giftType);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                GiftInfo gift = null;
                while (reader.Read())
                {
                    gift = GetBaseGiftFromDataReader(reader);
                    giftList.Add(gift);
                }
            }
            return giftList;
        }
        #endregion
        #region 修改礼品上架状态
        /// <summary>
        /// 修改礼品上架状态
        ///</summary>
        public override void SetGiftEnable(int giftId)
        {
            // The procedure decides how the enabled flag changes; nothing is reported back.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_Set_Gift_Enable");
            dataHelper.Database.AddInParameter(cmd, "GiftId", DbType.Int32, giftId);
            dataHelper.Database.ExecuteNonQuery(cmd);
        }
        #endregion
        #endregion

        #region 商品咨询

        #region 查询未回复的商品咨询

        /// <summary>
        /// 查询未回复的咨询产品
        /// </summary>
        /// <returns></returns>
        public override DataSet GetConsultationProducts()
        {
            string sqlCmd = "";

            // Two statements in one batch. The first groups unanswered consultations (ReplyText IS
            // NULL) by product, for products still in Lanvoza_Products, and adds each product's
            // newest consultation date, name and AuctionType through correlated subqueries. The
            // second lists every unanswered consultation with the replying user's name from
            // vw_Users_FullUser. Both are ordered newest first.
            sqlCmd = "SELECT pc.ProductId,(SELECT TOP 1 ConsultationDate FROM Lanvoza_ProductConsultations WHERE ProductId = pc.ProductId ORDER BY ConsultationDate DESC) AS ConsultationDate, (SELECT ProductName FROM Lanvoza_Products WHERE ProductId = Pc.ProductId) AS ProductName, (SELECT AuctionType FROM Lanvoza_Products WHERE ProductId = pc.ProductId) AS AuctionType FROM Lanvoza_ProductConsultations pc WHERE ProductId IN (SELECT ProductId FROM Lanvoza_Products) AND ReplyText IS NULL GROUP BY ProductId ORDER BY ConsultationDate DESC;SELECT ConsultationId,ProductId,ConsultationText,ConsultationDate,ReplyText,UserName,ReplyUserId,Userid, (SELECT UserName FROM vw_Users_FullUser WHERE hi_UserId = Lanvoza_ProductConsultations.ReplyUserId) AS ReplyUserName FROM Lanvoza_ProductConsultations WHERE ReplyText IS NULL ORDER BY ConsultationDate DESC";

            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(sqlCmd);
            DataSet ds = dataHelper.Database.ExecuteDataSet(cmd);
            // PtConsultation links Tables[0] to Tables[1] by ProductId without constraints, so
            // consultations whose product the first statement filtered out stay in Tables[1] as
            // rows without a parent instead of throwing.
            ds.Relations.Add("PtConsultation", ds.Tables[0].Columns["ProductId"], ds.Tables[1].Columns["ProductId"], false);
            return ds;
        }

        /// <summary>
        /// 查询已回复的商品咨询
        /// </summary>
        /// <param name="query">查询参数</param>
        /// <param name="total">查询结果总条数(输出参数)</param>
        /// <returns></returns>
        public override DataSet GetConsultationsReplyed(ProductConsultationsQuery query, out int total)
        {
            // query must be non-null. The rows arrive as two tables linked by PtConsultation, and
            // Total is read only after ExecuteDataSet has filled and closed its reader, the point
            // at which SqlClient makes output values available.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_ConsultationsReplyed_Get");

            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildConsultationQuery(query, dataHelper));
            dataHelper.Database.AddOutParameter(cmd, "Total", DbType.Int32, 4);

            DataSet ds = dataHelper.Database.ExecuteDataSet(cmd);
            ds.Relations.Add("PtConsultation", ds.Tables[0].Columns["ProductId"], ds.Tables[1].Columns["ProductId"], false);
            total = (int)dataHelper.Database.GetParameterValue(cmd, "Total");
            return ds;
        }
        #endregion

        #region 回复咨询
        /// <summary>
        /// 更新商品咨询回复信息
        /// </summary>
        /// <param name="productConsultation"></param>
        /// <returns></returns>
        public override int UpdateProductConsultation(ProductConsultationInfo productConsultation)
        {
            // Sets the reply text, date and user in one statement; returns 1 when the consultation
            // exists and 0 otherwise.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_ProductConsultations SET ReplyText = @ReplyText, ReplyDate = @ReplyDate, ReplyUserId = @ReplyUserId WHERE ConsultationId = @ConsultationId");
            dataHelper.Database.AddInParameter(cmd, "ReplyText", DbType.String, productConsultation.ReplyText);
            dataHelper.Database.AddInParameter(cmd, "ReplyDate", DbType.DateTime, productConsultation.ReplyDate);
            dataHelper.Database.AddInParameter(cmd, "ReplyUserId", DbType.Int32, productConsultation.ReplyUserId);
            dataHelper.Database.AddInParameter(cmd, "ConsultationId", DbType.Int32, productConsultation.ConsultationId);
            return dataHelper.Database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region 删除咨询回复
        /// <summary>
        /// 删除单个咨询回复
        /// </summary>
        public override int DeleteProductConsultation(int consultationId)
        {
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(
               "DELETE FROM Lanvoza_ProductConsultations WHERE consultationId = @consultationId");
            // Returns the number of rows deleted, which is 0 for an unknown id.
            dataHelper.Database.AddInParameter(cmd, "ConsultationId", DbType.Int64, consultationId);
            return dataHelper.Database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region 删除商品的全部咨询回复
        /// <summary>
        /// 删除商品的全部咨询回复
        /// </summary>
        public override int DeleteProductConsultations(int ptId)
        {
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(
                "DELETE FROM Lanvoza_ProductConsultations WHERE ProductId = @ProductId");
            // Deletes every consultation of the product, answered or not, and returns how many
            // were removed.
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int64, ptId);
            return dataHelper.Database.ExecuteNonQuery(cmd);
        }
        #endregion

        #region 获取单个的商品咨询回复（数据库）
        /// <summary>
        /// 获取单个的商品咨询回复（数据库）
        /// </summary>
        /// 
        public override ProductConsultationInfo GetProductConsultation(int consultationId)
        {
            string sqlCmd = "SELECT * FROM Lanvoza_ProductConsultations WHERE ConsultationId=@ConsultationId ";
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(sqlCmd);
            dataHelper.Database.AddInParameter(cmd, "ConsultationId", DbType.Int32, consultationId);
            // Starts as an empty ProductConsultationInfo, so an unknown id gives that default
            // object rather than null.
            ProductConsultationInfo productConsultationInfo = new ProductConsultationInfo();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    productConsultationInfo = DataMapper.PopupProductConsultation(reader);
                }
            }
            return productConsultationInfo;
        }
        #endregion
        #endregion

        #region 商品评论

        #region 查询商品评论

        /// <summary>
        /// 获取未审核或已审核的评论
        /// </summary>
        /// <param name="reviewQuery">查询参数</param>
        /// <param name="totalReview">总条数（输出参数）</param>
        /// <param name="status">状态，0未回复、1所有以回复</param>
        /// <returns></returns>
        public override DataSet GetProductReviews(ProductQuery reviewQuery, out int totalReview, int status)
        {
            // status is forwarded to the procedure together with the paging values and the
            // generated filter; CategoryId is sent only when the query has one. The resulting
            // DataSet holds products, their reviews and the replies to those reviews.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_ReviewProducts_Get");

            dataHelper.Database.AddInParameter(cmd, "PageIndex", DbType.Int32, reviewQuery.Page.PageIndex);
            dataHelper.Database.AddInParameter(cmd, "PageSize", DbType.Int32, reviewQuery.Page.PageSize);
            dataHelper.Database.AddInParameter(cmd, "IsCount", DbType.Boolean, reviewQuery.Page.IsCount);
            dataHelper.Database.AddInParameter(cmd, "sqlPopulate", DbType.String, SqlGenerator.BuildReviewsQuery(reviewQuery, dataHelper));
            dataHelper.Database.AddOutParameter(cmd, "Total", DbType.Int32, 4);
            dataHelper.Database.AddInParameter(cmd, "Status", DbType.Int32, status);
            if (reviewQuery.CategoryId != null)
            {
                dataHelper.Database.AddInParameter(cmd, "CategoryId", DbType.Int32, reviewQuery.CategoryId.Value);
            }
            DataSet ds = dataHelper.Database.ExecuteDataSet(cmd);

            // Two unconstrained relations chain the tables, PtReviews from product to review by
            // ProductId and ReviewReplys from review to reply by ReviewId, so callers go product →
            // reviews → replies with GetChildRows. Total is read after ExecuteDataSet, once the
            // output value is available.
            ds.Relations.Add("PtReviews", ds.Tables[0].Columns["ProductId"], ds.Tables[1].Columns["ProductId"], false);
            ds.Relations.Add("ReviewReplys", ds.Tables[1].Columns["ReviewId"], ds.Tables[2].Columns["ReviewId"], false);
            totalReview = (int)dataHelper.Database.GetParameterValue(cmd, "Total");
            return ds;
        }
        /// <summary>
        /// 获取单个商品评论
        /// </summary>
        /// 
        public override ProductReviewInfo GetProductReview(int reviewId)
        {
            // Starts as an empty ProductReviewInfo, so an unknown id gives that default object
            // rather than null.
            ProductReviewInfo productReviewInfo = new ProductReviewInfo();
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_ProductReviews WHERE ReviewId=@ReviewId");
            dataHelper.Database.AddInParameter(cmd, "ReviewId", DbType.Int32, reviewId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                if (reader.Read())
                {
                    productReviewInfo = DataMapper.PopupProductReview(reader);
                }
            }
            return productReviewInfo;
        }


        #endregion

        #region 置顶商品评论


        /// <summary>
        /// 置顶商品评论
        /// </summary>
        public override int TopProductReview(long reviewId)
        {
            // Returns the affected-row count: 1 for an existing review, 0 otherwise.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_ProductReviews SET IsTopReview=1WHERE ReviewId = @ReviewId");
            dataHelper.Database.AddInParameter(cmd, "ReviewId", DbType.Int32, reviewId);
            return dataHelper.Database.ExecuteNonQuery(cmd);
        }


        #endregion

        #region 删除商品评论

        /// <summary>
        /// 删除商品评论
        /// </summary>
        public override int DeleteProductReviews(int productId)
        {
            // Replies are deleted first because they are found through the product's reviews; once
            // the reviews are gone, those replies could no longer be reached by product. The two
            // deletes run as separate commands, and the return value counts only the reviews
            // removed.
            DbCommand t = dataHelper.Database.GetSqlStringCommand(
            "DELETE FROM Lanvoza_ProductReviewReplys " +
            " WHERE ReviewId IN (SELECT ReviewId FROM Lanvoza_ProductReviews WHERE ProductId = @ProductId)");

            dataHelper.Database.AddInParameter(t, "ProductId", DbType.Int64, productId);
            dataHelper.Database.ExecuteNonQuery(t);

            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(
               "DELETE FROM Lanvoza_ProductReviews WHERE ProductId = @ProductId");
            dataHelper.Database.AddInParameter(cmd, "ProductId", DbType.Int64, productId);
            return dataHelper.Database.ExecuteNonQuery(cmd);

        }
        /// <summary>
        /// 删除单个评论
        /// </summary>
        public override int DeleteProductReview(long reviewId)
        {
            // The review's replies go first, then the review itself; the result counts only the
            // review row, 1 or 0.
            DbCommand t = dataHelper.Database.GetSqlStringCommand(
             "DELETE FROM Lanvoza_ProductReviewReplys WHERE ReviewId = @ReviewId");

            dataHelper.Database.AddInParameter(t, "ReviewId", DbType.Int64, reviewId);
            dataHelper.Database.ExecuteNonQuery(t);

            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(
               "DELETE FROM Lanvoza_ProductReviews WHERE ReviewId = @ReviewId");
            dataHelper.Database.AddInParameter(cmd, "ReviewId", DbType.Int64, reviewId);
            return dataHelper.Database.ExecuteNonQuery(cmd);

        }

        /// <summary>
        /// 删除评论回复
        /// </summary>
        public override int DeleteProductReviewReply(long replyId)
        {
            // Removes one reply by its id and returns 1 or 0; the review it belongs to is left in
            // place.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand(
               "DELETE FROM Lanvoza_ProductReviewReplys WHERE ReplyId = @ReplyId");
            dataHelper.Database.AddInParameter(cmd, "ReplyId", DbType.Int64, replyId);
            return dataHelper.Database.ExecuteNonQuery(cmd);

        }
        #endregion

        #endregion
        #region 关联商品

        #region 获取关联商品


        /// <summary>
        /// 获取关联商品
        /// </summary>
        /// <param name="productType">商品类型，默认为实物商品</param>
        /// <param name="categoryId">商品分类ID</param>
        /// <returns></returns>
        public override Dictionary<int, string> GetProducts(ProductType productType, int? categoryId)
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            // ProductType.None and a missing categoryId each leave their parameter out, so the
            // procedure uses its own defaults. Column 0 must be the int id and column 1 a non-null
            // name, and a repeated id makes Dictionary.Add throw.
            DbCommand cmd = dataHelper.Database.GetStoredProcCommand("spb_ProductNames_Get");

            if (productType != ProductType.None)
            {
                dataHelper.Database.AddInParameter(cmd, "ProductType", DbType.Int32, (int)productType);
            }
            if (categoryId.HasValue)
            {
                dataHelper.Database.AddInParameter(cmd, "CategoryId", DbType.Int32, categoryId.Value);
            }

            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    dictionary.Add(reader.GetInt32(0), reader.GetString(1));
                }
            }
            return dictionary;
        }


        /// <summary>
        /// 获取商品的名称信息
        /// </summary>
        public override Dictionary<int, string> GetProducts(ProductType productType)
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>();
            // Only products whose Deleted flag is 0, keyed by ProductId; a NULL ProductName would
            // make the string cast throw.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("SELECT ProductId,ProductName FROM Lanvoza_Products Where ProductType = @ProductType AND Deleted=0");
            dataHelper.Database.AddInParameter(cmd, "ProductType", DbType.Int32, (int)productType);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    dictionary.Add((int)reader["ProductId"], (string)reader["ProductName"]);
                }
            }
            return dictionary;
        }

        #endregion
        #endregion

        #region 热词设置
        /// <summary>
        /// 删除热门关键词
        /// </summary>
        public override void DeleteHotKeywords(int hId)
        {
            // Removes the keyword row with this Hid; nothing is reported when no row matched.
            DbCommand cmd = this.dataHelper.Database.GetSqlStringCommand(" Delete FROM Lanvoza_Hotkeywords Where Hid =@Hid");
            this.dataHelper.Database.AddInParameter(cmd, "Hid", DbType.Int32, hId);
            this.dataHelper.Database.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// 修改热门关键词的顺序
        /// </summary>
        public override void SwapHotWordsSequence(int hId, int replaceHId)
        {
            // The exchange of the two rows' positions happens entirely in
            // spb_Hotkeyword_SwapDisplaySequence; neither id is checked here.
            DbCommand storedProc = this.dataHelper.Database.GetStoredProcCommand("spb_Hotkeyword_SwapDisplaySequence");
            dataHelper.Database.AddInParameter(storedProc, "Hid", DbType.Int32, hId);
            dataHelper.Database.AddInParameter(storedProc, "Hid2", DbType.Int32, replaceHId);
            dataHelper.Database.ExecuteNonQuery(storedProc);
        }

        /// <summary>
        /// 更新后台配置－热点关键词数据
        /// </summary>
        public override void UpdateHotWords(int hid, string hotKeyWords)
        {
            // The keyword text goes through CleanSearchString before it is stored, so it is saved
            // in the same cleaned form that search input takes in BuildGiftQuery.
            DbCommand cmd = dataHelper.Database.GetSqlStringCommand("Update Lanvoza_Hotkeywords Set Keywords =@Keywords Where Hid =@Hid");
            dataHelper.Database.AddInParameter(cmd, "Hid", DbType.Int32, hid);
            dataHelper.Database.AddInParameter(cmd, "Keywords", DbType.String, dataHelper.CleanSearchString(hotKeyWords));
            dataHelper.Database.ExecuteNonQuery(cmd);
        }
        #endregion
    }
}
