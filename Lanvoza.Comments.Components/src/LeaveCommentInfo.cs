/*
 * Models one administrator reply to a customer message, and the pagination type used to list those
 * messages. Notices.InsertLeaveCommentReply stamps ReplyDate and rejects a reply whose LeaveId is
 * not positive.
 */
namespace Lanvoza.Comments.Components
{
    using System;

    /// <summary>
    /// 管理员对一条客户留言（Lanvoza_LeaveComments）的回复（Lanvoza_LeaveCommentReplys）
    /// </summary>
    public class LeaveCommentReplyInfo
    {
        public long ReplyId { get; set; }

        /// <summary>
        /// Must be positive, or Notices rejects the reply before the provider is called.
        /// </summary>
        public long LeaveId { get; set; }

        public int UserId { get; set; }

        public string ReplyTitle { get; set; }

        public string ReplyContent { get; set; }

        /// <summary>
        /// Overwritten with DateTime.Now on insert, so a caller-supplied value is discarded.
        /// </summary>
        public DateTime ReplyDate { get; set; }
    }

    /// <summary>
    /// 客户留言分页
    /// </summary>
    public class LeaveCommentQuery : Lanvoza.SystemServices.Pagination
    {
    }
}
