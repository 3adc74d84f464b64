using System.Data.Common;

namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 会员账户：积分和余额
    /// </summary>
    public static class Accounts
    {
        /// <summary>
        /// 写入积分明细；积分余额不能为负数
        /// </summary>
        public static bool AddUserPoint(UserPointInfo userPoint, DbTransaction dbTran)
        {
            if (userPoint == null || userPoint.Points < 0)
            {
                return false;
            }
            return CustomerDataProvider.Instance().AddUserPoint(userPoint, dbTran);
        }

        /// <summary>
        /// 账户汇总；没有账户记录时各项为 0
        /// </summary>
        public static AccountSummaryInfo GetAccountSummary(int userId)
        {
            AccountSummaryInfo summary = CustomerDataProvider.Instance().GetAccountSummary(userId);
            if (summary == null)
            {
                summary = new AccountSummaryInfo();
            }
            return summary;
        }
    }
}
