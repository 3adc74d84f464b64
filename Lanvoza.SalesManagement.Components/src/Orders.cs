/*
 * Runs the order workflow and its supporting lists over a shared order data provider. Reads and
 * lookups pass straight through to the provider. Edits to lookup lists, lookup items, remarks and
 * leave words write an operation-log entry only after the provider reports success. Lifecycle
 * actions (pay, cancel, confirm payment, pack, ship, accept or reject refund, finish) may check a
 * role privilege, ask the order whether the action is allowed, set status fields on the in-memory
 * order and then persist them with a history entry. When an order reaches the successful state,
 * agent commission, referral commission and the buyer's points and account are settled in that
 * order, each in its own transaction.
 */
namespace Lanvoza.SalesManagement.Components
{
    using Lanvoza.Customers.Components;
    using Lanvoza.Messages;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Net.Mail;
    using System.Web;

    public sealed class Orders
    {
        /// <summary>
        /// Private so the class cannot be instantiated; every member is reached statically.
        /// </summary>
        private Orders()
        {
        }

        /// <summary>
        /// Items of one lookup list come straight from the data provider; unlike the mutating
        /// lookup methods below, nothing is logged here.
        /// </summary>
        public static IList<OrderLookupItemInfo> GetOrderLookupItems(int lookupListId)
        {
            return OrderDataProvider.Instance().GetOrderLookupItems(lookupListId);
        }

        /// <summary>
        /// The item is fetched by its id together with an order id, both passed to the provider
        /// unchanged.
        /// </summary>
        public static OrderLookupItemInfo GetOrderLookupItem(int lookupItemId, string orderId)
        {
            return OrderDataProvider.Instance().GetOrderLookupItem(lookupItemId, orderId);
        }

        /// <summary>
        /// This overload returns the lists as an untyped DataSet; the overload below returns a
        /// single typed list by id.
        /// </summary>
        public static DataSet GetOrderLookupList()
        {
            return OrderDataProvider.Instance().GetOrderLookupList();
        }

        public static OrderLookupListInfo GetOrderLookupList(int lookupListId)
        {
            return OrderDataProvider.Instance().GetOrderLookupList(lookupListId);
        }

