/*
 * Static entry points for product reviews and consultations. A null object is rejected here; every
 * other call goes unchanged to the single CommentDataProvider.Instance(), and the provider's
 * result or row count is returned as is.
 */
namespace Lanvoza.Comments.Components
{
    using System.Data;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 商品评论与商品咨询
    /// </summary>
    public static class ProductComments
    {
        public static bool AddReview(ProductReviewInfo review)
        {
            // A null review returns false without a provider call; AddConsultation guards the same
            // way.
            if (review == null)
            {
                return false;
            }
            return CommentDataProvider.Instance().AddProductReview(review);
        }

        public static int DeleteProductReview(long reviewId)
        {
            // The id is forwarded unchecked; the result is the provider's count of deleted rows.
            return CommentDataProvider.Instance().DeleteProductReview(reviewId);
        }

        public static DataSet GetProductReviews(out int total, ProductReviewQuery query)
        {
            // total is assigned by the provider, since it is an out parameter, and holds the count
            // for the whole query rather than one page.
            return CommentDataProvider.Instance().GetProductReviews(out total, query);
        }

        public static DbQueryResult GetProductReviewsAndReplys(ProductReviewAndReplyQuery query)
        {
            // Data is a DataSet holding the reviews in table 0 and their replies in table 1.
            return CommentDataProvider.Instance().GetProductReviewsAndReplys(query);
        }

        public static bool AddConsultation(ProductConsultationInfo consultation)
        {
            if (consultation == null)
            {
                return false;
            }
            return CommentDataProvider.Instance().AddProductConsultation(consultation);
        }

        public static ProductConsultationInfo GetProductConsultation(int consultationId)
        {
            return CommentDataProvider.Instance().GetProductConsultation(consultationId);
        }

        public static int UpdateProductConsultation(ProductConsultationInfo consultation)
        {
            if (consultation == null)
            {
                // A null consultation returns 0, the same value as an update that changed no rows.
                return 0;
            }
            return CommentDataProvider.Instance().UpdateProductConsultation(consultation);
        }

        public static int DeleteProductConsultation(int consultationId)
        {
            // The id is forwarded unchecked; the provider returns the number of rows deleted.
            return CommentDataProvider.Instance().DeleteProductConsultation(consultationId);
        }

        public static DbQueryResult GetConsultationProducts(ProductConsultationAndReplyQuery query)
        {
            // Uses the query's product filter together with its Type reply filter.
            return CommentDataProvider.Instance().GetConsultationProducts(query);
        }
    }
}
