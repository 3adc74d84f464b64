/*
 * Carries one category-wide price rule for a member rank, keyed by CategoryId and RankId;
 * PriceManager.GetCategoryRankPrice returns it. The class only stores the rule and computes
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 分类的会员等级价格规则：等级价 = PriceType 指定的价格 PriceOperations PriceValue
    /// </summary>
    public class CategoryRankPriceInfo
    {
        private int categoryId;
        /// <summary>
        /// 分类编号
        /// </summary>
        public int CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        private int rankId;
        /// <summary>
        /// 会员等级编号
        /// </summary>
        public int RankId
        {
            get { return this.rankId; }
            set { this.rankId = value; }
        }

        /// <summary>
        /// A free string with no check; a value outside the three named in the summary is kept as
        /// is.
        /// </summary>
        private string priceType;
        /// <summary>
        /// 基准价格：CostPrice、MarketPrice 或 SalePrice
        /// </summary>
        public string PriceType
        {
            get { return this.priceType; }
            set { this.priceType = value; }
        }

        /// <summary>
        /// Stored as a string, so the operator is not checked against the four listed.
        /// </summary>
        private string priceOperations;
        /// <summary>
        /// 运算符：+、-、*、/
        /// </summary>
        public string PriceOperations
        {
            get { return this.priceOperations; }
            set { this.priceOperations = value; }
        }

        /// <summary>
        /// A decimal, 0 on a new object until it is set.
        /// </summary>
        private decimal priceValue;
        /// <summary>
        /// 运算值
        /// </summary>
        public decimal PriceValue
        {
            get { return this.priceValue; }
            set { this.priceValue = value; }
        }
    }
}
