/*
 * Holds one product review: its ids, text, title, optional rating, review date, last date, type
 * and a top-review flag. Text and title each carry a composed validation rule. The two
 * constructors fill different subsets of fields: the one without an id sets ReviewLastDate but not
 * isTopReview, and the one with an id sets isTopReview but not ReviewLastDate. Both take the
 * rating as a plain int and wrap it, so a review built through either constructor always has a
 * rating; a null rating comes only from the default constructor or the setter.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace Lanvoza.Common
{
	public class ProductReviewInfo
	{
		private long reviewId;
		private int productId;
		private int userId;
		private string reviewText;
		/// <summary>
		/// Nullable so a review can have no rating, which happens when it is built with the default
		/// constructor or the setter assigns null.
		/// </summary>
		private int? ratingValue;
		private string reviewTitle;
		private DateTime reviewDate;
		private ReviewType reviewType;
		private bool isTopReview;
		private DateTime reviewLastDate;
		public long ReviewId
		{
			get
			{
				return this.reviewId;
			}
			set
			{
				this.reviewId = value;
			}
		}
		public int ProductId
		{
			get
			{
				return this.productId;
			}
			set
			{
				this.productId = value;
			}
		}
		public int UserId
		{
			get
			{
				return this.userId;
			}
			set
			{
				this.userId = value;
			}
		}
		/// <summary>
		/// ValidatorComposition with And merges the NotNull and 1 to 4000 length rules into one
		/// check that reports a single resource message, so a null text and a 4001-character text
		/// both fail with the same message.
		/// </summary>
		[StringLengthValidator(1, 4000), ValidatorComposition(CompositionType.And, MessageTemplateResourceName = "IDS_Validation_ProductReview_ReviewText_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator]
		public string ReviewText
		{
			get
			{
				return this.reviewText;
			}
			set
			{
				this.reviewText = value;
			}
		}
		public int? RatingValue
		{
			get
			{
				return this.ratingValue;
			}
			set
			{
				this.ratingValue = value;
			}
		}
		/// <summary>
		/// The same composed And rule as ReviewText, but with a limit of 1 to 200 characters for
		/// the title.
		/// </summary>
		[ValidatorComposition(CompositionType.And, MessageTemplateResourceName = "IDS_Validation_ProductReview_ReviewTitle_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator, StringLengthValidator(1, 200)]
		public string ReviewTitle
		{
			get
			{
				return this.reviewTitle;
			}
			set
			{
				this.reviewTitle = value;
			}
		}
		public DateTime ReviewDate
		{
			get
			{
				return this.reviewDate;
			}
			set
			{
				this.reviewDate = value;
			}
		}
		public ReviewType ReviewType
		{
			get
			{
				return this.reviewType;
			}
			set
			{
				this.reviewType = value;
			}
		}
		public bool IsTopReview
		{
			get
			{
				return this.isTopReview;
			}
			set
			{
				this.isTopReview = value;
			}
		}
		public System.DateTime ReviewLastDate {
			get {
				return this.reviewLastDate;
			}
			set {
				this.reviewLastDate = value;
			}
		}
		public ProductReviewInfo()
		{
		}
		/// <summary>
		/// reviewId stays 0 and isTopReview stays false, because this constructor does not assign
		/// them.
		/// </summary>
		public ProductReviewInfo(int productId, int userId, string reviewText, int ratingValue, string reviewTitle, DateTime reviewDate, ReviewType reviewType,DateTime reviewLastDate)
		{
			this.productId = productId;
			this.userId = userId;
			this.reviewText = reviewText;
            this.ratingValue = new int?(ratingValue);
			this.reviewTitle = reviewTitle;
			this.reviewDate = reviewDate;
			this.reviewType = reviewType;
			this.reviewLastDate = reviewLastDate;
            }
		/// <summary>
		/// reviewLastDate is not assigned here, so it keeps DateTime's default value.
		/// </summary>
		public ProductReviewInfo(long reviewId, int productId, int userId, string reviewText, int ratingValue, string reviewTitle, DateTime reviewDate, ReviewType reviewType, bool isTopReview)
		{
			this.reviewId = reviewId;
			this.productId = productId;
			this.userId = userId;
			this.reviewText = reviewText;
            this.ratingValue = new int?(ratingValue);
			this.reviewTitle = reviewTitle;
			this.reviewDate = reviewDate;
			this.reviewType = reviewType;
			this.isTopReview = isTopReview;
		}
	}
	
}
