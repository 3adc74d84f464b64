/*
 * Describes one bulk price adjustment and also serves as its log record.
 * PriceManager.PriceChangeLogAdd hands the whole object to the provider's PriceChange and
 * PriceChangeLogAdd inside one transaction, and passes only CategoryId to RankPriceChange. Market,
 * sale and cost prices each get a triplet of base column, operator and nullable value, and each
 * triplet is set independently of the others.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品价格批量调整记录
    /// </summary>
    public class PriceChangeLogInfo
    {
        /// <summary>
        /// 0 on a new object; nothing in this class assigns it.
        /// </summary>
        private int recordId;
        /// <summary>
        /// 记录编号
        /// </summary>
        public int RecordId
        {
            get { return this.recordId; }
            set { this.recordId = value; }
        }

        /// <summary>
        /// Not filled in here, so an unset value stays DateTime.MinValue.
        /// </summary>
        private DateTime operateDate;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperateDate
        {
            get { return this.operateDate; }
            set { this.operateDate = value; }
        }

        /// <summary>
        /// PriceManager passes just this field to RankPriceChange, so that step gets the category
        /// and nothing else from this record.
        /// </summary>
        private int categoryId;
        /// <summary>
        /// 调整的分类编号（含下级分类）
        /// </summary>
        public int CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        private int userId;
        /// <summary>
        /// 操作人
        /// </summary>
        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        /// <summary>
        /// Remark and PriceRemark are separate free-text strings; nothing here fills or limits
        /// either one.
        /// </summary>
        private string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        private string priceRemark;
        /// <summary>
        /// 调价说明
        /// </summary>
        public string PriceRemark
        {
            get { return this.priceRemark; }
            set { this.priceRemark = value; }
        }

        /// <summary>
        /// The three *PriceType strings and the three *PriceOperate strings are stored unchecked;
        /// no list of allowed values is enforced here.
        /// </summary>
        private string marketPriceType;
        /// <summary>
        /// 市场价的基准价格列
        /// </summary>
        public string MarketPriceType
        {
            get { return this.marketPriceType; }
            set { this.marketPriceType = value; }
        }

        private string marketPriceOperate;
        /// <summary>
        /// 市场价运算符
        /// </summary>
        public string MarketPriceOperate
        {
            get { return this.marketPriceOperate; }
            set { this.marketPriceOperate = value; }
        }

        /// <summary>
        /// Typed as decimal? rather than decimal, so each of the three values can be set on its
        /// own; a null here does not clear MarketPriceType or MarketPriceOperate.
        /// </summary>
        private decimal? marketPrice;
        /// <summary>
        /// 市场价运算值，空表示不调整
        /// </summary>
        public decimal? MarketPrice
        {
            get { return this.marketPrice; }
            set { this.marketPrice = value; }
        }

        private string salePriceType;
        /// <summary>
        /// 销售价的基准价格列
        /// </summary>
        public string SalePriceType
        {
            get { return this.salePriceType; }
            set { this.salePriceType = value; }
        }

        private string salePriceOperate;
        /// <summary>
        /// 销售价运算符
        /// </summary>
        public string SalePriceOperate
        {
            get { return this.salePriceOperate; }
            set { this.salePriceOperate = value; }
        }

        /// <summary>
        /// Follows the same pattern as MarketPrice; each of the three prices is read independently
        /// of the other two.
        /// </summary>
        private decimal? salePrice;
        /// <summary>
        /// 销售价运算值，空表示不调整
        /// </summary>
        public decimal? SalePrice
        {
            get { return this.salePrice; }
            set { this.salePrice = value; }
        }

        private string costPriceType;
        /// <summary>
        /// 成本价的基准价格列
        /// </summary>
        public string CostPriceType
        {
            get { return this.costPriceType; }
            set { this.costPriceType = value; }
        }

        private string costPriceOperate;
        /// <summary>
        /// 成本价运算符
        /// </summary>
        public string CostPriceOperate
        {
            get { return this.costPriceOperate; }
            set { this.costPriceOperate = value; }
        }

        private decimal? costPrice;
        /// <summary>
        /// 成本价运算值，空表示不调整
        /// </summary>
        public decimal? CostPrice
        {
            get { return this.costPrice; }
            set { this.costPrice = value; }
        }
    }
}
