/*
 * Order refund choices: OrderRefundYes is 1 and OrderRefundNo is 2.
 */
namespace Lanvoza.Common
{
    public enum RefundOrdersTypes
    {
        OrderRefundYes = 1,
        OrderRefundNo = 2
    }
}
