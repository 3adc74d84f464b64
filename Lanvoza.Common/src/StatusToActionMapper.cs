/*
 * Answers which order actions a seller or a buyer may take in each order status. A static
 * constructor fills one dictionary per party from the private builder methods, and each builder
 * returns a fresh list for one status. The lookup methods read these tables; the two IsAllow
 * methods first translate older action spellings through RuleAction. Only the ten statuses from
 * WAIT_SELLER_CONFIRM_TRADE to TRADE_FINISHED are keys, so any other status makes the indexers
 * throw KeyNotFoundException. The Get methods return the stored lists, so a change made to a
 * returned list is seen by every later lookup.
 */
using System;
using System.Collections.Generic;


namespace Lanvoza.Common
{
    public sealed class StatusToActionMapper
    {
        #region 买卖家订单操作
        private StatusToActionMapper()
        { }

        /// <summary>
        /// Each status is added once per table; adding the same status a second time would throw
        /// ArgumentException when the type is first used.
        /// </summary>
        static StatusToActionMapper()
        {
            sellerMapper = new Dictionary<OrderStatus, IList<OrderActions>>();
            buyerMapper = new Dictionary<OrderStatus, IList<OrderActions>>();

            sellerMapper.Add(OrderStatus.BUYER_REFUND, GetSeller_BUYER_REFUND());
            sellerMapper.Add(OrderStatus.PREPARE_GOODS, GetSeller_PREPARE_GOODS());
            sellerMapper.Add(OrderStatus.REFUND_CLOSED, GetSeller_REFUND_CLOSED());
            sellerMapper.Add(OrderStatus.REFUND_SUCCESS, GetSeller_REFUND_SUCCESS());
            sellerMapper.Add(OrderStatus.TRADE_CLOSED, GetSeller_TRADE_CLOSED());
            sellerMapper.Add(OrderStatus.TRADE_FINISHED, GetSeller_TRADE_FINISHED());
            sellerMapper.Add(OrderStatus.WAIT_BUYER_CONFIRM_GOODS, GetSeller_WAIT_BUYER_CONFIRM_GOODS());
            sellerMapper.Add(OrderStatus.WAIT_BUYER_PAY, GetSeller_WAIT_BUYER_PAY());
            sellerMapper.Add(OrderStatus.WAIT_SELLER_CONFIRM_TRADE, GetSeller_WAIT_SELLER_CONFIRM_TRADE());
            sellerMapper.Add(OrderStatus.WAIT_SELLER_SEND_GOODS, GetSeller_WAIT_SELLER_SEND_GOODS());

            buyerMapper.Add(OrderStatus.BUYER_REFUND, GetBuyer_BUYER_REFUND());
            buyerMapper.Add(OrderStatus.PREPARE_GOODS, GetBuyer_PREPARE_GOODS());
            buyerMapper.Add(OrderStatus.REFUND_CLOSED, GetBuyer_REFUND_CLOSED());
            buyerMapper.Add(OrderStatus.REFUND_SUCCESS, GetBuyer_REFUND_SUCCESS());
            buyerMapper.Add(OrderStatus.TRADE_CLOSED, GetBuyer_TRADE_CLOSED());
            buyerMapper.Add(OrderStatus.TRADE_FINISHED, GetBuyer_TRADE_FINISHED());
            buyerMapper.Add(OrderStatus.WAIT_BUYER_CONFIRM_GOODS, GetBuyer_WAIT_BUYER_CONFIRM_GOODS());
            buyerMapper.Add(OrderStatus.WAIT_BUYER_PAY, GetBuyer_WAIT_BUYER_PAY());
            buyerMapper.Add(OrderStatus.WAIT_SELLER_CONFIRM_TRADE, GetBuyer_WAIT_SELLER_CONFIRM_TRADE());
            buyerMapper.Add(OrderStatus.WAIT_SELLER_SEND_GOODS, GetBuyer_WAIT_SELLER_SEND_GOODS());
        }

        /// <summary>
        /// Seller table, keyed by status; each value is the list built by the matching GetSeller_
        /// method.
        /// </summary>
        private static Dictionary<OrderStatus, IList<OrderActions>> sellerMapper;
        /// <summary>
        /// Buyer table, filled in the same way from the GetBuyer_ methods.
        /// </summary>
        private static Dictionary<OrderStatus, IList<OrderActions>> buyerMapper;

        public static bool IsAllowSellerAction(OrderStatus status, OrderActions action)
        {
            // The action is translated first, so SELLER_CLOSE is checked as SELLER_CLOSE_TRADE;
            // WAIT_BUYER_PAY with SELLER_CLOSE gives true. A status missing from the table throws
            // rather than returning false.
            return sellerMapper[status].Contains(RuleAction(action));
        }

