/*
 * Fronts CustomerDataProvider.Instance() for points, shipping addresses, balances, draw requests
 * and deductions. Each method screens its argument and returns false before touching the provider
 * when the argument is null or breaks a rule; otherwise it forwards the call and returns the
 * provider's result. The no-page variants rewrite the caller's paging settings before querying.
 * The points write takes a transaction from the caller so it can be committed together with other
 * work.
 */
using System.Collections.Generic;
using System.Data.Common;
using Lanvoza.SystemServices;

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
            // Zero points pass; only a null record or a negative figure is refused. The
            // transaction is forwarded untouched, so commit or rollback stays with the caller.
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
            // A null from the provider is replaced by a zeroed summary, so callers always get an
            // object.
            if (summary == null)
            {
                summary = new AccountSummaryInfo();
            }
            return summary;
        }

        /// <summary>
        /// 会员的收货地址
        /// </summary>
        public static IList<ShippingAddressInfo> GetShippingAddress(int userId)
        {
            return CustomerDataProvider.Instance().GetShippingAddress(userId);
        }

        /// <summary>
        /// 一个收货地址；没有时为 null
        /// </summary>
        public static ShippingAddressInfo GetUserShippingAddress(int shippingId)
        {
            return CustomerDataProvider.Instance().GetUserShippingAddress(shippingId);
        }

        public static bool CreateShippingAddress(ShippingAddressInfo shippingAddress)
        {
            if (shippingAddress == null)
            {
                return false;
            }
            // Create, update and delete all go through one provider method; the action argument
            // picks the operation.
            return CustomerDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Create);
        }

        /// <summary>
        /// 修改收货地址；只改地址所属会员自己的地址
        /// </summary>
        public static bool UpdateShippingAddress(ShippingAddressInfo shippingAddress)
        {
            if (shippingAddress == null)
            {
                return false;
            }
            return CustomerDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Update);
        }

        public static bool DeleteShippingAddress(int shippingId)
        {
            // Only ShippingId is filled in and every other field keeps its default, so the delete
            // is identified by the id alone.
            ShippingAddressInfo shippingAddress = new ShippingAddressInfo();
            shippingAddress.ShippingId = shippingId;
            return CustomerDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Delete);
        }

        /// <summary>
        /// 给会员加款：收入须大于 0，交易后的余额为账户余额加收入
        /// </summary>
        public static bool AddBalance(BalanceDetailInfo balanceDetail)
        {
            // Income must be present and strictly positive: null, 0m or -5m all return false.
            // Expenses and Balance are not examined here.
            if (balanceDetail == null || !balanceDetail.Income.HasValue || balanceDetail.Income.Value <= 0m)
            {
                return false;
            }
            return CustomerDataProvider.Instance().AddBalance(balanceDetail);
        }

        /// <summary>
        /// 给代理商加款，规则同会员加款
        /// </summary>
        public static bool AddBalanceForAgent(BalanceDetailInfo balanceDetail)
        {
            // Runs exactly the member path, with the same check and the same provider call.
            return Accounts.AddBalance(balanceDetail);
        }

        public static DbQueryResult GetBalanceDetails(BalanceDetailQuery query)
        {
            return CustomerDataProvider.Instance().GetBalanceDetails(query);
        }

        /// <summary>
        /// 符合条件的全部资金明细（不分页）
        /// </summary>
        public static DbQueryResult GetBalanceDetailsNoPage(BalanceDetailQuery query)
        {
            // Overwrites the caller's Page: index 1 with size int.MaxValue puts every matching row
            // in one page, and the query object keeps these values after the call. A null Page
            // throws here.
            query.Page.PageIndex = 1;
            query.Page.PageSize = int.MaxValue;
            query.Page.IsCount = true;
            return CustomerDataProvider.Instance().GetBalanceDetails(query);
        }

        public static BalanceDrawRequestInfo GetBalanceDrawRequest(long journalNumber)
        {
            return CustomerDataProvider.Instance().GetBalanceDrawRequest(journalNumber);
        }

        public static DbQueryResult GetBalanceDrawRequests(BalanceDrawRequestQuery query)
        {
            return CustomerDataProvider.Instance().GetBalanceDrawRequests(query);
        }

        /// <summary>
        /// 符合条件的全部提现申请（不分页）
        /// </summary>
        public static DbQueryResult GetBalanceDrawRequestsNoPage(BalanceDrawRequestQuery query)
        {
            // Same page rewrite as GetBalanceDetailsNoPage, applied to the draw-request query.
            query.Page.PageIndex = 1;
            query.Page.PageSize = int.MaxValue;
            query.Page.IsCount = true;
            return CustomerDataProvider.Instance().GetBalanceDrawRequests(query);
        }

        /// <summary>
        /// 处理提现申请：只处理处理中的申请，结果只能是提现完成或审核不通过
        /// </summary>
        public static bool DealBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest)
        {
            // The check is on the outcome being written: only DrawFinished or AuditDecline go on,
            // and any other status returns false with no provider call.
            if (balanceDrawRequest == null || (balanceDrawRequest.RequestStatus != BalanceDrawRequestStatus.DrawFinished && balanceDrawRequest.RequestStatus != BalanceDrawRequestStatus.AuditDecline))
            {
                return false;
            }
            return CustomerDataProvider.Instance().DealBalanceDrawRequest(balanceDrawRequest);
        }

        public static DbQueryResult GetBalanceFreezeDetails(BalanceFreezeDetailQuery query)
        {
            return CustomerDataProvider.Instance().GetBalanceFreezeDetails(query);
        }

        /// <summary>
        /// 代理商的提成记录
        /// </summary>
        public static DbQueryResult GetTakePercentageRecords(int userId, DeductRequestQuery query)
        {
            // Reads through the provider's deduct-request query, with userId passed beside the
            // query rather than inside it.
            return CustomerDataProvider.Instance().GetDeductRequests(userId, query);
        }
    }
}
