/*
 * Carries three account amounts side by side. The parameterless constructor leaves all three at 0,
 * which is what Accounts.GetAccountSummary returns when no record exists. The three-value
 * constructor stores its arguments without checking that the usable balance equals the total minus
 * the frozen amount.
 */
namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 账户汇总信息：总金额、冻结金额和可用余额
    /// </summary>
    public class AccountSummaryInfo
    {
        public AccountSummaryInfo()
        {
        }

        public AccountSummaryInfo(decimal accountAmount, decimal freezeBalance, decimal useableBalance)
        {
            this.AccountAmount = accountAmount;
            this.FreezeBalance = freezeBalance;
            this.UseableBalance = useableBalance;
        }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal AccountAmount { get; set; }

        /// <summary>
        /// 冻结的金额
        /// </summary>
        public decimal FreezeBalance { get; set; }

        /// <summary>
        /// 可用余额
        /// </summary>
        public decimal UseableBalance { get; set; }
    }
}
