/*
 * Filter and paging settings for a product search. The category, brand and price bounds are
 * nullable, so they stay null when no value is given.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class SaleProductQuery
    {
        /// <summary>
        /// Starts as a new Pagination so callers can set paging without creating one.
        /// </summary>
        private Pagination page = new Pagination();

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public string Keywords { get; set; }

        public string SKU { get; set; }

        public int? CategoryId { get; set; }

        public int? BrandId { get; set; }

        public decimal? MinSalePrice { get; set; }

        public decimal? MaxSalePrice { get; set; }

        /// <summary>
        /// Upselling starts true rather than at the bool default of false.
        /// </summary>
        private bool upselling = true;

        public bool Upselling
        {
            get { return upselling; }
            set { upselling = value; }
        }

        public int? UserId { get; set; }

        public string OrderID { get; set; }
    }
}