        public static bool IsAllowBuyerAction(OrderStatus status, OrderActions action)
        {
            // BUYER_APPLY_REFUND becomes BUYER_REFUND, so it is allowed in WAIT_SELLER_SEND_GOODS
            // but refused in WAIT_BUYER_PAY.
            return buyerMapper[status].Contains(RuleAction(action));
        }

        /// <summary>
        /// The action of the tables that an older page's spelling of it stands for (PAYMENT is BUYER_PAY, SELLER_CLOSE is
        /// SELLER_CLOSE_TRADE, ...); any other action is itself.
        /// </summary>
        internal static OrderActions RuleAction(OrderActions action)
        {
            OrderActions rule;
            // TryGetValue lets the many actions that have no entry pass through without an
            // exception.
            return spellings.TryGetValue(action, out rule) ? rule : action;
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so this table is ready
        /// before any check. Several names may share one target (three map to
        /// BUYER_MODIFY_PAYMENT_MODE), but a key may appear only once or the initializer throws.
        /// </summary>
        private static readonly Dictionary<OrderActions, OrderActions> spellings = new Dictionary<OrderActions, OrderActions>
        {
            { OrderActions.PAYMENT, OrderActions.BUYER_PAY }, { OrderActions.BUYER_PAYMENT, OrderActions.BUYER_PAY },
            { OrderActions.BUYER_CLOSE, OrderActions.BUYER_CANCEL }, { OrderActions.BUYER_APPLY_REFUND, OrderActions.BUYER_REFUND },
            { OrderActions.BUYER_CLOSE_TRADE, OrderActions.BUYER_REFUND },
            { OrderActions.MODIFY_SHIP, OrderActions.BUYER_MODIFY_DELIVER_ADDRESS }, { OrderActions.BUYER_MOD_ADDRESS, OrderActions.BUYER_MODIFY_DELIVER_ADDRESS },
            { OrderActions.BUYER_CHNAGE_SHIPPING, OrderActions.BUYER_MODIFY_SHIPPING_MODE }, { OrderActions.BUYER_MOD_EXPRESS, OrderActions.BUYER_MODIFY_SHIPPING_MODE },
            { OrderActions.MODIFY_PAYMENT, OrderActions.BUYER_MODIFY_PAYMENT_MODE }, { OrderActions.BUYER_MOD_PAYMENT, OrderActions.BUYER_MODIFY_PAYMENT_MODE },
            { OrderActions.BUYER_MONDIFYPAYMENT, OrderActions.BUYER_MODIFY_PAYMENT_MODE },
            { OrderActions.SELLER_CLOSE, OrderActions.SELLER_CLOSE_TRADE }, { OrderActions.SELLER_SENDGOODS, OrderActions.SELLER_SEND_GOODS },
            { OrderActions.SELLER_UPDATE_ORDER_COSTPRICE, OrderActions.SELLER_MODIFY_TRADE }, { OrderActions.SELLER_UPDATEORDERITEMS, OrderActions.SELLER_MODIFY_TRADE }
        };

        public static IList<OrderActions> GetStatusSellerActions(OrderStatus status)
        {
            // This lookup does not apply RuleAction, and the lists contain only the target
            // spellings.
            return sellerMapper[status];
        }

        public static IList<OrderActions> GetStatusBuyerActions(OrderStatus status)
        {
            // Returns the stored buyer list; a missing status throws.
            return buyerMapper[status];
        }

        #region 卖家与买家操作项
        /// <summary>
        /// The only status in which the seller may confirm the trade.
        /// </summary>
        private static IList<OrderActions> GetSeller_WAIT_SELLER_CONFIRM_TRADE()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_CONFIRM_TRADE);
            actions.Add(OrderActions.SELLER_CLOSE_TRADE);
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            actions.Add(OrderActions.SELLER_MODIFY_TRADE);
            return actions;
        }

