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

        static CustomerDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[CustomerDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as CustomerDataProvider;
        }

        public static CustomerDataProvider Instance()
        {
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

        public abstract AccountSummaryInfo GetAccountSummary(int userId);

        public abstract bool InsertBalanceDetail(BalanceDetailInfo balanceDetail, DbTransaction dbTran);

        public abstract bool InsertDeduct(DeductRequestInfo deduct, DbTransaction dbTran);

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

        public static AccountSummaryInfo PopupAccountSummary(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            AccountSummaryInfo summary = new AccountSummaryInfo();
            summary.AccountAmount = (decimal)reader["AccountAmount"];
            summary.FreezeBalance = (decimal)reader["FreezeBalance"];
            summary.UseableBalance = (decimal)reader["UseableBalance"];
            return summary;
        }
    }
}
