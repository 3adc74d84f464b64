/*
 * Search criteria for coupons: an optional name, an optional discount value range and paging
 * settings. Both range bounds are nullable, so null means that bound was not given, and nothing
 * here checks that the minimum is not above the maximum.
 */
using Lanvoza.SystemServices;
namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 优惠券搜索对象
    /// </summary>
    public class CouponsQuery
    {
        private string name;
        private decimal? minDiscountValue;//优惠券的额度最小值
        private decimal? maxDiscountValue;//优惠券的额度最大值


        /// <summary>
        /// 分页信息
        /// </summary>
        private Pagination page = new Pagination();
        public CouponsQuery()
        {
        }

        /// <summary>
        /// The backing field starts as a new Pagination, so Page is not null unless a caller sets
        /// it to null.
        /// </summary>
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 优惠券的额度最小值
        /// </summary>
        public decimal? MinDiscountValue
        {
            get { return minDiscountValue; }
            set { minDiscountValue = value; }
        }

        /// <summary>
        ///优惠券的额度最大值
        /// </summary>
        public decimal? MaxDiscountValue
        {
            get { return maxDiscountValue; }
            set { maxDiscountValue = value; }
        }
    }
}