        public static bool UpdateOrderLookupList(OrderLookupListInfo orderLookupList)
        {
            bool updated = OrderDataProvider.Instance().UpdateOrderLookupList(orderLookupList);
            // The log entry is written only when the provider reports success, so a failed update
            // leaves nothing in the operation log. The list's Name is formatted into the localized
            // "Logs" resource with the invariant culture and filed under EditOrderSources.
            if (updated)
            {
                EventLogs.WriteOperationLog(Privilege.EditOrderSources, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateOrderLookupList"), new object[] { orderLookupList.Name }));
            }
            return updated;
        }

        public static bool DeleteOrderLookupList(int lookupListId)
        {
            bool deleted = OrderDataProvider.Instance().DeleteOrderLookupList(lookupListId);
            // The deleted list is identified in the log by its numeric id, because no name is
            // passed in.
            if (deleted)
            {
                EventLogs.WriteOperationLog(Privilege.EditOrderSources, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteOrderLookupList"), new object[] { lookupListId }));
            }
            return deleted;
        }

        public static bool CreateOrderLookupList(OrderLookupListInfo orderLookupList)
        {
            bool created = OrderDataProvider.Instance().AddOrderLookupList(orderLookupList);
            // The log entry uses the Name of the passed-in list object, so it records what the
            // caller supplied and not a value read back from the store.
            if (created)
            {
                EventLogs.WriteOperationLog(Privilege.EditOrderSources, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateOrderLookupList"), new object[] { orderLookupList.Name }));
            }
            return created;
        }

        public static IList<OrderLookupListInfo> GetOrderLookupLists()
        {
            return OrderDataProvider.Instance().GetOrderLookupLists();
        }

        /// <summary>
        /// Filtering of usable lists happens in the provider; here they are only passed through.
        /// </summary>
        public static IList<OrderLookupListInfo> GetUsableOrderLookupLists()
        {
            return OrderDataProvider.Instance().GetUsableOrderLookupLists();
        }

        public static bool UpdateOrderLookupItem(OrderLookupItemInfo orderLookupItem)
        {
            bool updated = OrderDataProvider.Instance().UpdateOrderLookupItem(orderLookupItem);
            // As with the lookup lists, the item's Name is logged under EditOrderSources only on
            // success.
            if (updated)
            {
                EventLogs.WriteOperationLog(Privilege.EditOrderSources, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateOrderLookupItem"), new object[] { orderLookupItem.Name }));
            }
            return updated;
        }

        public static bool DeleteOrderLookupItem(int lookupItemId)
        {
            bool deleted = OrderDataProvider.Instance().DeleteOrderLookupItem(lookupItemId);
            // Deleted items are logged by id, mirroring DeleteOrderLookupList.
            if (deleted)
            {
                EventLogs.WriteOperationLog(Privilege.EditOrderSources, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteOrderLookupItem"), new object[] { lookupItemId }));
            }
            return deleted;
        }

        public static bool CreateOrderLookupItem(OrderLookupItemInfo orderLookupItem)
        {
            bool created = OrderDataProvider.Instance().AddOrderLookupItem(orderLookupItem);
            if (created)
            {
                EventLogs.WriteOperationLog(Privilege.EditOrderSources, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateOrderLookupItem"), new object[] { orderLookupItem.Name }));
            }
            return created;
        }

        public static OrderInfo GetOrderInfo(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderInfo(orderId);
        }

        public static DbQueryResult GetOrders(OrderQuery query)
        {
            return OrderDataProvider.Instance().GetOrders(query);
        }

        /// <summary>
        /// The day count is handed to the provider unchanged; how it bounds the result is decided
        /// there.
        /// </summary>
        public static DataTable GetYetShipOrders(int days)
        {
            return OrderDataProvider.Instance().GetYetShipOrders(days);
        }

        public static IList<string> GetYetPayYetShipOrders()
        {
            return OrderDataProvider.Instance().GetYetPayYetShipOrders();
        }

        public static int DeleteOrder(string orderId)
        {
            // The privilege check is made before any data access. A nonzero status from the
            // provider skips the log entry and goes back to the caller as is.
            Roles.CheckPrivilege(Privilege.DeleteOrders);
            int deleteStatus = OrderDataProvider.Instance().DeleteOrder(orderId);
            // sp_Order_Delete returns status 0 when the order was deleted and 1 when it is unknown.
            if (deleteStatus == 0)
            {
                EventLogs.WriteOperationLog(Privilege.DeleteOrders, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteOrder"), new object[] { orderId }));
            }
            return deleteStatus;
        }

        public static DataTable GetOrderActionHistorys(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderActionHistorys(orderId);
        }

        public static RefundOrderInfo GetRefundOrderInfo(string orderId)
        {
            return OrderDataProvider.Instance().GetRefundOrderInfo(orderId);
        }

        public static bool MondifyAddress(OrderInfo order, ShippingAddressInfo address)
        {
            // The buyer path needs the order to allow BUYER_MODIFY_DELIVER_ADDRESS. Because &&
            // short-circuits, nothing is saved when that check fails. The order must not be null.
            return (order.CheckAction(OrderActions.BUYER_MODIFY_DELIVER_ADDRESS) && OrderDataProvider.Instance().SaveShippingAddress(order, address));
        }

        public static bool AdminMondifyAddress(OrderInfo order, ShippingAddressInfo address)
        {
            // The admin path ignores CheckAction and refuses only once the order's shipping status
            // is Delivered. Any earlier shipping state lets the address be saved.
            return (order.ShippingStatus != ShippingStatus.Delivered && OrderDataProvider.Instance().SaveShippingAddress(order, address));
        }

        public static bool UpdateOrderShippingPayMode(OrderInfo order)
        {
            // A null order returns false before CheckAction is called on it.
            if (order == null)
            {
                return false;
            }
            // The buyer may change the shipping or pay mode only while BUYER_MODIFY_SHIPPING_MODE
            // is allowed. Otherwise the save is never attempted.
            return (order.CheckAction(OrderActions.BUYER_MODIFY_SHIPPING_MODE) && OrderDataProvider.Instance().SaveShippingPayMethod(order));
        }

        /// <summary>
        /// A null order returns false. Otherwise the payment mode (and the order total it changes) is
        /// saved only while the order allows its payment to be changed.
        /// </summary>
        public static bool UpdateOrderPayment(OrderInfo order)
        {
            if (order == null)
            {
                return false;
            }
            if (!order.CheckAction(OrderActions.SELLER_UPDATEPAYMENT))
            {
                return false;
            }
            // The payment mode is resolved from the order's PaymentGateway value. When no mode
            // matches, nothing is saved and false is returned.
            PaymentModeInfo paymentMode = Sales.GetPaymentMode(order.PaymentGateway);
            if (paymentMode == null)
            {
                return false;
            }
            // PaymentTypeId is overwritten on the caller's order object before saving, so the
            // object carries the new id even if the save then fails.
            order.PaymentTypeId = paymentMode.ModeId;
            return OrderDataProvider.Instance().SaveShippingPayMethod(order);
        }

        /// <summary>
        /// A null order returns false. Otherwise the shipping mode (and the freight it changes) is
        /// saved only while the order's delivery may still be changed.
        /// </summary>
        public static bool UpdateOrderShippingMode(OrderInfo order)
        {
            if (order == null)
            {
                return false;
            }
            // This path is gated by MANAGER_MODIFY_ADDRESS and persists through the same
            // SaveShippingPayMethod call as the pay-mode paths.
            return (order.CheckAction(OrderActions.MANAGER_MODIFY_ADDRESS) && OrderDataProvider.Instance().SaveShippingPayMethod(order));
        }

        public static IList<OrderOptionInfo> GetOrderOptions(string orderId)
        {
            return OrderDataProvider.Instance().GetOrderOptions(orderId);
        }

        public static OrderActionHistoryInfo GetOrderActionHistoryInfo(string orderId, string actionCode)
        {
            return OrderDataProvider.Instance().GetOrderActionHistoryInfo(orderId, actionCode);
        }

        public static bool CanelRefundOrders(OrderInfo order)
        {
            bool withdrawn = false;
            // Only an order that allows BUYER_CANCEL_REFUND is touched. Any other order returns
            // false with no database work. The order must not be null.
            if (order.CheckAction(OrderActions.BUYER_CANCEL_REFUND))
            {
                // The refund status is reset on the in-memory order before the transaction starts.
                // It is not restored when the transaction rolls back.
                order.RefundStatus = RefundStatus.None;
                using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
                {
                    // The user of the current request context is recorded as the actor in the
                    // order history.
                    User user = HiContext.Current.User;
                    connection.Open();
                    DbTransaction dbTran = connection.BeginTransaction();
                    try
                    {
                        // The history entry and status change run inside dbTran, so they commit or
                        // roll back together with the refund-record deletion below.
                        if (!OrderDataProvider.Instance().UserOptionOrder(order, OrderActions.BUYER_CANCEL_REFUND, user.UserId, user.Username, string.Empty, dbTran))
                        {
                            dbTran.Rollback();
                            return false;
                        }

                        // Deleting the refund request in the same transaction means a failed
                        // delete also undoes the status change above.
                        if (!OrderDataProvider.Instance().DeleteRefundOrder(order.OrderId, dbTran))
                        {
                            dbTran.Rollback();
                            return false;
                        }

                        dbTran.Commit();
                        withdrawn = true;
                    }
                    catch
                    {
                        dbTran.Rollback();
                        connection.Close();
                        withdrawn = false;
                    }
                }
            }
            else
            {
                withdrawn = false;
            }
            return withdrawn;
        }

        public static DbQueryResult GetUserOrder(int userId, OrderQuery query)
        {
            return OrderDataProvider.Instance().GetUserOrder(userId, query);
        }

        public static bool RequestRefundOrders(RefundOrderInfo refundOrder)
        {
            bool requested = false;
            // The order is reloaded from the store by the refund's OrderId, so the permission
            // check and status change use stored data, not a caller-built order.
            OrderInfo orderInfo = GetOrderInfo(refundOrder.OrderId);
            if (orderInfo.CheckAction(OrderActions.BUYER_REFUND))
            {
                // The status is set to Requested before the transaction. UserOptionOrder writes it
                // together with the BUYER_REFUND history entry.
                orderInfo.RefundStatus = RefundStatus.Requested;
                using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
                {
                    User user = HiContext.Current.User;
                    connection.Open();
                    DbTransaction dbTran = connection.BeginTransaction();
                    try
                    {
                        if (!OrderDataProvider.Instance().UserOptionOrder(orderInfo, OrderActions.BUYER_REFUND, user.UserId, user.Username, string.Empty, dbTran))
                        {
                            dbTran.Rollback();
                            return false;
                        }
                        // The refund request row is inserted in the same transaction, so a failure
                        // here also undoes the status change.
                        if (!OrderDataProvider.Instance().RequestRefundOrders(refundOrder, dbTran))
                        {
                            dbTran.Rollback();
                            return false;
                        }
                        dbTran.Commit();
                        requested = true;
                    }
                    catch
                    {
                        dbTran.Rollback();
                        connection.Close();
                        requested = false;
                    }
                }
            }
            else
            {
                requested = false;
            }
            return requested;
        }

        public static bool PayForOrder(OrderInfo order)
        {
            bool paid = false;
            // The payment mode is resolved from PaymentTypeId before the action check, and its
            // Gateway is then read. A missing mode therefore cannot be handled quietly here.
            PaymentModeInfo paymentMode = Sales.GetPaymentMode(order.PaymentTypeId);
            if (order.CheckAction(OrderActions.BUYER_PAY))
            {
                // The "advanceaccount" gateway pays from the buyer's account balance. Every other
                // gateway goes through the gateway payment call.
                if (paymentMode.Gateway == "advanceaccount")
                {
                    paid = OrderDataProvider.Instance().BalancePayForOrder(order);
                }
                else
                {
                    paid = OrderDataProvider.Instance().GatewayPayForOrder(order);
                }
                if (paid)
                {
                    // Stock and order points are updated only after a successful payment. Their
                    // return values are ignored, so a failure in either does not change the
                    // result.
                    OrderDataProvider.Instance().UpdatePayOrderStock(order.OrderId);
                    OrderDataProvider.Instance().UpdateOrderPoint(order.OrderId, order.TotalPoints);
                    // The payment message goes to the order's buyer, and only if that user can be
                    // found.
                    User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
                    if (user != null)
                    {
                        Messenger.OrderPayment(user, order.OrderId, order.GetTotal());
                    }
                }
            }
            return paid;
        }

        /// <summary>
        /// Closes the order without a remark (see the overload with a remark).
        /// </summary>
        public static bool CancelOrder(OrderInfo order, int userId, string userName)
        {
            return Orders.CancelOrder(order, userId, userName, string.Empty);
        }

        public static bool CancelOrder(OrderInfo order, int userId, string userName, string remark)
        {
            bool cancelled = false;
            // Only an order that allows BUYER_CANCEL is closed. Otherwise false is returned and
            // nothing is stored.
            if (order.CheckAction(OrderActions.BUYER_CANCEL))
            {
                order.ActivityStatus = ActivityStatus.Closed;
                // The close is saved without a transaction (null), together with a history entry
                // that carries the remark.
                cancelled = OrderDataProvider.Instance().UserOptionOrder(order, OrderActions.BUYER_CANCEL, userId, userName, remark, null);
                if (cancelled)
                {
                    // The message recipient is looked up by the userId argument (the acting user),
                    // not by order.UserId. It is sent only when that user exists and its id is
                    // above the fixed threshold in the condition.
                    User user = Lanvoza.SystemServices.Users.GetUser(userId, false);
                    if ((user != null) && (user.UserId > 0x44d))
                    {
                        Messenger.OrderClosed(user, order.OrderId, remark);
                    }
                }
            }
            return cancelled;
        }

        public static bool AgentPayForMember(OrderInfo order)
        {
            // The payer recorded is the user of the current request context. If the action is not
            // allowed or the provider fails, false is returned and nothing else happens.
            if (!order.CheckAction(OrderActions.BUYER_PAY) || !OrderDataProvider.Instance().AgentPayForMember(order, HiContext.Current.User.UserId))
            {
                return false;
            }
            // Stock is updated after payment as in PayForOrder, but no order-point update is made
            // on this path.
            OrderDataProvider.Instance().UpdatePayOrderStock(order.OrderId);
            User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
            if (user != null)
            {
                Messenger.OrderPayment(user, order.OrderId, order.GetTotal());
            }
            return true;
        }

        public static bool UserConfirmGoods(OrderInfo order, int userId, string userName)
        {
            bool confirmed = false;
            if (order.CheckAction(OrderActions.BUYER_CONFIRM_GOODS))
            {
                // Both statuses are set on the object before the store call and stay set even if
                // the call fails.
                order.ActivityStatus = ActivityStatus.Successed;
                order.PaymentStatus = PaymentStatus.Prepaid;
                confirmed = OrderDataProvider.Instance().UserOptionOrder(order, OrderActions.BUYER_CONFIRM_GOODS, userId, userName, string.Empty, null);
            }
            // Settlement runs only after a successful confirmation, in a fixed order: agent
            // commission, then referral commission, then the buyer's points and account. Each step
            // commits its own transaction, so a later failure leaves earlier steps committed. A
            // rethrown exception reaches the caller after the order itself is already saved.
            if (confirmed)
            {
                CalcAgentDeduct(order);
                CalcReferralDeduct(order);
                UpdateUserAccount(order);
            }
            return confirmed;
        }

        public static bool ConfirmPay(OrderInfo order, int userId, string userName)
        {
            Roles.CheckPrivilege(Privilege.ConfirmOrderPayment);
            bool paymentConfirmed = false;
            if (order.CheckAction(OrderActions.SELLER_CONFIRM_PAY))
            {
                // The points are captured into a local before the status change and store call,
                // and that captured value is what gets credited to the order afterwards.
                int totalPoints = order.TotalPoints;
                order.PaymentStatus = PaymentStatus.Prepaid;
                paymentConfirmed = OrderDataProvider.Instance().OptionOrder(order, OrderActions.SELLER_CONFIRM_PAY, userId, userName);
                if (paymentConfirmed)
                {
                    OrderDataProvider.Instance().UpdatePayOrderStock(order.OrderId);
                    OrderDataProvider.Instance().UpdateOrderPoint(order.OrderId, totalPoints);
                    User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
                    // Unlike PayForOrder, the payment message is sent only when the buyer is a
                    // member.
                    if ((user != null) && user.IsMember)
                    {
                        Messenger.OrderPayment(user, order.OrderId, order.GetTotal());
                    }
                    EventLogs.WriteOperationLog(Privilege.ConfirmOrderPayment, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersConfirmPay"), new object[] { order.OrderId }));
                }
            }
            return paymentConfirmed;
        }

        public static bool PackGoods(OrderInfo order, int userId, string userName)
        {
            Roles.CheckPrivilege(Privilege.EditOrderPackage);
            bool packed = false;
            if (order.CheckAction(OrderActions.SELLER_PACK_GOODS))
            {
                // Packing is a shipping-status step only. No stock, points or messages are
                // involved.
                order.ShippingStatus = ShippingStatus.Packing;
                packed = OrderDataProvider.Instance().OptionOrder(order, OrderActions.SELLER_PACK_GOODS, userId, userName);
                if (packed)
                {
                    EventLogs.WriteOperationLog(Privilege.EditOrderPackage, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersPackGoods"), new object[] { order.OrderId }));
                }
            }
            return packed;
        }

        public static bool SendGoods(OrderInfo order, int userId, string userName)
        {
            Roles.CheckPrivilege(Privilege.ConfirmOrderShipping);
            bool shipped = false;
            if (order.CheckAction(OrderActions.SELLER_SEND_GOODS))
            {
                order.ShippingStatus = ShippingStatus.Delivered;
                // The history entry is written only when the provider's SendGoods call reports at
                // least one affected row. Otherwise shipped stays false, and no message or log is
                // produced.
                if (OrderDataProvider.Instance().SendGoods(order) > 0)
                {
                    shipped = OrderDataProvider.Instance().OptionOrder(order, OrderActions.SELLER_SEND_GOODS, userId, userName);
                }
                if (shipped)
                {
                    User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
                    if ((user != null) && user.IsMember)
                    {
                        // Members get the shipping notice built by OrderShipping below.
                        OrderShipping(order, user);
                    }
                    // Orders flagged IsPOD get the same stock update at shipping time that the
                    // payment paths perform after payment.
                    if (order.IsPOD)
                    {
                        OrderDataProvider.Instance().UpdatePayOrderStock(order.OrderId);
                    }
                    EventLogs.WriteOperationLog(Privilege.ConfirmOrderShipping, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersSendGoods"), new object[] { order.OrderId }));
                }
            }
            return shipped;
        }

        public static void OrderShipping(OrderInfo order, User user)
        {
            // A null order or user, or a missing "OrderShipping" template, makes this a silent
            // no-op.
            if ((order != null) && (user != null))
            {
                MessageTemplate template = MessageTemplateHelper.GetTemplate("OrderShipping");
                if (template != null)
                {
                    MailMessage message = null;
                    string messageContent = null;
                    string subject = null;
                    string cellPhone = null;
                    SiteSettings settings = HiContext.Current.SiteSettings;
                    // GenericOrderMessages fills the mail, text, subject and cell-phone out
                    // parameters from the order's shipping fields. 0M and an empty string are
                    // passed for its last two value arguments.
                    Messenger.GenericOrderMessages(settings, user.Username, user.Email, order.OrderId, order.GetTotal(), order.Remark, order.RealModeName, order.ShipTo, order.Address, order.ZipCode, order.TelPhone, order.CellPhone, order.EmailAddress, order.ShipOrderNumber, 0M, "", template, out message, out cellPhone, out messageContent, out subject);
                    // The four values built above are handed to Send together with the template
                    // and site settings.
                    Messenger.Send(template, settings, user, false, message, messageContent, subject, cellPhone);
                }
            }
        }

        public static bool AcceptRefund(OrderInfo order, int userId, string userName)
        {
            Roles.CheckPrivilege(Privilege.EditOrderRefund);
            bool accepted = false;
            if (order.CheckAction(OrderActions.SELLER_ACCEPT_REFUND))
            {
                // An accepted refund ends the order as Successed with RefundStatus.Refund. No
                // commission or point settlement runs on this path.
                order.ActivityStatus = ActivityStatus.Successed;
                order.RefundStatus = RefundStatus.Refund;
                accepted = OrderDataProvider.Instance().OptionOrder(order, OrderActions.SELLER_ACCEPT_REFUND, userId, userName);
                if (accepted)
                {
                    // Stock is adjusted for the refund only after the status change is stored. The
                    // return value is ignored.
                    OrderDataProvider.Instance().UpdateRefundOrderStock(order.OrderId);
                    EventLogs.WriteOperationLog(Privilege.EditOrderRefund, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersAcceptRefund"), new object[] { order.OrderId }));
                }
            }
            return accepted;
        }

        public static bool RejectRefund(OrderInfo order, int userId, string userName)
        {
            Roles.CheckPrivilege(Privilege.EditOrderRefund);
            bool refundRejected = false;
            if (order.CheckAction(OrderActions.SELLER_REJECT_REFUND))
            {
                // The outcome depends on delivery. A delivered order finishes as Successed with
                // the refund marked Reject. An undelivered order returns to InProgress with no
                // refund status, so its workflow can continue.
                if (order.ShippingStatus == ShippingStatus.Delivered)
                {
                    order.RefundStatus = RefundStatus.Reject;
                    order.ActivityStatus = ActivityStatus.Successed;
                }
                else
                {
                    order.RefundStatus = RefundStatus.None;
                    order.ActivityStatus = ActivityStatus.InProgress;
                }
                refundRejected = OrderDataProvider.Instance().OptionOrder(order, OrderActions.SELLER_REJECT_REFUND, userId, userName);
                if (refundRejected)
                {
                    // Settlement runs only in the delivered case, where the order has just become
                    // Successed.
                    if (order.ActivityStatus == ActivityStatus.Successed)
                    {
                        CalcAgentDeduct(order);
                        CalcReferralDeduct(order);
                        UpdateUserAccount(order);
                    }
                    // The refund request is removed without a transaction and regardless of which
                    // branch was taken. Its result is ignored.
                    OrderDataProvider.Instance().DeleteRefundOrder(order.OrderId, null);
                    EventLogs.WriteOperationLog(Privilege.EditOrderRefund, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersRejectRefund"), new object[] { order.OrderId }));
                }
            }
            return refundRejected;
        }

        public static int UpdateOrderAmountByOrderId(OrderInfo order)
        {
            Roles.CheckPrivilege(Privilege.EditOrderPrice);
            int updatedRows = 0;
            // When the order does not allow SELLER_MODIFY_TRADE, 0 is returned, the same value as
            // an update that touched no rows.
            if (order.CheckAction(OrderActions.SELLER_MODIFY_TRADE))
            {
                updatedRows = OrderDataProvider.Instance().UpdateOrderAmountByOrderId(order);
                if (updatedRows > 0)
                {
                    EventLogs.WriteOperationLog(Privilege.EditOrderPrice, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersUpdateAmount"), new object[] { order.OrderId }));
                }
            }
            return updatedRows;
        }

        public static bool ConfirmOrder(OrderInfo order, int userId, string userName)
        {
            Roles.CheckPrivilege(Privilege.FinishOrder);
            bool finished = false;
            // This is the seller's counterpart of UserConfirmGoods. It requires the FinishOrder
            // privilege and the SELLER_FINISH_TRADE action, and runs the same three settlement
            // steps on success.
            if (order.CheckAction(OrderActions.SELLER_FINISH_TRADE))
            {
                order.ActivityStatus = ActivityStatus.Successed;
                order.PaymentStatus = PaymentStatus.Prepaid;
                finished = OrderDataProvider.Instance().OptionOrder(order, OrderActions.SELLER_FINISH_TRADE, userId, userName);
            }
            if (finished)
            {
                CalcAgentDeduct(order);
                CalcReferralDeduct(order);
                UpdateUserAccount(order);
            }
            return finished;
        }

        private static void UpdateUserAccount(OrderInfo order)
        {
            User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
            // Only members and agents get points and account updates. Any other user, or a missing
            // one, is skipped without error.
            if ((user != null) && (user.IsMember || user.IsAgent))
            {
                using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
                {
                    connection.Open();
                    DbTransaction dbTran = connection.BeginTransaction();
                    try
                    {
                        // The current and historical point totals are read before the new record
                        // is built. The new balance and the rank calculation below are both
                        // derived from them.
                        int userPoint = CustomerDataProvider.Instance().GetUserPoint(user.UserId);
                        int historyPoint = CustomerDataProvider.Instance().GetHistoryPoint(user.UserId);
                        UserPointInfo userPointInfo = new UserPointInfo();
                        userPointInfo.OrderId = order.OrderId;
                        userPointInfo.UserId = user.UserId;
                        userPointInfo.TradeDate = DateTime.Now;
                        userPointInfo.TradeType = UserPointTradeType.Biz;
                        userPointInfo.Increased = new int?(order.TotalPoints);
                        // The new balance is the order's points added to the current points. For
                        // example, 120 current plus 30 from the order gives 150.
                        userPointInfo.Points = order.TotalPoints + userPoint;
                        if (userPointInfo.Points > int.MaxValue)
                        {
                            userPointInfo.Points = int.MaxValue;
                        }
                        else if (userPointInfo.Points < 0)
                        {
                            // A negative sum is stored as 0. For example, 50 current with an order
                            // worth -200 points would give -150, which becomes 0.
                            userPointInfo.Points = 0;
                        }
                        // The point record is written first. If it fails, everything rolls back
                        // and the method returns normally, so callers are not told.
                        if (!CustomerDataProvider.Instance().AddUserPoint(userPointInfo, dbTran))
                        {
                            dbTran.Rollback();
                        }
                        else
                        {
                            // The account update takes the order total and the new point balance.
                            // A failure rolls back the point record as well.
                            if (!CustomerDataProvider.Instance().UpdateUserAccount(order.GetTotal(), userPointInfo.Points, order.UserId, dbTran))
                            {
                                dbTran.Rollback();
                                return;
                            }
                            if (user.IsMember)
                            {
                                int createdUserId = CustomerDataProvider.Instance().GetCreaterUserId(user.UserId);
                                // Member rank is recalculated from historical points plus this
                                // order's points, for example 900 + 150 = 1050. UserRank must have
                                // a value here, because .Value is read.
                                CustomerDataProvider.Instance().ChangeMemberRank(user.UserId, user.UserRank.Value, order.TotalPoints + historyPoint, createdUserId, dbTran);
                            }
                            dbTran.Commit();
                        }
                    }
                    catch
                    {
                        dbTran.Rollback();
                        connection.Close();
                        throw;
                    }
                }
            }
        }

        private static void CalcAgentDeduct(OrderInfo order)
        {
            User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
            if (user != null)
            {
                User parentUser;
                // Commission goes only to a parent that is set, nonzero, found and an agent. Any
                // other case skips the method with no database work.
                if (((user.ParentUserId != null) && ((int) user.ParentUserId != 0)) && ((parentUser = Lanvoza.SystemServices.Users.GetUser((int) user.ParentUserId, false)) != null) && parentUser.IsAgent)
                {
                    using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
                    {
                        connection.Open();
                        DbTransaction dbTran = connection.BeginTransaction();
                        try
                        {
                            // The commission amount comes from the order's GetDeduct. The parent's
                            // new balance is its current AccountAmount plus that amount, for
                            // example 500.00 + 12.50 = 512.50.
                            decimal agentOrderCommission = order.GetDeduct();
                            AccountSummaryInfo accountSummary = CustomerDataProvider.Instance().GetAccountSummary((int) user.ParentUserId);
                            decimal newBalance = accountSummary.AccountAmount + agentOrderCommission;
                            BalanceDetailInfo balanceItem = new BalanceDetailInfo();
                            balanceItem.UserId = user.ParentUserId.Value;
                            balanceItem.TradeDate = DateTime.Now;
                            balanceItem.TradeType = TradeTypes.AgentCommissions;
                            balanceItem.Income = new decimal?(agentOrderCommission);
                            balanceItem.Balance = newBalance;
                            balanceItem.Payee = user.ParentUserId;
                            // The balance record is written before the deduct record, and the
                            // transaction commits only if both inserts succeed. Either failure
                            // rolls back both without an error.
                            if (!CustomerDataProvider.Instance().InsertBalanceDetail(balanceItem, dbTran))
                            {
                                dbTran.Rollback();
                            }
                            else
                            {
                                DeductRequestInfo deductRequest = new DeductRequestInfo();
                                // The agent's deduct record is filed with
                                // DeductRequestType.Referral, with the buyer as KidUserId.
                                deductRequest.DeductType = DeductRequestType.Referral;
                                deductRequest.UserId = user.ParentUserId.Value;
                                deductRequest.KidUserId = user.UserId;
                                deductRequest.OrderId = order.OrderId;
                                deductRequest.DeductDate = DateTime.Now;
                                deductRequest.DeductValues = agentOrderCommission;
                                if (!CustomerDataProvider.Instance().InsertDeduct(deductRequest, dbTran))
                                {
                                    dbTran.Rollback();
                                }
                                else
                                {
                                    dbTran.Commit();
                                }
                            }
                        }
                        catch
                        {
                            dbTran.Rollback();
                            connection.Close();
                            throw;
                        }
                    }
                }
            }
        }

        private static decimal GetAgentOrderCommission(OrderInfo order, User user)
        {
            decimal commission = new decimal(0L);
            User parentUser = Lanvoza.SystemServices.Users.GetUser((int) user.ParentUserId, false);
            // The sum is taken only when the parent exists and both users have a rank. Otherwise 0
            // is returned. user.ParentUserId must not be null, because it is cast to int.
            if ((parentUser != null) && (user.UserRank.HasValue && parentUser.UserRank.HasValue))
            {
                foreach (LineItemInfo lineItem in order.LineItems)
                {
                    if (lineItem.Deduct.HasValue)
                    {
                        // Each line item with a Deduct contributes Deduct × Quantity, for example
                        // 2.50 × 4 + 1.00 × 3 = 13.00. Items without a Deduct add nothing.
                        commission += lineItem.Deduct.Value * lineItem.Quantity;
                    }
                }
            }
            return commission;
        }

        private static void CalcReferralDeduct(OrderInfo order)
        {
            User user = Lanvoza.SystemServices.Users.GetUser(order.UserId, false);
            if (user != null)
            {
                int? referralUserId = user.ReferralUserId;
                int? parentUserId = user.ParentUserId;
                // A referral commission needs a positive referral id that differs from the parent
                // id, so a referrer who is also the parent gets nothing here.
                if (referralUserId.HasValue && (referralUserId != parentUserId) && (referralUserId.Value > 0))
                {
                    User referrer = Lanvoza.SystemServices.Users.GetUser(referralUserId.Value, false);
                    // Only referrers who are members are paid.
                    if ((referrer != null) && referrer.IsMember)
                    {
                        using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
                        {
                            connection.Open();
                            DbTransaction dbTran = connection.BeginTransaction();
                            try
                            {
                                // The commission rate applies to the total minus adjusted freight
                                // and pay charge. For example, (230 − 20 − 10) × 0.05 = 10.
                                decimal commission = (order.GetTotal() - order.AdjustedFreight - order.AdjustedPayCharge) * HiContext.Current.SiteSettings.ReferralDeduct;
                                AccountSummaryInfo accountSummary = CustomerDataProvider.Instance().GetAccountSummary(referralUserId.Value);
                                decimal newBalance = accountSummary.AccountAmount + commission;
                                BalanceDetailInfo balanceItem = new BalanceDetailInfo();
                                balanceItem.UserId = referralUserId.Value;
                                balanceItem.TradeDate = DateTime.Now;
                                balanceItem.TradeType = TradeTypes.AgentCommissions;
                                balanceItem.Income = new decimal?(commission);
                                balanceItem.Balance = newBalance;
                                balanceItem.Payee = referralUserId.Value;
                                // The same two-record pattern as the agent commission is used:
                                // balance detail first, then a deduct record typed RCommission.
                                // The commit happens only when both succeed.
                                if (!CustomerDataProvider.Instance().InsertBalanceDetail(balanceItem, dbTran))
                                {
                                    dbTran.Rollback();
                                }
                                else
                                {
                                    DeductRequestInfo deductRequest = new DeductRequestInfo();
                                    deductRequest.DeductType = DeductRequestType.RCommission;
                                    deductRequest.UserId = referralUserId.Value;
                                    deductRequest.KidUserId = user.UserId;
                                    deductRequest.OrderId = order.OrderId;
                                    deductRequest.DeductDate = DateTime.Now;
                                    deductRequest.DeductValues = commission;
                                    if (!CustomerDataProvider.Instance().InsertDeduct(deductRequest, dbTran))
                                    {
                                        dbTran.Rollback();
                                    }
                                    else
                                    {
                                        dbTran.Commit();
                                    }
                                }
                            }
                            catch
                            {
                                dbTran.Rollback();
                                connection.Close();
                                throw;
                            }
                        }
                    }
                }
            }
        }

        public static void UpdateOrderLeaveWordVisitStatus(string orderId, LeaveWordUserType userType)
        {
            OrderDataProvider.Instance().UpdateOrderLeaveWordVisitStatus(orderId, userType);
        }

        public static DbQueryResult GetOrderLeaveWords(OrderLeaveWordQuery query)
        {
            return OrderDataProvider.Instance().GetOrderLeaveWords(query);
        }

        public static int ReplyOrderLeaveWord(OrderLeaveWord word)
        {
            // Replying from the management side requires the OrdersLeaveWord privilege, and the
            // log entry is filed under ConfirmOrderPayment.
            Roles.CheckPrivilege(Privilege.OrdersLeaveWord);
            int updatedRows = OrderDataProvider.Instance().ReplyOrderLeaveWord(word);
            if (updatedRows > 0)
            {
                EventLogs.WriteOperationLog(Privilege.ConfirmOrderPayment, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_WordOrder"), new object[] { word.OrderId }));
            }
            return updatedRows;
        }

        public static int FrontReplyOrderLeaveWord(OrderLeaveWord word)
        {
            // The front-end reply uses the same provider call without any privilege check or
            // logging.
            return OrderDataProvider.Instance().ReplyOrderLeaveWord(word);
        }

        public static void LeaveWordReaded(string orderId)
        {
            OrderDataProvider.Instance().LeaveWordReaded(orderId);
        }

        public static bool IsAllowPublishOrderLeaveWord(string orderId, int userId, string publishContent, DateTime publishDate)
        {
            // Content and publish date go to the provider, which alone decides whether the leave
            // word may be posted.
            return OrderDataProvider.Instance().IsAllowPublishOrderLeaveWord(orderId, userId, publishContent, publishDate);
        }

        public static DbQueryResult OrderRemarksGetByOrderId(OrderRemarkQuery query)
        {
            return OrderDataProvider.Instance().OrderRemarksGetByOrderId(query);
        }

        public static bool OrderRemarkAdd(OrderRemarkInfo remark)
        {
            // Remark changes require EditOrderRemark, and each successful change is logged under
            // ConfirmOrderPayment with the order id.
            Roles.CheckPrivilege(Privilege.EditOrderRemark);
            bool added = OrderDataProvider.Instance().OrderRemarkAdd(remark);
            if (added)
            {
                EventLogs.WriteOperationLog(Privilege.ConfirmOrderPayment, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_AddRemarkOrder"), new object[] { remark.OrderId }));
            }
            return added;
        }

        public static bool UpdateOrderRemark(OrderRemarkInfo remark)
        {
            Roles.CheckPrivilege(Privilege.EditOrderRemark);
            bool updated = OrderDataProvider.Instance().UpdateOrderRemark(remark);
            if (updated)
            {
                EventLogs.WriteOperationLog(Privilege.ConfirmOrderPayment, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateRemarkOrder"), new object[] { remark.OrderId }));
            }
            return updated;
        }

        public static bool OrderRemarkDelete(long remarkId)
        {
            Roles.CheckPrivilege(Privilege.EditOrderRemark);
            bool deleted = OrderDataProvider.Instance().OrderRemarkDelete(remarkId);
            if (deleted)
            {
                // A deleted remark is logged by its numeric id, because the order id is not
                // available here.
                EventLogs.WriteOperationLog(Privilege.ConfirmOrderPayment, string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteRemarkOrder"), new object[] { remarkId }));
            }
            return deleted;
        }

        public static bool DeleteOrderProduct(long orderItemId, string orderId)
        {
            // Product-line edits go straight to the provider, with no privilege check, CheckAction
            // gate or log entry.
            return OrderDataProvider.Instance().DeleteOrderProduct(orderItemId, orderId);
        }

        public static bool UpdateOrderProductQuantity(long orderItemId, string orderId, int quantity, int shipmentQuantity, decimal itemAdjustedPrice, string remark)
        {
            return OrderDataProvider.Instance().UpdateOrderProductQuantity(orderItemId, orderId, quantity, shipmentQuantity, itemAdjustedPrice, remark);
        }

        public static LineItemInfo GetLineItemInfoBySku(string orderId, int rankId, string sku, int quantity)
        {
            // The line item is built by the provider from the SKU, the rank id and the quantity
            // for the given order.
            return OrderDataProvider.Instance().GetLineItemInfoBySku(orderId, rankId, sku, quantity);
        }

        public static bool AddProductToOrder(LineItemInfo lineItem)
        {
            return OrderDataProvider.Instance().AddProductToOrder(lineItem);
        }
    }
}