        /// <summary>
        /// While payment is awaited the seller may confirm payment. SELLER_UPDATE_ORDER_COSTPRICE
        /// and SELLER_UPDATEORDERITEMS are allowed here because they count as SELLER_MODIFY_TRADE.
        /// </summary>
        private static IList<OrderActions> GetSeller_WAIT_BUYER_PAY()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_CLOSE_TRADE);
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            actions.Add(OrderActions.SELLER_MODIFY_TRADE);

            actions.Add(OrderActions.SELLER_CONFIRM_PAY);

            return actions;
        }
        /// <summary>
        /// After payment the seller can no longer close or modify the order; packing and shipping
        /// become available.
        /// </summary>
        private static IList<OrderActions> GetSeller_WAIT_SELLER_SEND_GOODS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            actions.Add(OrderActions.SELLER_PACK_GOODS);
            actions.Add(OrderActions.SELLER_SEND_GOODS);
            return actions;
        }
        /// <summary>
        /// During a buyer refund the seller may accept or reject it.
        /// </summary>
        private static IList<OrderActions> GetSeller_BUYER_REFUND()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            actions.Add(OrderActions.SELLER_REJECT_REFUND);
            actions.Add(OrderActions.SELLER_ACCEPT_REFUND);
            return actions;

        }
        /// <summary>
        /// REFUND_CLOSED, REFUND_SUCCESS, WAIT_BUYER_CONFIRM_GOODS, TRADE_CLOSED and TRADE_FINISHED
        /// each give the seller only SELLER_VIEW_DETAILS.
        /// </summary>
        private static IList<OrderActions> GetSeller_REFUND_CLOSED()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            return actions;
        }
        private static IList<OrderActions> GetSeller_REFUND_SUCCESS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            return actions;
        }
        /// <summary>
        /// Once goods are packed, only shipping and viewing remain; SELLER_SENDGOODS also counts as
        /// SELLER_SEND_GOODS.
        /// </summary>
        private static IList<OrderActions> GetSeller_PREPARE_GOODS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            actions.Add(OrderActions.SELLER_SEND_GOODS);
            return actions;
        }
        private static IList<OrderActions> GetSeller_WAIT_BUYER_CONFIRM_GOODS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            return actions;
        }
        private static IList<OrderActions> GetSeller_TRADE_CLOSED()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            return actions;
        }
        private static IList<OrderActions> GetSeller_TRADE_FINISHED()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.SELLER_VIEW_DETAILS);
            return actions;
        }

        /// <summary>
        /// Before payment the buyer may change the address, payment mode or shipping mode, or
        /// cancel; BUYER_CLOSE counts as BUYER_CANCEL.
        /// </summary>
        private static IList<OrderActions> GetBuyer_WAIT_SELLER_CONFIRM_TRADE()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_MODIFY_DELIVER_ADDRESS);
            actions.Add(OrderActions.BUYER_MODIFY_PAYMENT_MODE);
            actions.Add(OrderActions.BUYER_MODIFY_SHIPPING_MODE);
            actions.Add(OrderActions.BUYER_CANCEL);
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            return actions;
        }
        /// <summary>
        /// The only list with BUYER_PAY, so PAYMENT and BUYER_PAYMENT pass only here. It also holds
        /// SELLER_AGENT_PAY, which IsAllowBuyerAction accepts in this status while
        /// IsAllowSellerAction refuses it.
        /// </summary>
        private static IList<OrderActions> GetBuyer_WAIT_BUYER_PAY()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_MODIFY_DELIVER_ADDRESS);
            actions.Add(OrderActions.BUYER_MODIFY_PAYMENT_MODE);
            actions.Add(OrderActions.BUYER_MODIFY_SHIPPING_MODE);
            actions.Add(OrderActions.BUYER_CANCEL);
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            actions.Add(OrderActions.BUYER_PAY);
            actions.Add(OrderActions.SELLER_AGENT_PAY);
            return actions;
        }
        /// <summary>
        /// After payment the buyer may view or request a refund; BUYER_APPLY_REFUND and
        /// BUYER_CLOSE_TRADE also count as BUYER_REFUND.
        /// </summary>
        private static IList<OrderActions> GetBuyer_WAIT_SELLER_SEND_GOODS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            actions.Add(OrderActions.BUYER_REFUND);
            return actions;
        }
        /// <summary>
        /// The buyer may cancel the refund; without BUYER_REFUND in this list, a second refund
        /// request is refused.
        /// </summary>
        private static IList<OrderActions> GetBuyer_BUYER_REFUND()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            actions.Add(OrderActions.BUYER_CANCEL_REFUND);
            return actions;

        }
        /// <summary>
        /// REFUND_CLOSED, REFUND_SUCCESS, TRADE_CLOSED and TRADE_FINISHED give the buyer only
        /// BUYER_VIEW_DETAILS.
        /// </summary>
        private static IList<OrderActions> GetBuyer_REFUND_CLOSED()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            return actions;
        }
        private static IList<OrderActions> GetBuyer_REFUND_SUCCESS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            return actions;
        }
        /// <summary>
        /// A refund can still be requested while goods are being prepared.
        /// </summary>
        private static IList<OrderActions> GetBuyer_PREPARE_GOODS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            actions.Add(OrderActions.BUYER_REFUND);
            return actions;
        }
        /// <summary>
        /// Only in this status may the buyer confirm that the goods arrived.
        /// </summary>
        private static IList<OrderActions> GetBuyer_WAIT_BUYER_CONFIRM_GOODS()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            actions.Add(OrderActions.BUYER_REFUND);
            actions.Add(OrderActions.BUYER_CONFIRM_GOODS);
            return actions;
        }
        private static IList<OrderActions> GetBuyer_TRADE_CLOSED()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            return actions;
        }
        private static IList<OrderActions> GetBuyer_TRADE_FINISHED()
        {
            IList<OrderActions> actions = new List<OrderActions>();
            actions.Add(OrderActions.BUYER_VIEW_DETAILS);
            return actions;
        }
        #endregion
        #endregion
    }
}
