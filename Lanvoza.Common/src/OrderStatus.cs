namespace Lanvoza.Common
{
    /// <summary>
    /// StatusToActionMapper covers 1 to 10 only; AllStatus, Before_Refund and None throw there.
    /// The name is stored as StatusCode text, so every value keeps one name only.
    /// </summary>
    public enum OrderStatus
    {
        AllStatus = 0,
        WAIT_SELLER_CONFIRM_TRADE = 1,
        WAIT_BUYER_PAY = 2,
        WAIT_SELLER_SEND_GOODS = 3,
        BUYER_REFUND = 4,
        REFUND_CLOSED = 5,
        REFUND_SUCCESS = 6,
        PREPARE_GOODS = 7,
        WAIT_BUYER_CONFIRM_GOODS = 8,
        TRADE_CLOSED = 9,
        TRADE_FINISHED = 10,
        Before_Refund=98,
        None = 99
    }
}
