/*
 * Static entry points for back-office shipping-mode maintenance and the seller side of the order
 * workflow, all delegating storage to OrderManagerDataProvider. Each mutating method carries a
 * PrivilegeCheck attribute and calls Roles.CheckPrivilege before touching data. Order actions
 * follow one path: read the order's current status string, parse it into OrderStatus, ask
 * StatusToActionMapper whether the action is allowed from that status, then let OptionOrder move
 * the order to the status ActionToStatusMapper gives for the action. On success an operation-log
 * line is built from a localized "Logs" resource template, and payment and dispatch also queue an
 * email.
 */
namespace Lanvoza.Backstage {
    using System;
    using System.Data;
    using System.Globalization;
    using System.Net.Mail;
    using System.Web;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.Messages;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;

    /// <summary>
    /// The private constructor leaves only the static members usable; the class has no instance
    /// state.
    /// </summary>
    public sealed class OrderManager {
        private OrderManager() {
        }

        /// <summary>
        /// Plain pass-through with no privilege call and no log entry; includeDetail is handed to
        /// the provider unchanged.
        /// </summary>
        public static ShippingModeInfo GetShippingMode(int modeId, bool includeDetail) {
            return OrderManagerDataProvider.Instance().GetShippingMode(modeId, includeDetail);
        }

        [PrivilegeCheck(Resource.ShippingModes, ResourceOperation.Create)]
        public static ShippingModesActionStatus CreateShippingMode(ShippingModeInfo shippingMode) {
            // A null argument returns UnknowError before Roles.CheckPrivilege runs, so a null call
            // does not reach the privilege check or the provider.
            if (shippingMode == null) {
                return ShippingModesActionStatus.UnknowError;
            }
            Roles.CheckPrivilege();
            // The UnknowError default is overwritten on the next line; the provider's status is
            // what is returned.
            ShippingModesActionStatus status = ShippingModesActionStatus.UnknowError;
            status = OrderManagerDataProvider.Instance().CreateShippingMode(shippingMode);
            if (status == ShippingModesActionStatus.Success) {
                // The log entry is written only on Success. The template is formatted with
                // InvariantCulture and receives the mode name as its first placeholder.
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateShippingModes"), new object[] { shippingMode.Name }));
            }
            return status;
        }

        [PrivilegeCheck(Resource.ShippingModes, ResourceOperation.Delete)]
        public static bool DeleteShippingMode(int modeId) {
            // Unlike create and update, there is no null guard here, so the privilege call always
            // comes first.
            Roles.CheckPrivilege();
            ShippingModesActionStatus status = ShippingModesActionStatus.UnknowError;
            status = OrderManagerDataProvider.Instance().DeleteShippingMode(modeId);
            if (status == ShippingModesActionStatus.Success) {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteShippingModes"), new object[] { modeId }));
            }
            // The provider's detailed status is reduced to a bool, so callers cannot tell one
            // failure status from another; the log entry records the numeric id rather than a
            // name.
            return (status == ShippingModesActionStatus.Success);
        }

        [PrivilegeCheck(Resource.ShippingModes, ResourceOperation.Modify)]
        public static ShippingModesActionStatus UpdateShippMode(ShippingModeInfo shippingMode) {
            // Same shape as CreateShippingMode: null is rejected with UnknowError before the
            // privilege call, and only Success is logged.
            if (shippingMode == null) {
                return ShippingModesActionStatus.UnknowError;
            }
            Roles.CheckPrivilege();
            ShippingModesActionStatus status = ShippingModesActionStatus.UnknowError;
            status = OrderManagerDataProvider.Instance().UpdateShippingMode(shippingMode);
            if (status == ShippingModesActionStatus.Success) {
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateShippingModes"), new object[] { shippingMode.Name }));
            }
            return status;
        }

        /// <summary>
        /// Moves a mode one way in the display order by passing SortAction.Desc to the provider; no
        /// privilege call or log entry is made.
        /// </summary>
        public static void DescShippingModeSequence(int modeId) {
            OrderManagerDataProvider.Instance().UpdateShippingModeSequence(modeId, SortAction.Desc);
        }

        /// <summary>
        /// Mirror of DescShippingModeSequence using SortAction.ASC.
        /// </summary>
        public static void AscShippingModeSequence(int modeId) {
            OrderManagerDataProvider.Instance().UpdateShippingModeSequence(modeId, SortAction.ASC);
        }

