/*
 * A static facade over OrderDataProvider for shipping modes and areas, order lookup lists and
 * their items, orders with their parts, card records and payment modes. Most methods forward
 * straight to OrderDataProvider.Instance() and return its result unchanged. The shipping-area and
 * lookup-list writes call Roles.CheckPrivilege first. Lookup list and item writes add an operation
 * log entry through EventLogs, but only when the provider reports Success. CreateOrder and
 * AddOrder write an order header, its line items, gifts and options under one database
 * transaction, so all of them are committed or none are. Card numbers, passwords and payment-mode
 * keys come back encrypted and are decrypted in place before being returned.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;

    /// <summary>
    /// Sealed, with only a private constructor, so it is used purely through its static members.
    /// </summary>
    public sealed class Order
    {
        /// <summary>
        /// Private so no instance can be created; the class has no instance state.
        /// </summary>
        private Order()
        {
        }

        public static IList<ShippingModeInfo> GetShippingModes()
        {
            return OrderDataProvider.Instance().GetShippingModes();
        }

        /// <summary>
        /// Roles.CheckPrivilege returns nothing and its result is not used, so a denied check can
        /// stop the write only by throwing, before the provider is reached.
        /// </summary>
        [PrivilegeCheck(Resource.ShippingAreas, ResourceOperation.Create)]
        public static bool AddArea(string name)
        {
            Roles.CheckPrivilege();
            return OrderDataProvider.Instance().AddArea(name);
        }

        public static IList<ShippingAreaInfo> GetShippingAreas()
        {
            return OrderDataProvider.Instance().GetShippingAreas();
        }

        [PrivilegeCheck(Resource.ShippingAreas, ResourceOperation.Delete)]
        public static bool DeleteShippingArea(int areaId)
        {
            Roles.CheckPrivilege();
            // The single area id is passed to the provider's DeleteShippingAreas method, and its
            // bool result is returned as is.
            return OrderDataProvider.Instance().DeleteShippingAreas(areaId);
        }

        [PrivilegeCheck(Resource.ShippingAreas, ResourceOperation.Update)]
        public static bool UpdateShippingArea(ShippingAreaInfo area)
        {
            Roles.CheckPrivilege();
            return OrderDataProvider.Instance().UpdateShippingArea(area);
        }

        public static ShippingAreaInfo GetShippingArea(int areaId)
        {
            return OrderDataProvider.Instance().GetShippingArea(areaId);
        }

        public static System.Data.DataSet GetAreaRegion()
        {
            return OrderDataProvider.Instance().GetAreaRegion();
        }

        /// <summary>
        /// 获取系统中的所有订单查找列表
        /// </summary>
        public static IList<OrderLookupListInfo> GetOrderLookupLists()
        {
            return OrderDataProvider.Instance().GetOrderLookupLists();
        }

        /// <summary>
        /// 获取系统中所有可用的订单查找列表
        /// </summary>
        public static IList<OrderLookupListInfo> GetUsableOrderLookupLists()
        {
            return OrderDataProvider.Instance().GetUsableOrderLookupLists();
        }

        public static System.Data.DataSet GetOrderLookupList()
        {
            return OrderDataProvider.Instance().GetOrderLookupList();
        }

        /// <summary>
        /// 检查指定的订单查找列表名称是否唯一
        /// </summary>
        public static bool OrderLookupListExitis(string name, int lookupListId)
        {
            // Both the name and the list id are handed to the provider, which decides uniqueness;
            // this method adds no logic of its own.
            return OrderDataProvider.Instance().OrderLookupListExitis(name, lookupListId);
        }

        /// <summary>
        /// 根据Id获取订单查找列表
        /// </summary>
        public static OrderLookupListInfo GetOrderLookupList(int lookupListId)
        {
            return OrderDataProvider.Instance().GetOrderLookupList(lookupListId);
        }


        /// <summary>
        /// 创建订单查找列表
        /// </summary>
        [PrivilegeCheck(Resource.DocUrls, ResourceOperation.Create)]
        public static OrderLookupListActionStatus CreateOrderLookupList(OrderLookupListInfo orderLookupList)
        {
            // A null argument returns UnknowError at once, before the privilege check and without
            // touching the provider or the log.
            if (orderLookupList == null)
            {
                return OrderLookupListActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            OrderLookupListActionStatus status = OrderLookupListActionStatus.UnknowError;
            // The same provider method serves create, update and delete; the DataProviderAction
            // value picks the operation, so the initial UnknowError above is always overwritten
            // here.
            status = OrderDataProvider.Instance().CreateUpdateDeleteOrderLookupList(orderLookupList, DataProviderAction.Create);

            if (status == OrderLookupListActionStatus.Success)
            {
                // The log text comes from the "Logs" global resource and is formatted with
                // InvariantCulture, with the list name as argument {0}. If the resource key is
                // missing, the cast yields null and string.Format throws, even though the list has
                // already been saved.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateOrderLookupList"), orderLookupList.Name));
            }

            return status;
        }


        /// <summary>
        /// 更新订单查找列表
        /// </summary>
        [PrivilegeCheck(Resource.DocUrls, ResourceOperation.Update)]
        public static OrderLookupListActionStatus UpdateOrderLookupList(OrderLookupListInfo orderLookupList)
        {
            // As in create, a null argument returns UnknowError without the privilege check or any
            // data call.
            if (orderLookupList == null)
            {
                return OrderLookupListActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();

            OrderLookupListActionStatus status = OrderLookupListActionStatus.UnknowError;
            // Update goes through the shared create/update/delete provider call; any status other
            // than Success is returned to the caller without logging.
            status = OrderDataProvider.Instance().CreateUpdateDeleteOrderLookupList(orderLookupList, DataProviderAction.Update);

            if (status == OrderLookupListActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateOrderLookupList"), orderLookupList.Name));
            }

            return status;
        }


        /// <summary>
        /// 删除订单查找列表
        /// </summary>
        [PrivilegeCheck(Resource.DocUrls, ResourceOperation.Delete)]
        public static bool DeleteOrderLookupList(int lookupListId)
        {
            Roles.CheckPrivilege();
            OrderLookupListActionStatus status = OrderLookupListActionStatus.UnknowError;
            // Only the id is known here, so an info object built from that id alone is sent with
            // the Delete action.
            OrderLookupListInfo orderLookupList = new OrderLookupListInfo(lookupListId);
            status = OrderDataProvider.Instance().CreateUpdateDeleteOrderLookupList(orderLookupList, DataProviderAction.Delete);

            if (status == OrderLookupListActionStatus.Success)
            {
                // The log argument is the numeric id rather than a name, because the object built
                // above carries only the id.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteOrderLookupList"), orderLookupList.LookupListId));
            }

            // The detailed status is reduced to a bool, so callers cannot tell why a delete
            // failed.
            return status == OrderLookupListActionStatus.Success;
        }

        /// <summary>
        /// 获取指定的订单查找列表下所有的订单查找项
        /// </summary>
        public static IList<OrderLookupItemInfo> GetOrderLookupItems(int lookupListId)
        {
            // Returns the items of one list as the provider supplies them; no decryption or
            // filtering is done here.
            return OrderDataProvider.Instance().GetOrderLookupItems(lookupListId);
        }

        /// <summary>
        /// 根据Id获取订单查找满足条件的项
        /// </summary>
        public static OrderLookupItemInfo GetOrderLookupItem(int lookupItemId)
        {
            return OrderDataProvider.Instance().GetOrderLookupItem(lookupItemId);
        }

        /// <summary>
        /// 检查指定的订单查找项名称是否唯一
        /// </summary>
        public static bool OrderLookupItemExitis(string name, int lookupListId)
        {
            // The lookup list id goes with the item name, so the provider checks uniqueness within
            // that list.
            return OrderDataProvider.Instance().OrderLookupItemExitis(name, lookupListId);
        }

        /// <summary>
        /// 添加订单查找项
        /// </summary>
        public static OrderLookupItemActionStatus CreateOrderLookupItem(OrderLookupItemInfo orderLookupItem)
        {
            // Unlike the list methods, the item methods make no privilege check. A null item
            // returns DuplicateName rather than UnknowError, so callers see the same status for
            // null input as for a real name clash.
            if (orderLookupItem == null)
            {
                return OrderLookupItemActionStatus.DuplicateName;
            }

            OrderLookupItemActionStatus status = OrderLookupItemActionStatus.UnknowError;
            // Uses the shared item create/update/delete provider call with the Create action; a
            // non-Success status is returned without logging.
            status = OrderDataProvider.Instance().CreateUpdateDeleteOrderLookupItem(orderLookupItem, DataProviderAction.Create);

            if (status == OrderLookupItemActionStatus.Success)
            {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateOrderLookupItem"), orderLookupItem.Name));
            }

            return status;
        }


        /// <summary>
        /// 更改订单查找项
        /// </summary>
        public static OrderLookupItemActionStatus UpdateOrderLookupItem(OrderLookupItemInfo orderLookupItem)
        {
            if (orderLookupItem == null)
            {
                // A null item again returns DuplicateName, matching CreateOrderLookupItem.
                return OrderLookupItemActionStatus.DuplicateName;
            }

            OrderLookupItemActionStatus status = OrderLookupItemActionStatus.UnknowError;
            status = OrderDataProvider.Instance().CreateUpdateDeleteOrderLookupItem(orderLookupItem, DataProviderAction.Update);

            if (status == OrderLookupItemActionStatus.Success)
            {
                // Logged only on Success, with the item name as the format argument.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateOrderLookupItem"), orderLookupItem.Name));
            }

            return status;
        }


        /// <summary>
        /// 删除订单查找项
        /// </summary>
        public static bool DeleteOrderLookupItem(int lookupItemId)
        {
            OrderLookupItemActionStatus status = OrderLookupItemActionStatus.UnknowError;
            // An item object carrying only its id is enough for the Delete action.
            OrderLookupItemInfo orderLookupItem = new OrderLookupItemInfo(lookupItemId);
            status = OrderDataProvider.Instance().CreateUpdateDeleteOrderLookupItem(orderLookupItem, DataProviderAction.Delete);

            if (status == OrderLookupItemActionStatus.Success)
            {
                // The item id, not its name, fills the log message.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteOrderLookupItem"), orderLookupItem.LookupItemId));
            }
            // As with list deletes, the status becomes a bool and the reason for a failure is
            // lost.
            return status == OrderLookupItemActionStatus.Success;
        }

        public static IList<OrderOptionInfo> GetOrderOptions(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderOptions(orderId);
        }

        public static OrderChargeFreeInfo GetOrderChageFree(string orderId)
        {
            // Wraps the provider's GetChargeFree; the method name differs from the provider's but
            // the result is passed through.
            return OrderDataProvider.Instance().GetChargeFree(orderId);
        }

        public static IList<OrderGiftInfo> GetOrderGifts(string orderId)
        {
            return OrderDataProvider.Instance().GetGift(orderId);
        }

        public static IList<OrderDiscountInfo> GetDiscounts(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderDiscounts(orderId);
        }

        public static IList<LineItemInfo> GetOrderLineItems(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderLineItems(orderId);
        }

        /// <summary>
        /// Writes a new order in a single transaction and reports true only after the commit.
        /// Failures in the later steps are not reported as false; they surface as exceptions.
        /// </summary>
        public static bool CreateOrder(OrderInfo orderInfo)
        {
            string orderId = string.Empty;
            bool bln_result_val = false;
            //创建订单事务
            using (System.Data.Common.DbConnection conn = DataHelperProvider.Instance((Lanvoza.SystemServices.Configuration.Provider)Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig().Providers["DataHelperProvider"]).Database.CreateConnection())
            {
                conn.Open();
                // The same transaction object is passed to every provider write below, so the
                // header and all child rows commit or roll back together.
                System.Data.Common.DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // The id comes from orderInfo.OrderId, not from the provider. If the insert
                    // succeeds but OrderId is null or empty, this is still treated as a failure
                    // and rolled back.
                    orderId = OrderDataProvider.Instance().CreateOrder(orderInfo, trans) ? orderInfo.OrderId : string.Empty;
                    if (string.IsNullOrEmpty(orderId))
                    {
                        // The header insert failed, so the transaction is rolled back and false is
                        // returned before any child rows are written.
                        trans.Rollback();
                        bln_result_val = false;
                        return false;
                    }
                    //订单明细添加到订单
                    if (orderInfo.LineItems != null && orderInfo.LineItems.Count > 0)
                    {
                        // The return values of the child writes are ignored; only an exception
                        // from one of them aborts the order.
                        OrderDataProvider.Instance().AddLineItemToOrder(orderId, orderInfo.LineItems, trans);
                    }
                    //订单赠品添加到订单
                    if (orderInfo.Gifts != null && orderInfo.Gifts.Count > 0)
                    {
                        OrderDataProvider.Instance().AddGiftToOrder(orderId, orderInfo.Gifts, trans);
                    }
                    //订单优惠信息添加到订单
                    if (orderInfo.OrderOptions != null && orderInfo.OrderOptions.Count > 0)
                    {
                        OrderDataProvider.Instance().AddOptionItemToOrder(orderId, orderInfo.OrderOptions, trans);
                    }
                    // Reached only when every write above finished without throwing.
                    trans.Commit();
                    bln_result_val = true;
                }
                catch
                {
                    // The transaction is rolled back and the connection closed, then the original
                    // exception is rethrown with its stack intact for the caller to handle.
                    trans.Rollback();
                    conn.Close();
                    throw;
                }
            }
            return bln_result_val;
        }
        /// <summary>
        /// Follows the same steps as CreateOrder but returns the order id, or an empty string if
        /// the header insert reports failure. Exceptions from any write still propagate after
        /// rollback.
        /// </summary>
        public static string AddOrder(OrderInfo order)
        {
            string orderId = string.Empty;
            //创建订单事务
            using (System.Data.Common.DbConnection conn = DataHelperProvider.Instance((Lanvoza.SystemServices.Configuration.Provider)Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig().Providers["DataHelperProvider"]).Database.CreateConnection())
            {
                conn.Open();
                System.Data.Common.DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // As in CreateOrder, success also requires order.OrderId to be non-empty.
                    orderId = OrderDataProvider.Instance().CreateOrder(order, trans) ? order.OrderId : string.Empty;
                    if (string.IsNullOrEmpty(orderId))
                    {
                        trans.Rollback();
                        // An empty string tells the caller nothing was saved; the rollback has
                        // already run.
                        return string.Empty;
                    }

                    //订单明细添加到订单
                    if (order.LineItems != null && order.LineItems.Count > 0)
                    {
                        OrderDataProvider.Instance().AddLineItemToOrder( orderId, order.LineItems, trans);
                    }
                    //订单赠品添加到订单
                    if (order.Gifts != null && order.Gifts.Count > 0)
                    {
                        OrderDataProvider.Instance().AddGiftToOrder(orderId, order.Gifts, trans);
                    }
                    //订单优惠信息添加到订单
                    if (order.OrderOptions != null && order.OrderOptions.Count > 0)
                    {
                        OrderDataProvider.Instance().AddOptionItemToOrder(orderId, order.OrderOptions, trans);
                    }
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    conn.Close();
                    throw;
                }
            }
            // After a commit this is order.OrderId; on the early-return path the method has
            // already returned an empty string.
            return orderId;
        }

        public static OrderInfo GetOrderInfo(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderInfo(orderId);
        }

        public static IList<TakeCardRecordInfo> GetOrderCards(string orderId)
        {
            // The provider returns card records with encrypted fields, which are decrypted in
            // place below. The list is assumed non-null, since a null list would throw in the
            // loop.
            IList<TakeCardRecordInfo> cards = OrderDataProvider.Instance().GetOrderCards(orderId);

            foreach (TakeCardRecordInfo card in cards)
            {
                // Each record is changed in place, so the returned list holds plain-text numbers
                // and passwords.
                DecryptCard(card);
            }
            return cards;
        }

        /// <summary>
        /// 解密礼品卡号等
        /// </summary>
        /// <param name="card"></param>
        public static void DecryptCard(TakeCardRecordInfo card)
        {
            if (card == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(card.Numero))
            {
                card.Numero = Cryptographer.DecryptSymmetric(card.Numero);
            }

            if (!string.IsNullOrEmpty(card.Password))
            {
                card.Password = Cryptographer.DecryptSymmetric(card.Password);
            }
        }

        public static int DeleteOrder(string orderId)
        {
            // Returns the provider's int result unchanged.
            return OrderDataProvider.Instance().DeleteOrder(orderId);
        }

        public static int DeleteFormalOrder(string orderId)
        {
            // Forwards to a separate provider method from DeleteOrder; its int result is returned
            // without interpretation.
            return OrderDataProvider.Instance().DeleteFormalOrder(orderId);
        }

        public static RefundOrderInfo GetRefundOrderInfo(string orderId)
        {
            return OrderDataProvider.Instance().GetRefundOrderInfo(orderId);
        }

        public static System.Data.DataSet GetRefundOrderItemsInfo(string orderId)
        {
            return OrderDataProvider.Instance().GetRefundOrderItemsInfo(orderId);
        }

        public static System.Data.DataTable GetOrderStatusChanges(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderStatusChanges(orderId);
        }

        public static System.Data.DataTable GetOrderActionHistorys(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderActionHistorys(orderId);
        }

        public static string GetCurrentOrderStatu(string orderId)
        {
            return OrderDataProvider.Instance().GetCurrentOrderStatu(orderId);
        }

        public static bool SetOrderOfficial(string orderId)
        {
            // A null or empty id returns false without calling the provider.
            if (string.IsNullOrEmpty(orderId))
            {
                return false;
            }
            else
            {
                return OrderDataProvider.Instance().SetOrderOfficial(orderId);
            }
        }

        public static ShippingModeInfo GetShippingMode(int modeId, bool includeDetail)
        {
            // includeDetail is passed straight through; this method does not decide what detail is
            // loaded.
            return OrderDataProvider.Instance().GetShippingMode(modeId, includeDetail);
        }

        public static PaymentModeInfo GetPaymentMode(int modeId)
        {
            // Looked up by numeric id; secret fields are decrypted before the object is returned.
            PaymentModeInfo info = OrderDataProvider.Instance().GetPaymentMode(modeId);
            DecryptPaymentMode(info);
            return info;
        }

        public static PaymentModeInfo GetPaymentMode(string gateway)
        {
            // Looked up by gateway name, with the same decryption as the id overload.
            PaymentModeInfo info = OrderDataProvider.Instance().GetPaymentMode(gateway);
            DecryptPaymentMode(info);
            return info;
        }

        public static RegionsInfo GetRegionsInfo(int regionsId)
        {
            return OrderDataProvider.Instance().GetRegionsInfo(regionsId);
        }

        /// <summary>
        /// Decrypts SecretKey, SecondKey, Password and Partner in place, skipping null or empty
        /// ones; a null mode is ignored. It is internal and is called here only on objects freshly
        /// loaded from the provider, so each value is decrypted exactly once.
        /// </summary>
        internal static void DecryptPaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(paymentMode.SecretKey))
            {
                paymentMode.SecretKey = Cryptographer.DecryptSymmetric(paymentMode.SecretKey);
            }
            if (!string.IsNullOrEmpty(paymentMode.SecondKey))
            {
                paymentMode.SecondKey = Cryptographer.DecryptSymmetric(paymentMode.SecondKey);
            }
            if (!string.IsNullOrEmpty(paymentMode.Password))
            {
                paymentMode.Password = Cryptographer.DecryptSymmetric(paymentMode.Password);
            }
            if (!string.IsNullOrEmpty(paymentMode.Partner))
            {
                paymentMode.Partner = Cryptographer.DecryptSymmetric(paymentMode.Partner);
            }
        }
    }
}
