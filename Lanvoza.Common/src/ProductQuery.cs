/*
 * Carries the filter and paging settings for a product search as a mutable bag of values. Each
 * field is exposed by a plain property with no checks, so any combination is stored exactly as
 * given. An unset nullable field means that filter is absent.
 */
using System.Collections;
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class ProductQuery
    {
        private IList<string> keywords;
        private string sku;
        private int? categoryId;
        private int? brandId;
        private ProductType productType;
        /// <summary>
        /// Starts at NotSet, so a query built with the parameterless constructor carries no auction
        /// filter; the full constructor replaces it with its argument.
        /// </summary>
        private AuctionType auctionType = Common.AuctionType.NotSet;
        private decimal? minSalePrice;
        private decimal? maxSalePrice;
        private int? userId;

        /// <summary>
        /// Each query gets a fresh Pagination, so two queries never share paging state unless one
        /// is passed in through the constructor or the Page setter.
        /// </summary>
        private Pagination page = new Pagination();

        private bool upselling = true;  //默认为只查询上架商品

        public ProductQuery()
        {
        }

        /// <summary>
        /// Sets every filter except UserId, which stays null here and can only be given through its
        /// property; a null page argument replaces the default Pagination.
        /// </summary>
        public ProductQuery(Pagination page, IList<string> keywords, string sku, int? categoryId, int? brandId, ProductType productType, AuctionType auctionType, decimal? minSalePrice, decimal? maxSalePrice, bool upselling)
        {
            this.page = page;
            this.keywords = keywords;
            this.sku = sku;
            this.categoryId = categoryId;
            this.productType = productType;
            this.auctionType = auctionType;
            this.brandId = brandId;
            this.minSalePrice = minSalePrice;
            this.maxSalePrice = maxSalePrice;
            this.upselling = upselling;
        }



        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public IList<string> Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        public int? CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        public int? BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }

        public ProductType ProductType
        {
            get { return productType; }
            set { productType = value; }
        }

        public AuctionType AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }

        public decimal? MinSalePrice
        {
            get { return minSalePrice; }
            set { minSalePrice = value; }
        }

        public decimal? MaxSalePrice
        {
            get { return maxSalePrice; }
            set { maxSalePrice = value; }
        }

        public bool Upselling
        {
            get { return upselling; }
            set { upselling = value; }
        }
        public int? UserId
        {
            get { return userId; }
            set { userId = value; }
        }
    }
}
