/*
 * Reads and updates storefront browsing data in a SQL database: promotion and browse product
 * lists, product details, attribute filters, footer help topics, friendly links, votes, sales
 * rankings, related products, arrival notices and current promotions. Each method uses the
 * DataHelperProvider chosen by the constructor. It builds a stored procedure or SQL text command
 * on the helper's Database, adds parameters, and either maps rows through DataMapper or
 * ProductCatalogDataProvider into item objects or returns a DataSet whose first two tables are
 * joined by a relation. Many list queries send a filter fragment built by SqlGenerator as a string
 * parameter, and paged lists read a second result set for the total count when IsCount is set. The
 * agent, member and anonymous variants differ only in procedure name, SqlGenerator builder and
 * whether a user id from HiContext or the arguments is sent. Apart from the helper, the class
 * keeps no state, and its methods need no call order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lanvoza.Business;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SqlCommonDataProvider;

namespace Lanvoza.SqlBusinessDataProvider
{
    /// <summary>
    /// 提供商城浏览和搜索功能的数据库访问操作
    /// </summary>
    public class Browse : BrowseDataProvider
    {
        /// <summary>
        /// Set once by a constructor and never reassigned. Every method takes its Database from it
        /// to create and run commands.
        /// </summary>
        private DataHelperProvider dataHelper;
        /// <summary>
        /// Read-only access to the same helper instance the queries use. The property has no
        /// setter, so the helper can only be chosen through a constructor.
        /// </summary>
        public DataHelperProvider DataHelper
        {
            get { return dataHelper; }
        }
        /// <summary>
        /// Uses SqlDataHelper's parameterless constructor, so the target database is whatever that
        /// class selects by default.
        /// </summary>
        public Browse()
        {
            this.dataHelper = new SqlDataHelper();
        }
        /// <summary>
        /// Hands providerName straight to SqlDataHelper, so this instance works against that named
        /// provider instead of the default one.
        /// </summary>
        public Browse(string providerName)
        {
            this.dataHelper = new SqlDataHelper(providerName);
        }

        /// <summary>
        /// 提供商品浏览查询
        /// </summary>
        /// <param name="query">查询条件，已封装</param>
        public override RecordSet<int, ProductBrowseItem> GetPanicBuyingProductLists(ProductBrowseQuery query)
        {
            // Starts empty. If the procedure returns no rows it is returned as is, with
            // TotalRecords left at its initial value.
            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_PanicBuyingProductLists_Get");
            // The paging values and the SqlGenerator filter text are all handed to the stored
            // procedure, which does the filtering and paging. This method only maps what comes
            // back.
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Int32, query.Page.IsCount);
            // SqlGenerator turns the query's filter settings into SQL text that travels as an
            // ordinary string parameter. The procedure decides how to use that text.
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuery(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                ProductBrowseItem item = null;
                // The first result set holds one row per product on the requested page.
                while (reader.Read())
                {
                    item = DataMapper.PopulateProductBrowseItem(reader);
                    // Rows the mapper turns into null are skipped, so the dictionary can hold
                    // fewer entries than rows read. Each kept entry is keyed by the mapped item's
                    // own ProductId.
                    if (item != null)
                    {
                        products.RecordDictionary.Add(item.ProductId, item);
                    }
                }
                // A second result set is looked for only when a count was requested. The first
                // column of its first row is the total number of matches across all pages. For
                // example, 137 matches with a page size of 20 give at most 20 dictionary entries
                // and a TotalRecords of 137.
                if (query.Page.IsCount)
                {
                    // If the procedure sent no second set, NextResult returns false and
                    // TotalRecords keeps its initial value.
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// 提供商品浏览查询
        /// </summary>
        /// <param name="query">查询条件，已封装</param>
        public override DataSet GetPackageSalesProductLists(ProductBrowseQuery query)
        {
            // Sends the same four parameters as the panic-buying list, but returns the raw DataSet
            // instead of mapped items.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_PackageSalesProductLists_Get");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Int32, query.Page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuery(query, dataHelper));
            // The result must contain at least two tables: products first, then rows tied to them
            // by a ProductId column.
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);

            // Passing false builds the relation without constraints. Child rows whose ProductId
            // has no parent row, or repeated ProductId values in table 0, are accepted rather than
            // throwing. Callers reach each product's child rows through the relation named
            // PackageSalesProductLists.
            ds.Relations.Add("PackageSalesProductLists", ds.Tables[0].Columns["ProductId"], ds.Tables[1].Columns["ProductId"], false);
            return ds;
        }

        /// <summary>
        /// 提供商品浏览查询
        /// </summary>
        /// <param name="query">查询条件，已封装</param>
        public override RecordSet<int, ProductBrowseItem> GetGroupPurchaseProductLists(ProductBrowseQuery query)
        {
            // Mirrors GetPanicBuyingProductLists step for step, with only the stored procedure
            // differing. A change to mapping or count handling in one usually belongs in the other
            // too.
            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();

            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_GroupPurchaseProductLists_Get");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Int32, query.Page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuery(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                ProductBrowseItem item = null;
                while (reader.Read())
                {
                    // Null results from the mapper are dropped here as well, and the key is the
                    // item's ProductId.
                    item = DataMapper.PopulateProductBrowseItem(reader);
                    if (item != null)
                    {
                        products.RecordDictionary.Add(item.ProductId, item);
                    }
                }
                // The count set is read only when IsCount was requested, exactly as in the
                // panic-buying list.
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// 获取商品详细和订阅信息
        /// </summary>
        /// <param name="productId">商品Id</param>
        public override ProductBrowseItem GetProductDetailsByAgent(int productId, int userId)
        {
            // Result sets must come back in a fixed order: the product row, then attributes,
            // images, options and related products. Each later set is read only if NextResult
            // finds it.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductDetails_GetByAgent");
            ProductBrowseItem item = null;

            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);

            // For a zero or negative userId no UserId parameter is added at all, rather than one
            // carrying that value.
            if (userId > 0) dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // Only the first row of the first set is used. Any further rows in that set are
                // passed over when NextResult moves on.
                if (reader.Read())
                {
                    item = DataMapper.PopulateProductDetailsBrowseItem(reader);
                }
                // When no product row came back, or the mapper returned null, the method returns
                // here and leaves the remaining sets unread. The using block still disposes the
                // reader.
                if (item == null) return null;

                // Each section appends to collections already on the item, so
                // PopulateProductDetailsBrowseItem must leave Attributes, Images, Options and
                // RelatedProducts non-null.
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Attributes.Add(ProductCatalogDataProvider.PopulateAttributesFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Images.Add(ProductCatalogDataProvider.PopulateImageFromDataReader(reader));
                }
                // Options are mapped by DataMapper, while attributes, images and related products
                // use ProductCatalogDataProvider's static helpers.
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
                }
                // Once a set is missing, NextResult returns false, and every later section is
                // skipped as well.
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.RelatedProducts.Add(ProductCatalogDataProvider.PopulateRelatedProductFromDataReader(reader));
                }
            }

            return item;
        }

        /// <summary>
        /// 获取商品详细和订阅信息
        /// </summary>
        /// <param name="productId">商品Id</param>
        public override ProductBrowseItem GetProductDetailsByMember(int productId, int userId)
        {
            // Same layout and result-set order as GetProductDetailsByAgent. Only the procedure
            // name differs.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductDetails_GetByMember");
            ProductBrowseItem item = null;

            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);

            // As in the agent variant, UserId is sent only for a positive id.
            if (userId > 0) dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    item = DataMapper.PopulateProductDetailsBrowseItem(reader);
                }
                // Not found, or mapped to null, returns null before any child collection is read.
                if (item == null) return null;

                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Attributes.Add(ProductCatalogDataProvider.PopulateAttributesFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Images.Add(ProductCatalogDataProvider.PopulateImageFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.RelatedProducts.Add(ProductCatalogDataProvider.PopulateRelatedProductFromDataReader(reader));
                }
            }

            return item;
        }

        /// <summary>
        /// 获取商品详细和订阅信息
        /// </summary>
        /// <param name="productId">商品Id</param>
        public override ProductBrowseItem GetProductDetailsForAnonymous(int productId)
        {
            // Anonymous variant: the command carries only ProductId, with no user id of any kind.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductDetails_GetByAnonymous");
            ProductBrowseItem item = null;

            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    item = DataMapper.PopulateProductDetailsBrowseItem(reader);
                }
                // Null is returned when the procedure finds no product, so callers must check for
                // null before using the item.
                if (item == null) return null;

                // The child sections follow the same order as in the agent and member variants.
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Attributes.Add(ProductCatalogDataProvider.PopulateAttributesFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Images.Add(ProductCatalogDataProvider.PopulateImageFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.Options.Add(DataMapper.PopulateOptionFromDataReader(reader));
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                        item.RelatedProducts.Add(ProductCatalogDataProvider.PopulateRelatedProductFromDataReader(reader));
                }
            }

            return item;
        }

        /// <summary>
        /// 更新商品访问次数
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="vistiCounts">访问次数</param>
        public override void UpdateProductBrowseTimes(int productId, int vistiCounts)
        {
            // Adds to the stored count inside one UPDATE instead of reading it and writing it
            // back. For example, a stored 10 with vistiCounts 3 becomes 13, and a negative
            // argument lowers the count.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("update Lanvoza_Products set VistiCounts = VistiCounts + @VistiCounts where ProductId =@ProductId");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "VistiCounts", DbType.Int32, vistiCounts);
            // The affected-row count is discarded, so an unknown productId changes nothing and
            // raises no error.
            dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 获取CustomerLookupItemInfo
        /// </summary>
        /// <param name="cLListId">cLListId</param>
        public override IList<CustomerLookupItemInfo> GetCustomerLookupItems(int cLListId)
        {
            // Never returns null: an unknown list id gives an empty list.
            IList<CustomerLookupItemInfo> list = new List<CustomerLookupItemInfo>();
            // Selects every option item row whose CLListId matches, with no ordering, so items
            // come back in whatever order the database returns them.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT oi.* FROM Lanvoza_OptionItems oi WHERE CLListId = @CLListId");
            dataHelper.Database.AddInParameter(dbCommand, "CLListId", DbType.Int32, cLListId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each row is mapped independently by DataMapper.PopupCustomerLookupItem.
                    list.Add(DataMapper.PopupCustomerLookupItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 获得属性值
        /// </summary>
        /// <param name="cLLItemId">规格ID</param>
        public override CustomerLookupItemInfo GetCustomerLookupItem(int cLLItemId)
        {
            CustomerLookupItemInfo option = null;

            // Looks up a single option item by its own id, as opposed to the list id used by
            // GetCustomerLookupItems.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_OptionItems WHERE CLLItemId = @CLLItemId");
            dataHelper.Database.AddInParameter(dbCommand, "CLLItemId", DbType.Int32, cLLItemId);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                // The loop keeps only the last row read. With no match, option stays null and null
                // is returned.
                while (reader.Read())
                {
                    option = DataMapper.PopupCustomerLookupItem(reader);
                }
            }
            return option;
        }

        /// <summary>
        /// 获取商品浏览列表，操作员专用
        /// </summary>
        /// <param name="query">查询选项</param>
        public override RecordSet<int, ProductBrowseItem> GetBrowseListByAgent(ProductBrowseQuery query)
        {
            // A null query gives an empty set without touching the database.
            if (query == null) return new RecordSet<int, ProductBrowseItem>();

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductBrowseList_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // The user id comes from HiContext.Current, not from the query, so a current user must
            // be available when this runs.
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            // CategoryId is always declared on the command. Its value is assigned only when the
            // query carries a category; otherwise it keeps whatever the valueless AddInParameter
            // overload leaves.
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32);
            if (query.CategoryId.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "CategoryId", query.CategoryId);
            // Uses BuildProductBrowseQuerySearch, not the BuildProductBrowseQuery builder used by
            // the promotion lists.
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuerySearch(query, dataHelper));

            using(IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // The key is parsed from the ProductId column's text, so a value of 42 becomes
                    // "42" and then 42. The mapped item is stored without the null check the
                    // promotion lists make.
                    products.RecordDictionary.Add(int.Parse(reader["ProductId"].ToString()), DataMapper.PopulateProductBrowseItem(reader));
                }
                // Total count handling matches the promotion lists: the second result set is read
                // only when IsCount is set.
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }

            return products;
        }

        /// <summary>
        /// 获取商品浏览列表，会员专用
        /// </summary>
        /// <param name="query">查询选项</param>
        public override RecordSet<int, ProductBrowseItem> GetBrowseListByMember(ProductBrowseQuery query)
        {
            // A null query gives an empty set, with no database call.
            if (query == null) return new RecordSet<int, ProductBrowseItem>();

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductBrowseList_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);

            // As in the agent variant, the member's id is read from HiContext.Current.User.
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32);
            // CategoryId is always declared and gets a value only when the query has one.
            if (query.CategoryId.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "CategoryId", query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuerySearch(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // The key is parsed from the ProductId column text, and the item is stored
                    // unchecked.
                    products.RecordDictionary.Add(int.Parse(reader["ProductId"].ToString()), DataMapper.PopulateProductBrowseItem(reader));
                }
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// 获取商品浏览列表，匿名访问
        /// </summary>
        /// <param name="query">查询选项</param>
        public override RecordSet<int, ProductBrowseItem> GetBroweListByAnonymous(ProductBrowseQuery query)
        {
            // A null query gives an empty set, with no database call.
            if (query == null) return new RecordSet<int, ProductBrowseItem>();

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductBrowseList_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // Here CategoryId is added only when present, so without a category the procedure
            // receives no CategoryId parameter at all. No user id is sent either.
            if (query.CategoryId.HasValue) dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQuerySearch(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Keys are taken from the ProductId column text, as in the other browse lists.
                    products.RecordDictionary.Add(int.Parse(reader["ProductId"].ToString()), DataMapper.PopulateProductBrowseItem(reader));
                }
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// 根据类目Id获取类目属性组
        /// </summary>
        /// <param name="categoryId">类目Id</param>
        public override DataSet GetProductAttributeByCategory(int categoryId)
        {
            DataSet ds = new DataSet();
            // Result table 0 holds attributes and table 1 their values. The category id picks the
            // rows, and the SqlGenerator text supplies further query text.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductTemplets_GetByCategory");
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            // BuildProductTemplet needs only the helper, not the category, so the same fragment is
            // sent for every category.
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductTemplet(dataHelper));
            ds = dataHelper.Database.ExecuteDataSet(dbCommand);

            // The relation is built without constraints, so attribute values whose AttributeId has
            // no row in table 0 are accepted. Callers find each attribute's values through the
            // relation named AttributeValue.
            ds.Relations.Add("AttributeValue", ds.Tables[0].Columns["AttributeId"], ds.Tables[1].Columns["AttributeId"], false);
            return ds;
        }

        /// <summary>
        /// 按类目Id及一个属性过滤类目下属性值
        /// </summary>
        /// <param name="categoryId">类目Id</param>
        /// <param name="value">属性值Id</param>
        public override DataSet GetProductAttributeByCategoryAndValue(int categoryId, string value)
        {
            DataSet ds = new DataSet();
            // Narrows the category's attribute values using the selected value id.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductTemplets_GetByCategoryAndValue");
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, categoryId);
            // The selected value goes through BuildAttributeValueTemplet and is sent as
            // SqlPopulateValue, a different parameter name from the SqlPopulate used by
            // GetProductAttributeByCategory.
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulateValue", DbType.String, SqlGenerator.BuildAttributeValueTemplet(dataHelper, value));
            ds = dataHelper.Database.ExecuteDataSet(dbCommand);

            // Same unconstrained AttributeValue relation between the two returned tables.
            ds.Relations.Add("AttributeValue", ds.Tables[0].Columns["AttributeId"], ds.Tables[1].Columns["AttributeId"], false);
            return ds;
        }

        /// <summary>
        /// 取商店帮助
        /// </summary>
        public override DataSet GetHelps()
        {
            // Both SELECT statements go in one batch, so ExecuteDataSet returns two tables: footer
            // help categories ordered by DisplaySequence, then the help entries in those same
            // categories. The trailing space before the concatenation keeps DisplaySequence and
            // the second SELECT from running together.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_HelpCategories WHERE IsShowFooter = 1 ORDER BY DisplaySequence " +
                                                                    "SELECT * FROM Lanvoza_Helps WHERE CategoryId IN (SELECT CategoryId FROM Lanvoza_HelpCategories WHERE IsShowFooter = 1)");
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            // The name is written CateGoryId. DataColumnCollection's name lookup falls back to a
            // case-insensitive match, so it finds the column regardless of case.
            DataColumn parentColumn = ds.Tables[0].Columns["CateGoryId"];
            DataColumn childColumn = ds.Tables[1].Columns["CateGoryId"];
            // This DataRelation constructor creates constraints, so category ids in table 0 must
            // be unique and every help row must point at one of them. Because the second SELECT
            // filters its categories with the same IsShowFooter condition, its rows stay within
            // the parent set.
            DataRelation relation = new DataRelation("CateGory", parentColumn, childColumn);
            ds.Relations.Add(relation);
            return ds;
        }

        /// <summary>
        /// 获取友情链接列表
        /// </summary>
        public override IList<FriendlyLinksInfo> GetFriendlyLinkList()
        {
            // Only visible links are returned, in DisplaySequence order. If there are none the
            // list is empty, never null.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_FriendlyLinks WHERE Visible = 1 ORDER BY DisplaySequence");
            IList<FriendlyLinksInfo> list = new List<FriendlyLinksInfo>();
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Rows are mapped one by one through DataMapper.PopupFriendlyLink.
                    list.Add(DataMapper.PopupFriendlyLink(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 取得投票信息
        /// </summary>
        public override DataSet GetVoteList()
        {
            // Same two-statement batch pattern as GetHelps: votes with IsBackup = 0, then the
            // items of exactly those votes. The trailing space separates the two statements.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_Votes WHERE IsBackup = 0 " +
                                                                          "SELECT * FROM Lanvoza_VoteItems WHERE  voteId IN (SELECT voteId FROM Lanvoza_Votes WHERE IsBackup = 0)");
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            DataColumn parentColumn = ds.Tables[0].Columns["VoteId"];
            DataColumn childColumn = ds.Tables[1].Columns["VoteId"];
            // The relation is created with constraints, so VoteId must be unique in table 0 and
            // each item's VoteId must appear there. The matching filters in both statements keep
            // that true.
            DataRelation relation = new DataRelation("Vote", parentColumn, childColumn);
            ds.Relations.Add(relation);
            return ds;
        }

        /// <summary>
        /// 投票
        /// </summary>
        public override int Vote(long voteItemId)
        {
            // The count is incremented inside the database rather than being read first.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("UPDATE Lanvoza_VoteItems SET ItemCount = ItemCount + 1 WHERE VoteItemId = @VoteItemId");
            dataHelper.Database.AddInParameter(dbCommand, "VoteItemId", DbType.Int32, voteItemId);
            // Returns the number of rows changed: 1 for a matching item and 0 when no item has
            // that id.
            return dataHelper.Database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// 从数据库获取商品线路列表
        /// </summary>
        /// <param name="state">商品状态</param>
        /// <param name="displayNumber">获取的商品数</param>
        /// <param name="pagin">分页类</param>
        /// <param name="classId">所属线路</param>
        public override IList<ProductBrowseItem> GetSubjectListForAgent(ProductState state, int? displayNumber, Pagination pagin, int? classId)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // The SqlGenerator builder receives the state, pagination and optional class id and
            // returns the filter text. The current user's id comes from HiContext.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductSubjectBrowseList_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildSubjectBrowseListByAgent(state, pagin, dataHelper, classId));
            // DisplayNumber is declared without a value and filled only when the caller supplies a
            // count.
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // No count result set is read here. The list holds just the rows the procedure
                    // returned, in its order, and null mappings are not filtered out.
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 从数据库获取商品线路列表
        /// </summary>
        /// <param name="state">商品状态</param>
        /// <param name="displayNumber">获取的商品数</param>
        /// <param name="pagin">分页类</param>
        /// <param name="classId">所属线路</param>
        public override IList<ProductBrowseItem> GetSubjectListForAnonymous(ProductState state, int? displayNumber, Pagination pagin, int? classId)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // Anonymous variant: no user id is sent, and a separate SqlGenerator builder produces
            // the filter text.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductSubjectBrowseList_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildSubjectBrowseListByAnonymous(state, pagin, dataHelper, classId));
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            // DisplayNumber gets a value only when one is provided, as in the agent variant.
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 从数据库获取商品线路列表
        /// </summary>
        /// <param name="state">商品状态</param>
        /// <param name="displayNumber">获取的商品数</param>
        /// <param name="pagin">分页类</param>
        /// <param name="classId">所属线路</param>
        public override IList<ProductBrowseItem> GetSubjectListForMember(ProductState state, int? displayNumber, Pagination pagin, int? classId)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // Member variant: same parameters as the agent one, but with the member procedure and
            // builder.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductSubjectBrowseList_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "sqlPopulate", DbType.String, SqlGenerator.BuildSubjectBrowseListByMember(state, pagin, dataHelper, classId));
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            // Filled only when the caller supplies a count.
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取销售排行榜
        /// </summary>
        /// <param name="state">商品状态</param>
        /// <param name="displayNumber">显示数量</param>
        public override IList<ProductBrowseItem> GetSaleTopProductListForAgent(RankingsState state, int? displayNumber)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // The ranking state is turned into SQL by BulidSaleTopBrowseListByAgent. Only the
            // procedure name, the builder and whether the user id is sent change across the agent,
            // anonymous and member versions.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_SaleTopProductBrowseList_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BulidSaleTopBrowseListByAgent(state, dataHelper));
            // Declared without a value and filled only when a count is given.
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Rows are appended in the order the procedure returns them, so any ranking
                    // order comes from the procedure.
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取销售排行榜
        /// </summary>
        /// <param name="state">商品状态</param>
        /// <param name="displayNumber">显示数量</param>
        public override IList<ProductBrowseItem> GetSaleTopProductListForAnonymous(RankingsState state, int? displayNumber)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // Anonymous ranking: no user id is sent.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_SaleTopProductBrowseList_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BulidSaleTopBrowseListByAnonymous(state, dataHelper));
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            // DisplayNumber is set only when provided.
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取销售排行榜
        /// </summary>
        /// <param name="state">商品状态</param>
        /// <param name="displayNumber">显示数量</param>
        public override IList<ProductBrowseItem> GetSaleTopProductListForMember(RankingsState state, int? displayNumber)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // Member ranking: the member's id comes from HiContext.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_SaleTopProductBrowseList_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BulidSaleTopBrowseListByMember(state, dataHelper));
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            // DisplayNumber is set only when provided.
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        ///  获取商品列表
        /// </summary>
        /// <param name="productListId">列表Id</param>
        /// <param name="displayNumber">显示数量</param>
        public override IList<ProductBrowseItem> GetProductListItemsForAgent(int productListId, int? displayNumber)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // No SqlGenerator text here: the list id alone selects the products, together with the
            // current user's id.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductListItems_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "ProductListId", DbType.Int32, productListId);
            // DisplayNumber is declared without a value and set only when given.
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        ///  获取商品列表
        /// </summary>
        /// <param name="productListId">列表Id</param>
        /// <param name="displayNumber">显示数量</param>
        public override IList<ProductBrowseItem> GetProductListItemsForAnonymous(int productListId, int? displayNumber)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // Anonymous variant: only the list id and the optional DisplayNumber are sent.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductListItems_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "ProductListId", DbType.Int32, productListId);
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="productListId">列表Id</param>
        /// <param name="displayNumber">显示数量</param>
        public override IList<ProductBrowseItem> GetProductListItemsForMember(int productListId, int? displayNumber)
        {
            IList<ProductBrowseItem> list = new List<ProductBrowseItem>();
            // Member variant: same parameters as the agent one, against the member procedure.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductListItems_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            dataHelper.Database.AddInParameter(dbCommand, "ProductListId", DbType.Int32, productListId);
            dataHelper.Database.AddInParameter(dbCommand, "DisplayNumber", DbType.Int32);
            // DisplayNumber is set only when provided.
            if (displayNumber.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "DisplayNumber", displayNumber.Value);

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    list.Add(DataMapper.PopulateProductBrowseItem(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 获取商品的关联商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="userId">会员Id</param>
        /// <param name="maxnum">显示数量</param>
        public override DataSet GetRelatedProductsByAgent(int productId, int userId, int maxnum)
        {
            // Unlike most methods here, the user id comes from the argument instead of HiContext,
            // and it is always sent, even when zero.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_RelatedProducts_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "MaxNum", DbType.Int32, maxnum);
            // Table 0 is the parent keyed by RelatedTypeId, and table 1 holds the child rows.
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            // This Add overload creates constraints, unlike the AttributeValue and
            // PackageSalesProductLists relations. Duplicate RelatedTypeId values in table 0, or
            // child rows with no parent, make this call throw.
            ds.Relations.Add("RelatedProducts", ds.Tables[0].Columns["RelatedTypeId"], ds.Tables[1].Columns["RelatedTypeId"]);
            return ds;
        }

        /// <summary>
        /// 获取商品的关联商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="userId">会员Id</param>
        /// <param name="maxnum">显示数量</param>
        public override DataSet GetRelatedProductsByMember(int productId, int userId, int maxnum)
        {
            // Member variant with the same three parameters and the same result shape.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_RelatedProducts_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "MaxNum", DbType.Int32, maxnum);
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            // Constrained relation, as in the agent variant.
            ds.Relations.Add("RelatedProducts", ds.Tables[0].Columns["RelatedTypeId"], ds.Tables[1].Columns["RelatedTypeId"]);
            return ds;
        }

        /// <summary>
        /// 获取商品的关联商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="maxnum">显示数量</param>
        public override DataSet GetRelatedProductsByAnonymous(int productId, int maxnum)
        {
            // Anonymous variant: no user id is sent.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_RelatedProducts_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "MaxNum", DbType.Int32, maxnum);
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            // Constrained relation on RelatedTypeId, as in the other variants.
            ds.Relations.Add("RelatedProducts", ds.Tables[0].Columns["RelatedTypeId"], ds.Tables[1].Columns["RelatedTypeId"]);
            return ds;
        }

        /// <summary>
        /// 获取商品的自动关联商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="userId">会员Id</param>
        /// <param name="query">查询条件</param>
        /// <param name="maxnum">显示数量</param>
        public override DataSet GetRelatedAutoProductsByAgent(int productId, int userId, ProductBrowseQuery query, int maxnum)
        {
            // query must not be null, because its CategoryId is read directly. maxnum is not sent
            // as its own parameter; it reaches the procedure only through the text built by
            // BuildProductBrowseQueryRelatedAuto.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_RelatedAutoProducts_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            // CategoryId is always declared and given a value only when the query has one.
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32);
            if (query.CategoryId.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "CategoryId", query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQueryRelatedAuto(query, dataHelper, maxnum));
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            // The same constrained RelatedProducts relation as the manual related-product methods,
            // so callers can treat both results alike.
            ds.Relations.Add("RelatedProducts", ds.Tables[0].Columns["RelatedTypeId"], ds.Tables[1].Columns["RelatedTypeId"]);
            return ds;
        }

        /// <summary>
        /// 获取商品的自动关联商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="userId">会员Id</param>
        /// <param name="query">查询条件</param>
        /// <param name="maxnum">显示数量</param>
        public override DataSet GetRelatedAutoProductsByMember(int productId, int userId, ProductBrowseQuery query, int maxnum)
        {
            // Member variant of the automatic related products, with identical parameter handling.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_RelatedAutoProducts_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, userId);
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32);
            // The category value is set only when present.
            if (query.CategoryId.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "CategoryId", query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQueryRelatedAuto(query, dataHelper, maxnum));
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            ds.Relations.Add("RelatedProducts", ds.Tables[0].Columns["RelatedTypeId"], ds.Tables[1].Columns["RelatedTypeId"]);
            return ds;
        }

        /// <summary>
        /// 获取商品的自动关联商品
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="query">查询条件</param>
        /// <param name="maxnum">显示数量</param>
        public override DataSet GetRelatedAutoProductsByAnonymous(int productId, ProductBrowseQuery query, int maxnum)
        {
            // Anonymous variant: no user id is sent.
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_RelatedAutoProducts_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "ProductId", DbType.Int32, productId);
            dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32);
            // The category value is set only when present.
            if (query.CategoryId.HasValue) dataHelper.Database.SetParameterValue(dbCommand, "CategoryId", query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseQueryRelatedAuto(query, dataHelper, maxnum));
            DataSet ds = dataHelper.Database.ExecuteDataSet(dbCommand);
            ds.Relations.Add("RelatedProducts", ds.Tables[0].Columns["RelatedTypeId"], ds.Tables[1].Columns["RelatedTypeId"]);
            return ds;
        }

        /// <summary>
        /// 获取商品浏览列表
        /// </summary>
        /// <param name="query">查询选项</param>
        public override RecordSet<int, ProductBrowseItem> GetProductExpandListByAgent(ProductBrowseQuery query)
        {
            // Uses the same procedure as GetBrowseListByAgent, but the filter comes from
            // BuildProductBrowseExpandSearch. A null query gives an empty set.
            if (query == null) return new RecordSet<int, ProductBrowseItem>();

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductBrowseList_GetByAgent");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            // Without a category the command carries no CategoryId parameter, whereas
            // GetBrowseListByAgent always declares it.
            if (query.CategoryId != null) dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId.Value);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseExpandSearch(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // The key is parsed from the ProductId column text, and items are stored
                    // without a null check.
                    products.RecordDictionary.Add(int.Parse(reader["ProductId"].ToString()), DataMapper.PopulateProductBrowseItem(reader));
                }
                // The total count is read from the second result set only when IsCount is set.
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }

            return products;
        }

        /// <summary>
        /// 获取商品浏览列表，会员专用
        /// </summary>
        /// <param name="query">查询选项</param>
        public override RecordSet<int, ProductBrowseItem> GetProductExpandListByMember(ProductBrowseQuery query)
        {
            // Member variant over the member browse procedure. A null query gives an empty set.
            if (query == null) return new RecordSet<int, ProductBrowseItem>();

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductBrowseList_GetByMember");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);

            dataHelper.Database.AddInParameter(dbCommand, "UserId", DbType.Int32, HiContext.Current.User.UserId);
            // CategoryId is added only when the query has one.
            if (query.CategoryId != null) dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseExpandSearch(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Keys come from the ProductId column text.
                    products.RecordDictionary.Add(int.Parse(reader["ProductId"].ToString()), DataMapper.PopulateProductBrowseItem(reader));
                }
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// 获取商品浏览列表，匿名访问
        /// </summary>
        /// <param name="query">查询选项</param>
        public override RecordSet<int, ProductBrowseItem> GetProductExpandListByAnonymous(ProductBrowseQuery query)
        {
            // Anonymous variant. A null query gives an empty set.
            if (query == null) return new RecordSet<int, ProductBrowseItem>();

            RecordSet<int, ProductBrowseItem> products = new RecordSet<int, ProductBrowseItem>();
            DbCommand dbCommand = dataHelper.Database.GetStoredProcCommand("spf_ProductBrowseList_GetByAnonymous");
            dataHelper.Database.AddInParameter(dbCommand, "PageIndex", DbType.Int32, query.Page.PageIndex);
            dataHelper.Database.AddInParameter(dbCommand, "PageSize", DbType.Int32, query.Page.PageSize);
            dataHelper.Database.AddInParameter(dbCommand, "IsCount", DbType.Boolean, query.Page.IsCount);
            // CategoryId is added only when present, and no user id is sent.
            if (query.CategoryId != null) dataHelper.Database.AddInParameter(dbCommand, "CategoryId", DbType.Int32, query.CategoryId);
            dataHelper.Database.AddInParameter(dbCommand, "SqlPopulate", DbType.String, SqlGenerator.BuildProductBrowseExpandSearch(query, dataHelper));

            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Keys come from the ProductId column text.
                    products.RecordDictionary.Add(int.Parse(reader["ProductId"].ToString()), DataMapper.PopulateProductBrowseItem(reader));
                }
                if (query.Page.IsCount)
                {
                    if (reader.NextResult())
                    {
                        reader.Read();
                        products.TotalRecords = reader.GetInt32(0);
                    }
                }
            }
            return products;
        }

        /// <summary>
        /// 添加商品到货通知
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="email">接受通知Email</param>
        public override int AddProductNotify(int productId, string email)
        {
            //去掉重复的email
            DbCommand command = dataHelper.Database.GetSqlStringCommand(
            "select count(ProductId) as RecCount from Lanvoza_ProductNotify where Email=@Email and ProductId=@ProductId");
            // The same email and product pair is used for both the existence check and the insert
            // below.
            dataHelper.Database.AddInParameter(command, "Email", DbType.String, email);
            dataHelper.Database.AddInParameter(command, "ProductId", DbType.Int32, productId);
            // Stays 0 if the count query returns no row, which leads to an insert.
            int existingCount = 0;
            using (IDataReader reader = dataHelper.Database.ExecuteReader(command))
            {
                if (reader.Read())
                {
                    // COUNT yields an int column, so the direct cast holds. For example, one
                    // earlier request for this email and product gives 1.
                    existingCount = (int)reader["RecCount"];
                }
                reader.Close();
            }
            int status = 0;
            // The check and the insert are two separate commands, run one after the other.
            if (existingCount == 0)
            {

                // VALUES is positional, so the table's column order must be Email followed by
                // ProductId.
                DbCommand insertCommand = dataHelper.Database.GetSqlStringCommand(
                "INSERT INTO Lanvoza_ProductNotify VALUES (@Email, @ProductId)");

                dataHelper.Database.AddInParameter(insertCommand, "Email", DbType.String, email);
                dataHelper.Database.AddInParameter(insertCommand, "ProductId", DbType.Int32, productId);
                // status becomes the affected-row count, normally 1.
                status = dataHelper.Database.ExecuteNonQuery(insertCommand);
            }
            // Return codes: -1 when the pair was already registered, otherwise the insert's row
            // count. For example, a first request for product 5 returns 1, and the same request
            // again returns -1.
            if (existingCount != 0)
            {
                return -1;
            }
            return status;
        }

        /// <summary>
        /// 获取促销信息
        /// </summary>
        public override IList<PromoteSalesInfo> GetPromoteSales()
        {
            IList<PromoteSalesInfo> list = new List<PromoteSalesInfo>();
            // Both bounds are strict, so a sale whose StartTime or ClosingTime equals the current
            // instant is not returned.
            DbCommand dbCommand = dataHelper.Database.GetSqlStringCommand("SELECT * FROM Lanvoza_PromoteSales Where StartTime < @DateTimeNow AND ClosingTime >@DateTimeNow");
            // The comparison time is UTC, so StartTime and ClosingTime must be stored in UTC for
            // the window to line up.
            dataHelper.Database.AddInParameter(dbCommand,"DateTimeNow",DbType.DateTime,DateTime.UtcNow);
            using (IDataReader reader = dataHelper.Database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // Each active promotion row is mapped by DataMapper.PopupPromoteSale. With
                    // none active, the list is empty.
                    list.Add(DataMapper.PopupPromoteSale(reader));
                }
            }
            return list;
        }
    }
}
