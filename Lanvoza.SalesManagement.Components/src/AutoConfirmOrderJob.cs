/*
 * Finishes trades on paid, delivered orders once an auto-confirm period has passed since shipping,
 * then pays out rewards. Execute loads candidate order ids, checks each order's state and its
 * seller-send-goods history date, and saves the finish-trade action. Only when that save succeeds
 * does it message the buyer and then call UpdateUserAccount, CalcAgentDeduct and
 * CalcReferralDeduct, in that order. Each of these opens its own connection and transaction, so
 * one step's rollback leaves the order completion and the earlier steps in place. OrderEmail fills
 * a message template's placeholders and wraps the result in a MailMessage.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Customers.Components;
using System.Net.Mail;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.Messages;
using System.Xml;
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 自动完成交易订单任务
    /// </summary>
    public class AutoConfirmOrderJob : IJob
    {
        public AutoConfirmOrderJob()
        {
        }

        public void Execute(XmlNode node)
        {
            // The job builds its own context, and the auto-confirm day count comes from these site
            // settings, while CalcReferralDeduct reads its rate through HiContext.Current instead.
            HiContext context = HiContext.Create();
            SiteSettings masterSettings = context.SiteSettings;
            // The list only nominates orders; the status test below decides which ones get
            // completed, so an order whose state has changed since is passed over.
            IList<string> orderIds = Orders.GetYetPayYetShipOrders();
            if (orderIds.Count > 0)
            {
                foreach (string orderId in orderIds)
                {
                    // Reset for each order so that a success on one order cannot trigger messages
                    // or rewards for the next one.
                    bool operatesuccess = false;
                    OrderInfo order = Orders.GetOrderInfo(orderId);
                    // An id that no longer resolves to an order is skipped, so the rest still run.
                    if (order == null)
                    {
                        continue;
                    }
                    // May be null when the account no longer exists; the message and each reward
                    // step check for null themselves, so the trade still completes.
                    User user =
                        Users.GetUser(order.UserId, false);

                    // The seller-send-goods history entry supplies the shipping date, and an order
                    // with no such entry is never auto-confirmed.
                    OrderActionHistoryInfo oh = Orders.GetOrderActionHistoryInfo(order.OrderId, OrderActions.SELLER_SEND_GOODS.ToString());

                    if (order != null && oh != null && order.ActivityStatus == ActivityStatus.NoAction && order.PaymentStatus ==PaymentStatus.Prepaid  && order.ShippingStatus == ShippingStatus.Delivered)
                    {

                        // The deadline is midnight of the shipping day plus AutoConfirmDays + 1.
                        // Example: an order shipped at 15:00 on the 3rd with AutoConfirmDays 7
                        // gives midnight at the start of the 11th, so the first run after that
                        // moment completes it, whatever hour it shipped.
                        if (DateTime.Now > oh.ActionDate.Date.AddDays(masterSettings.AutoConfirmDays + 1))
                        {
                            //执行交易成功
                            if (order.CheckAction(OrderActions.SELLER_FINISH_TRADE))
                            {
                                order.ActivityStatus = ActivityStatus.Successed;
                                order.PaymentStatus = PaymentStatus.Prepaid;
                                // Saves the new status with the buyer recorded as the actor, and
                                // the return value gates every later step.
                                operatesuccess = OrderDataProvider.Instance().OptionOrder(
                                    order, OrderActions.SELLER_FINISH_TRADE, order.UserId, order.Username);
                            }

                            if (operatesuccess)
                            {

                                #region 自动完成发送消息提醒

                                // The message goes only to a found user whose id is above 1101,
                                // while other users still get their rewards.
                                if (user != null && user.UserId > 1101)
                                {
                                    Lanvoza.Messages.Messenger.OrderAutoComplete(user, order.OrderId);
                                }
                                #endregion
                                //更新用户余额和积分
                                UpdateUserAccount(order, user);
                                //计算分销商收益
                                CalcAgentDeduct(order, user);
                                //计算提成收益
                                CalcReferralDeduct(order, user);


                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 更改用户帐号金额
        /// </summary>
        /// <param name="order"></param>
        /// <param name="user"></param>
        private static void UpdateUserAccount(OrderInfo order, User user)
        {
            // Only members and agents receive points and spending credit. A buyer whose account
            // no longer exists gets nothing.
            if ((user != null) && (user.IsMember || user.IsAgent))
            {

                // The point ledger entry, the account totals and the rank change share one
                // transaction, so either all are saved or none are. A failed insert rolls back and
                // returns quietly, and the agent and referral steps still run.
                using (DbConnection conn = CoreDataProvider.Instance().Database.CreateConnection())
                {
                    conn.Open();
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        //会员积分变动
                        int curUserPoints = CustomerDataProvider.Instance().GetUserPoint(user.UserId);
                        int curUserHistoryPoints = CustomerDataProvider.Instance().GetHistoryPoint(user.UserId);
                        UserPointInfo upInfo = new UserPointInfo();
                        upInfo.OrderId = order.OrderId;
                        upInfo.UserId = user.UserId;
                        upInfo.TradeDate = DateTime.Now;
                        upInfo.TradeType = UserPointTradeType.Active;
                        upInfo.Increased = order.TotalPoints;
                        // The new balance is the stored balance plus the order's points, e.g. 200
                        // held plus 50 earned gives 250. This same total is passed on as the
                        // account's point figure.
                        upInfo.Points = order.TotalPoints + curUserPoints;                     
                        bool resultUserPoints = CustomerDataProvider.Instance().AddUserPoint(upInfo, tran);
                        if (!resultUserPoints)
                        {
                            tran.Rollback();
                            return;
                        }
                        // Adds the order total to the buyer's account figures and writes the point
                        // balance worked out above, inside the same transaction.
                        bool resultUserAccount = CustomerDataProvider.Instance().UpdateUserAccount(order.GetTotal(), upInfo.Points, order.UserId, tran);
                        if (!resultUserAccount)
                        {
                            tran.Rollback();
                            return;
                        }
                        // Agents get points but no rank change. The rank check uses lifetime
                        // history points plus this order's points, e.g. 900 + 50 = 950, not the
                        // spendable balance. A member whose UserRank is null makes .Value throw,
                        // and the catch below handles that.
                        if (user.IsMember)
                        {
                            int createrUserId = CustomerDataProvider.Instance().GetCreaterUserId(user.UserId);
                            CustomerDataProvider.Instance().ChangeMemberRank(user.UserId, user.UserRank.Value, order.TotalPoints + curUserHistoryPoints, createrUserId, tran);
                        }
                        tran.Commit();
                    }
                    catch
                    {
                        // Rolls back and rethrows, so the exception leaves Execute and the
                        // remaining orders in this run are not processed, while the order
                        // completion saved earlier stays.
                        tran.Rollback();
                        conn.Close();
                        throw;
                    }
                }
            }

        }

        /// <summary>
        /// 计算所属分销商佣金
        /// </summary>
        /// <param name="order"></param>
        /// <param name="user"></param>
        private static void CalcAgentDeduct(OrderInfo order, User user)
        {
            if (user != null)
            {
                //用户有分销商曾上级且上级ID不为零
                if (user.ParentUserId.HasValue && user.ParentUserId.Value != 0)
                {
                    // The balance-detail row and the commission record are written in one
                    // transaction. If either insert reports failure, both are rolled back and the
                    // method returns without an error.
                    using (DbConnection conn = CoreDataProvider.Instance().Database.CreateConnection())
                    {
                        conn.Open();
                        DbTransaction tran = conn.BeginTransaction();
                        try
                        {
                            // The commission amount comes from the order itself, unlike the
                            // referral step, which derives it from the order total and a site
                            // rate.
                            decimal deduct = order.GetDeduct();


                            AccountSummaryInfo asi = CustomerDataProvider.Instance().GetAccountSummary(user.ParentUserId.Value);

                            // The recorded balance is the parent's current account amount plus the
                            // commission, e.g. 100.00 + 12.50 = 112.50. It is computed before the
                            // insert, not read back afterwards.
                            decimal balance = asi.AccountAmount + deduct;

                            BalanceDetailInfo bdi = new BalanceDetailInfo();
                            bdi.UserId = user.ParentUserId.Value;
                            bdi.TradeDate = DateTime.Now;
                            bdi.TradeType = TradeTypes.Deduct;
                            bdi.Income = deduct;
                            bdi.Balance = balance;
                            bdi.Payee = user.ParentUserId;
                            bool resultBdi = CustomerDataProvider.Instance().InsertBalanceDetail(bdi, tran);
                            if (!resultBdi)
                            {
                                tran.Rollback();
                                return;
                            }

                            DeductRequestInfo dri = new DeductRequestInfo();
                            dri.DeductType = DeductRequestType.Agency;
                            dri.UserId = user.ParentUserId.Value;
                            dri.KidUserId = user.UserId;
                            dri.OrderId = order.OrderId;
                            dri.DeductDate = DateTime.Now;
                            dri.DeductValues = deduct;
                            bool result = CustomerDataProvider.Instance().InsertDeduct(dri, tran);
                            if (!result)
                            {
                                tran.Rollback();
                                return;
                            }
                            tran.Commit();
                        }
                        catch
                        {
                            // As in UpdateUserAccount, the rollback is followed by a rethrow that
                            // ends the job's run.
                            tran.Rollback();
                            conn.Close();
                            throw;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 计算所属提成者佣金
        /// </summary>
        /// <param name="order"></param>
        /// <param name="user"></param>
        private static void CalcReferralDeduct(OrderInfo order, User user)
        {
            if (user != null)
            {
                //用户有提成者，上级分销商和推荐人不为同一人,且推荐人ID不为零
                if (user.ReferralUserId.HasValue && user.ReferralUserId.Value != user.ParentUserId && user.ReferralUserId.Value > 0)
                {
                    using (DbConnection conn = CoreDataProvider.Instance().Database.CreateConnection())
                    {
                        conn.Open();
                        DbTransaction tran = conn.BeginTransaction();
                        try
                        {
                            // The commission is the order total less adjusted freight and payment
                            // charge, times the site rate. For example, total 120, freight 10,
                            // charge 2 and rate 0.05 give 108 × 0.05 = 5.40.
                            decimal deduct = (order.GetTotal() - order.AdjustedFreight - order.AdjustedPayCharge) * HiContext.Current.SiteSettings.ReferralDeduct;

                            AccountSummaryInfo asi = CustomerDataProvider.Instance().GetAccountSummary(user.ReferralUserId.Value);

                            decimal balance = asi.AccountAmount + deduct;

                            BalanceDetailInfo bdi = new BalanceDetailInfo();
                            bdi.UserId = user.ReferralUserId.Value;
                            bdi.TradeDate = DateTime.Now;
                            bdi.TradeType = TradeTypes.Deduct;
                            bdi.Income = deduct;
                            bdi.Balance = balance;
                            bdi.Payee = user.ReferralUserId;

                            // Uses the same two-insert transaction as the agent step, with the
                            // referrer as payee and the deduct type set to Referral.
                            bool resultBdi = CustomerDataProvider.Instance().InsertBalanceDetail(bdi, tran);
                            if (!resultBdi)
                            {
                                tran.Rollback();
                                return;
                            }

                            DeductRequestInfo dri = new DeductRequestInfo();
                            dri.DeductType = DeductRequestType.Referral;
                            dri.UserId = user.ReferralUserId.Value;
                            dri.KidUserId = user.UserId;
                            dri.OrderId = order.OrderId;
                            dri.DeductDate = DateTime.Now;
                            dri.DeductValues = deduct;

                            bool result = CustomerDataProvider.Instance().InsertDeduct(dri, tran);
                            if (!result)
                            {
                                tran.Rollback();
                                return;
                            }
                            tran.Commit();
                        }
                        catch
                        {
                            tran.Rollback();
                            conn.Close();
                            throw;
                        }
                    }
                }
            }


        }




        /// <summary>
        /// 生成订单通知邮件
        /// </summary>
        /// <param name="emailType">邮件类型</param>
        /// <param name="orderId">订单编号</param>
        /// <param name="userName">用户名</param>
        /// <param name="userEmail">用户邮件地址</param>
        /// <param name="adminEmailAddress">管理员邮件地址</param>
        /// <param name="siteName">站点名称</param>
        /// <param name="parentId">上级用户ID</param>
        /// <param name="siteUrl">站点地址</param>
        /// <returns></returns>
        private static MailMessage OrderEmail(string emailType, string orderId, string userName, string userEmail, string adminEmailAddress, string siteName, int? parentId, string siteUrl)
        {
            MessageTemplate template = MessageTemplateHelper.GetMessageTemplate(emailType);
            template.EmailSubject = template.EmailSubject;
            template.EmailBody = OrderEmailFormatter(template.EmailBody, orderId, userName, siteName);
            if (parentId.HasValue)
            {
                User user = Users.GetUser(parentId.Value, false);
                if (user != null && user.Settings.IsUrlBindApproved && !string.IsNullOrEmpty(user.Settings.SiteUrl))
                {
                    template.EmailBody = template.EmailBody.Replace("$SiteUrl$", "http://" + user.Settings.SiteUrl + Globals.GetSiteUrls().UrlData.FormatUrl("home"));
                }
                else
                {
                    template.EmailBody = template.EmailBody.Replace("$SiteUrl$", "http://" + siteUrl + Globals.GetSiteUrls().UrlData.FormatUrl("home"));
                }
            }
            else
            {
                template.EmailBody = template.EmailBody.Replace("$SiteUrl$", "http://" + siteUrl + Globals.GetSiteUrls().UrlData.FormatUrl("home"));
            }
            return MessageTemplateHelper.GetEmailTemplate(template, userEmail);
        }

        /// <summary>
        /// Replaces each placeholder everywhere it occurs. A token absent from the text leaves the
        /// text unchanged, a null value removes the token, and $SiteUrl$ is left for OrderEmail.
        /// </summary>
        private static string OrderEmailFormatter(string stringToFormatter, string orderId, string userName, string SiteName)
        {
            stringToFormatter = stringToFormatter.Replace("$SiteName$", SiteName);
            stringToFormatter = stringToFormatter.Replace("$OrderId$", orderId);
            stringToFormatter = stringToFormatter.Replace("$UserName$", userName);
            return stringToFormatter;
        }
    }
}
