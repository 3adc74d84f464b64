/*
 * Pays a referral commission when an order finishes. Init attaches hia_OrderFinished to
 * OrderFinished, and the handler loads the order and its buying member. When that member was
 * referred by someone other than their parent user, the handler credits the referrer a share of
 * the order amount. The credit is written through MemberDataProvider as a balance detail row with
 * the new balance, then as a deduct request linking referrer, buyer and order.
 */
namespace Lanvoza.Business
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Xml;

    public class CalcReferralDeductModule : IHiModule
    {
        private void hia_OrderFinished(string orderId, IBizObject bizObject, HiEventArgs e)
        {
            OrderInfo orderInfo = OrderDataProvider.Instance().GetOrderInfo(orderId);
            UserMember userMember = Users.GetUserMember(orderInfo.UserId, false);
            if (userMember != null)
            {
                decimal deductAmount;
                decimal balance;
                BalanceDetailsInfo balanceDetail;
                DeductRequestInfo deductRequest;
                int? referralUserId = userMember.ReferralUserId;
                // Lifted nullable comparison: a referrer when ParentUserId is null counts as
                // different and is paid, while a referrer equal to the parent is skipped.
                if (referralUserId.HasValue && (userMember.ReferralUserId != userMember.ParentUserId))
                {
                    // Example: an order amount of 200 with ReferralDeduct 0.05 gives a credit of
                    // 10.
                    deductAmount = orderInfo.GetAmount() * HiContext.Current.SiteSettings.ReferralDeduct;
                    AccountSummaryInfo accountSummary = MemberDataProvider.Instance().GetAccountSummary(userMember.ReferralUserId.Value);
                    // The running balance is the referrer's current account amount plus the
                    // credit, e.g. 500 + 10 = 510. The verify code below is a hash of this same
                    // value formatted in invariant culture.
                    balance = accountSummary.AccountAmount + deductAmount;
                    balanceDetail = new BalanceDetailsInfo();
                    balanceDetail.UserId = userMember.ReferralUserId.Value;
                    balanceDetail.TradeDate = DateTime.UtcNow;
                    balanceDetail.TradeType = TradeTypes.ReferralDeduct;
                    balanceDetail.Income = new decimal?(deductAmount);
                    balanceDetail.Balance = balance;
                    balanceDetail.Payee = userMember.ReferralUserId;
                    balanceDetail.VerifyCode = Cryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));
                    MemberDataProvider.Instance().InsertBalanceDetail(balanceDetail);
                    deductRequest = new DeductRequestInfo();
                    deductRequest.DeductType = DeductRequestType.ReferralDeduct;
                    deductRequest.UserId = userMember.ReferralUserId.Value;
                    deductRequest.KidUserId = userMember.UserId;
                    deductRequest.OrderId = orderId;
                    deductRequest.DeductDate = DateTime.UtcNow;
                    deductRequest.DeductValues = deductAmount;
                    MemberDataProvider.Instance().InsertDeduct(deductRequest);
                }
            }
        }

        public void Init(HiApplication hia, XmlNode node)
        {
            if (hia != null)
            {
                hia.OrderFinished += new OrderEventHandler(this.hia_OrderFinished);
            }
        }
    }
}
