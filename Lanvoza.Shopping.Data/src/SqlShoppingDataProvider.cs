/*
 * Reads and writes shopping data in a SQL database through one Enterprise Library Database object,
 * which the constructor creates and every method shares. The order-writing methods save the order
 * header through a stored procedure, then batch parameterised INSERT statements for line items,
 * gifts and options, plus a coupon-claim row, and each takes a DbTransaction from the caller. The
 * cart methods add, update, remove and clear rows in Lanvoza_ShoppingCarts for
 * HiContext.Current.User.UserId only. GetShoppingCart reads the raw cart rows into
 * comma-terminated key lists and lookup dictionaries, then hands them to LoadCartProduct and
 * LoadCartGift, which fetch full item details and fill in the cart's LineItems.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Lanvoza.Shopping.Components;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Shopping.Data
{
    /// <summary>
    /// 基于Sql的购物数据提供者类
    /// </summary>
    public class SqlShoppingDataProvider : ShoppingDataProvider
    {
        /// <summary>
        /// Database shared by every command in this provider, so all methods run against the same
        /// configured connection.
        /// </summary>
        private Database database;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SqlShoppingDataProvider()
        {
            // With no name argument, DatabaseFactory.CreateDatabase builds the default database
            // set in the application's Enterprise Library configuration.
            this.database = DatabaseFactory.CreateDatabase();
        }

        // Methods
        public override bool CreatOrder(OrderInfo orderInfo, DbTransaction dbTran)
        {
            // 订单基本信息
            DbCommand sqlCommand = this.database.GetStoredProcCommand("sp_cd_CreateOrder");
            // Every order field goes to sp_cd_CreateOrder as a named parameter, and the names must
            // match the procedure's parameter names.
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderInfo.OrderId);
            this.database.AddInParameter(sqlCommand, "OrderDate", DbType.DateTime, orderInfo.OrderDate);
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, orderInfo.UserId);
            this.database.AddInParameter(sqlCommand, "UserName", DbType.String, orderInfo.Username);
            this.database.AddInParameter(sqlCommand, "EmailAddress", DbType.String, orderInfo.EmailAddress);
            this.database.AddInParameter(sqlCommand, "Remark", DbType.String, orderInfo.Remark);
            this.database.AddInParameter(sqlCommand, "AdjustedDiscount", DbType.Currency, orderInfo.AdjustedDiscount);
            // Enum values are cast to int so the procedure receives their numeric codes, not their
            // names.
            this.database.AddInParameter(sqlCommand, "ActivityStatus", DbType.Int32, (int)orderInfo.ActivityStatus);

            // 配送信息            
            this.database.AddInParameter(sqlCommand, "IsPOD", DbType.Boolean, orderInfo.IsPOD);
            // The shipping block maps OrderInfo's delivery fields one to one; ShippingStatus
            // further down also goes in as its enum's integer code.
            this.database.AddInParameter(sqlCommand, "ShippingRegion", DbType.String, orderInfo.ShippingRegion);
            this.database.AddInParameter(sqlCommand, "Address", DbType.String, orderInfo.Address);
            this.database.AddInParameter(sqlCommand, "ZipCode", DbType.String, orderInfo.ZipCode);
            this.database.AddInParameter(sqlCommand, "ShipTo", DbType.String, orderInfo.ShipTo);
            this.database.AddInParameter(sqlCommand, "TelPhone", DbType.String, orderInfo.TelPhone);
            this.database.AddInParameter(sqlCommand, "CellPhone", DbType.String, orderInfo.CellPhone);
            this.database.AddInParameter(sqlCommand, "ShippingModeId", DbType.Int32, orderInfo.ShippingModeId);
            this.database.AddInParameter(sqlCommand, "ModeName", DbType.String, orderInfo.ModeName);
            this.database.AddInParameter(sqlCommand, "RegionId", DbType.Int32, orderInfo.RegionId);
            this.database.AddInParameter(sqlCommand, "Freight", DbType.Currency, orderInfo.Freight);
            this.database.AddInParameter(sqlCommand, "AdjustedFreight", DbType.Currency, orderInfo.AdjustedFreight);
            this.database.AddInParameter(sqlCommand, "ShipOrderNumber", DbType.String, orderInfo.ShipOrderNumber);
            this.database.AddInParameter(sqlCommand, "Weight", DbType.Int32, orderInfo.Weight);
            this.database.AddInParameter(sqlCommand, "ShippingStatus", DbType.Int32, (int)orderInfo.ShippingStatus);
            this.database.AddInParameter(sqlCommand, "ExpressCompanyAbb", DbType.String, orderInfo.ExpressCompanyAbb);
            this.database.AddInParameter(sqlCommand, "ExpressCompanyName", DbType.String, orderInfo.ExpressCompanyName);

            // 支付类型                        
            this.database.AddInParameter(sqlCommand, "PaymentTypeId", DbType.Int32, orderInfo.PaymentTypeId);
            // The payment fields carry the raw charge and the adjusted charge as separate currency
            // values.
            this.database.AddInParameter(sqlCommand, "PaymentType", DbType.String, orderInfo.PaymentType);
            this.database.AddInParameter(sqlCommand, "CurrencyCode", DbType.String, orderInfo.CurrencyCode);
            this.database.AddInParameter(sqlCommand, "CurrencyName", DbType.String, orderInfo.CurrencyName);
            this.database.AddInParameter(sqlCommand, "PayCharge", DbType.Currency, orderInfo.PayCharge);
            this.database.AddInParameter(sqlCommand, "AdjustedPayCharge", DbType.Currency, orderInfo.AdjustedPayCharge);

            // 订单进度
            this.database.AddInParameter(sqlCommand, "RefundStatus", DbType.Int32, (int)orderInfo.RefundStatus);
            // Refund and payment progress are stored as the integer codes of their enums, read
            // from orderInfo as it is now.
            this.database.AddInParameter(sqlCommand, "PaymentStatus", DbType.Int32, (int)orderInfo.PaymentStatus);            

            // 订单总计
            this.database.AddInParameter(sqlCommand, "OrderTotal", DbType.Currency, orderInfo.GetTotal());
            this.database.AddInParameter(sqlCommand, "OrderPoint", DbType.Int32, orderInfo.TotalPoints);
            this.database.AddInParameter(sqlCommand, "OrderCostPrice", DbType.Currency, orderInfo.GetCostPrice());
            this.database.AddInParameter(sqlCommand, "OrderProfit", DbType.Currency, orderInfo.GetProfit());
            this.database.AddInParameter(sqlCommand, "OptionPrice", DbType.Currency, orderInfo.GetOptionPrice());            
            this.database.AddInParameter(sqlCommand, "Amount", DbType.Currency, orderInfo.GetAmount());

            // 满额减免
            this.database.AddInParameter(sqlCommand, "ActivityName", DbType.String, orderInfo.ActivityName);
            // The threshold-promotion fields send one amount and three boolean flags exactly as
            // OrderInfo holds them.
            this.database.AddInParameter(sqlCommand, "FeeFreeAmount", DbType.Currency, orderInfo.FeeFreeAmount);
            this.database.AddInParameter(sqlCommand, "EightFree", DbType.Boolean, orderInfo.EightFree);
            this.database.AddInParameter(sqlCommand, "ProcedureFeeFree", DbType.Boolean, orderInfo.ProcedureFeeFree);
            this.database.AddInParameter(sqlCommand, "OrderOptionFree", DbType.Boolean, orderInfo.OrderOptionFree);

            // 折扣信息
            this.database.AddInParameter(sqlCommand, "DiscountName", DbType.String, orderInfo.DiscountName);
            this.database.AddInParameter(sqlCommand, "DiscountAmount", DbType.Currency, orderInfo.DiscountAmount);
            this.database.AddInParameter(sqlCommand, "DiscountValue", DbType.Currency, orderInfo.DiscountValue);
            // DiscountValueType goes in as an integer enum code beside the discount amount and
            // value.
            this.database.AddInParameter(sqlCommand, "DiscountValueType", DbType.Int32, (int)orderInfo.DiscountValueType);

            // 优惠劵使用信息
            this.database.AddInParameter(sqlCommand, "PresentName", DbType.String, orderInfo.PresentName);
            this.database.AddInParameter(sqlCommand, "CouponName", DbType.String, orderInfo.CouponName);
            this.database.AddInParameter(sqlCommand, "CouponCode", DbType.String, orderInfo.CouponCode);
            // The coupon's code, amount and value are written onto the order itself; the separate
            // claim record comes from AddCouponUseRecord.
            this.database.AddInParameter(sqlCommand, "CouponAmount", DbType.Currency, orderInfo.CouponAmount);
            this.database.AddInParameter(sqlCommand, "CouponValue", DbType.Currency, orderInfo.CouponValue);

            // 团购购物信息
            if (orderInfo.GroupBuyId > 0)
            {
                // A GroupBuyId above zero marks a group-buy order, and its status is always
                // written as GroupBuyStatus.UnderWay, whatever orderInfo holds.
                this.database.AddInParameter(sqlCommand, "GroupBuyId", DbType.Int32, orderInfo.GroupBuyId);
                this.database.AddInParameter(sqlCommand, "NeedPrice", DbType.Currency, orderInfo.NeedPrice);
                this.database.AddInParameter(sqlCommand, "GroupBuyStatus", DbType.Int32, (int)GroupBuyStatus.UnderWay);
            }
            else
            {
                // For non-group-buy orders, including any GroupBuyId of zero or below, the same
                // three parameters are still added but carry DBNull, so the procedure gets the
                // same parameter set either way.
                this.database.AddInParameter(sqlCommand, "GroupBuyId", DbType.Int32, DBNull.Value);
                this.database.AddInParameter(sqlCommand, "NeedPrice", DbType.Currency, DBNull.Value);
                this.database.AddInParameter(sqlCommand, "GroupBuyStatus", DbType.Int32, DBNull.Value);
            }

            // Success means the reported affected-row count is exactly 1. Any other count,
            // including 0 or a count that covers more than one row, returns false. dbTran is
            // passed straight through without a null check, unlike the methods below.
            return database.ExecuteNonQuery(sqlCommand, dbTran) == 1;
            

        }

        /// <summary>
        /// 保存订单的商品
        /// </summary>
        /// <param name="orderId">订单号</param>
        /// <param name="lineItemInfos">商品集合</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool AddOrderLineItems(string orderId, IList<LineItemInfo> lineItemInfos, DbTransaction dbTran)
        {
            // A null or empty list returns false, so callers see "nothing to save" as a failure,
            // not as success.
            if (lineItemInfos == null || lineItemInfos.Count == 0)
            {
                return false;
            }
            // The command text is a placeholder; the built INSERT batch replaces it before each
            // execution.
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            // One @OrderId parameter is shared by every INSERT in a batch instead of being
            // repeated for each row.
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
            // ifCount is the item's position within the current batch and becomes the parameter
            // suffix. For example, the third item of a batch uses @ProductId2, @SKU2 and so on.
            int ifCount = 0;
            StringBuilder sql = new StringBuilder();

            foreach (LineItemInfo lineItemInfo in lineItemInfos)
            {
                string lineNo = ifCount.ToString();
                //做批量插入
                sql.AppendFormat("INSERT INTO Lanvoza_OrderItems(OrderId, ProductId, SKU, Quantity, ShipmentQuantity, CostPrice, ListPrice,",new object[0]).Append("AdjustedPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription, ItemAttribute, ThumbnailsUrl, Remark, Weight,Deduct) VALUES(@OrderId").Append(",@ProductId").Append(lineNo).Append(",@SKU").Append(lineNo).Append(",@Quantity").Append(lineNo).Append(",@ShipmentQuantity").Append(lineNo).Append(",@CostPrice").Append(lineNo).Append(",@ListPrice").Append(lineNo).Append(",@AdjustedPrice").Append(lineNo).Append(",@ItemListPrice").Append(lineNo).Append(",@ItemAdjustedPrice").Append(lineNo).Append(",@ItemDescription").Append(lineNo).Append(",@ItemAttribute").Append(lineNo).Append(",@ThumbnailsUrl").Append(lineNo).Append(",@Remark").Append(lineNo).Append(",@Weight").Append(lineNo).Append(",@Deduct").Append(lineNo).Append(");");
                // Each item adds 15 suffixed parameters, and their names must match the
                // placeholders just appended to sql.
                this.database.AddInParameter(sqlCommand, "ProductId" + lineNo, DbType.Int32, lineItemInfo.ProductId);
                this.database.AddInParameter(sqlCommand, "SKU" + lineNo, DbType.String, lineItemInfo.SKU);                
                this.database.AddInParameter(sqlCommand, "Quantity" + lineNo, DbType.Int32, lineItemInfo.Quantity);
                this.database.AddInParameter(sqlCommand, "ShipmentQuantity" + lineNo, DbType.Int32, lineItemInfo.ShipmentQuantity);

                this.database.AddInParameter(sqlCommand, "CostPrice" + lineNo, DbType.Currency, lineItemInfo.ItemCostPrice);
                // ListPrice and ItemListPrice both take lineItemInfo.ItemListPrice, and
                // AdjustedPrice and ItemAdjustedPrice both take ItemAdjustedPrice; CostPrice comes
                // from ItemCostPrice.
                this.database.AddInParameter(sqlCommand, "ListPrice" + lineNo, DbType.Currency, lineItemInfo.ItemListPrice);
                this.database.AddInParameter(sqlCommand, "AdjustedPrice" + lineNo, DbType.Currency, lineItemInfo.ItemAdjustedPrice);
                this.database.AddInParameter(sqlCommand, "ItemListPrice" + lineNo, DbType.Currency, lineItemInfo.ItemListPrice);
                this.database.AddInParameter(sqlCommand, "ItemAdjustedPrice" + lineNo, DbType.Currency, lineItemInfo.ItemAdjustedPrice);
                this.database.AddInParameter(sqlCommand, "ItemDescription" + lineNo, DbType.String, lineItemInfo.ItemDescription);
                this.database.AddInParameter(sqlCommand, "ItemAttribute" + lineNo, DbType.String, lineItemInfo.ItemAttribute);
                this.database.AddInParameter(sqlCommand, "ThumbnailsUrl" + lineNo, DbType.String, lineItemInfo.ThumbnailsUrl);
                this.database.AddInParameter(sqlCommand, "Remark" + lineNo, DbType.String, lineItemInfo.Remark);
                this.database.AddInParameter(sqlCommand, "Weight" + lineNo, DbType.Int32, lineItemInfo.ItemWeight);
                // Deduct is typed Decimal, while the other money columns use Currency.
                this.database.AddInParameter(sqlCommand, "Deduct" + lineNo, DbType.Decimal, lineItemInfo.Deduct);

                // After every 50 items the batch runs. A batch then carries 1 + 50 × 15 = 751
                // parameters, under SQL Server's 2100-parameter limit per command. For example,
                // 120 items run as batches of 50, 50 and 20.
                ifCount++;
                if (ifCount == 50)
                {
                    sqlCommand.CommandText = sql.ToString();
                    int intTemp = 0;
                    // With no transaction the batch commits on its own, so rows from earlier
                    // batches stay even if a later batch fails.
                    if (dbTran != null)
                        intTemp = database.ExecuteNonQuery(sqlCommand, dbTran);
                    else
                        intTemp = database.ExecuteNonQuery(sqlCommand);
                    // A full batch that reports zero or fewer affected rows stops the loop and
                    // returns false; rows from earlier batches are not undone here.
                    if (intTemp <= 0)
                    {
                        return false;
                    }
                    // Clearing the parameters also removes @OrderId, so it is added again, and
                    // ifCount goes back to 0 so the suffixes restart and match the new parameter
                    // set.
                    sql.Remove(0, sql.Length);
                    sqlCommand.Parameters.Clear();
                    this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
                    ifCount = 0;
                }
            }
            // This runs only the leftover batch. If the item count is an exact multiple of 50,
            // such as 100, sql is empty here and the method returns true without a further call.
            if (sql.ToString().Length > 0)
            {
                // The final batch succeeds if any row is reported, not only when every row in it
                // was inserted.
                sqlCommand.CommandText = sql.ToString();
                if (dbTran != null)
                    return database.ExecuteNonQuery(sqlCommand, dbTran) > 0;
                else
                    return database.ExecuteNonQuery(sqlCommand) > 0;
            }
            // This is reached only when every batch ran inside the loop with a positive row count.
            return true;
        }

        /// <summary>
        /// 保存订单的赠品
        /// </summary>
        /// <param name="orderId">订单号</param>
        /// <param name="orderGifts">赠品集合</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool AddOrderGifts(string orderId, IList<OrderGiftInfo> orderGifts,DbTransaction dbTran)
        {
            // A null or empty gift list returns false, like the line-item method.
            if (orderGifts == null || orderGifts.Count == 0)
            {
                return false;
            }
            // The placeholder text is replaced by the built INSERT statements before execution.
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
            // There is no 50-item batching here: all gifts go into one command with 1 + 5n
            // parameters, the suffix running from 0 to n−1.
            int ifcount =  0;
            StringBuilder sql = new StringBuilder();
            foreach (OrderGiftInfo orderGift in orderGifts)
            {
                // The INSERT statements are appended back to back into one batch, each with the
                // shared @OrderId and suffixed gift parameters.
                sql.Append("INSERT INTO Lanvoza_OrderGifts (OrderId, GiftId, GiftName, CostPrice, AdjustedPrice, Weight)" )
                 .Append("VALUES (@OrderId, @GiftId").Append(ifcount).Append(", @GiftName").Append(ifcount).Append(", @CostPrice").Append(ifcount).Append(", @AdjustedPrice").Append(ifcount).Append(", @Weight").Append(ifcount).Append(")");
                // The parameter names here must match the suffixed placeholders in the statement
                // appended above.
                this.database.AddInParameter(sqlCommand, "GiftId" + ifcount, DbType.Int32, orderGift.GiftId);
                this.database.AddInParameter(sqlCommand, "GiftName" + ifcount, DbType.String, orderGift.GiftName);                               
                this.database.AddInParameter(sqlCommand, "CostPrice" + ifcount, DbType.Currency, orderGift.CostPrice);
                this.database.AddInParameter(sqlCommand, "AdjustedPrice" + ifcount, DbType.Currency, orderGift.AdjustedPrice);
                this.database.AddInParameter(sqlCommand, "Weight" + ifcount, DbType.Int32, orderGift.Weight);
                ifcount++;
            }
            // The whole gift list runs in one call; without a transaction, the batch is not
            // wrapped in one by this method.
            sqlCommand.CommandText = sql.ToString();
            if (dbTran != null)
                return database.ExecuteNonQuery(sqlCommand, dbTran) > 0;
            else
                return database.ExecuteNonQuery(sqlCommand) > 0;
        }

        /// <summary>
        /// 保存订单的属性
        /// </summary>
        /// <param name="orderId">订单号</param>
        /// <param name="orderOptions">属性集合</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool AddOrderOptions(string orderId, IList<OrderOptionInfo> orderOptions, DbTransaction dbTran)
        {
            // A null or empty option list returns false.
            if (orderOptions == null || orderOptions.Count == 0)
            {
                return false;
            }
            // The placeholder command text is replaced once all option INSERTs are built.
            DbCommand sqlCommand = this.database.GetSqlStringCommand(" ");
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
            // Every option adds 7 suffixed parameters to one command, so n options give 1 + 7n
            // parameters with no batching.
            int ifcount = 0;
            StringBuilder sql = new StringBuilder();
            foreach (OrderOptionInfo orderOption in orderOptions)
            {
                // Each option becomes one INSERT into Lanvoza_OrderOptions and shares the single
                // @OrderId parameter.
                sql.Append("INSERT INTO Lanvoza_OrderOptions (OrderId, LookupListId, LookupItemId, ListDescription, ItemDescription, AdjustedPrice, CustomerTitle, CustomerDescription)")
                    .Append(" VALUES (@OrderId, @LookupListId").Append(ifcount).Append(", @LookupItemId").Append(ifcount).Append(", @ListDescription").Append(ifcount).Append(", @ItemDescription").Append(ifcount).Append(", @AdjustedPrice").Append(ifcount).Append(", @CustomerTitle").Append(ifcount).Append(", @CustomerDescription").Append(ifcount).Append(")");

                this.database.AddInParameter(sqlCommand, "LookupListId" + ifcount, DbType.Int32, orderOption.LookupListId);
                this.database.AddInParameter(sqlCommand, "LookupItemId" + ifcount, DbType.Int32, orderOption.LookupItemId);
                this.database.AddInParameter(sqlCommand, "ListDescription" + ifcount, DbType.String, orderOption.ListDescription);
                this.database.AddInParameter(sqlCommand, "ItemDescription" + ifcount, DbType.String, orderOption.ItemDescription);
                this.database.AddInParameter(sqlCommand, "AdjustedPrice" + ifcount, DbType.Currency, orderOption.AdjustedPrice);
                this.database.AddInParameter(sqlCommand, "CustomerTitle" + ifcount, DbType.String, orderOption.CustomerTitle);
                this.database.AddInParameter(sqlCommand, "CustomerDescription" + ifcount, DbType.String, orderOption.CustomerDescription);

                ifcount++;

            }

            // The result is true if the batch reports any affected row.
            sqlCommand.CommandText = sql.ToString();
            if (dbTran != null)
                return database.ExecuteNonQuery(sqlCommand, dbTran) > 0;
            else
                return database.ExecuteNonQuery(sqlCommand) > 0;
        }

        /// <summary>
        /// 新增优惠券使用记录
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="couponCode">优惠券码</param>
        /// <param name="useDate">使用时间</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool AddCouponUseRecord(int userId, string couponCode, System.DateTime useDate, DbTransaction dbTran)
        {
            // Each call writes one claim row linking the user to the coupon code and the time it
            // was used.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_ClaimedCoupons (UserId, ClaimCode, DateClaimed) VALUES(@UserId, @ClaimCode, @DateClaimed)");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, userId);
            this.database.AddInParameter(sqlCommand, "ClaimCode", DbType.String, couponCode);
            this.database.AddInParameter(sqlCommand, "DateClaimed", DbType.DateTime, useDate);
            // Success requires exactly one inserted row, whether or not a transaction is given.
            if (dbTran != null)
                return database.ExecuteNonQuery(sqlCommand, dbTran) == 1;
            else
                return database.ExecuteNonQuery(sqlCommand) == 1;
        }

        /// <summary>
        /// Builds the current user's cart in two steps: read the raw cart rows here, then let
        /// LoadCartProduct and LoadCartGift fetch full details.
        /// </summary>
        public override ShoppingCartInfo GetShoppingCart()
        {
            // Two result sets in one call: product rows (ItemType 0) newest first by LineItemId,
            // then gift rows (ItemType 1) oldest first.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("SELECT * FROM Lanvoza_ShoppingCarts WHERE UserId = @UserId AND ItemType = 0 ORDER BY LineItemId DESC;SELECT * FROM Lanvoza_ShoppingCarts WHERE UserId = @UserId AND ItemType = 1 ORDER BY LineItemId ASC");
            // The cart is always scoped to the user in HiContext.Current, so this depends on a
            // current user being set.
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, Lanvoza.SystemServices.HiContext.Current.User.UserId);

            // An empty cart is returned as a ShoppingCartInfo with no line items, never as null.
            ShoppingCartInfo shoppingCart = new ShoppingCartInfo();
            using (IDataReader reader = database.ExecuteReader(sqlCommand))
            {
                // SKUs build up as a comma-terminated list, for example "A1,B2,"; LoadCartProduct
                // strips the trailing comma.
                StringBuilder productSKUString = new StringBuilder();
                // The three dictionaries are keyed by the SKU value read from the row.
                // Dictionary.Add throws on a duplicate key, so two product rows with the same SKU
                // for one user would raise an exception.
                Dictionary<object, int> productItemIdList = new Dictionary<object, int>();
                Dictionary<object, int> productItemQuantityList = new Dictionary<object, int>();
                Dictionary<object, string> productItemAttributeFillList = new Dictionary<object, string>();

                // 读取购物车的产品
                while (reader.Read())
                {
                    productSKUString.AppendFormat("{0},", reader["SKU"]);

                    productItemIdList.Add(reader["SKU"], int.Parse(reader["LineItemId"].ToString()));
                    productItemQuantityList.Add(reader["SKU"], int.Parse(reader["Quantity"].ToString()));
                    // A NULL Attributes column becomes an empty string, so every SKU key has a
                    // non-null attribute entry.
                    productItemAttributeFillList.Add(reader["SKU"], reader["Attributes"] == DBNull.Value ? string.Empty : reader["Attributes"].ToString());
                }

                // Products are loaded while the first result set is still current, before the
                // reader moves on to the gift rows.
                this.LoadCartProduct(shoppingCart, productItemIdList, productItemQuantityList, productItemAttributeFillList, productSKUString.ToString());

                // 读取购物车的赠品
                if (reader.NextResult())
                {
                    StringBuilder giftIdString = new StringBuilder();
                    Dictionary<int, int> giftItemIdList = new Dictionary<int, int>();
                    Dictionary<int, int> giftItemQuantityList = new Dictionary<int, int>();

                    while (reader.Read())
                    {
                        giftIdString.AppendFormat("{0},", reader["SKU"]);

                        // For gift rows the SKU column holds a numeric gift id. It is parsed with
                        // int.Parse, which throws if the value is not an integer, and the parsed
                        // id is the key LoadCartGift looks up.
                        giftItemIdList.Add(int.Parse(reader["SKU"].ToString()), int.Parse(reader["LineItemId"].ToString()));
                        giftItemQuantityList.Add(int.Parse(reader["SKU"].ToString()), int.Parse(reader["Quantity"].ToString()));
                    }

                    // Gift details are fetched only when the second result set exists.
                    this.LoadCartGift(shoppingCart, giftItemIdList, giftItemQuantityList, giftIdString.ToString());
                }
            }
            return shoppingCart;
        }

        public override int AddLineItem(ShoppingCartItemInfo lineItem)
        {
            // The stored procedure decides whether to insert a new cart row or change an existing
            // one; this method only passes the values and reads back its return value.
            DbCommand sqlCommand = database.GetStoredProcCommand("sp_ShoppingCart_AddLineItem");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, Lanvoza.SystemServices.HiContext.Current.User.UserId);
            this.database.AddInParameter(sqlCommand, "Quantity", DbType.Int32, lineItem.Quantity);
            // Products send their Identity cast straight to string, which throws if it is not one.
            // Gifts convert Identity to int and then to text, so a gift identity of 7 is stored as
            // "7".
            this.database.AddInParameter(sqlCommand, "SKU", DbType.String, lineItem.ItemType == CartItemType.Product ? (string)lineItem.Identity : Convert.ToInt32(lineItem.Identity).ToString());
            this.database.AddInParameter(sqlCommand, "ItemType", DbType.Int32, (int)lineItem.ItemType);
            this.database.AddInParameter(sqlCommand, "Attributes", DbType.String, lineItem.AttributeFill);


            // The procedure's return value is bound as LineItemId; it can only be read after the
            // command has run.
            this.database.AddParameter(sqlCommand, "LineItemId", DbType.Int32, ParameterDirection.ReturnValue, string.Empty, DataRowVersion.Default, null);
            database.ExecuteNonQuery(sqlCommand);

            // The return value is unboxed to int; the caller gets the cart line id the procedure
            // returned.
            return (int)database.GetParameterValue(sqlCommand, "LineItemId");
        }


        public override  void RemoveLineItem(int lineItemId)
        {
            // Filtering on both UserId and LineItemId means a line id that belongs to another user
            // matches no row and nothing is deleted.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ShoppingCarts WHERE UserId = @UserId AND LineItemId = @LineItemId");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, Lanvoza.SystemServices.HiContext.Current.User.UserId);
            this.database.AddInParameter(sqlCommand, "LineItemId", DbType.Int32, lineItemId);
            this.database.ExecuteNonQuery(sqlCommand);
        }

        public override  void UpdateLineItemQuantity(int lineItemId, int quantity)
        {
            // A quantity of zero deletes the line instead of storing 0. Negative values are not
            // caught and are written as given.
            if (quantity == 0)
            {
                this.RemoveLineItem(lineItemId);
                return;
            }
            // The update is also limited to the current user's row with that LineItemId.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_ShoppingCarts SET Quantity = @Quantity WHERE UserId = @UserId AND LineItemId = @LineItemId");
            this.database.AddInParameter(sqlCommand, "Quantity", DbType.Int32, quantity);
            this.database.AddInParameter(sqlCommand, "LineItemId", DbType.Int32, lineItemId);
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, Lanvoza.SystemServices.HiContext.Current.User.UserId);
            this.database.ExecuteNonQuery(sqlCommand);
        }

        public override void ClearShoppingCart()
        {
            // Deletes every row for the current user, both products and gifts.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_ShoppingCarts WHERE UserId = @UserId");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, Lanvoza.SystemServices.HiContext.Current.User.UserId);
            this.database.ExecuteNonQuery(sqlCommand);
        }

        public override void LoadCartProduct(
            ShoppingCartInfo shoppingCart,
            Dictionary<object, int> productItemIdList,
            Dictionary<object, int> productItemQuantityList,
            Dictionary<object, string> productItemAttributeFillList,
            string productSKUString)
        {
            // An empty SKU list returns at once without a database call, leaving the cart
            // unchanged.
            if (string.IsNullOrEmpty(productSKUString)) return;
            DbCommand sqlCommand = this.database.GetStoredProcCommand("sp_cd_ShoppingCartProducts_Get");
            this.database.AddInParameter(sqlCommand, "UserId", DbType.Int32, Lanvoza.SystemServices.HiContext.Current.User.UserId);
            // The trailing comma is removed before the list goes to the procedure, so "A1,B2,"
            // becomes "A1,B2".
            this.database.AddInParameter(sqlCommand, "Skus", DbType.String, productSKUString.Remove(productSKUString.Length - 1, 1));
            using (IDataReader reader = database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    // item.Identity must equal the SKU key taken from the cart rows. The indexers
                    // below throw KeyNotFoundException if the procedure returns a SKU that is not
                    // in them.
                    ShoppingCartItemInfo item = PopulateProductItemFromDataReader(reader);

                    item.CartItemId = productItemIdList[item.Identity];
                    item.Quantity = productItemQuantityList[item.Identity];
                    // The attribute text comes from the cart row, not from the product data the
                    // procedure returns.
                    item.AttributeFill = productItemAttributeFillList[item.Identity];

                    // Products are appended in the procedure's row order, which need not match the
                    // cart's LineItemId order.
                    shoppingCart.LineItems.Add(item);
                }
            }
        }

        public override void LoadCartGift(ShoppingCartInfo shoppingCart, Dictionary<int, int> giftItemIdList, Dictionary<int, int> giftItemQuantityList, string giftIdString)
        {
            // No gift ids means there is nothing to look up.
            if (string.IsNullOrEmpty(giftIdString)) return;
            DbCommand sqlCommand = this.database.GetStoredProcCommand("sp_cd_ShoppingCartGifts_Get");
            // The gift id list is sent without its trailing comma, for example "3,7" from "3,7,".
            this.database.AddInParameter(sqlCommand, "GiftIdList", DbType.String, giftIdString.Remove(giftIdString.Length - 1, 1));
            using (IDataReader reader = database.ExecuteReader(sqlCommand))
            {
                while (reader.Read())
                {
                    ShoppingCartItemInfo item = PopulateGiftItemFromDataReader(reader);

                    // Gift rows are matched on item.ItemId against the integer ids parsed in
                    // GetShoppingCart; an id that is not present throws.
                    item.CartItemId = giftItemIdList[item.ItemId];
                    item.Quantity = giftItemQuantityList[item.ItemId];

                    shoppingCart.LineItems.Add(item);
                }
            }
        }

        /// <summary>
        /// 获取商品及其SKU查询数据集
        /// </summary>
        /// <param name="productId">产品编号</param>
        /// <param name="skuOptions">Sku组合字符串</param>
        public override System.Data.DataTable GetProductAndSku(int productId, string skuOptions)
        {
            // dt stays null only if reading or converting throws, and in that case the exception
            // propagates instead of a value being returned.
            DataTable dt = null;
            // Matches one exact AttributeValues string for the product. ISNULL turns a SKU with no
            // price into a SKUPrice of 0.
            DbCommand dbCmd = database.GetSqlStringCommand("SELECT s.SKU, s.ProductId, s.Stock, ISNULL(s.Price, 0) AS SKUPrice, p.UpSelling, p.MinQuantity, p.QuantityLimit FROM Lanvoza_SKUs s INNER JOIN Lanvoza_Products p ON s.ProductId = p.ProductId WHERE p.ProductId = @ProductId AND s.AttributeValues = @AttributeValues");
            database.AddInParameter(dbCmd, "ProductId", DbType.Int32, productId);
            database.AddInParameter(dbCmd, "AttributeValues", DbType.String, skuOptions);
            using (IDataReader reader = database.ExecuteReader(dbCmd))
            {
                // The reader is fully copied into a DataTable inside the using block, so the
                // connection's reader is closed before the table is returned.
                dt = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;
        }

        /// <summary>
        /// 根据sku查询商品及其对应的sku
        /// </summary>
        /// <param name="skus">sku集合</param>
        public override DataTable GetProductListBySkus(String skus)
        {
            DataTable dt = null;
            // The skus string goes to the procedure unchanged; its expected format is whatever
            // sp_cd_ProductSkus_GetBySkus parses.
            DbCommand dbCmd = database.GetStoredProcCommand("sp_cd_ProductSkus_GetBySkus");
            database.AddInParameter(dbCmd, "Skus", DbType.String, skus);
            using (IDataReader reader = database.ExecuteReader(dbCmd))
            {
                // The result set is copied into a DataTable so the reader can be disposed before
                // returning.
                dt = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;
        }

        /// <summary>
        /// 获取商品及其SKU查询数据集
        /// </summary>
        /// <param name="productId">产品编号</param>
        public override DataTable GetProductAndSku(int productId)
        {
            DataTable dt = null;
            // Unlike the overload taking skuOptions, this returns every SKU of the product with
            // its attribute names, values and the product thumbnail; a product with no SKUs gives
            // an empty table because of the inner join.
            DbCommand dbCmd = database.GetSqlStringCommand("SELECT s.SKU, s.AttributeNames, s.AttributeValues, s.ProductId, s.Stock, ISNULL(s.Price, 0) AS SKUPrice, p.UpSelling, p.MinQuantity, p.QuantityLimit, p.ThumbnailsUrl FROM Lanvoza_SKUs s INNER JOIN Lanvoza_Products p ON s.ProductId = p.ProductId WHERE p.ProductId = @ProductId");
            database.AddInParameter(dbCmd, "ProductId", DbType.Int32, productId);
            using (IDataReader reader = database.ExecuteReader(dbCmd))
            {
                // The rows are materialised into a DataTable before the reader is disposed.
                dt = DataHelper.ConverDataReaderToDataTable(reader);
            }
            return dt;
        }
    }
}
