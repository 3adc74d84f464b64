/*
 * Carries one account's money totals as three separate decimals: the overall amount, the frozen
 * part and the usable balance. The class keeps no rule between them and derives none from the
 * others. A caller that wants usable to equal total minus frozen must pass values that agree, as
 * in new AccountSummaryInfo(100m, 30m, 70m).
 */
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Common
{
    #region 数据实体对象

    /// <summary>
    /// 账户汇总信息
    /// </summary>
    public class AccountSummaryInfo
    {
        /// <summary>
        /// Leaves all three amounts at 0m until they are set.
        /// </summary>
        public AccountSummaryInfo() { }

        /// <summary>
        /// 创建一个实体类并设置基本属性
        /// </summary>
        public AccountSummaryInfo(decimal accountAmount, decimal freezeBalance, decimal useableBalance) 
        {
            this.accountAmount = accountAmount;
            this.freezeBalance = freezeBalance;
            this.useableBalance = useableBalance;
        }

        private decimal accountAmount;
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal AccountAmount
        {
            set { accountAmount = value; }
            get { return accountAmount; }
        }

        private decimal freezeBalance;
        /// <summary>
        /// 冻结的金额
        /// </summary>
        public decimal FreezeBalance
        {
            set { freezeBalance = value; }
            get { return freezeBalance; }
        }

        private decimal useableBalance;
        /// <summary>
        /// 可用余额
        /// </summary>
        public decimal UseableBalance
        {
            set { useableBalance = value; }
            get { return useableBalance; }
        }
    }

    #endregion

}
