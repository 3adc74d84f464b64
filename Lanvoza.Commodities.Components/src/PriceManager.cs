/*
 * Forwards rank-price queries and saves to the price data provider, and runs a bulk price change
 * as one database transaction. Most methods pass straight through to PriceDataProvider.Instance().
 * SaveProductPriceSettings never calls the provider for empty input. PriceChangeLogAdd opens its
 * own connection, chains three provider steps on one transaction, and reports every failure as
 * false.
 */
using System.Collections.Generic;
using System.Data.Common;

using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 会员等级价格与商品价格批量调整
    /// </summary>
    public static class PriceManager
    {
        public static DbQueryResult GetProductPriceSettings(int rankId, ProductQuery query)
        {
            return PriceDataProvider.Instance().GetProductPriceSettings(rankId, query);
        }

        /// <summary>
        /// Same query as the overload above, with agentRankId passed through unchanged.
        /// </summary>
        public static DbQueryResult GetProductPriceSettings(int agentRankId, int rankId, ProductQuery query)
        {
            return PriceDataProvider.Instance().GetProductPriceSettings(agentRankId, rankId, query);
        }

        public static int SaveProductPriceSettings(int rankId, IList<ProductPriceInfo> priceSettings)
        {
            // A null or empty list never reaches the provider.
            if ((priceSettings == null) || (priceSettings.Count == 0))
            {
                return 0;
            }
            return PriceDataProvider.Instance().SaveProductPriceSettings(rankId, priceSettings);
        }

        public static CategoryRankPriceInfo GetCategoryRankPrice(int rankId, int categoryId)
        {
            return PriceDataProvider.Instance().GetCategoryRankPrice(rankId, categoryId);
        }

        public static DbQueryResult PriceChangeLogsGetByQuery(PriceChangeLogQuery query)
        {
            return PriceDataProvider.Instance().PriceChangeLogsGetByQuery(query);
        }

        /// <summary>
        /// 按调价规则批量调整分类（含下级分类）商品的价格，重算等级价格并记录调价，全部在一个事务中；
        /// 任一商品调整后价格为负、或任一步失败时全部撤销并返回 false
        /// </summary>
        public static bool PriceChangeLogAdd(PriceChangeLogInfo priceChangeLog)
        {
            if (priceChangeLog == null)
            {
                return false;
            }
            PriceDataProvider provider = PriceDataProvider.Instance();
            using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    // The || chain runs in order and stops at the first false. Prices change
                    // first, then RankPriceChange runs for the category, and the log row is added
                    // last. A failing step skips every later one, and the rollback undoes the
                    // earlier ones.
                    if (!provider.PriceChange(priceChangeLog, dbTran)
                        || !provider.RankPriceChange(priceChangeLog.CategoryId, dbTran)
                        || !provider.PriceChangeLogAdd(priceChangeLog, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    // Any exception from the three steps or from Commit is swallowed after this
                    // rollback, so callers get false and no exception details.
                    dbTran.Rollback();
                    return false;
                }
            }
        }
    }
}
