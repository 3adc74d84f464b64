/*
 * Defines the abstract data-access contract for orders: lookup lists and items, refunds, payments,
 * stock, leave-words and remarks. It also supplies public static Popup* helpers that turn one
 * IDataRecord row into an entity object. Any implementation can reuse those helpers while reading
 * rows, so their column names and unboxing casts fix the shape a result set must have. The
 * concrete subclass is not named here. The static constructor looks up the "OrderDataProvider"
 * entry in the configured provider collection and builds it through DataProviders.CreateInstance,
 * and Instance() hands that one object to every caller.
 */
using Lanvoza.Customers.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// Abstract and never instantiated directly: callers get the configured subclass through
    /// Instance(), and that subclass must override every abstract member below.
    /// </summary>
    public abstract class OrderDataProvider
    {
        /// <summary>
        /// Lookup lists and lookup items form two levels: each item carries a LookupListId (see
        /// PopupOrderLookupItem), and GetOrderLookupItems is keyed by that id.
        /// </summary>
        public abstract bool AddOrderLookupList(OrderLookupListInfo orderLookupList);
        public abstract bool UpdateOrderLookupList(OrderLookupListInfo orderLookupList);
        public abstract bool DeleteOrderLookupList(int orderLookupListId);
        public abstract IList<OrderLookupListInfo> GetOrderLookupLists();
        public abstract IList<OrderLookupListInfo> GetUsableOrderLookupLists();

        public abstract bool AddOrderLookupItem(OrderLookupItemInfo orderLookupItem);
        public abstract bool UpdateOrderLookupItem(OrderLookupItemInfo orderLookupItem);
        public abstract bool DeleteOrderLookupItem(int orderLookupItemId);
        public abstract IList<OrderLookupItemInfo> GetOrderLookupItems(int lookupListId);
        public abstract OrderLookupItemInfo GetOrderLookupItem(int lookupItemId, string orderId);
        public abstract OrderLookupListInfo GetOrderLookupList(int lookupListId);



        /// <summary>
        /// A parameterless overload of GetOrderLookupList that returns a raw DataSet instead of one
        /// OrderLookupListInfo; the argument list alone decides which overload a caller gets.
        /// </summary>
        public abstract DataSet GetOrderLookupList();

        public abstract OrderInfo GetOrderInfo(string orderId);
        public abstract DbQueryResult GetOrders(OrderQuery query);
        public abstract DataTable GetYetShipOrders(int days);
        public abstract IList<string> GetYetPayYetShipOrders();
        public abstract int DeleteOrder(string orderId);
        public abstract DataTable GetOrderActionHistorys(string orderId);

        public abstract RefundOrderInfo GetRefundOrderInfo(string orderId);

        public abstract bool SaveShippingAddress(OrderInfo order, ShippingAddressInfo shippingAddress);

        public abstract bool SaveShippingPayMethod(OrderInfo order);

        public abstract IList<OrderOptionInfo> GetOrderOptions(string orderId);

        /// <summary>
        /// Members that take a DbTransaction receive it from the caller, so they can join a unit of
        /// work started elsewhere, including calls to OrderProcessorDataProvider.
        /// </summary>
        public abstract bool UserOptionOrder(OrderInfo order, OrderActions actionCode, int userId, string userName, string remark, DbTransaction dbTran);

        public abstract int SendGoods(OrderInfo order);

        public abstract int UpdateOrderAmountByOrderId(OrderInfo order);

        /// <summary>
        /// Takes the same order, action code and user as UserOptionOrder, but with no transaction
        /// parameter.
        /// </summary>
        public abstract bool OptionOrder(OrderInfo order, OrderActions actionCode, int userId, string userName);

        public abstract bool DeleteRefundOrder(string orderId, DbTransaction dbTran);

        public abstract DbQueryResult GetUserOrder(int userId, OrderQuery query);

        public abstract bool RequestRefundOrders(RefundOrderInfo refundOrder, DbTransaction dbTran);

        public abstract bool BalancePayForOrder(OrderInfo order);

        public abstract bool GatewayPayForOrder(OrderInfo order);

        /// <summary>
        /// Marked obsolete: a call compiles with a warning (Orders.AgentPayForMember still calls
        /// it); overrides still have to implement it.
        /// </summary>
        [Obsolete("该方法已经过时，要从新兼容时在调用!", false)]
        public abstract bool AgentPayForMember(OrderInfo order, int agentId);

        public abstract decimal GetAgentProfit(int productId, int memberRankId, int agentRnakId);

        public abstract void UpdatePayOrderStock(string orderId);

        public abstract void UpdateOrderPoint(string orderId, int totalPoints);

        public abstract void UpdateRefundOrderStock(string orderId);

        /// <summary>
        /// actionCode is a string here, while UserOptionOrder and OptionOrder take the OrderActions
        /// enum; PopupOrderActionHistory also keeps ActionCode as a string.
        /// </summary>
        public abstract OrderActionHistoryInfo GetOrderActionHistoryInfo(string orderId, string actionCode);

        /// <summary>
        /// Maps one order-option row to OrderOptionInfo, and a null reader yields null instead of
        /// throwing. Each required column is read with an unboxing cast, so a DBNull there throws
        /// InvalidCastException. So does a value boxed as a different type, for example a long
        /// where an int is expected.
        /// </summary>
        public static OrderOptionInfo PopupOrderOption(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            OrderOptionInfo info = new OrderOptionInfo();

            info.OrderId = (string)reader["OrderId"];
            info.LookupListId = (int)reader["LookupListId"];
            info.LookupItemId = (int)reader["LookupItemId"];
            info.ListDescription = (string)reader["ListDescription"];
            info.ItemDescription = (string)reader["ItemDescription"];
            info.AdjustedPrice = (decimal)reader["AdjustedPrice"];

            // The customer-entered title and description are optional; on DBNull the properties
            // keep whatever OrderOptionInfo's constructor gave them.
            if (reader["CustomerTitle"] != DBNull.Value) info.CustomerTitle = (string)reader["CustomerTitle"];
            if (reader["CustomerDescription"] != DBNull.Value) info.CustomerDescription = (string)reader["CustomerDescription"];

            return info;
        }

        public abstract void UpdateOrderLeaveWordVisitStatus(string orderId, LeaveWordUserType userType);

        public abstract DbQueryResult GetOrderLeaveWords(OrderLeaveWordQuery query);

        public abstract int ReplyOrderLeaveWord(OrderLeaveWord word);

        /// <summary>
        /// 留言已被阅读
        /// </summary>
        public abstract void LeaveWordReaded(string orderId);

        public abstract bool IsAllowPublishOrderLeaveWord(string orderId, int userId, string publishContent, DateTime publishDate);

        public abstract DbQueryResult OrderRemarksGetByOrderId(OrderRemarkQuery query);

        public abstract bool OrderRemarkAdd(OrderRemarkInfo remark);

        public abstract bool UpdateOrderRemark(OrderRemarkInfo remark);

        public abstract bool OrderRemarkDelete(long remarkId);

        /// <summary>
        /// Maps one gift row, and a null reader yields null. OrderId, GiftId, GiftName and
        /// AdjustedPrice are required. CostPrice is left unset on DBNull, while Weight falls back
        /// to 0.
        /// </summary>
        public static OrderGiftInfo PopupOrderGift(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            OrderGiftInfo info = new OrderGiftInfo();

            info.OrderId = (string)reader["OrderId"];
            info.GiftId = (int)reader["GiftId"];
            info.GiftName = (string)reader["GiftName"];
            info.AdjustedPrice = (decimal)reader["AdjustedPrice"];
            if (DBNull.Value != reader["CostPrice"])
            {
                info.CostPrice = (decimal)reader["CostPrice"];
            }
            // Example: Weight = DBNull gives 0, and Weight = 250 stored as a boxed int gives 250.
            // Any other boxed numeric type throws on the (int) unboxing.
            info.Weight = (reader["Weight"] == DBNull.Value) ? 0 : ((int)reader["Weight"]);
            return info;
        }

        /// <summary>
        /// Maps one order line. ItemId is unboxed as long, matching the long ids taken by
        /// DeleteOrderProduct and UpdateOrderProductQuantity. The row's CostPrice and Weight
        /// columns land in ItemCostPrice and ItemWeight, not in properties of the same name.
        /// </summary>
        public static LineItemInfo PopupLineItem(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            LineItemInfo item = new LineItemInfo();
            item.OrderId = (string)reader["OrderId"];
            item.ItemId = (long)reader["ItemId"];
            item.ProductId = (int)reader["ProductId"];
            if (DBNull.Value != reader["SKU"])
            {
                item.SKU = (string)reader["SKU"];
            }
            // Quantity and ShipmentQuantity are separate required ints, just as
            // UpdateOrderProductQuantity takes them as separate arguments.
            item.Quantity = (int)reader["Quantity"];
            item.ShipmentQuantity = (int)reader["ShipmentQuantity"];
            item.ItemCostPrice = (decimal)reader["CostPrice"];
            // Same rule as the gift weight: DBNull becomes 0, and otherwise the value must be a
            // boxed int.
            item.ItemWeight = (reader["Weight"] == DBNull.Value) ? 0 : ((int)reader["Weight"]);
            item.ItemListPrice = (decimal)reader["ItemListPrice"];
            item.ItemAdjustedPrice = (decimal)reader["ItemAdjustedPrice"];
            item.ItemDescription = (string)reader["ItemDescription"];
            if (reader["ItemAttribute"] != DBNull.Value)
            {
                item.ItemAttribute = (string)reader["ItemAttribute"];
            }
            if (reader["ThumbnailsUrl"] != DBNull.Value)
            {
                item.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
            }
            if (DBNull.Value != reader["Remark"])
            {
                item.Remark = (string)reader["Remark"];
            }
            // Stock and Deduct are optional; on DBNull they keep their defaults.
            if (reader["Stock"] != DBNull.Value) item.Stock = (int)reader["Stock"];
            if (reader["Deduct"] != DBNull.Value) item.Deduct = (decimal)reader["Deduct"];

            return item;
        }

        /// <summary>
        /// Builds an OrderInfo from one order row, and a null reader yields null. Only OrderId,
        /// OrderDate and UserId are read without a DBNull check, so those three must be non-null.
        /// Every other column is optional and leaves its property untouched when null. Every column
        /// named here must still exist in the row, because each one is read by name even when it is
        /// null, and IDataRecord's name indexer throws for an unknown column.
        /// </summary>
        public static OrderInfo PopupOrder(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            OrderInfo order = new OrderInfo();

            #region 订单基本信息

            order.OrderId = (string)reader["OrderId"];
            order.OrderDate = (DateTime)reader["OrderDate"];
            if (DBNull.Value != reader["ShippingRegion"])
            {
                order.ShippingRegion = (string)reader["ShippingRegion"];
            }
            if (DBNull.Value != reader["Address"])
            {
                order.Address = (string)reader["Address"];
            }
            if (DBNull.Value != reader["ShipTo"])
            {
                order.ShipTo = (string)reader["ShipTo"];
            }
            if (DBNull.Value != reader["ZipCode"])
            {
                order.ZipCode = (string)reader["ZipCode"];
            }
            if (DBNull.Value != reader["TelPhone"])
            {
                order.TelPhone = (string)reader["TelPhone"];
            }
            if (DBNull.Value != reader["CellPhone"])
            {
                order.CellPhone = (string)reader["CellPhone"];
            }

            if (DBNull.Value != reader["PaymentTypeId"])
            {
                order.PaymentTypeId = (int)reader["PaymentTypeId"];
            }
            if (DBNull.Value != reader["PaymentType"])
            {
                order.PaymentType = (string)reader["PaymentType"];
            }
            if (DBNull.Value != reader["PaymentGateway"])
            {
                order.PaymentGateway = (string)reader["PaymentGateway"];
            }
            if (DBNull.Value != reader["CurrencyCode"])
            {
                order.CurrencyCode = (string)reader["CurrencyCode"];
            }
            if (DBNull.Value != reader["CurrencyName"])
            {
                order.CurrencyName = (string)reader["CurrencyName"];
            }

            // The chosen shipping mode (ShippingModeId, ModeName) and the real one
            // (RealShippingModeId, RealModeName) come from separate column pairs, so an order can
            // carry both.
            if (DBNull.Value != reader["ShippingModeId"])
            {
                order.ShippingModeId = (int)reader["ShippingModeId"];
            }
            if (DBNull.Value != reader["ModeName"])
            {
                order.ModeName = (string)reader["ModeName"];
            }
            if (DBNull.Value != reader["RealShippingModeId"])
            {
                order.RealShippingModeId = (int)reader["RealShippingModeId"];
            }
            if (DBNull.Value != reader["RealModeName"])
            {
                order.RealModeName = (string)reader["RealModeName"];
            }
            if (DBNull.Value != reader["RegionId"])
            {
                order.RegionId = (int)reader["RegionId"];
            }
            if (DBNull.Value != reader["ExpressCompanyAbb"])
            {
                order.ExpressCompanyAbb = (string)reader["ExpressCompanyAbb"];
            }
            if (DBNull.Value != reader["ExpressCompanyName"])
            {
                order.ExpressCompanyName = (string)reader["ExpressCompanyName"];
            }

            if (DBNull.Value != reader["Freight"])
            {
                order.Freight = (decimal)reader["Freight"];
            }
            if (DBNull.Value != reader["EmailAddress"])
            {
                order.EmailAddress = (string)reader["EmailAddress"];
            }
            if (DBNull.Value != reader["PayCharge"])
            {
                order.PayCharge = (decimal)reader["PayCharge"];
            }
            // UserId has no DBNull guard, so a null user id in the row throws
            // InvalidCastException.
            order.UserId = (int)reader["UserId"];
            if (DBNull.Value != reader["UserName"])
            {
                order.Username = (string)reader["Username"];
            }
            if (DBNull.Value != reader["ShipOrderNumber"])
            {
                order.ShipOrderNumber = (string)reader["ShipOrderNumber"];
            }
            // The adjusted freight, pay charge and discount come from their own columns beside
            // Freight and PayCharge. The row is copied as it stands, and no amount is recomputed
            // here.
            if (DBNull.Value != reader["AdjustedFreight"])
            {
                order.AdjustedFreight = (decimal)reader["AdjustedFreight"];
            }
            if (DBNull.Value != reader["AdjustedPayCharge"])
            {
                order.AdjustedPayCharge = (decimal)reader["AdjustedPayCharge"];
            }
            if (DBNull.Value != reader["AdjustedDiscount"])
            {
                order.AdjustedDiscount = (decimal)reader["AdjustedDiscount"];
            }
            if (DBNull.Value != reader["Remark"])
            {
                order.Remark = (string)reader["Remark"];
            }
            if (DBNull.Value != reader["Amount"])
            {
                order.Amount = (decimal)reader["Amount"];
            }

            #endregion

            // The promotion, coupon, status and group-buy fields sit outside the region but follow
            // the same null-guard pattern: DBNull leaves the property as constructed.
            if (DBNull.Value != reader["ActivityName"])
            {
                order.ActivityName = (string)reader["ActivityName"];
            }
            if (DBNull.Value != reader["FeeFreeAmount"])
            {
                order.FeeFreeAmount = (decimal)reader["FeeFreeAmount"];
            }
            if (DBNull.Value != reader["EightFree"])
            {
                order.EightFree = (bool)reader["EightFree"];
            }
            if (DBNull.Value != reader["ProcedureFeeFree"])
            {
                order.ProcedureFeeFree = (bool)reader["ProcedureFeeFree"];
            }
            if (DBNull.Value != reader["OrderOptionFree"])
            {
                order.OrderOptionFree = (bool)reader["OrderOptionFree"];
            }
            if (DBNull.Value != reader["DiscountName"])
            {
                order.DiscountName = (string)reader["DiscountName"];
            }
            if (DBNull.Value != reader["DiscountAmount"])
            {
                order.DiscountAmount = (decimal)reader["DiscountAmount"];
            }
            if (DBNull.Value != reader["DiscountValue"])
            {
                order.DiscountValue = (decimal)reader["DiscountValue"];
            }
            if (DBNull.Value != reader["DiscountValueType"])
            {
                // Unboxes the column straight into the enum, which succeeds only when the value is
                // boxed as the enum's underlying type; otherwise it throws InvalidCastException.
                // The status enums below work the same way.
                order.DiscountValueType = (DiscountValueType)reader["DiscountValueType"];
            }
            if (DBNull.Value != reader["PresentName"])
            {
                order.PresentName = (string)reader["PresentName"];
            }

            if (DBNull.Value != reader["CouponName"])
            {
                order.CouponName = (string)reader["CouponName"];
            }
            if (DBNull.Value != reader["CouponCode"])
            {
                order.CouponCode = (string)reader["CouponCode"];
            }
            if (DBNull.Value != reader["CouponAmount"])
            {
                order.CouponAmount = (decimal)reader["CouponAmount"];
            }
            if (DBNull.Value != reader["CouponValue"])
            {
                order.CouponValue = (decimal)reader["CouponValue"];
            }
            if (DBNull.Value != reader["RefundStatus"])
            {
                order.RefundStatus = (RefundStatus)reader["RefundStatus"];
            }
            if (DBNull.Value != reader["ShippingStatus"])
            {
                order.ShippingStatus = (ShippingStatus)reader["ShippingStatus"];
            }
            if (DBNull.Value != reader["PaymentStatus"])
            {
                order.PaymentStatus = (PaymentStatus)reader["PaymentStatus"];
            }
            if (DBNull.Value != reader["ActivityStatus"])
            {
                order.ActivityStatus = (ActivityStatus)reader["ActivityStatus"];
            }
            if (DBNull.Value != reader["OrderPoint"])
            {
                // The OrderPoint column is copied into the TotalPoints property; the names differ.
                order.TotalPoints = (int)reader["OrderPoint"];
            }
            if (DBNull.Value != reader["GatewayOrderId"])
            {
                order.GatewayOrderId = (string)reader["GatewayOrderId"];
            }
            if (DBNull.Value != reader["GroupBuyId"])
            {
                order.GroupBuyId = (int)reader["GroupBuyId"];
            }
            if (DBNull.Value != reader["NeedPrice"])
            {
                order.NeedPrice = (decimal)reader["NeedPrice"];
            }
            if (DBNull.Value != reader["GroupBuyStatus"])
            {
                // Unboxes to int first and then converts to GroupBuyStatus, so this column must
                // hold a boxed int.
                order.GroupBuyStatus = (GroupBuyStatus)(int)reader["GroupBuyStatus"];
            }
            return order;
        }

        /// <summary>
        /// Has no null check, so a null reader throws NullReferenceException on the first read.
        /// OrderId, IsOrderRefund and TotalBalance are required, and only Remark may be DBNull.
        /// </summary>
        public static RefundOrderInfo PopupRefundOrder(IDataRecord reader)
        {
            RefundOrderInfo info = new RefundOrderInfo();
            info.OrderId = (string)reader["OrderId"];
            info.IsOrderRefund = (bool)reader["IsOrderRefund"];
            info.TotalBalance = (decimal)reader["TotalBalance"];
            if (reader["Remark"] != DBNull.Value) info.Remark = (string)reader["Remark"];
            return info;
        }

        /// <summary>
        /// Also unguarded against a null reader. LookupListId, LookupItemId, Name and
        /// IsUserInputRequired are required. UserInputTitle, AppendMoney, CalculateMode, Remark and
        /// UserInputContent may each be DBNull and are then left unset.
        /// </summary>
        public static OrderLookupItemInfo PopupOrderLookupItem(IDataRecord reader)
        {
            OrderLookupItemInfo info = new OrderLookupItemInfo();

            info.LookupListId = (int)reader["LookupListId"];
            info.LookupItemId = (int)reader["LookupItemId"];
            info.Name = (string)reader["Name"];
            info.IsUserInputRequired = (bool)reader["IsUserInputRequired"];
            if (DBNull.Value != reader["UserInputTitle"])
            {
                info.UserInputTitle = (string)reader["UserInputTitle"];
            }
            if (DBNull.Value != reader["AppendMoney"])
            {
                info.AppendMoney = (decimal)reader["AppendMoney"];
            }
            if (DBNull.Value != reader["CalculateMode"])
            {
                info.CalculateMode = (int)reader["CalculateMode"];
            }
            if (DBNull.Value != reader["Remark"])
            {
                info.Remark = (string)reader["Remark"];
            }
            if (DBNull.Value != reader["UserInputContent"])
            {
                info.UserInputContent = (string)reader["UserInputContent"];
            }
            return info;
        }

        /// <summary>
        /// A null reader yields null. Name, LookupListId and SelectMode are required, and
        /// SelectMode is unboxed straight into SelectModeTypes, so the stored value must be boxed
        /// as that enum's underlying type. Description is optional.
        /// </summary>
        public static OrderLookupListInfo PopupOrderLookupList(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            OrderLookupListInfo info = new OrderLookupListInfo();

            info.Name = (string)reader["Name"];
            info.LookupListId = (int)reader["LookupListId"];
            info.SelectMode = (SelectModeTypes)reader["SelectMode"];
            if (DBNull.Value != reader["Description"])
            {
                info.Description = (string)reader["Description"];
            }
            return info;
        }

        /// <summary>
        /// Has no null guard and no DBNull checks, so all five columns must be present and
        /// non-null; any null value throws InvalidCastException.
        /// </summary>
        public static OrderActionHistoryInfo PopupOrderActionHistory(IDataRecord reader)
        {
            OrderActionHistoryInfo info = new OrderActionHistoryInfo();

            info.OrderId = (string)reader["OrderId"];
            info.UserId = (int)reader["UserId"];
            info.Username = (string)reader["Username"];
            info.ActionCode = (string)reader["ActionCode"];
            info.ActionDate = (DateTime)reader["ActionDate"];

            return info;
        }


        public abstract bool DeleteOrderProduct(long orderItemId, string orderId);

        /// <summary>
        /// Takes the new quantity, shipment quantity, adjusted price and remark together for one
        /// line, identified by its long item id and the order id.
        /// </summary>
        public abstract bool UpdateOrderProductQuantity(long orderItemId, string orderId, int quantity, int shipmentQuantity, decimal itemAdjustedPrice,string remark);

        public abstract LineItemInfo GetLineItemInfoBySku(string orderId, int rankId, string sku, int quantity);

        public abstract bool AddProductToOrder(LineItemInfo lineItem);
        /// <summary>
        /// Assigned once by the static constructor and readonly afterwards. Every Instance() call
        /// returns this same object, so all callers share it.
        /// </summary>
        private static readonly OrderDataProvider _defaultInstance;
        /// <summary>
        /// The key used to find this provider's entry in the configured Providers collection;
        /// changing the string changes which entry is used.
        /// </summary>
        public const string OrderDataProviderName = "OrderDataProvider";

        /// <summary>
        /// Runs once, before the first use of any static member. The cast to Provider throws if the
        /// entry has another type. The as-cast leaves _defaultInstance null if the created object
        /// does not derive from OrderDataProvider. An exception here surfaces as
        /// TypeInitializationException, and the type then stays unusable for the rest of the
        /// application domain.
        /// </summary>
        static OrderDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[OrderDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as OrderDataProvider;
        }

        /// <summary>
        /// Creates nothing and just returns the cached object. That object is null when the
        /// configured type is not an OrderDataProvider, and a caller that dereferences it directly
        /// will then throw.
        /// </summary>
        public static OrderDataProvider Instance()
        {
            return _defaultInstance;
        }
    }
}
