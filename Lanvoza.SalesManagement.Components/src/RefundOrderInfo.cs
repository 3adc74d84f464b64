/*
 * Serializable set of refund fields for one order: id, refund flag, remark and total balance.
 */
namespace Lanvoza.SalesManagement.Components
{
    using System;

    [Serializable]
    public class RefundOrderInfo
    {
        public string OrderId { get; set; }

        public bool IsOrderRefund { get; set; }

        public string Remark { get; set; }

        public decimal TotalBalance { get; set; }
    }
}
