/*
 * A read-only reply record that is filled once through its only constructor and exposed through
 * getters. It holds no review id, unlike ProductReviewReplyInfo, and its reply id is stored as an
 * int but returned as a long.
 */
namespace Lanvoza.Common
{
    using System;

    public class ReviewReplyInfo
    {
        private string replyContent;
        private DateTime replyDate;
        /// <summary>
        /// The field is an int, and the ReplyId property widens it implicitly to long, so ids above
        /// int.MaxValue cannot be passed through the constructor.
        /// </summary>
        private int replyId;
        private ReplyType replyType;
        private int userId;

        public ReviewReplyInfo(int replyId, int userId, string replyContent, ReplyType replyType, DateTime replyDate)
        {
            this.replyId = replyId;
            this.userId = userId;
            this.replyContent = replyContent;
            this.replyType = replyType;
            this.replyDate = replyDate;
        }

        public string ReplyContent
        {
            get
            {
                return this.replyContent;
            }
        }

        public DateTime ReplyDate
        {
            get
            {
                return this.replyDate;
            }
        }

        public long ReplyId
        {
            get
            {
                return this.replyId;
            }
        }

        public ReplyType ReplyType
        {
            get
            {
                return this.replyType;
            }
        }

        public int UserId
        {
            get
            {
                return this.userId;
            }
        }
    }
}
