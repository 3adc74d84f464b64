/*
 * Writes order edits to SQL Server through Enterprise Library. New orders and coupon use records
 * go through the shopping provider; line items, gifts, options, stock and order totals are written
 * here. Every write except SaveCouponInfo goes through the private ExecuteNonQuery helper. With
 * that helper, one caller transaction can cover a whole edit, or each command can commit alone
 * when the transaction is null. Totals are never summed from stored rows; UpdateOrderInfo and
 * SaveCouponInfo take them from OrderInfo's own calculation methods. So the order object must
 * reflect an edit before those two run.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Shopping.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Lanvoza.SalesManagement.Data
{
    /// <summary>
    /// 订单创建和修改的Sql数据提供者类；带 DbTransaction 的方法在调用方的事务中执行，事务为 null 时单独执行。
    /// </summary>
    public class SqlOrderProcessorDataProvider : OrderProcessorDataProvider
    {
        /// <summary>
        /// Created from the default Enterprise Library database configuration when the provider is
        /// constructed. Every command built in this class runs against it.
        /// </summary>
        private Database database = DatabaseFactory.CreateDatabase();

        /// <summary>
        /// 前台购物的数据提供者：新订单和优惠券使用记录都由它写入
        /// </summary>
        private SqlShoppingDataProvider shoppingProvider = new SqlShoppingDataProvider();

        /// <summary>
        /// Given a transaction, the command runs on that transaction's connection and commits or
        /// rolls back with it. Without one, Enterprise Library opens a connection for this single
        /// command. A multi-row method such as AddLineItemToOrder then commits each row separately.
        /// </summary>
        private int ExecuteNonQuery(DbCommand sqlCommand, DbTransaction dbTran)
        {
            if (dbTran != null)
                return this.database.ExecuteNonQuery(sqlCommand, dbTran);
            else
                return this.database.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// 写入订单（sp_cd_CreateOrder），与前台下单写入的相同；事务为 null 时在自己的事务中单独执行。
        /// </summary>
        public override bool CreateOrder(OrderInfo orderInfo, DbTransaction dbTran)
        {
            // Inside a caller's transaction the write joins it, and committing stays the caller's
            // job.
            if (dbTran != null)
            {
                return this.shoppingProvider.CreatOrder(orderInfo, dbTran);
            }
            // Without a caller transaction, the order write gets a transaction of its own on a
            // fresh connection. If CreatOrder throws, Commit is never reached, and disposing the
            // transaction rolls back whatever it had written.
            using (DbConnection connection = this.database.CreateConnection())
            {
                connection.Open();
                using (DbTransaction ownTran = connection.BeginTransaction())
                {
                    bool created = this.shoppingProvider.CreatOrder(orderInfo, ownTran);
                    // Commit runs after CreatOrder returns, whatever flag it returned.
                    ownTran.Commit();
                    return created;
                }
            }
        }

        /// <summary>
        /// 按订单中各商品的购买数量扣减SKU库存
        /// </summary>
        public override void UpdateStock(OrderInfo order, DbTransaction dbTran)
        {
            // The command and its parameters are built once and only their values change for each
            // line item. The WHERE skips rows whose Stock is NULL, so SKUs without tracked stock
            // stay NULL. Example: Stock 10 and Quantity 3 leaves 7.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_SKUs SET Stock = Stock - @Quantity WHERE SKU = @SKU AND Stock IS NOT NULL");
            this.database.AddInParameter(sqlCommand, "Quantity", DbType.Int32);
            this.database.AddInParameter(sqlCommand, "SKU", DbType.String);
            foreach (LineItemInfo item in order.LineItems)
            {
                this.database.SetParameterValue(sqlCommand, "Quantity", item.Quantity);
                this.database.SetParameterValue(sqlCommand, "SKU", item.SKU);
                // The affected-row count is ignored. A SKU with no row changes nothing and raises
                // no error.
                this.ExecuteNonQuery(sqlCommand, dbTran);
            }
        }

        /// <summary>
        /// Forwards everything, including a null or non-null transaction, to the shopping provider
        /// unchanged.
        /// </summary>
        public override bool AddCouponUseRecord(int userId, string couponCode, DateTime useDate, DbTransaction dbTran)
        {
            return this.shoppingProvider.AddCouponUseRecord(userId, couponCode, useDate, dbTran);
        }

        /// <summary>
        /// 逐条写入订单商品，返回写入的行数
        /// </summary>
        public override int AddLineItemToOrder(string orderId, IList<LineItemInfo> lineItemInfos, DbTransaction dbTran)
        {
            // Null or empty input returns 0 without touching the database.
            if (lineItemInfos == null || lineItemInfos.Count == 0)
            {
                return 0;
            }
            int count = 0;
            foreach (LineItemInfo lineItemInfo in lineItemInfos)
            {
                // A new command is built for each item because the parameters are added with their
                // values rather than reset.
                DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderItems(OrderId, ProductId, SKU, Quantity, ShipmentQuantity, CostPrice, ListPrice, AdjustedPrice, ItemListPrice, ItemAdjustedPrice, ItemDescription, ItemAttribute, ThumbnailsUrl, Remark, Weight, Deduct, Points)"
                    + " VALUES(@OrderId, @ProductId, @SKU, @Quantity, @ShipmentQuantity, @CostPrice, @ListPrice, @AdjustedPrice, @ItemListPrice, @ItemAdjustedPrice, @ItemDescription, @ItemAttribute, @ThumbnailsUrl, @Remark, @Weight, @Deduct, @Points)");
                this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
                this.database.AddInParameter(sqlCommand, "ProductId", DbType.Int32, lineItemInfo.ProductId);
                this.database.AddInParameter(sqlCommand, "SKU", DbType.String, lineItemInfo.SKU);
                this.database.AddInParameter(sqlCommand, "Quantity", DbType.Int32, lineItemInfo.Quantity);
                this.database.AddInParameter(sqlCommand, "ShipmentQuantity", DbType.Int32, lineItemInfo.ShipmentQuantity);
                this.database.AddInParameter(sqlCommand, "CostPrice", DbType.Currency, lineItemInfo.ItemCostPrice);
                // ListPrice and ItemListPrice both take ItemListPrice, and AdjustedPrice and
                // ItemAdjustedPrice both take ItemAdjustedPrice, so each pair of columns starts
                // out equal.
                this.database.AddInParameter(sqlCommand, "ListPrice", DbType.Currency, lineItemInfo.ItemListPrice);
                this.database.AddInParameter(sqlCommand, "AdjustedPrice", DbType.Currency, lineItemInfo.ItemAdjustedPrice);
                this.database.AddInParameter(sqlCommand, "ItemListPrice", DbType.Currency, lineItemInfo.ItemListPrice);
                this.database.AddInParameter(sqlCommand, "ItemAdjustedPrice", DbType.Currency, lineItemInfo.ItemAdjustedPrice);
                this.database.AddInParameter(sqlCommand, "ItemDescription", DbType.String, lineItemInfo.ItemDescription);
                this.database.AddInParameter(sqlCommand, "ItemAttribute", DbType.String, lineItemInfo.ItemAttribute);
                this.database.AddInParameter(sqlCommand, "ThumbnailsUrl", DbType.String, lineItemInfo.ThumbnailsUrl);
                this.database.AddInParameter(sqlCommand, "Remark", DbType.String, lineItemInfo.Remark);
                this.database.AddInParameter(sqlCommand, "Weight", DbType.Int32, lineItemInfo.ItemWeight);
                // The cast to object lets both branches of the conditional share one type. A null
                // Deduct stores a database NULL rather than 0.
                this.database.AddInParameter(sqlCommand, "Deduct", DbType.Currency, lineItemInfo.Deduct.HasValue ? (object)lineItemInfo.Deduct.Value : DBNull.Value);
                this.database.AddInParameter(sqlCommand, "Points", DbType.Int32, lineItemInfo.Points);
                // Each insert adds one row, so three items give 3. If an insert throws inside a
                // caller's transaction, the earlier rows stay pending in that transaction for the
                // caller to roll back.
                count += this.ExecuteNonQuery(sqlCommand, dbTran);
            }
            return count;
        }

        /// <summary>
        /// 逐条写入订单赠品，返回写入的行数
        /// </summary>
        public override int AddGiftToOrder(string orderId, IList<OrderGiftInfo> orderGifts, DbTransaction dbTran)
        {
            // Null or empty input returns 0 without touching the database. Otherwise each gift
            // gets its own insert, as with line items.
            if (orderGifts == null || orderGifts.Count == 0)
            {
                return 0;
            }
            int count = 0;
            foreach (OrderGiftInfo orderGift in orderGifts)
            {
                DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderGifts (OrderId, GiftId, GiftName, CostPrice, AdjustedPrice, Weight) VALUES (@OrderId, @GiftId, @GiftName, @CostPrice, @AdjustedPrice, @Weight)");
                this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
                this.database.AddInParameter(sqlCommand, "GiftId", DbType.Int32, orderGift.GiftId);
                this.database.AddInParameter(sqlCommand, "GiftName", DbType.String, orderGift.GiftName);
                this.database.AddInParameter(sqlCommand, "CostPrice", DbType.Currency, orderGift.CostPrice);
                this.database.AddInParameter(sqlCommand, "AdjustedPrice", DbType.Currency, orderGift.AdjustedPrice);
                this.database.AddInParameter(sqlCommand, "Weight", DbType.Int32, orderGift.Weight);
                // The sum counts the rows written. Three gifts give 3.
                count += this.ExecuteNonQuery(sqlCommand, dbTran);
            }
            return count;
        }

        public override bool RemoveLineItem(long lineItemId, DbTransaction dbTran)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_OrderItems WHERE ItemId = @ItemId");
            this.database.AddInParameter(sqlCommand, "ItemId", DbType.Int64, lineItemId);
            // Returns true only when exactly one row is deleted. An unknown ItemId gives false
            // rather than an exception.
            return this.ExecuteNonQuery(sqlCommand, dbTran) == 1;
        }

        public override bool UpdateLineItemQuantity(long lineItemId, int quantity, int shipmentQuantity, string remark, DbTransaction dbTran)
        {
            // Changes only quantity, shipment quantity and remark. Prices and the order row's
            // totals stay as stored until UpdateOrderInfo saves them from the order object.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_OrderItems SET Quantity = @Quantity, ShipmentQuantity = @ShipmentQuantity, Remark = @Remark WHERE ItemId = @ItemId");
            this.database.AddInParameter(sqlCommand, "Quantity", DbType.Int32, quantity);
            this.database.AddInParameter(sqlCommand, "ShipmentQuantity", DbType.Int32, shipmentQuantity);
            this.database.AddInParameter(sqlCommand, "Remark", DbType.String, remark);
            this.database.AddInParameter(sqlCommand, "ItemId", DbType.Int64, lineItemId);
            return this.ExecuteNonQuery(sqlCommand, dbTran) == 1;
        }

        /// <summary>
        /// 保存修改后的订单：收货、配送、支付信息以及按订单重新计算的金额、利润和积分
        /// </summary>
        public override bool UpdateOrderInfo(OrderInfo order, DbTransaction dbTran)
        {
            // Rewrites every listed column from the object, so unchanged fields are written back
            // with their current values. Coupon columns are not touched here; SaveCouponInfo
            // writes them.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET Remark = @Remark, ShipTo = @ShipTo, RegionId = @RegionId, ShippingRegion = @ShippingRegion, Address = @Address, ZipCode = @ZipCode, TelPhone = @TelPhone, CellPhone = @CellPhone,"
                + " ShippingModeId = @ShippingModeId, ModeName = @ModeName, Freight = @Freight, AdjustedFreight = @AdjustedFreight, Weight = @Weight, PaymentTypeId = @PaymentTypeId, PaymentType = @PaymentType, PayCharge = @PayCharge, AdjustedPayCharge = @AdjustedPayCharge,"
                + " AdjustedDiscount = @AdjustedDiscount, Amount = @Amount, OrderTotal = @OrderTotal, OrderProfit = @OrderProfit, CostPrice = @CostPrice, OptionPrice = @OptionPrice, OrderPoint = @OrderPoint WHERE OrderId = @OrderId");
            this.database.AddInParameter(sqlCommand, "Remark", DbType.String, order.Remark);
            this.database.AddInParameter(sqlCommand, "ShipTo", DbType.String, order.ShipTo);
            this.database.AddInParameter(sqlCommand, "RegionId", DbType.Int32, order.RegionId);
            this.database.AddInParameter(sqlCommand, "ShippingRegion", DbType.String, order.ShippingRegion);
            this.database.AddInParameter(sqlCommand, "Address", DbType.String, order.Address);
            this.database.AddInParameter(sqlCommand, "ZipCode", DbType.String, order.ZipCode);
            this.database.AddInParameter(sqlCommand, "TelPhone", DbType.String, order.TelPhone);
            this.database.AddInParameter(sqlCommand, "CellPhone", DbType.String, order.CellPhone);
            this.database.AddInParameter(sqlCommand, "ShippingModeId", DbType.Int32, order.ShippingModeId);
            this.database.AddInParameter(sqlCommand, "ModeName", DbType.String, order.ModeName);
            this.database.AddInParameter(sqlCommand, "Freight", DbType.Currency, order.Freight);
            this.database.AddInParameter(sqlCommand, "AdjustedFreight", DbType.Currency, order.AdjustedFreight);
            this.database.AddInParameter(sqlCommand, "Weight", DbType.Int32, order.Weight);
            this.database.AddInParameter(sqlCommand, "PaymentTypeId", DbType.Int32, order.PaymentTypeId);
            this.database.AddInParameter(sqlCommand, "PaymentType", DbType.String, order.PaymentType);
            this.database.AddInParameter(sqlCommand, "PayCharge", DbType.Currency, order.PayCharge);
            this.database.AddInParameter(sqlCommand, "AdjustedPayCharge", DbType.Currency, order.AdjustedPayCharge);
            this.database.AddInParameter(sqlCommand, "AdjustedDiscount", DbType.Currency, order.AdjustedDiscount);
            // Amount, OrderTotal, OrderProfit, CostPrice and OptionPrice are calculated by
            // OrderInfo at this moment. The stored values are therefore a snapshot of the object's
            // line items, gifts and options, not of the rows already in the item tables.
            this.database.AddInParameter(sqlCommand, "Amount", DbType.Currency, order.GetAmount());
            this.database.AddInParameter(sqlCommand, "OrderTotal", DbType.Currency, order.GetTotal());
            this.database.AddInParameter(sqlCommand, "OrderProfit", DbType.Currency, order.GetProfit());
            this.database.AddInParameter(sqlCommand, "CostPrice", DbType.Currency, order.GetCostPrice());
            this.database.AddInParameter(sqlCommand, "OptionPrice", DbType.Currency, order.GetOptionPrice());
            this.database.AddInParameter(sqlCommand, "OrderPoint", DbType.Int32, order.TotalPoints);
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, order.OrderId);
            // Returns true only when exactly one order row matched the OrderId.
            return this.ExecuteNonQuery(sqlCommand, dbTran) == 1;
        }

        public override void RemoveOrderOption(string orderId, DbTransaction dbTran)
        {
            // Deletes every option row of the order and ignores the count. Followed by
            // SaveOptions, this replaces the options. SaveOptions alone would add second copies of
            // rows already stored.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_OrderOptions WHERE OrderId = @OrderId");
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
            this.ExecuteNonQuery(sqlCommand, dbTran);
        }

        /// <summary>
        /// 写入订单的全部可选项，返回写入的行数
        /// </summary>
        public override int SaveOptions(OrderInfo order, DbTransaction dbTran)
        {
            int count = 0;
            // Every row takes OrderId from the order, so the OrderId inside each option is not
            // used. No options give 0 and no database call.
            foreach (OrderOptionInfo orderOption in order.OrderOptions)
            {
                DbCommand sqlCommand = this.database.GetSqlStringCommand("INSERT INTO Lanvoza_OrderOptions (OrderId, LookupListId, LookupItemId, ListDescription, ItemDescription, AdjustedPrice, CustomerTitle, CustomerDescription)"
                    + " VALUES (@OrderId, @LookupListId, @LookupItemId, @ListDescription, @ItemDescription, @AdjustedPrice, @CustomerTitle, @CustomerDescription)");
                this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, order.OrderId);
                this.database.AddInParameter(sqlCommand, "LookupListId", DbType.Int32, orderOption.LookupListId);
                this.database.AddInParameter(sqlCommand, "LookupItemId", DbType.Int32, orderOption.LookupItemId);
                this.database.AddInParameter(sqlCommand, "ListDescription", DbType.String, orderOption.ListDescription);
                this.database.AddInParameter(sqlCommand, "ItemDescription", DbType.String, orderOption.ItemDescription);
                this.database.AddInParameter(sqlCommand, "AdjustedPrice", DbType.Currency, orderOption.AdjustedPrice);
                this.database.AddInParameter(sqlCommand, "CustomerTitle", DbType.String, orderOption.CustomerTitle);
                this.database.AddInParameter(sqlCommand, "CustomerDescription", DbType.String, orderOption.CustomerDescription);
                count += this.ExecuteNonQuery(sqlCommand, dbTran);
            }
            return count;
        }

        public override bool RemoveOrderGift(string orderId, int giftId, DbTransaction dbTran)
        {
            DbCommand sqlCommand = this.database.GetSqlStringCommand("DELETE FROM Lanvoza_OrderGifts WHERE OrderId = @OrderId AND GiftId = @GiftId");
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, orderId);
            this.database.AddInParameter(sqlCommand, "GiftId", DbType.Int32, giftId);
            // Uses > 0, so when the gift appears in several rows of the order, all of them are
            // removed and the result is true.
            return this.ExecuteNonQuery(sqlCommand, dbTran) > 0;
        }

        /// <summary>
        /// 保存订单使用的优惠券
        /// </summary>
        public override bool SaveCouponInfo(OrderInfo order)
        {
            // Also rewrites OrderTotal and OrderProfit from the order's calculation methods. The
            // coupon fields must already be set on the object so these totals include the coupon.
            DbCommand sqlCommand = this.database.GetSqlStringCommand("UPDATE Lanvoza_Orders SET CouponName = @CouponName, CouponCode = @CouponCode, CouponAmount = @CouponAmount, CouponValue = @CouponValue, OrderTotal = @OrderTotal, OrderProfit = @OrderProfit WHERE OrderId = @OrderId");
            this.database.AddInParameter(sqlCommand, "CouponName", DbType.String, order.CouponName);
            this.database.AddInParameter(sqlCommand, "CouponCode", DbType.String, order.CouponCode);
            this.database.AddInParameter(sqlCommand, "CouponAmount", DbType.Currency, order.CouponAmount);
            this.database.AddInParameter(sqlCommand, "CouponValue", DbType.Currency, order.CouponValue);
            this.database.AddInParameter(sqlCommand, "OrderTotal", DbType.Currency, order.GetTotal());
            this.database.AddInParameter(sqlCommand, "OrderProfit", DbType.Currency, order.GetProfit());
            this.database.AddInParameter(sqlCommand, "OrderId", DbType.String, order.OrderId);
            // Calls the database directly and takes no transaction. This update commits on its
            // own, even when the other steps of the same edit run inside a transaction.
            return this.database.ExecuteNonQuery(sqlCommand) == 1;
        }
    }
}
