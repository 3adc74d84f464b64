/*
 * Holds one point journal row; Increased and Reduced are each nullable, and Points is the running
 * total that AddUserPoint also copies to the profile.
 */
namespace Lanvoza.Customers.Components
{
    using System;

    /// <summary>
    /// 积分明细：一次积分增减及之后的积分余额
    /// </summary>
    public class UserPointInfo
    {
        public long JournalNumber { get; set; }

        public string OrderId { get; set; }

        public int UserId { get; set; }

        public DateTime TradeDate { get; set; }

        public UserPointTradeType TradeType { get; set; }

        public int? Increased { get; set; }

        public int? Reduced { get; set; }

        public int Points { get; set; }
    }
}
