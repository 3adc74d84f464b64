/*
 * Bundles what is shown for one product: the product itself, the current user's prices, a
 * dictionary of member rank prices keyed by int, and a DataTable of reviews. UserPrice picks one
 * price from these sources. Release, which the finalizer also calls, clears and disposes the
 * review table.
 */
using System.Collections.Generic;
using System.Data;

namespace Lanvoza.Common
{
    public class ProductBrowseInfo
    {
        private ProductInfo product;
        private ProductUserPricesInfo userPrices;
        private Dictionary<int, ProductMemberRankPricesInfo> memberRankPrices;
        private DataTable reviews;

        public ProductBrowseInfo(ProductInfo product, ProductUserPricesInfo userPrices, Dictionary<int, ProductMemberRankPricesInfo> memberRankPrices, DataTable reviews)
        {
            this.product = product;
            this.userPrices = userPrices;
            this.memberRankPrices = memberRankPrices;
            this.reviews = reviews;
        }

        ~ProductBrowseInfo()
        {
            this.Release();
        }

        public ProductInfo Product
        {
            get { return product; }
        }

        public ProductUserPricesInfo UserPrices
        {
            get { return userPrices; }
        }

        public Dictionary<int, ProductMemberRankPricesInfo> MemberRankPrices
        {
            get { return memberRankPrices; }
        }

        public DataTable Reviews
        {
            get { return reviews; }
        }

        /// <summary>
        /// Checks the prices in order and returns the first one above 0: TemplatePrice, then
        /// RankPrice, then DiscountPrice (only when the product participates in discounts), and
        /// finally the product's SalePrice. For example, TemplatePrice 0, RankPrice 90 and
        /// DiscountPrice 80 give 90. UserPrices must not be null when this is read.
        /// </summary>
        public decimal UserPrice
        {
            get
            {
                if (UserPrices.TemplatePrice > 0)
                    return UserPrices.TemplatePrice;

                if (UserPrices.RankPrice > 0)
                    return UserPrices.RankPrice;

                if (this.product.ParticipateInDiscount && UserPrices.DiscountPrice > 0)
                    return UserPrices.DiscountPrice;

                return this.Product.SalePrice;
            }
        }

        /// <summary>
        /// Replaces the held table; the previous table is not cleared or disposed here.
        /// </summary>
        public virtual void RefreshReviews(DataTable reviews)
        {
            this.reviews = reviews;
        }

        /// <summary>
        /// Clears the rows before disposing, so any caller still holding the table from Reviews
        /// sees it empty. The field is not reset to null.
        /// </summary>
        public void Release()
        {
            if (this.reviews != null)
            {
                this.reviews.Clear();
                this.reviews.Dispose();
            }
        }
    }
}
