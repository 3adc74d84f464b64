/*
 * A scheduled job that clears frozen group-purchase deposits. Every group-purchase record that
 * still has a freeze entry loses that entry. Failed purchases first get a Refund balance record
 * with the user's account total unchanged, because the deposit was only frozen and never deducted.
 * The XmlNode argument is not read.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using System.Xml;

namespace Lanvoza.Business
{
    /// <summary>
    /// 商家转账还原任务
    /// </summary>
    public class BalanceJob : IJob
    {
        #region IJob 成员

        public void Execute(XmlNode node)
        {
            var list = AccountDataProvider.Instance().GetGroupPurchaseAllRecords();

            foreach (var item in list)
            {
                // Records without a freeze entry are skipped entirely.
                if (AccountDataProvider.Instance().HaveBalanceFreeze(item))
                {
                    // Only failed purchases write a refund record. Every other status just has its
                    // freeze row deleted.
                    if (item.Status == GroupPurchaseStatus.Fail)
                    {
                        AccountSummaryInfo account = MemberDataProvider.Instance().GetAccountSummary(item.UserId);
                        decimal balance = account.AccountAmount; //定金只是冻结，退还后账户总额不变

                        BalanceDetailsInfo balanceDetails = new BalanceDetailsInfo();
                        balanceDetails.Income = item.Price; //还原金币
                        balanceDetails.Balance = balance; //当前资金
                        balanceDetails.TradeType = TradeTypes.Refund; //交易类型
                        balanceDetails.UserId = item.UserId; //会员Id
                        balanceDetails.Payer = item.UserId; //付款人ID
                        balanceDetails.TradeDate = item.TradeTime; //交易时间
                        // The verify code is a hash of the unchanged balance, formatted with the
                        // invariant culture.
                        balanceDetails.VerifyCode = Lanvoza.SystemServices.Cryptographer.CreateHash(balance.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        MemberDataProvider.Instance().InsertBalanceDetail(balanceDetails);
                    }
                    //删除冻结表内的数据
                    AccountDataProvider.Instance().DeleteBalanceFreeze(item);
                }
            }
        }

        #endregion
    }
}
