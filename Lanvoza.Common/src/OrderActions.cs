namespace Lanvoza.Common
{
    /// <summary>
    /// What a buyer, seller or manager does to an order; an order allows an action only in the
    /// states its CheckAction accepts. Each name is its own action.
    /// </summary>
    public enum OrderActions
    {
        BUYER_APPLY_REFUND = 1,
        BUYER_CANCEL = 2,
        BUYER_CANCEL_REFUND = 3,
        BUYER_CHNAGE_SHIPPING = 4,
        BUYER_CLOSE = 5,
        BUYER_CLOSE_TRADE = 6,
        BUYER_CONFIRM_GOODS = 7,
        BUYER_MODIFY_DELIVER_ADDRESS = 8,
        BUYER_MODIFY_PAYMENT_MODE = 9,
        BUYER_MODIFY_SHIPPING_MODE = 10,
        BUYER_MOD_ADDRESS = 11,
        BUYER_MOD_EXPRESS = 12,
        BUYER_MOD_PAYMENT = 13,
        BUYER_MONDIFYPAYMENT = 14,
        BUYER_PAY = 15,
        BUYER_PAYMENT = 16,
        BUYER_PAY_MONEY = 17,
        BUYER_REFUND = 18,
        BUYER_VIEW_DETAILS = 19,
        MODIFY_PAYMENT = 20,
        MODIFY_SHIP = 21,
        PAYMENT = 22,
        SELLER_ACCEPTREFUND = 23,
        SELLER_ACCEPT_REFUND = 24,
        SELLER_AGENT_PAY = 25,
        SELLER_CLOSE = 26,
        SELLER_CLOSE_TRADE = 27,
        SELLER_CONFIRM_ORDER = 28,
        SELLER_CONFIRM_PAY = 29,
        SELLER_CONFIRM_REFUND = 30,
        SELLER_CONFIRM_TRADE = 31,
        SELLER_IGNORE_REFUND = 32,
        SELLER_MODIFY_TRADE = 33,
        SELLER_PACKAGE = 34,
        SELLER_PACK_GOODS = 35,
        SELLER_PAY_ORDER = 36,
        SELLER_REJECTREFUND = 37,
        SELLER_REJECT_REFUND = 38,
        SELLER_SENDGOODS = 39,
        SELLER_SEND_GOODS = 40,
        SELLER_UPDATEORDERITEMS = 41,
        SELLER_UPDATE_ORDER_COSTPRICE = 42,
        SELLER_VIEW_DETAILS = 43
    }
}
