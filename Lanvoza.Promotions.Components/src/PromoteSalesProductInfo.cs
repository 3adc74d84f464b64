/*
 * Link record that ties one product to one promotion activity by their ids, together with a
 * PromoteSalesProductType value for that link. Unlike PromoteSalesGiftInfo, it is not marked
 * Serializable.
 */
namespace Lanvoza.Promotions.Components
{
    public class PromoteSalesProductInfo
    {
        private int activityId;
        private int productId;
        /// <summary>
        /// Holds the enum's zero value when the empty constructor is used.
        /// </summary>
        private PromoteSalesProductType productType;

        public PromoteSalesProductInfo()
        {
        }

        public PromoteSalesProductInfo(int activityId, int productId, PromoteSalesProductType productType)
        {
            this.activityId = activityId;
            this.productId = productId;
            this.productType = productType;
        }

        /// <summary>
        /// 活动编号
        /// </summary>
        public int ActivityId
        {
            get { return activityId; }
            set { activityId = value; }
        }

        /// <summary>
        /// 商品编号
        /// </summary>
        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        public PromoteSalesProductType ProductType
        {
            get { return productType; }
            set { productType = value; }
        }
    }
}
