/*
 * Holds one reply to a review, keyed by both the review's id and its own reply id, together with
 * the author, content, type and date. ReplyContent must be non-null and 1 to 4000 characters under
 * one composed rule. Unlike the read-only ReviewReplyInfo in this namespace, every field here has
 * a setter and both ids are long.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;

namespace Lanvoza.Common
{
	public class ProductReviewReplyInfo
	{
		private long reviewId;
		private long replyId;
		private int userId;
		private string replyContent;
		private ReplyType replyType;
		private DateTime replyDate;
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
		public long ReplyId
		{
			get
			{
				return this.replyId;
			}
			set
			{
				this.replyId = value;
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
		/// The NotNull and length rules are combined with And and report one resource message, so a
		/// null reply and an empty reply both fail.
		/// </summary>
		[StringLengthValidator(1, 4000), ValidatorComposition(CompositionType.And, MessageTemplateResourceName = "IDS_Validation_ProductReviewReplys_ReplyContent_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator]
		public string ReplyContent
		{
			get
			{
				return this.replyContent;
			}
			set
			{
				this.replyContent = value;
			}
		}
		public ReplyType ReplyType
		{
			get
			{
				return this.replyType;
			}
			set
			{
				this.replyType = value;
			}
		}
		public DateTime ReplyDate
		{
			get
			{
				return this.replyDate;
			}
			set
			{
				this.replyDate = value;
			}
		}
		public ProductReviewReplyInfo()
		{
		}
		/// <summary>
		/// Sets all six fields, so an object built this way needs no further setter calls.
		/// </summary>
		public ProductReviewReplyInfo(long reviewId, long replyId, int userId, string replyContent, ReplyType replyType, DateTime replyDate)
		{
			this.reviewId = reviewId;
			this.replyId = replyId;
			this.userId = userId;
			this.replyContent = replyContent;
			this.replyType = replyType;
			this.replyDate = replyDate;
		}
	}
}
