/*
 * Declares the data-access contract for product reviews and consultations, customer messages and
 * their replies, and site messages. The static constructor runs once, before the first use of the
 * type; it looks up the "CommentDataProvider" entry in HiConfiguration and creates the concrete
 * provider through DataProviders. Instance then returns that one object to every caller, including
 * ProductComments and Notices.
 */
namespace Lanvoza.Comments.Components
{
    using System.Collections.Generic;
    using System.Data;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// 商品评论与咨询、客户留言、站内短信的数据访问抽象类；实现类由配置文件的 "CommentDataProvider" 项指定，
    /// 所有调用方共用一个实例。
    /// </summary>
    public abstract class CommentDataProvider
    {
        /// <summary>
        /// Key looked up in the configuration's Providers collection.
        /// </summary>
        public const string CommentDataProviderName = "CommentDataProvider";

        /// <summary>
        /// Assigned only in the static constructor; if the created object is not a
        /// CommentDataProvider, the as cast leaves it null, and Instance returns null.
        /// </summary>
        private static readonly CommentDataProvider _defaultInstance;

        static CommentDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            // The direct cast throws InvalidCastException if the entry is not a Provider; an
            // exception in a static constructor makes the whole type unusable.
            Provider provider = (Provider)config.Providers[CommentDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as CommentDataProvider;
        }

        public static CommentDataProvider Instance()
        {
            return _defaultInstance;
        }

        #region 商品评论、咨询

        public abstract bool AddProductReview(ProductReviewInfo review);

        /// <summary>
        /// Returns the number of rows deleted; ProductComments passes the count through unchanged.
        /// </summary>
        public abstract int DeleteProductReview(long reviewId);

        /// <summary>
        /// 后台按商品条件分页的评论（表 0，含商品名称、货号）
        /// </summary>
        public abstract DataSet GetProductReviews(out int total, ProductReviewQuery query);

        /// <summary>
        /// 前台某商品的评论分页：Data 为 DataSet，表 0 为评论，表 1 为这些评论的回复
        /// </summary>
        public abstract DbQueryResult GetProductReviewsAndReplys(ProductReviewAndReplyQuery query);

        public abstract bool AddProductConsultation(ProductConsultationInfo consultation);

        public abstract ProductConsultationInfo GetProductConsultation(int consultationId);

        /// <summary>
        /// 保存咨询的回复，返回修改的行数
        /// </summary>
        public abstract int UpdateProductConsultation(ProductConsultationInfo consultation);

        public abstract int DeleteProductConsultation(int consultationId);

        /// <summary>
        /// 按商品条件及是否已回复分页的咨询（Data 为 DataTable，含商品名称、货号、缩略图）
        /// </summary>
        public abstract DbQueryResult GetConsultationProducts(ProductConsultationAndReplyQuery query);

        #endregion

        #region 客户留言

        /// <summary>
        /// 留言分页：Data 为 DataSet，表 LeaveComments 为留言，表 LeaveCommentReplys 为其回复（关系 "LeaveCommentReplys"）
        /// </summary>
        public abstract DbQueryResult GetLeaveComments(LeaveCommentQuery query);

        public abstract bool InsertLeaveCommentReply(LeaveCommentReplyInfo leaveReply);

        /// <summary>
        /// 删除留言，连同它的回复
        /// </summary>
        public abstract bool DeleteLeaveComment(long leaveId);

        public abstract bool DeleteLeaveCommentReply(long replyId);

        #endregion

        #region 站内短信

        /// <summary>
        /// 一次写入发件与对应的收件，全部成功或全部不写
        /// </summary>
        public abstract bool SendMessage(IList<SendMessageInfo> sendMessages, IList<ReceiveMessageInfo> receiveMessages);

        public abstract DbQueryResult GetSendedMessages(SendedMessageQuery query);

        public abstract DbQueryResult GetReceivedMessages(ReceivedMessageQuery query);

        /// <summary>
        /// 对某条收件的全部回复（Data 为 DataTable）
        /// </summary>
        public abstract DbQueryResult GetSendedMessagesForReceivedMessage(long receiveMessageId);

        /// <summary>
        /// Returns the number deleted; Notices treats a count greater than 0 from a one-item list
        /// as success.
        /// </summary>
        public abstract int DeleteSendedMessages(IList<long> sendMessageIds);

        public abstract int DeleteReceivedMessages(IList<long> receiveMessageIds);

        /// <summary>
        /// Marks one received message as read; Notices passes the result straight through.
        /// </summary>
        public abstract bool PostMessageIsRead(long receiveMessageId);

        /// <summary>
        /// Counts unread received messages for userId; Notices calls it only with a positive id.
        /// </summary>
        public abstract int GetUnReadMessageNum(int userId);

        #endregion
    }
}
