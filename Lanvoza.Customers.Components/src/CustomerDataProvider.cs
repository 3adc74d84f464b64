/*
 * Defines the customer data operations as abstract members and holds one shared implementation,
 * built once in the static constructor from the configured provider entry and handed out by
 * Instance(). Callers such as Accounts and AgentManager reach the data store only through that
 * instance. Several writes take a DbTransaction so they can join work the caller commits. The
 * static Popup methods turn one data record into an info object, reading columns by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 会员、代理商账户（积分、余额、提成、等级）的数据访问抽象类；实现类由配置文件的
    /// "CustomerDataProvider" 项指定，所有调用方共用一个实例。
    /// </summary>
    public abstract class CustomerDataProvider
    {
        public const string CustomerDataProviderName = "CustomerDataProvider";

        private static readonly CustomerDataProvider _defaultInstance;

        /// <summary>
        /// Runs once, before the first use of the type, and the runtime makes that thread-safe. If
        /// the created object is not a CustomerDataProvider, the as cast leaves the field null and
        /// every Instance() call returns null. An exception here makes the type unusable for the
        /// life of the application domain.
        /// </summary>
        static CustomerDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[CustomerDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as CustomerDataProvider;
        }

        public static CustomerDataProvider Instance()
        {
            // No locking is needed: the field is readonly and set before any caller can reach it.
            return _defaultInstance;
        }

        /// <summary>
        /// 会员当前积分（最近一条积分明细的积分余额，没有明细时为 0）
        /// </summary>
        public abstract int GetUserPoint(int userId);

        /// <summary>
        /// 会员累计获得的积分
        /// </summary>
        public abstract int GetHistoryPoint(int userId);

        /// <summary>
        /// 写入一条积分明细，并把会员的积分改为明细中的积分余额
        /// </summary>
        public abstract bool AddUserPoint(UserPointInfo userPoint, DbTransaction dbTran);

        /// <summary>
        /// 订单完成后累加会员的消费金额、订单数，并设置积分
        /// </summary>
        public abstract bool UpdateUserAccount(decimal orderTotal, int points, int userId, DbTransaction dbTran);

        /// <summary>
        /// 会员所在等级的创建者（代理商）ID，站点自己的等级为 0
        /// </summary>
        public abstract int GetCreaterUserId(int userId);

        /// <summary>
        /// 按累计积分把会员升到同一创建者的更高等级
        /// </summary>
        public abstract void ChangeMemberRank(int userId, int currentRankId, int historyPoints, int createrUserId, DbTransaction dbTran);

        /// <summary>
        /// Accounts.GetAccountSummary turns a null result into a zeroed summary.
        /// </summary>
        public abstract AccountSummaryInfo GetAccountSummary(int userId);

        /// <summary>
        /// Both inserts take the caller's transaction, so the row is kept or rolled back together
        /// with the rest of that work.
        /// </summary>
        public abstract bool InsertBalanceDetail(BalanceDetailInfo balanceDetail, DbTransaction dbTran);

        public abstract bool InsertDeduct(DeductRequestInfo deduct, DbTransaction dbTran);

        /// <summary>
        /// AgentManager.UpdateAgentialRankInfo calls this after only a null check.
        /// </summary>
        public abstract bool UpdateUserRankInfo(UserRankInfo userRank);

        /// <summary>
        /// 创建、修改或者删除会员等级；categoryId 限定设置等级价格的商品分类（为空则为全部商品）
        /// </summary>
        public abstract bool CreateUpdateDeleteUserRank(UserRankInfo userRank, int? categoryId, DataProviderAction action);

        /// <summary>
        /// 默认会员等级；isAgentCreated 为 true 时取 agentId 所建的默认等级，否则取站点的默认等级。没有时为 0
        /// </summary>
        public abstract int GetDefaultMemberRank(bool isAgentCreated, int agentId);

        /// <summary>
        /// 同一创建者是否已有别的等级使用同样的积分
        /// </summary>
        public abstract bool HasSamePointsRank(int rankId, int point, int? creatorUserId);

        /// <summary>
        /// 某等级下的会员数
        /// </summary>
        public abstract int GetMemberCount(int rankId);

        /// <summary>
        /// 会员、代理商的分页查询（query 的标志选择代理商或会员）
        /// </summary>
        public abstract DbQueryResult GetMembers(UserSearchQuery query);

        /// <summary>
        /// AgentManager.GetAgents sets IsAgentSearch on the query before calling this.
        /// </summary>
        public abstract DbQueryResult GetAgents(UserSearchQuery query);

        /// <summary>
        /// 不分页的会员资料（用户名、姓名、邮箱、电话、积分、消费、余额等）
        /// </summary>
        public abstract DataTable GetMembersNoPage(UserSearchQuery query);

        /// <summary>
        /// 会员升为代理商：设置代理商等级和站点到期时间
        /// </summary>
        public abstract bool UpgradeMemberToAgent(int userId, int agentRankId, DateTime expires);

        /// <summary>
        /// 除 userId 外是否有代理商已使用该独立域名
        /// </summary>
        public abstract bool IsExitSitUrl(string siteUrl, int userId);

        /// <summary>
        /// Replaces the agent's theme list; AgentManager passes the list through without checking
        /// it, so an empty or null list reaches the implementation as given.
        /// </summary>
        public abstract void AgentThemesSet(int userId, IList<string> themes);

        public abstract bool IsAgentThemeSet(int userId, string themeName);

        public abstract IList<ShippingAddressInfo> GetShippingAddress(int userId);

        public abstract ShippingAddressInfo GetUserShippingAddress(int shippingId);

        /// <summary>
        /// For Delete, Accounts passes an object with only ShippingId set.
        /// </summary>
        public abstract bool CreateUpdateDeleteShippingAddress(ShippingAddressInfo shippingAddress, DataProviderAction action);

        /// <summary>
        /// 写入一条加款明细并把会员余额加上收入
        /// </summary>
        public abstract bool AddBalance(BalanceDetailInfo balanceDetail);

        public abstract DbQueryResult GetBalanceDetails(BalanceDetailQuery query);

        public abstract BalanceDrawRequestInfo GetBalanceDrawRequest(long journalNumber);

        public abstract DbQueryResult GetBalanceDrawRequests(BalanceDrawRequestQuery query);

        /// <summary>
        /// 处理一笔处理中的提现申请：完成时从余额扣除并记一笔提现明细，审核不通过时解冻申请金额
        /// </summary>
        public abstract bool DealBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest);

        public abstract DbQueryResult GetBalanceFreezeDetails(BalanceFreezeDetailQuery query);

        public abstract DbQueryResult GetDeductRequests(int userId, DeductRequestQuery query);

        public abstract IList<OpenIdSettingsInfo> GetOpenIdSettings();

        public abstract void DeleteOpenIdSettings(string openIdType);

        /// <summary>
        /// A null reader gives null. ShippingId is cast without a null check, so DBNull there
        /// throws InvalidCastException. UserId and RegionId keep their defaults when DBNull, and
        /// the text columns use as, so DBNull becomes null. Every named column must exist in the
        /// record.
        /// </summary>
        public static ShippingAddressInfo PopupShippingAddress(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            ShippingAddressInfo shippingAddress = new ShippingAddressInfo();
            shippingAddress.ShippingId = (int)reader["ShippingId"];
            if (reader["UserId"] != DBNull.Value)
            {
                shippingAddress.UserId = (int)reader["UserId"];
            }
            if (reader["RegionId"] != DBNull.Value)
            {
                shippingAddress.RegionId = (int)reader["RegionId"];
            }
            shippingAddress.ShipTo = reader["ShipTo"] as string;
            shippingAddress.Address = reader["Address"] as string;
            shippingAddress.Zipcode = reader["Zipcode"] as string;
            shippingAddress.EmailAddress = reader["EmailAddress"] as string;
            shippingAddress.TelPhone = reader["TelPhone"] as string;
            shippingAddress.CellPhone = reader["CellPhone"] as string;
            return shippingAddress;
        }

        public static BalanceDrawRequestInfo PopupBalanceDrawRequest(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            BalanceDrawRequestInfo balanceDrawRequest = new BalanceDrawRequestInfo();
            // Convert.ToInt64 accepts an int or a long column but throws on DBNull.
            balanceDrawRequest.JournalNumber = Convert.ToInt64(reader["JournalNumber"]);
            if (reader["Applicant"] != DBNull.Value)
            {
                balanceDrawRequest.Applicant = (int)reader["Applicant"];
            }
            if (reader["RequestTime"] != DBNull.Value)
            {
                balanceDrawRequest.RequestTime = (DateTime)reader["RequestTime"];
            }
            if (reader["Amount"] != DBNull.Value)
            {
                balanceDrawRequest.Amount = (decimal)reader["Amount"];
            }
            balanceDrawRequest.MerchantCode = reader["MerchantCode"] as string;
            balanceDrawRequest.Remark = reader["Remark"] as string;
            if (reader["RequestStatus"] != DBNull.Value)
            {
                // Unboxing with (int) needs the column to hold exactly an int, so a long or short
                // value throws. The enum cast itself accepts any int, even one with no named
                // status.
                balanceDrawRequest.RequestStatus = (BalanceDrawRequestStatus)(int)reader["RequestStatus"];
            }
            return balanceDrawRequest;
        }

        public static AccountSummaryInfo PopupAccountSummary(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            AccountSummaryInfo summary = new AccountSummaryInfo();
            // No DBNull checks here: all three columns must hold decimals, and the values are
            // copied as stored without checking how they relate.
            summary.AccountAmount = (decimal)reader["AccountAmount"];
            summary.FreezeBalance = (decimal)reader["FreezeBalance"];
            summary.UseableBalance = (decimal)reader["UseableBalance"];
            return summary;
        }
    }
}
