/*
 * Translates an order action into the order status it leads to, using a lookup table built once
 * when the type is first used. GetActionStatus first passes the action through
 * StatusToActionMapper.RuleAction and then indexes the table with the result, so both must agree
 * on the set of actions.
 */
namespace Lanvoza.Common
{
    using System.Collections.Generic;

    public sealed class ActionToStatusMapper
    {
        private ActionToStatusMapper()
        {
        }

        /// <summary>
        /// Each action is added once. Dictionary.Add throws on a duplicate key, which here would
        /// fail the type initializer and make every later call throw TypeInitializationException.
        /// View and modify actions map to OrderStatus.None.
        /// </summary>
        static ActionToStatusMapper()
        {
            mapper = new Dictionary<OrderActions, OrderStatus>();
            mapper.Add(OrderActions.BUYER_CANCEL, OrderStatus.TRADE_CLOSED);
            mapper.Add(OrderActions.BUYER_CANCEL_REFUND, OrderStatus.Before_Refund);
            mapper.Add(OrderActions.BUYER_CONFIRM_GOODS, OrderStatus.TRADE_FINISHED);
            mapper.Add(OrderActions.BUYER_MODIFY_DELIVER_ADDRESS, OrderStatus.None);
            mapper.Add(OrderActions.BUYER_MODIFY_PAYMENT_MODE, OrderStatus.None);
            mapper.Add(OrderActions.BUYER_MODIFY_SHIPPING_MODE, OrderStatus.None);
            mapper.Add(OrderActions.BUYER_PAY, OrderStatus.WAIT_SELLER_SEND_GOODS);
            mapper.Add(OrderActions.BUYER_PAY_MONEY, OrderStatus.WAIT_SELLER_SEND_GOODS);
            mapper.Add(OrderActions.BUYER_REFUND, OrderStatus.BUYER_REFUND);
            mapper.Add(OrderActions.BUYER_VIEW_DETAILS, OrderStatus.None);
            mapper.Add(OrderActions.SELLER_ACCEPT_REFUND, OrderStatus.REFUND_SUCCESS);
            mapper.Add(OrderActions.SELLER_CLOSE_TRADE, OrderStatus.TRADE_CLOSED);
            mapper.Add(OrderActions.SELLER_CONFIRM_PAY, OrderStatus.WAIT_SELLER_SEND_GOODS);
            mapper.Add(OrderActions.SELLER_CONFIRM_TRADE, OrderStatus.WAIT_BUYER_PAY);
            mapper.Add(OrderActions.SELLER_MODIFY_TRADE, OrderStatus.None);
            mapper.Add(OrderActions.SELLER_PACK_GOODS, OrderStatus.PREPARE_GOODS);
            mapper.Add(OrderActions.SELLER_REJECT_REFUND, OrderStatus.REFUND_CLOSED);
            mapper.Add(OrderActions.SELLER_SEND_GOODS, OrderStatus.WAIT_BUYER_CONFIRM_GOODS);
            mapper.Add(OrderActions.SELLER_VIEW_DETAILS, OrderStatus.None);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException when RuleAction returns an action that has no
        /// entry in the table.
        /// </summary>
        public static OrderStatus GetActionStatus(OrderActions action)
        {
            return mapper[StatusToActionMapper.RuleAction(action)];
        }

        private static Dictionary<OrderActions, OrderStatus> mapper;
    }
}
