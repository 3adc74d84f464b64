namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单操作；名称作为操作代码写入订单的操作记录（ActionCode）。
    /// </summary>
    public enum OrderActions
    {
        BUYER_PAY,
        BUYER_CANCEL,
        BUYER_CONFIRM_GOODS,
        BUYER_REFUND,
        BUYER_CANCEL_REFUND,
        BUYER_MODIFY_DELIVER_ADDRESS,
        BUYER_MODIFY_PAYMENT_MODE,
        BUYER_MODIFY_SHIPPING_MODE,
        USER_CLOSE_TRADE,
        SELLER_CONFIRM_PAY,
        SELLER_PACK_GOODS,
        SELLER_SEND_GOODS,
        SELLER_FINISH_TRADE,
        SELLER_CLOSE_TRADE,
        SELLER_MODIFY_TRADE,
        SELLER_ACCEPT_REFUND,
        SELLER_REJECT_REFUND,
        SELLER_CONFIRM_REFUND,
        SELLER_UPDATEPAYMENT,
        SELLER_UPDATESHIPPINGADDRESS,
        MANAGER_MODIFY_ADDRESS
    }
}
