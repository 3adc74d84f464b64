/*
 * Plain holder for one ledger row. Income and Expenses are nullable so a row can carry either one,
 * and Accounts.AddBalance refuses a row whose Income is null or not above 0.
 */
namespace Lanvoza.Customers.Components
{
    using System;

    /// <summary>
    /// 资金明细：一笔收入或支出以及交易后的余额
    /// </summary>
    public class BalanceDetailInfo
    {
        public long JournalNumber { get; set; }

        public int UserId { get; set; }

        public DateTime TradeDate { get; set; }

        public TradeTypes TradeType { get; set; }

        public decimal? Income { get; set; }

        public decimal? Expenses { get; set; }

        public decimal Balance { get; set; }

        public int? Payer { get; set; }

        public int? Payee { get; set; }

        public string Remark { get; set; }
    }
}
