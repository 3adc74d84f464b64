/*
 * Defines the search conditions for product reviews and consultations: a back-office product
 * filter, a consultation variant that adds reply status, and a front-end paging query for one
 * product. The first two are passed to CommentDataProvider through ProductComments.
 */
namespace Lanvoza.Comments.Components
{
    using System.Collections.Generic;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 后台按商品（名称关键字、货号、分类、品牌）查找评论或咨询的条件
    /// </summary>
    public class ProductReviewQuery
    {
        /// <summary>
        /// Page and Keywords start non-null, so callers can set paging fields or add keywords
        /// without allocating them first.
        /// </summary>
        public ProductReviewQuery()
        {
            this.Page = new Pagination();
            this.Keywords = new List<string>();
        }

        public Pagination Page { get; set; }

        public IList<string> Keywords { get; set; }

        public string SKU { get; set; }

        public int? CategoryId { get; set; }

        public int? BrandId { get; set; }

        /// <summary>
        /// Left at 0 unless the caller sets a product.
        /// </summary>
        public int ProductId { get; set; }
    }

    /// <summary>
    /// 商品咨询查询：在商品条件之外按是否已回复筛选
    /// </summary>
    public class ProductConsultationAndReplyQuery : ProductReviewQuery
    {
        /// <summary>
        /// Holds the reply-status filter that GetConsultationProducts applies.
        /// </summary>
        public ConsultationReplyType Type { get; set; }
    }

    /// <summary>
    /// 前台某商品的评论（连同回复）分页
    /// </summary>
    public class ProductReviewAndReplyQuery : Pagination
    {
        /// <summary>
        /// Identifies the product whose reviews and replies are paged.
        /// </summary>
        public int ProductId { get; set; }
    }
}
