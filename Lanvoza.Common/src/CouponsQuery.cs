/*
 * Carries the filter for a coupon listing: optional lower and upper discount bounds, a name and
 * paging settings. Page starts as a new Pagination, so callers can set paging fields without first
 * creating one.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;

    public class CouponsQuery
    {
        /// <summary>
        /// Both bounds are nullable, so either one can be left unset.
        /// </summary>
        private decimal? maxDiscountValue;
        private decimal? minDiscountValue;
        private string name;
        /// <summary>
        /// Created with the query so Page is not null unless a caller assigns null.
        /// </summary>
        private Pagination page = new Pagination();

        public decimal? MaxDiscountValue
        {
            get
            {
                return this.maxDiscountValue;
            }
            set
            {
                this.maxDiscountValue = value;
            }
        }

        public decimal? MinDiscountValue
        {
            get
            {
                return this.minDiscountValue;
            }
            set
            {
                this.minDiscountValue = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public Pagination Page
        {
            get
            {
                return this.page;
            }
            set
            {
                this.page = value;
            }
        }
    }
}