        /// <summary>
        /// ordersTotals is filled by the provider, not computed here; no privilege call is made for
        /// this read.
        /// </summary>
        public static DataTable GetOrders(OrdersQuery query, out int ordersTotals) {
            return OrderManagerDataProvider.Instance().GetOrders(query, out ordersTotals);
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Confirm)]
        public static bool ConfirmOrder(string orderId, int userId, string userName) {
            Roles.CheckPrivilege();
            bool confirmed = false;
            // Enum.Parse requires the stored status to be an OrderStatus member name or a numeric
            // value; any other string, or null, throws instead of yielding false. A disallowed
            // transition simply leaves confirmed false and writes nothing.
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_CONFIRM_ORDER)) {
                // An empty status message is recorded with this action; confirmed becomes true
                // only when the provider reports that the change was applied.
                confirmed = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_CONFIRM_ORDER), string.Empty, OrderActions.SELLER_CONFIRM_ORDER, userId, userName);
                if (confirmed) {
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersConfirmOrder"), new object[] { orderId }));
                }
            }
            return confirmed;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.ConfirmPay)]
        public static bool ConfirmPay(string orderId, int userId, string userName) {
            Roles.CheckPrivilege();
            bool paid = false;
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_PAY_ORDER)) {
                paid = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_PAY_ORDER), string.Empty, OrderActions.SELLER_PAY_ORDER, userId, userName);
                if (paid) {
                    // The email is queued only when the site has an admin address configured. The
                    // order is re-read after OptionOrder so the message is built from the order as
                    // stored after the status change.
                    if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress)) {
                        OrderInfo orderInfo = OrderDataProvider.Instance().GetOrderInfo(orderId);
                        MailMessage message = BizEmails.OrderPay("OrderPay", orderInfo);
                        Emails.EnqueuEmail(message);
                    }
                    // The log entry is written whether or not an email was queued.
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersConfirmPay"), new object[] { orderId }));
                }
            }
            return paid;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Deliveries)]
        public static bool PackGoods(string orderId, int userId, string userName) {
            Roles.CheckPrivilege();
            bool packed = false;
            // Packing reuses the confirm pattern with SELLER_PACKAGE and the Deliveries operation
            // shared with SendGoods.
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_PACKAGE)) {
                packed = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_PACKAGE), string.Empty, OrderActions.SELLER_PACKAGE, userId, userName);
                if (packed) {
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersPackGoods"), new object[] { orderId }));
                }
            }
            return packed;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Deliveries)]
        public static bool SendGoods(string orderId, int userId, string userName, string shipOrderNumber) {
            Roles.CheckPrivilege();
            bool sent = false;
            // The && short-circuits: the shipping number is stored only if the action is allowed,
            // and the status moves only if that store reports more than zero affected rows. If the
            // store succeeds but OptionOrder returns false, sent stays false and no email or log
            // follows.
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_SEND_GOODS) && (OrderManagerDataProvider.Instance().SendGoods(orderId, shipOrderNumber) > 0)) {
                sent = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_SEND_GOODS), string.Empty, OrderActions.SELLER_SEND_GOODS, userId, userName);
            }
            // This check sits outside the transition block, but sent can only become true inside
            // it.
            if (sent) {
                if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress)) {
                    OrderInfo orderInfo = OrderDataProvider.Instance().GetOrderInfo(orderId);
                    MailMessage message = BizEmails.OrderSendGoods("OrderSendGoods", orderInfo);
                    Emails.EnqueuEmail(message);
                }
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersSendGoods"), new object[] { orderId }));
            }
            return sent;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Close)]
        public static bool CloseOrder(string orderId, int userId, string userName, string statusMessage) {
            Roles.CheckPrivilege();
            bool closed = false;
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_CLOSE)) {
                // Closing passes the caller's statusMessage through to OptionOrder, where confirm,
                // pay and pack pass an empty string.
                closed = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_CLOSE), statusMessage, OrderActions.SELLER_CLOSE, userId, userName);
                if (closed) {
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersCloseOrder"), new object[] { orderId }));
                }
            }
            return closed;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Aftersales)]
        public static bool AcceptRefund(string orderId, int userId, string userName, string statusMessage, decimal newOrderAmount) {
            Roles.CheckPrivilege();
            bool accepted = false;
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_ACCEPTREFUND)) {
                // newOrderAmount is applied only after the refund status change succeeds; a
                // rejected or disallowed refund leaves the amount untouched.
                accepted = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_ACCEPTREFUND), statusMessage, OrderActions.SELLER_ACCEPTREFUND, userId, userName);
                if (accepted) {
                    // The result of this update does not affect accepted, so the method reports the
                    // status change alone.
                    OrderManagerDataProvider.Instance().UpdateOrderAmount(orderId, newOrderAmount);
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersAcceptRefund"), new object[] { orderId }));
                }
            }
            return accepted;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Aftersales)]
        public static bool RejectRefund(string orderId, int userId, string userName, string statusMessage) {
            Roles.CheckPrivilege();
            bool rejected = false;
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_REJECTREFUND)) {
                // Rejection changes status only; unlike AcceptRefund it never touches the order
                // amount.
                rejected = OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_REJECTREFUND), statusMessage, OrderActions.SELLER_REJECTREFUND, userId, userName);
                if (rejected) {
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersRejectRefund"), new object[] { orderId }));
                }
            }
            return rejected;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.Modify)]
        public static int UpdateOrderAmountByOrderId(string orderId, decimal adjustedFreight, decimal adjustedPayCharge, decimal adjustedDiscount) {
            Roles.CheckPrivilege();
            int updatedCount = 0;
            if (StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.SELLER_UPDATEORDERITEMS)) {
                updatedCount = OrderManagerDataProvider.Instance().UpdateOrderAmountByOrderId(orderId, adjustedFreight, adjustedPayCharge, adjustedDiscount);
                // Logged only when at least one row changed, so a zero result leaves no log entry.
                if (updatedCount > 0) {
                    EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_OrdersUpdateAmount"), new object[] { orderId }));
                }
            }
            return updatedCount;
        }

        [PrivilegeCheck(Resource.OrderManage, ResourceOperation.ConfirmPay)]
        public static bool SysConfirmGoods(string orderId, int userId, string userName) {
            Roles.CheckPrivilege();
            // Performs the buyer's confirm-goods action on the buyer's behalf: it checks
            // IsAllowBuyerAction rather than the seller check, under the ConfirmPay privilege. &&
            // skips OptionOrder when the action is not allowed, and no log entry or email is
            // produced.
            return (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId)), OrderActions.BUYER_CONFIRM_GOODS) && OrderManagerDataProvider.Instance().OptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_CONFIRM_GOODS), string.Empty, OrderActions.BUYER_CONFIRM_GOODS, userId, userName));
        }
    }
}
