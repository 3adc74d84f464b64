/*
 * Holds one commission row: who earns it, the lower member whose order produced it, the order, the
 * date and the amount that InsertDeduct writes.
 */
namespace Lanvoza.Customers.Components
{
    using System;

    /// <summary>
    /// 提成记录：由下级会员（KidUserId）的订单给上级（UserId）带来的提成
    /// </summary>
    public class DeductRequestInfo
    {
        public long DeductId { get; set; }

        public DeductRequestType DeductType { get; set; }

        public int UserId { get; set; }

        public int KidUserId { get; set; }

        public string OrderId { get; set; }

        public DateTime DeductDate { get; set; }

        public decimal DeductValues { get; set; }
    }
}
