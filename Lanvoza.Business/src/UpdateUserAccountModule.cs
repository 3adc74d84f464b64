/*
 * Credits points and updates account figures when an order finishes. Init attaches
 * hia_OrderFinished to OrderFinished, and the handler acts only for members and agents. It adds
 * the order's total points to the user's balance, updates the account from the order and, for
 * members only, re-evaluates the member rank.
 */
namespace Lanvoza.Business
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Xml;

    public class UpdateUserAccountModule : IHiModule
    {
        private void hia_OrderFinished(string orderId, IBizObject bizObject, HiEventArgs e)
        {
            OrderInfo orderInfo = Order.GetOrderInfo(orderId);

            User user = Users.GetUser(orderInfo.UserId, false);
            if ((user != null) && (user.IsMember || user.IsAgent))
            {
                int currentPoints = AccountDataProvider.Instance().GetUserPoint(user.UserId);
                UserPointsInfo point = new UserPointsInfo();
                point.UserId = user.UserId;
                point.TradeDate = DateTime.UtcNow;
                point.TradeType = Lanvoza.Common.UserPointTradeType.RankPoint;
                point.Increased = new int?(orderInfo.TotalPoints);
                // The new total is current points plus the order's points, e.g. 250 + 40 = 290,
                // and the verify code is a hash of that total formatted in invariant culture.
                point.Points = orderInfo.TotalPoints + currentPoints;
                point.VerifyCode = Cryptographer.CreateHash(point.Points.ToString(CultureInfo.InvariantCulture));
                AccountDataProvider.Instance().AddUserPoint(point);
                AccountDataProvider.Instance().UpdateUserAccount(orderInfo);
                if (user.IsMember)
                {
                    // The rank change runs only after the points and account writes above.
                    int createId = AccountDataProvider.Instance().GetUserCreateId(user.UserId);
                    AccountDataProvider.Instance().ChangeMemberRank((UserMember)user, createId);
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
