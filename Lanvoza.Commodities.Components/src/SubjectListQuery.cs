
/*
 * Holds the criteria for a storefront product list: an optional list id, a row cap or an inclusive
 * start and end position, a product theme, one excluded product, brand and category filters, sort
 * settings and a price band. It only stores values; none of them are checked or related to each
 * other in this class.
 */
namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 前台商品主题列表查询
    /// </summary>
    public class SubjectListQuery
    {
        private int? listId;
        /// <summary>
        /// 商品列表编号
        /// </summary>
        public int? ListId
        {
            get { return this.listId; }
            set { this.listId = value; }
        }

        /// <summary>
        /// Reads as 0 when never set, like every non-nullable field here; this class does not give
        /// 0 any meaning of its own.
        /// </summary>
        private int maxNum;
        /// <summary>
        /// 最多显示条数
        /// </summary>
        public int MaxNum
        {
            get { return this.maxNum; }
            set { this.maxNum = value; }
        }

        /// <summary>
        /// Both ends are inclusive, so StartNumb 11 with EndNumb 20 covers ten rows; either end may
        /// be null.
        /// </summary>
        private int? startNumb;
        /// <summary>
        /// 从第几条开始（含）
        /// </summary>
        public int? StartNumb
        {
            get { return this.startNumb; }
            set { this.startNumb = value; }
        }

        private int? endNumb;
        /// <summary>
        /// 到第几条结束（含）
        /// </summary>
        public int? EndNumb
        {
            get { return this.endNumb; }
            set { this.endNumb = value; }
        }

        private ProductState productState;
        /// <summary>
        /// 商品主题
        /// </summary>
        public ProductState ProductState
        {
            get { return this.productState; }
            set { this.productState = value; }
        }

        private int? productId;
        /// <summary>
        /// 排除的商品编号
        /// </summary>
        public int? ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        private int? brandId;
        /// <summary>
        /// 品牌编号
        /// </summary>
        public int? BrandId
        {
            get { return this.brandId; }
            set { this.brandId = value; }
        }

        /// <summary>
        /// A string rather than an int, unlike BrandId, so whatever text the caller gives is passed
        /// on unchanged.
        /// </summary>
        private string classId;
        /// <summary>
        /// 分类编号
        /// </summary>
        public string ClassId
        {
            get { return this.classId; }
            set { this.classId = value; }
        }

        /// <summary>
        /// SortBy and SortOrder are free-form strings; no set of allowed values is defined in this
        /// class.
        /// </summary>
        private string sortBy;
        /// <summary>
        /// 排序字段
        /// </summary>
        public string SortBy
        {
            get { return this.sortBy; }
            set { this.sortBy = value; }
        }

        private string sortOrder;
        /// <summary>
        /// 排序方向
        /// </summary>
        public string SortOrder
        {
            get { return this.sortOrder; }
            set { this.sortOrder = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset minimum reads as 0; with MaxPrice also 0 the band has no upper
        /// bound, and Min 100 with Max 0 means 100 and above.
        /// </summary>
        private decimal minPrice;
        /// <summary>
        /// 最低价格
        /// </summary>
        public decimal MinPrice
        {
            get { return this.minPrice; }
            set { this.minPrice = value; }
        }

        private decimal maxPrice;
        /// <summary>
        /// 最高价格，0 表示不限
        /// </summary>
        public decimal MaxPrice
        {
            get { return this.maxPrice; }
            set { this.maxPrice = value; }
        }
    }
}
